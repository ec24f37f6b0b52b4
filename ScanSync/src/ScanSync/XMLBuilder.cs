/*
 * Writes order records to an XML send file, reads such files back as Order objects, and saves and
 * loads SMTP settings as a small XML document. CreateSendFile, CreateSMTPXml and ReadSMTPXml all
 * use XMLFile as their path, so it must be set first, while LoadOrdersFromXML takes its path as an
 * argument. CreateSendFile turns runs of consecutive SendList records that share an OrdNum into
 * Order elements holding Line children, and LoadOrdersFromXML reads that same /Orders/Order/Line
 * shape back.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;

namespace ScanSync
{
    class XMLBuilder
    {
        #region XMLFile

        /// <summary>
        /// XMLFile Propert gets and sets the XMLFile to be readwritten
        /// </summary>
        public string XMLFile
        {
            get { return m_sXMLFile; }
            set { m_sXMLFile = value; }
        }
        #endregion XMLFile

        #region SendList 

        /// <summary>
        /// Gets and sets the records to be written to the send file
        /// </summary>
        public List<ItemRecord> SendList
        {
            get { return m_SendList; }
            set { m_SendList = value; }
        }
        #endregion
                

        #region Class Variable

        /// <summary>
        /// Empty until XMLFile is set; the writers and ReadSMTPXml open whatever path this holds.
        /// </summary>
        string m_sXMLFile = string.Empty;
        /// <summary>
        /// Starts empty, so CreateSendFile with no records set writes an Orders element holding
        /// only CreatorID.
        /// </summary>
        List<ItemRecord> m_SendList = new List<ItemRecord>();

        #endregion

        #region Constructor
                
        /// <summary>
        /// Constructor
        /// </summary>
        public XMLBuilder()
        {
        }
        
        #endregion
        
        #region Load Order from XML
        
        /// <summary>
        /// Load a send file from an xmlfile
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public List<Order> LoadOrdersFromXML(string File)
        {
            XmlDocument sendXmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            sendXmlDoc.XmlResolver = null;

            sendXmlDoc.Load(File);
            List<Order> retval = new List<Order>();

            // Only Order elements directly under the root Orders are read; the CreatorID element
            // written beside them is skipped.
            foreach (XmlElement node in sendXmlDoc.SelectNodes("/Orders/Order"))
            {
                Order oOrder = new Order();

                // SelectSingleNode returns null when a child is missing, so reading InnerText then
                // throws and the whole load fails; every listed child must be present.
                oOrder.OrdSent = node.SelectSingleNode("OrdSent").InnerText;
                oOrder.OrderNum = node.SelectSingleNode("OrderNum").InnerText;
                oOrder.PONumber = node.SelectSingleNode("PONumber").InnerText;
                oOrder.CustID = node.SelectSingleNode("CustID").InnerText;
                oOrder.OrderPrefix = node.SelectSingleNode("OrderPrefix").InnerText;



                // Lines are read in document order. The IsPORecord, RecNum, AnyScan, CodeType and
                // BinRef fields that CreateSendFile writes are not read back here.
                XmlNodeList ltRecs = node.SelectNodes("Line");

                foreach (XmlNode ltNode in ltRecs)
                {
                    OrderDetail ltDetail = new OrderDetail();

                    ltDetail.TimeStamp = ltNode.SelectSingleNode("TimeStamp").InnerText;
                    ltDetail.PartNum = ltNode.SelectSingleNode("PartNum").InnerText;
                    ltDetail.AltPartNum = ltNode.SelectSingleNode("AltPartNum").InnerText;
                    ltDetail.OrdQty = ltNode.SelectSingleNode("OrdQty").InnerText;
                    ltDetail.OrdDate = ltNode.SelectSingleNode("OrdDate").InnerText;
                    ltDetail.OrdTime = ltNode.SelectSingleNode("OrdTime").InnerText;
                    ltDetail.PkgQty = ltNode.SelectSingleNode("PkgQty").InnerText;
                    ltDetail.BinLoc = ltNode.SelectSingleNode("BinLoc").InnerText;
                    ltDetail.BadRecData = ltNode.SelectSingleNode("BadRecData").InnerText;
                    oOrder.AddOrdDetail(ltDetail);
                }
                retval.Add(oOrder);
            }
            return retval;
        }
        
        #endregion

        #region ReadSMTPXml

        /// <summary>
        /// Reading SMTP settings from XML files
        /// </summary>
        /// <param name="UserEmail"></param>
        /// <param name="Host"></param>
        /// <param name="Port"></param>
        /// <param name="UName"></param>
        /// <param name="PassWord"></param>        
        public void ReadSMTPXml(ref string UserEmail, ref string Host, ref int Port, ref string UName, ref string PassWord)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(m_sXMLFile);
            // Each value is the first child node of the first element with that name, so a missing
            // element or one with no text leads to a NullReferenceException.
            UserEmail = xmldoc.GetElementsByTagName("UserEmail")[0].ChildNodes[0].Value;
            Host = xmldoc.GetElementsByTagName("Host")[0].ChildNodes[0].Value;
            // Port must hold an integer, or Convert.ToInt32 throws a FormatException.
            Port = Convert.ToInt32( xmldoc.GetElementsByTagName("Port")[0].ChildNodes[0].Value);
            UName = xmldoc.GetElementsByTagName("UName")[0].ChildNodes[0].Value;
            PassWord = xmldoc.GetElementsByTagName("PassWord")[0].ChildNodes[0].Value;
        }
        
        #endregion

        #region CreateSMTPXml

        /// <summary>
        /// Writing SMTP settings to XML files
        /// </summary>
        /// <param name="UserEmail"></param>
        /// <param name="Host"></param>
        /// <param name="Port"></param>
        /// <param name="UName"></param>
        /// <param name="PassWord"></param>
        public void CreateSMTPXml(string UserEmail, string Host, int Port, string UName, string PassWord)
        {
            // These element names must match the ones ReadSMTPXml looks up. Any existing file at
            // XMLFile is overwritten.
            XmlTextWriter textWriter = new XmlTextWriter(m_sXMLFile, Encoding.UTF8);
            textWriter.WriteStartDocument();
            textWriter.WriteStartElement("SMTPSetting");
            textWriter.WriteElementString("UserEmail", UserEmail);
            textWriter.WriteElementString("Host", Host);
            textWriter.WriteElementString("Port", Port.ToString());
            textWriter.WriteElementString("UName", UName);
            textWriter.WriteElementString("PassWord", PassWord);
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Flush();
            textWriter.Close();
        }
        
        #endregion CreateSMTPXml

        #region CreateSendFile
        /// <summary>
        /// Create the send file from records
        /// </summary>
        public void CreateSendFile()
        {
            // Opening the writer creates the file at XMLFile or overwrites an existing one.
            XmlTextWriter textWriter = new XmlTextWriter(m_sXMLFile, Encoding.UTF8);
            // Holds the previous record's order number; it starts null, so a first record with a
            // non-null OrdNum opens an Order.
            string sOrdNum = null;
            textWriter.WriteStartDocument();
            textWriter.WriteComment("BinStock Order");
            textWriter.WriteStartElement("Orders");
            //creator
            textWriter.WriteElementString("CreatorID", "A");
            // Counts records seen, so a count above 1 means an Order element is already open.
            int iCnt = 0;
            foreach (ItemRecord rec in m_SendList)
            {
                iCnt++;
                // Grouping depends on SendList order: OrdNums A, B, A give three Order elements,
                // not two.
                if (sOrdNum != rec.OrdNum)
                {
                    //create missing end element
                    if (iCnt > 1)
                    {
                        // Closes the previous Order before a new one starts. For OrdNums A, A, B:
                        // record 1 opens Order A, record 2 only adds a Line, and record 3 (count
                        // 3) closes A and opens B.
                        textWriter.WriteEndElement();
                    }
                    //create new order
                    textWriter.WriteStartElement("Order");
                    //writer order data
                    string sDT = DateTime.Now.ToString("MM-dd-yy HH:mm:ss");
                    //hard coding to ordsent as using the Date and Time of file creation
                    //not when it was sent
                    textWriter.WriteElementString("OrdSent", sDT);                    
                    // Order-level fields come from the first record of each run; later records in
                    // the same run add only Line data.
                    textWriter.WriteElementString("OrderNum", rec.OrdNum);
                    textWriter.WriteElementString("PONumber", rec.PONumber);
                    textWriter.WriteElementString("CustID", rec.CustId);
                    textWriter.WriteElementString("OrderPrefix", rec.OrderPrefix);
                }
                //detail data
                textWriter.WriteStartElement("Line");
                textWriter.WriteElementString("TimeStamp", rec.TimeStamp);
                textWriter.WriteElementString("PartNum", rec.PartNum);
                textWriter.WriteElementString("AltPartNum", rec.AltPartNum);
                textWriter.WriteElementString("OrdQty", rec.OrdQty);
                textWriter.WriteElementString("OrdDate", rec.Date);
                textWriter.WriteElementString("OrdTime", rec.Time);
                textWriter.WriteElementString("PkgQty", rec.PkgQty);
                textWriter.WriteElementString("BinLoc", rec.Location);
                textWriter.WriteElementString("BadRecData", rec.BadRecordData);
                //add extra fields to block out locations during db build & clear
                textWriter.WriteElementString("IsPORecord",rec.IsPoRecord.ToString());
                textWriter.WriteElementString("RecNum",rec.RecNum.ToString());
                textWriter.WriteElementString("AnyScan", rec.AnyScan.ToString());
                textWriter.WriteElementString("CodeType", rec.CodeType);
                textWriter.WriteElementString("BinRef", rec.BinRef);
                // Closes the Line, so the next WriteEndElement in the loop always closes an Order.
                textWriter.WriteEndElement();
                // Saved after the Line is written, so the next record is compared with this one.
                sOrdNum = rec.OrdNum;
            }
            // Closes the last open Order, after which WriteEndDocument closes Orders. With an
            // empty SendList no Order was opened, so this closes Orders instead.
            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Flush();
            // Closing releases the file so it can be read or sent afterwards.
            textWriter.Close();
        }
        #endregion    
    }
}
