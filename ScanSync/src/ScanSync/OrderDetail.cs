/*
 * Holds one scanned order line as string fields plus an integer line number, and writes it out as
 * one row through Print from IPrintable. Every string field starts empty, and the setters store
 * values unchanged. Print places the fields at fixed offsets on the given PrintElement, then adds
 * horizontal space.
 */
using System.Xml.Serialization;

namespace ScanSync
{
	using Printing;
	
	
	/// <summary>
	/// A single line of a scanned order.
	/// </summary>
	internal class OrderDetail : IPrintable
	{

		#region DefaultConstructor

		public OrderDetail()
		{
		}

		#endregion

		#region TimeStamp

		private string m_sTimeStamp = string.Empty;
		public string TimeStamp
		{
			get { return m_sTimeStamp; }
			set	{ m_sTimeStamp = value;	}
		}
		#endregion

		#region LineNumber

		/// <summary>
		/// The line number is the only numeric field, and Print turns it into text with ToString.
		/// </summary>
		private int m_iLineNumber;
		public int LineNumber
		{
			get { return m_iLineNumber; }
			set { m_iLineNumber = value; }
		}

		#endregion


		#region PartNum

		private string m_sPartNum = string.Empty;
		public string PartNum
		{
			get { return m_sPartNum; }
			set { m_sPartNum = value; }
		}

		#endregion

		#region Alt PartNum

		private string m_sAltPartNum = string.Empty;
		public string AltPartNum
		{
			get { return m_sAltPartNum; }
			set { m_sAltPartNum = value; }
		}

		#endregion

		#region OrdQty

		private string m_sOrdQty = string.Empty;
		public string OrdQty
		{
			get { return m_sOrdQty; }
			set { m_sOrdQty = value; }
		}

		#endregion

		#region OrderDate
		
		private string m_sOrdDate = string.Empty;
		public string OrdDate
		{
			get { return m_sOrdDate; }
			set { m_sOrdDate = value; }
		}

		#endregion

		#region OrderTime

		private string m_sOrdTime = string.Empty;
		public string OrdTime
		{
			get { return m_sOrdTime; }
			set { m_sOrdTime = value; }
		}

		#endregion

		#region PkgQty

		private string m_sPkgQty = string.Empty;
		public string PkgQty
		{
			get { return m_sPkgQty; }
			set { m_sPkgQty = value; }
		}

		#endregion

		#region BinLoc

		private string m_sBinLoc = string.Empty;
		public string BinLoc
		{
			get { return m_sBinLoc; }
			set { m_sBinLoc = value; }
		}

		#endregion

		#region Bad Receiver Data

		//Store information about unexpected counters and 
		//qty counts. Write this information out to 
		//the report document for communication back to suppliers.

		private string m_sBadRecData = string.Empty;
		public string BadRecData
		{
			get{return m_sBadRecData;}
			set{m_sBadRecData=value;}
		}

		#endregion


		#region IPrintable Members

		/// <summary>
		/// The third and fourth AddText arguments step so that each start equals the previous start
		/// plus its width: 0+50=50, 50+200=250, 250+100=350, 350+100=450, 450+100=550.
		/// </summary>
		public void Print(Printing.PrintElement element)
		{
			element.AddText(m_iLineNumber.ToString(),0,0,50);
			// The part number and the alternate part number share offset 50 and width 200. Each is
			// added only when it is not empty, while the later fields are added even when empty.
			if (m_sPartNum != "")
			{
				element.AddText(m_sPartNum,0,50,200);
			}
			if (m_sAltPartNum != "")
			{
				element.AddText(m_sAltPartNum,0,50,200);
			}
			element.AddText(m_sOrdQty,0,250,100);
			element.AddText(m_sPkgQty,0,350,100);
			element.AddText(m_sBinLoc,0,450,100);
			element.AddText(m_sTimeStamp,0,550,200);
			// Ends the row with 20 units of horizontal space after the time stamp.
			element.AddHSpace(20);
		}

		#endregion
	}
}
