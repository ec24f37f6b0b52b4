/*
 * Parses one fixed-width scanned record into an order line and prints a short summary of it. The
 * constructor tests the first 100 columns in a set order: a 7-character inventory code, then a
 * 9-character bin code, then a "^...$" code, then a free scan if the AllowAnyScan setting is on,
 * and otherwise a PO number. Each shape has its own setter. Inventory and bin codes are looked up
 * through a web call, and each setter that reaches its end finishes in SetDateTimeProperties,
 * which reads the time and date columns. Any exception a setter throws is caught, and the raw
 * record is kept in BadRecordData.
 */
using System;
using System.Collections.Generic;
using ScanSync.Properties;
using Printing;
using Procurios.Public;
using System.Collections;
using NortaTia;


namespace ScanSync
{
    [Serializable()]
    internal class ItemRecord : IPrintable
    {

        #region private variables
        string m_PoNumber = string.Empty;
        string m_CustId = string.Empty;
        string m_AltPartNum = string.Empty;
        string m_sPartNum = string.Empty;
        string m_Loc = string.Empty;
        string m_OrdQty = string.Empty;
        string m_PkgQty = string.Empty;
        string m_sDate = string.Empty;
        string m_sTime = string.Empty;
        string m_sTimeStamp = string.Empty;
        /// <summary>
        /// Stays empty for a good record. SetBadRecord stores the whole raw input here, and fields
        /// already filled before the failure keep their values.
        /// </summary>
        string m_sBadRecord = string.Empty;
        string m_sCodeType = string.Empty;
        string m_sOrdPrefix = string.Empty;
        string m_sOrdNum = string.Empty;
        string m_sBinRef = string.Empty;
        string m_sSellDesc = string.Empty;

        /// <summary>
        /// A numeric sort key built from the two-digit year, the month, the day and the time
        /// digits, such as 240315140530 for 03/15/2024 14:05:30. It stays 0 until
        /// SetDateTimeProperties runs.
        /// </summary>
        long m_iDateRef = 0;
        int m_iRecNum = 0;

        /// <summary>
        /// Set to true only by SetPOProperties. The other setters set it to false.
        /// </summary>
        bool m_bIsPoRecord = false;
        /// <summary>
        /// Set to true only by SetAnyScanProperties.
        /// </summary>
        bool m_bAnyScan = false;

        /// <summary>
        /// Starts as null and is read or replaced only through Records.
        /// </summary>
        List<ItemRecord> m_records;
        #endregion

        #region public properties

        public int RecNum
        {
            get { return m_iRecNum; }
            set { m_iRecNum = value; }
        }

        public string OrderPrefix
        {
            get { return m_sOrdPrefix; }
            set { m_sOrdPrefix = value; }
        }

        public string BinRef
        {
            get { return m_sBinRef; }
            set { m_sBinRef = value; }
        }

        public string SellDesc
        {
            get { return m_sSellDesc; }
            set { m_sSellDesc = value; }
        }

        public string OrdNum
        {
            get { return m_sOrdNum; }
            set { m_sOrdNum = value; }
        }

        public string CodeType
        {
            get { return m_sCodeType; }
            set { m_sCodeType = value; }
        }

        public string PONumber
        {
            get { return m_PoNumber; }
            set { m_PoNumber = value; }
        }

        public string CustId
        {
            get { return m_CustId; }
            set { m_CustId = value; }
        }

        public string AltPartNum
        {
            get { return m_AltPartNum; }
            set { m_AltPartNum = value; }
        }

        public string PartNum
        {
            get { return m_sPartNum; }
            set { m_sPartNum = value; }
        }

        public string Location
        {
            get { return m_Loc; }
            set { m_Loc = value; }
        }

        public string OrdQty
        {
            get { return m_OrdQty; }
            set { m_OrdQty = value; }
        }

        public string PkgQty
        {
            get { return m_PkgQty; }
            set { m_PkgQty = value; }
        }

        public string Date
        {
            get { return m_sDate; }
            set { m_sDate = value; }
        }

        public string Time
        {
            get { return m_sTime; }
            set { m_sTime = value; }
        }

        public string TimeStamp
        {
            get { return m_sTimeStamp; }
            set { m_sTimeStamp = value; }
        }

        public string BadRecordData
        {
            get { return m_sBadRecord; }
            set { m_sBadRecord = value; }
        }

        public long DateRef
        {
            get { return m_iDateRef; }
            set { m_iDateRef = value; }
        }

        public bool IsPoRecord
        {
            get { return m_bIsPoRecord; }
            set { m_bIsPoRecord = value; }
        }

        public bool AnyScan
        {
            get { return m_bAnyScan; }
            set { m_bAnyScan = value; }
        }

        public List<ItemRecord> Records
        {
            get { return m_records; }
            set { m_records = value; }
        }

        #endregion

        #region private methods

        /// <summary>
        /// True when the code starts with "^" and has a "$" anywhere, such as "^A123$B07$6$C1". An
        /// empty string makes Substring throw.
        /// </summary>
        private bool CheckIfIsThumbCode(string sCode)
        {
            string sFirstChar = sCode.Substring(0, 1);

            if (sFirstChar != "^")
                return false;

            int iDollarSignPos = sCode.IndexOf('$');

            if (iDollarSignPos == -1)
                return false;

            return true;
        }
        
        /// <summary>
        /// Trims the first 100 columns and accepts only a 9-character result that starts with "^".
        /// The second test compares all nine characters with a one-character string, so the
        /// first-character test decides. A record shorter than 100 characters makes Substring
        /// throw.
        /// </summary>
        private bool ChkIfIsBinBarcode(string sCode)
        {
            string sFirstPartOfCode = sCode.Substring(0, 100);
            sFirstPartOfCode = sFirstPartOfCode.Trim();
            if (sFirstPartOfCode.Length != 9)
                return false;
            if (sFirstPartOfCode.Substring(0, 1) != "^" && sFirstPartOfCode.Substring(0, 9) != "^")
                return false;
            return true;
        }

        /// <summary>
        /// Works like ChkIfIsBinBarcode but requires a trimmed length of 7.
        /// </summary>
        private bool ChkIfIsInvnBarcode(string sCode)
        {
            string sFirstPartOfCode = sCode.Substring(0, 100);
            sFirstPartOfCode = sFirstPartOfCode.Trim();
            if (sFirstPartOfCode.Length != 7)
                return false;
            if (sFirstPartOfCode.Substring(0, 1) != "^" && sFirstPartOfCode.Substring(0, 7) != "^")
                return false;
            return true;
        }

        #endregion
        
        /// <summary>
        /// An empty record, to be filled from a saved send file
        /// </summary>
        public ItemRecord()
        {
        }

        /// <summary>
        /// The 7-character test runs before the 9-character test, and both run before the "^...$"
        /// test, so a code is handled by the first shape it fits. A code that fits none of them
        /// becomes a free scan, or a PO number when AllowAnyScan is off.
        /// </summary>
        public ItemRecord(string sRecord)
        {
            bool _UseAnyScan = Settings.Default.AllowAnyScan;
            #region set properties with datacollection only
            if (ChkIfIsInvnBarcode(sRecord))
            {
                try
                {
                    SetInvnProperties(sRecord);
                }
                catch
                {
                    // A failed lookup or parse only marks the record as bad. The exception does
                    // not leave the constructor.
                    SetBadRecord(sRecord);
                }
            }
            else if (ChkIfIsBinBarcode(sRecord))
            {
                try
                {
                    SetBinProperties(sRecord);
                }
                catch
                {
                    SetBadRecord(sRecord);
                }
            }
            else if (CheckIfIsThumbCode(sRecord))
            {
                try
                {
                    SetProperties(sRecord);

                }
                catch
                {
                    SetBadRecord(sRecord);
                }
            }
            else if (_UseAnyScan)
            {
                try
                {
                    SetAnyScanProperties(sRecord);
                }
                catch
                {
                    SetBadRecord(sRecord);
                }
            }
            else
            {
                try
                {
                    SetPOProperties(sRecord);
                }
                catch
                {
                    SetBadRecord(sRecord);
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes the trimmed first 100 columns as the part number when the AnyScanCodeType setting
        /// is "I", and as the alternate part number otherwise.
        /// </summary>
        private void SetAnyScanProperties(string sRecord)
        {
            m_bIsPoRecord = false;
            m_bAnyScan = true;
            string sWork = sRecord.Substring(0, 100);
            sWork = sWork.Trim();
            m_sCodeType = Settings.Default.AnyScanCodeType;
            if (m_sCodeType != "I")
            {
                m_AltPartNum = sWork;
            }
            else
            {
                m_sPartNum = sWork;
            }
            m_CustId = Settings.Default.CustomerCode;
            // Without a CustomerCode setting the record is marked bad and the method returns
            // before quantities, order prefix and date are read.
            if (m_CustId.Length < 1)
            {
                SetBadRecord(sRecord);
                return;
            }

            // With UseBinForQty the package quantity is left empty. Otherwise each scan counts as
            // a package of 1.
            if (Settings.Default.UseBinForQty) { m_PkgQty = ""; }
            else { m_PkgQty = "1"; }

            // Columns 101-107 hold the order quantity. It is kept as trimmed text, and no number
            // check is made.
            sWork = sRecord.Substring(101, 7);
            if (sWork.Length != 0)
            {
                sWork = sWork.Trim();
                m_OrdQty = sWork;
            }
            
            
            m_sOrdPrefix = new NorneNex.Utility().GetOrderPrefix();
            SetDateTimeProperties(sRecord);
        }

        /// <summary>
        /// Sets only the PO number, the PO flag and the date and time fields. The part, customer
        /// and quantity fields stay empty.
        /// </summary>
        private void SetPOProperties(string sRecord)
        {
            m_bIsPoRecord = true;
            // The code columns 0-99, trimmed, are taken as the PO number.
            string sWork = sRecord.Substring(0, 100);
            sWork = sWork.Trim();
            m_PoNumber = sWork;
            SetDateTimeProperties(sRecord);
        }

        /// <summary>
        /// Looks up the first 7 columns through the getInvn web call. The JSON reply is decoded
        /// into a Hashtable that carries a success flag and a data row.
        /// </summary>
        private void SetInvnProperties(string sRecord)
        {
            string sInvnCode = sRecord.Substring(0, 7);
            #region set up web request stuff
            string _sTbeUname = Settings.Default.TBEUname;
            string _sBaseUrl = WebCall.ServiceUrl;
            WebCall _webDb = new WebCall(_sBaseUrl, "vmi", _sTbeUname, "TBEBIN", "YOUR_PASSWORD");
            string _sReply = _webDb.getInvn(sInvnCode);

            Hashtable _qr = (Hashtable)Procurios.Public.JSON.JsonDecode(_sReply);
            // A missing "success" key, or a reply that does not decode to a table, throws here and
            // ends in a bad record.
            string _success = _qr["success"].ToString();
            Hashtable _dataRow = (Hashtable)_qr["data"];
            
            #endregion
            // The string form of the flag must be exactly "True". Any other value throws, and the
            // constructor turns that into a bad record.
            if (_success != "True")
            {
                throw new Exception("Web Call Failed for Inventory Code: " + sInvnCode);
            }
            else
            {
                m_sPartNum = _dataRow["prodCode"].ToString();
                m_PkgQty = _dataRow["pkgQty"].ToString();
                m_sSellDesc = _dataRow["sellDesc"].ToString();

                // Unlike bin codes, the customer here comes from the CustomerCode setting and not
                // from the reply.
                m_CustId = Settings.Default.CustomerCode;
                m_bIsPoRecord = false;
                sInvnCode = sRecord.Substring(101, 7);
                if (sInvnCode.Length != 0)
                {
                    sInvnCode = sInvnCode.Trim();
                    m_OrdQty = sInvnCode;
                }


                m_sOrdPrefix = new NorneNex.Utility().GetOrderPrefix();
                SetDateTimeProperties(sRecord);
            }
        }

        /// <summary>
        /// Follows the same lookup pattern as SetInvnProperties, using the first 9 columns and
        /// getBin. The reply row supplies customer, product, alternate code, location, package
        /// quantity, bin reference and description, and a missing key makes ToString throw.
        /// </summary>
        private void SetBinProperties(string sRecord)
        {
            string sBinCode = sRecord.Substring(0, 9);
            #region set up web request stuff
            string _sTbeUname = Settings.Default.TBEUname;
            string _sBaseUrl = WebCall.ServiceUrl;
            WebCall _webDb = new WebCall(_sBaseUrl, "vmi", _sTbeUname, "TBEBIN", "YOUR_PASSWORD");
            string _sReply = _webDb.getBin(sBinCode);
            
            Hashtable _qr = (Hashtable)Procurios.Public.JSON.JsonDecode(_sReply);
            string _success = _qr["success"].ToString();
            Hashtable _dataRow = (Hashtable)_qr["data"];
            
            #endregion
            if (_success != "True")
            {
                throw new Exception("Web Call Failed for Bin Code " + sBinCode);
            }
            else
            {
                m_CustId = _dataRow["custCode"].ToString();
                m_sPartNum = _dataRow["prodCode"].ToString();
                m_AltPartNum = _dataRow["altCode"].ToString();
                m_Loc = _dataRow["binLoc"].ToString();
                m_PkgQty = _dataRow["pkgQty"].ToString();
                m_sBinRef = _dataRow["binRef"].ToString();
                m_sSellDesc = _dataRow["sellDesc"].ToString();
                m_bIsPoRecord = false;
                sBinCode = sRecord.Substring(101, 7);
                if (sBinCode.Length != 0)
                {
                    sBinCode = sBinCode.Trim();
                    m_OrdQty = sBinCode;
                }


                m_sOrdPrefix = new NorneNex.Utility().GetOrderPrefix();
                SetDateTimeProperties(sRecord);
            }
       }

        /// <summary>
        /// Splits the trimmed first 100 columns on "$" into exactly four parts: code, location,
        /// package quantity and customer. For "^A12345$B07$6$C1" this gives CodeType "A",
        /// AltPartNum "12345", Loc "B07", PkgQty "6" and CustId "C1". A "^I" prefix fills PartNum
        /// instead.
        /// </summary>
        private void SetProperties(string sRecord)
        {
            m_bIsPoRecord = false;
            string sFirstPartOfCode = sRecord.Substring(0, 100);
            sFirstPartOfCode = sFirstPartOfCode.Trim();
            string[] arrFirstPartOfCode = sFirstPartOfCode.Split(new char[] { '$' });
            
            // Any other number of parts marks the record bad and skips the quantity and date.
            if (arrFirstPartOfCode.Length != 4)
            {
                SetBadRecord(sRecord);
                return;
            }
            else
            {
                // An empty part leaves the matching field at its earlier value.
                if (arrFirstPartOfCode[3].Length != 0)
                    m_CustId = arrFirstPartOfCode[3];
                if (arrFirstPartOfCode[0].Length != 0)
                {
                    string sChkCode = arrFirstPartOfCode[0].Substring(0, 1);
                    if (sChkCode != "^")
                    {
                        // SetBadRecord does not return here, so the remaining parts are still
                        // copied into the record.
                        SetBadRecord(sRecord);
                    }
                    // A first part that is only "^" makes this Substring throw, and the
                    // constructor catches it.
                    sChkCode = arrFirstPartOfCode[0].Substring(0, 2);
                    if (sChkCode == "^A")
                    {
                        m_sCodeType = "A";
                        m_AltPartNum = arrFirstPartOfCode[0].Substring(2);
                    }
                    else if (sChkCode == "^I")
                    {
                        m_sCodeType = "I";
                        m_sPartNum = arrFirstPartOfCode[0].Substring(2);
                    }
                    else
                    {
                        SetBadRecord(sRecord);
                    }
                }
                if (arrFirstPartOfCode[1].Length != 0)
                    m_Loc = arrFirstPartOfCode[1];
                if (arrFirstPartOfCode[2].Length != 0)
                    m_PkgQty = arrFirstPartOfCode[2];
                sFirstPartOfCode = sRecord.Substring(101, 7);
                if (sFirstPartOfCode.Length != 0)
                {
                    sFirstPartOfCode = sFirstPartOfCode.Trim();
                    m_OrdQty = sFirstPartOfCode;
                }
                m_sOrdPrefix = new NorneNex.Utility().GetOrderPrefix();
                SetDateTimeProperties(sRecord);
            }
        }

        /// <summary>
        /// Reads the time from columns 109-116 and a date in MM?DD?YYYY form from columns 118-127.
        /// The separator positions are skipped and not checked.
        /// </summary>
        private void SetDateTimeProperties(string sRecord)
        {
            string sWork = sRecord.Substring(109, 8);
            if (sWork.Length != 0)
            {
                sWork = sWork.Trim();
                m_sTime = sWork;
            }
            sWork = sRecord.Substring(118, 10);

            string _year = string.Empty;
            string  _month = string.Empty;
            string _day = string.Empty;
            if (sWork.Length != 0)
            {
                sWork = sWork.Trim();
                // For "03/15/2024" this gives year "24", day "15" and month "03". Only the last
                // two digits of the year are kept.
                _year = sWork.Substring(8, 2);
                _day = sWork.Substring(3, 2);
                _month = sWork.Substring(0, 2);
                m_sDate = _year + "-" + _month + "-" + _day;
            }
            // The timestamp is first built year-first, so stripping "-", ":" and spaces gives a
            // sortable number: "24-03-15 14:05:30" becomes 240315140530.
            m_sTimeStamp = m_sDate + " " + m_sTime;
            //set date ref
            string sDateRef = m_sTimeStamp.Replace("-", "");
            sDateRef = sDateRef.Replace(":", "");
            sDateRef = sDateRef.Replace(" ", "");
             // An empty result, or any other non-digit left in the time or date, makes
             // Convert.ToInt64 throw, so the record becomes bad.
             m_iDateRef = Convert.ToInt64(sDateRef);
             // Once the key is taken, Date and TimeStamp are rebuilt month-first, such as
             // "03-15-24 14:05:30".
             m_sDate = _month + "-" + _day + "-" + _year;
             m_sTimeStamp = m_sDate + " " + m_sTime;
        }


        private void SetBadRecord(string sRecord)
        {
            m_sBadRecord = sRecord;
        }


        #region IPrintable Members
        /// <summary>
        /// Consolidate Printable report for ItemRecords List
        /// </summary>
        public void Print(PrintElement element)
        {
            // Writes two headers, a rule, the customer ID and the order quantity, then a blank
            // line. No other fields are printed.
            element.AddHeader("Customer");
            element.AddHeader("Cust2");
            element.AddHorizontalRule();
            element.AddData("Customer ID", m_CustId);
            element.AddData("Order Qty", m_OrdQty);
            element.AddBlankLine();
        }

        #endregion
    }
}
