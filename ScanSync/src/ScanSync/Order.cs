/*
 * Holds one order's header values and its detail lines, numbers each line as it is added, and
 * prints the order's header block and column titles. The order serves as its own enumerator over
 * the detail lines, so every enumeration shares one position.
 */
using System;
using Printing;
using System.Collections;
using System.Collections.Generic;
namespace ScanSync
{
    class Order:IPrintable, IEnumerable, IEnumerator
    {
        #region private variables
        
        /// <summary>
        /// Counts the lines added so far. Each new line gets the incremented count, so numbering
        /// starts at 1 and follows the order in which lines are added.
        /// </summary>
        private int m_iLineCounter = 0;
        /// <summary>
        /// -1 means before the first line. MoveNext and Reset are the only code that changes it.
        /// </summary>
        private int position = -1;
        string m_sOrdSent = string.Empty;
        string m_sOrderNum = string.Empty;
        string m_sPONumber = string.Empty;
        string m_sCustID = string.Empty;
        string m_sOrderPrefix = string.Empty;
        List<OrderDetail> m_OrdDtlList = new List<OrderDetail>();

        #endregion

        #region public properties
        public string OrdSent { get { return m_sOrdSent; } set { m_sOrdSent = value; } }

        public string OrderNum { get { return m_sOrderNum; } set { m_sOrderNum = value; } }

        public string PONumber { get { return m_sPONumber; } set { m_sPONumber = value; } }
        
        public string CustID { get { return m_sCustID; } set { m_sCustID = value; } }
        
        public string OrderPrefix { get { return m_sOrderPrefix; } set { m_sOrderPrefix = value; } }

        #endregion

        public void AddOrdDetail(OrderDetail od)
        {
            m_iLineCounter++;
            od.LineNumber = m_iLineCounter;
            m_OrdDtlList.Add(od);
        }

        #region IPrintable Members

        /// <summary>
        /// Prints only the header block and the detail column titles. The detail lines themselves
        /// are not written here.
        /// </summary>
        public void Print(PrintElement element)
        {
            element.AddHSpace(20);
            element.AddText("PO Number: " + m_sPONumber, 0, 0, 200);
            element.AddText("Customer ID: " + m_sCustID, 0, 200, 200);
            element.AddText("Order Sent: " + m_sOrdSent, 0, 400, 200);
            element.AddHSpace(20);
            element.AddText("Order Prefix: " + m_sOrderPrefix, 0, 0, 200);
            element.AddText("Order Number: " + m_sOrderNum, 0, 200, 200);
            element.AddHSpace(20);
            element.AddHorizontalRule();
            element.AddHSpace(15);
            element.AddText("Line #", 0, 0, 50);
            element.AddText("Product Code", 0, 50, 200);
            element.AddText("Order Qty", 0, 250, 100);
            element.AddText("Pkg Qty", 0, 350, 100);
            element.AddText("Bin Loc", 0, 450, 100);
            element.AddText("Time Scanned", 0, 550, 200);
            element.AddHSpace(20);
            element.AddHorizontalRule();
            element.AddHSpace(10);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns this object without resetting it, so after one full foreach a second pass yields
        /// nothing until Reset is called.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this;
        }

        #endregion

        #region IEnumerator Members

        public object Current
        {
            get
            {
                // Reading this before the first MoveNext, or after MoveNext has returned false,
                // throws from the list indexer.
                return m_OrdDtlList[position];
            }
        }

        public bool MoveNext()
        {
            // Advances first, then reports whether the new position is still inside the list.
            position++;
            return (position < m_OrdDtlList.Count);
        }

        public void Reset()
        {
            position = -1;
        }

        #endregion
    }
}
