/*
 * Moves barcode scan data from a handheld scanner into an in-memory record list and a two-table
 * DataSet for display, and shows a colour-coded log in a RichTextBox. There are two paths for
 * reading data. One is a serial-port handshake whose reply lines arrive through the DataReceived
 * handler. The other is the csp2 library, driven synchronously by OPNstart. Both paths gather raw
 * lines in m_sb and then call BuildData, which parses the lines, assigns PO and order numbers, and
 * optionally consolidates duplicates. BuildData then appends the new records to m_RecordList and
 * rebuilds the DataSet through LoadItemRecords, which raises DataLoaded. XML files can also feed
 * records into the same list through LoadItemsFromFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Data;
using NorneNex;

namespace ScanSync
{
    /// <summary>
    /// Holds the serial settings as strings until OpenPort parses them, so an invalid value only
    /// fails when the port is opened.
    /// </summary>
    class CommunicationManager
    {
        #region Variable Declarations
        private string m_baudRate          = string.Empty;
        private string m_parity            = string.Empty;
        private string m_stopBits          = string.Empty;
        private string m_dataBits          = string.Empty;
        private string m_portName          = string.Empty;
        /// <summary>
        /// Remembers the last "port opened" line so that RefreshScreen can reprint it after
        /// clearing the window.
        /// </summary>
        private string m_sTimeStamp        = string.Empty;

        /// <summary>
        /// Buffer of raw scan lines for the current transfer, each ending in "\r\n". It is
        /// recreated by HandShakeStart and OPNstart, and must exist before any data arrives because
        /// the DataReceived handler and GetOPNData append to it.
        /// </summary>
        private StringBuilder m_sb;
        /// <summary>
        /// When true, SetOrderNumbers fills an empty PONumber with OrderPrefix + "-" + OrdNum. The
        /// one-argument constructor leaves it false.
        /// </summary>
        private bool m_bGenPONumber;

        /// <summary>
        /// Indexed by the numeric value of MessageType in DisplayData, so the two must stay in the
        /// same order: Incoming=0 gives Blue, Outgoing=1 Green, Normal=2 Black, Warning=3 Orange
        /// and Error=4 Red.
        /// </summary>
        private Color[] MessageColor       = { Color.Blue, Color.Green, Color.Black, Color.Orange, Color.Red, };
        private TransmissionType m_transType;
        /// <summary>
        /// A single port instance for the object's lifetime. Its DataReceived handler is attached
        /// once in each constructor.
        /// </summary>
        private SerialPort comPort         = new SerialPort();
        /// <summary>
        /// Accumulates every record loaded so far, from syncs and XML files. Both DataSet tables
        /// are always rebuilt from this list.
        /// </summary>
        private List<ItemRecord> m_RecordList = new List<ItemRecord>();
        /// <summary>
        /// Holds only the records parsed in the current transfer. BuildData edits this list before
        /// copying it into m_RecordList.
        /// </summary>
        private List<ItemRecord> m_NewRecordList  = new List<ItemRecord>();
        /// <summary>
        /// Holds the "ScanTable" and "ListTable" tables created by CreateDatasetSchema. ClearData
        /// and the load methods look these tables up by name.
        /// </summary>
        private DataSet m_ds = new DataSet();

        private RichTextBox m_displayWindow;

        public delegate void DataLoadedEventHandler();
        private DataLoadedEventHandler m_dataLoaded;
        public event DataLoadedEventHandler DataLoaded
        {
            // The add and remove accessors lock on the instance with Monitor, so subscriptions
            // made from different threads do not lose each other's handlers.
            add
            {
                System.Threading.Monitor.Enter(this);
                m_dataLoaded += value;
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                m_dataLoaded -= value;
                System.Threading.Monitor.Exit(this);
            }
        }

        public delegate void SyncStartEvent();
        private SyncStartEvent m_syncStart;
        /// <summary>
        /// Raised from BuildData after the new records are added to m_RecordList and before the
        /// tables are rebuilt.
        /// </summary>
        public event SyncStartEvent SyncStart
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                m_syncStart += value;
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                m_syncStart -= value;
                System.Threading.Monitor.Exit(this);
            }
        }    

        /// <summary>
        /// Write-only; it changes how later syncs fill missing PO numbers.
        /// </summary>
        public bool AutoGenPONumber
        {
            set { m_bGenPONumber = value; }
        }

        // List of parameter codes and titles for 219AB
        // http://www.opticon.co.jp/products/pdf/Communication_Protocol_2.0_Reference_Manual.pdf- Appendix C
        private ParamInfo[] Description = new ParamInfo[]
         {
             new ParamInfo("Code 39",31),
             new ParamInfo("UPC",9),
             new ParamInfo("Code128",8),
             new ParamInfo("Code 39 Full ASCII",54),
             new ParamInfo("UPC Supps",53),
             new ParamInfo("Convert  UPC E to A",41),
             new ParamInfo("Convert EAN8 to EAN13",42),
             new ParamInfo("Convert EAN8 to EAN13 Type",55),
             new ParamInfo("Send UPC A Check Digit",43),
             new ParamInfo("Send UPC E Check Digit",44),
             new ParamInfo("Code 39 Check Digit",46),
             new ParamInfo("Xmit Code 39 Check Digit",45),
             new ParamInfo("UPCE_ Preamble",37),
             new ParamInfo("UPCA_ Preamble",36),
             new ParamInfo("EAN 128",52),
             new ParamInfo("Coupon Code",56),
             new ParamInfo("I 2of5",58),
             new ParamInfo("I 2of5 Check Digit",65),
             new ParamInfo("Xmit I 2of5 Check Digit",64),
             new ParamInfo("Convert ITF14 to EAN 13",63),
             new ParamInfo("I 2of5 Length 1",59),
             new ParamInfo("I 2of5 Length 2",60),
             new ParamInfo("D 2of5",57),
             new ParamInfo("D 2of5  Length 1",61),
             new ParamInfo("D 2of5  Length 2",62),
             new ParamInfo("Upcean Security Level",47),
             new ParamInfo("UPC/EAN Supplemental Redundancy",48),
             new ParamInfo("Scanner On-Time",17),
             new ParamInfo("Comm Awake Time",32),
             new ParamInfo("Baud Rate ",13),
             new ParamInfo("Baud Switch Delay",29),
             new ParamInfo("Reset Baud Rates",28),
             new ParamInfo("Reject Redundant Barcode",4),
             new ParamInfo("Host Connect Beep ",10),
             new ParamInfo("Host Complete Beep",11),
             new ParamInfo("Low-Battery Indication",7),
             new ParamInfo("Auto_Clear",15),
             new ParamInfo("Delete_Enable",33),
             new ParamInfo("Data Protection",49),
             new ParamInfo("Memory Full Indication",50),
             new ParamInfo("Memory Low Indication",51),
             new ParamInfo("Max Barcode Len",34),
             new ParamInfo("Good Decode LED On Time",30),
             new ParamInfo("Store_RTC ",35),
             new ParamInfo("ASCII mode",79),
             new ParamInfo("Buzzer Volume",2),
             new ParamInfo("Buzzer On",87),
             new ParamInfo("Buzzer Toggle",85),
             new ParamInfo("Buzzer Auto On",86),
             new ParamInfo("RSS",20)
         };
        #endregion

        #region Public Properties

        /// <summary>
        /// LoadItemRecords replaces m_RecordList with a sorted list, so a reference taken from this
        /// getter before a load no longer sees later additions.
        /// </summary>
        public List<ItemRecord> RecordList
        {
            get { return m_RecordList; }
            set { m_RecordList = value; }
        }

        /// <summary>
        /// Exposes the live DataSet. Its tables are cleared and refilled on every load rather than
        /// replaced.
        /// </summary>
        public DataSet dataSet
        {
            get { return m_ds; }
        }

        public string BaudRate
        {
            get { return m_baudRate; }
            set { m_baudRate = value; }
        }

        public string Parity
        {
            get { return m_parity; }
            set { m_parity = value; }
        }

        public string StopBits
        {
            get { return m_stopBits; }
            set { m_stopBits = value; }
        }

        public string DataBits
        {
            get { return m_dataBits; }
            set { m_dataBits = value; }
        }

        public string PortName
        {
            get { return m_portName; }
            set { m_portName = value; }
        }

        public TransmissionType CurrentTransmissionType
        {
            get { return m_transType; }
            set { m_transType = value; }
        }

        public RichTextBox DisplayWindow
        {
            get { return m_displayWindow; }
            set { m_displayWindow = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor to set the properties of our Serial Port Communicator
        /// </summary>
        /// <param name="baud">Baud Rate as string</param>
        /// <param name="par">Parity as string</param>
        /// <param name="sBits">StopBits as string</param>
        /// <param name="dBits">DataBits as string</param>
        /// <param name="name">Port Name as string</param>
        /// <param name="rtb">RichTextBox reference for display window</param>
        public CommunicationManager(string baud, string par, string sBits, string dBits, string name, RichTextBox rtb, bool AutoGenPONumber)
        {
            // Stores the settings only. The port is not configured or opened until OpenPort runs.
            m_baudRate = baud;
            m_parity = par;
            m_stopBits = sBits;
            m_dataBits = dBits;
            m_portName = name;
            m_displayWindow = rtb;
            m_bGenPONumber = AutoGenPONumber;
            // The tables must exist before ClearData or LoadDataset look them up by name.
            CreateDatasetSchema();
            //Subscribe to the DataReceived Event
            comPort.DataReceived += new SerialDataReceivedEventHandler(comPort_DataReceived);
        }

        /// <summary>
        /// Comstructor to set our Serial Port Communicators display window.
        /// Use Default values for all other properties
        /// </summary>
        /// <param name="rtb">RichTextBox reference for display window</param>
        public CommunicationManager(RichTextBox rtb)
        {
            // Defaults used when only a display window is given. StopBits "1" and Parity "None"
            // must parse as enum member names in OpenPort.
            m_baudRate = "57600";
            m_parity = "None";
            m_stopBits = "1";
            m_dataBits = "8";
            m_portName = "COM8";
            m_displayWindow = rtb;
            CreateDatasetSchema();

            //Subscribe to the DataReceived Event
            comPort.DataReceived += new SerialDataReceivedEventHandler(comPort_DataReceived);
        }


        /// <summary>
        /// Method to Open a COM port
        /// </summary>
        public void OpenPort()
        {
            try
            {
                // A SerialPort cannot change its PortName while open, so the port is closed before
                // the new settings are applied.
                if (comPort.IsOpen) comPort.Close();
                //set selected properties on our COM Port
                comPort.BaudRate    = Int32.Parse(m_baudRate);                            //BaudRate
                comPort.DataBits    = Int32.Parse(m_dataBits);                            //DataBits
                // Enum.Parse accepts a member name or a number, so "1" gives StopBits.One and
                // "None" gives Parity.None.
                comPort.StopBits    = (StopBits)Enum.Parse(typeof(StopBits),  m_stopBits);//StopBits
                comPort.Parity      = (Parity)Enum.Parse(typeof(Parity),      m_parity);  //Parity
                comPort.PortName    = m_portName;                                         //PortName
                comPort.DtrEnable   = true;
                comPort.RtsEnable   = true;
                comPort.NewLine     = "?";

                //open the port
                comPort.Open();
                // DateTime.Now is formatted with the current culture. The same string is also kept
                // for RefreshScreen.
                m_sTimeStamp = "Port " + m_portName + " opened at " + DateTime.Now + "\r\n";
                DisplayData(MessageType.Normal, m_sTimeStamp);

            }
            catch (Exception ex)
            {
                // The error text is shown here, and the rethrown exception carries no message.
                // HandShakeStart catches it and stops before anything is written.
                DisplayData(MessageType.Error, ex.Message + "\r\n");
                throw new Exception();
            }
        }

        public void ClearData()
        {
            // Empties both tables but leaves m_RecordList untouched, so the next load shows every
            // accumulated record again.
            m_ds.Tables["ScanTable"].Clear();
            m_ds.Tables["ListTable"].Clear();
        }

        public void HandShakeStart()
        {
            try
            {
                OpenPort();
            }
            catch (Exception ex)
            {
                DisplayData(MessageType.Error, ex.Message + "\r\n");
                return;
            }

            // Resets the per-transfer buffer and list before the device is asked to start. The
            // replies then flow through comPort_DataReceived.
            m_sb = new StringBuilder();
            m_NewRecordList.Clear();
            // Starts the serial handshake. When the echo containing "HSSTART:OK" comes back, the
            // receive handler replies with ";ASCII?".
            comPort.Write(";HSSTART?");
            System.Diagnostics.Trace.WriteLine(";HSSTART?");
        }

        #endregion

        #region OPNActions
        // Data commands for the OPN
        // should take advantage of fact that calls are synchronos
        // http://www.opticon.co.jp/products/pdf/Communication_Protocol_2.0_Reference_Manual.pdf- Appendix B
        public void OPNstart()
        {
            // Frees the serial port before the csp2 library opens its own connection to the
            // device.
            ClosePort();

            int nResult = 0;
            try
            {
                // Tries the port number stored in settings first. A thrown exception or a non-zero
                // result from Init or Interrogate falls back to scanning every port.
                nResult = Opticon.csp2.Init(Convert.ToInt16(Properties.Settings.Default.OPNPortNum));
                if (nResult == 0) nResult = Opticon.csp2.Interrogate();
            }
            catch (Exception ex)
            {
                try
                {
                    // If the scan finds a port, nResult is still 0 from its initialisation, so
                    // execution continues with the transfer.
                    GetOPNPort();
                }
                catch
                {
                    DisplayData(MessageType.Error, ex.Message);
                    return;
                }
            }

            if(nResult!=0)
            {
                try
                {
                    GetOPNPort();
                }
                catch
                {
                    DisplayData(MessageType.Error, "Port Failure\r\n");
                    return;
                }
            }


            m_sb = new StringBuilder();
            m_NewRecordList.Clear();
            DisplayData(MessageType.Normal, "Starting Data Transfer at " + DateTime.Now + "\r\n");

            // BuildData runs even when the read fails. With an empty buffer it adds no records but
            // still rebuilds the tables and raises SyncStart and DataLoaded.
            bool bRead = GetOPNData();
            BuildData();

            int nBadItems = 0;
            // A record counts as bad when its BadRecordData is not empty. Any bad record keeps the
            // scanner's data in place so the scan can be read again.
            foreach (ItemRecord ir in m_NewRecordList)
            {
                if (ir.BadRecordData != "") nBadItems++;
            }

            if (nBadItems != 0)
            {
                System.Windows.Forms.MessageBox.Show(nBadItems.ToString() + " scan items had errors!\r\nScanner has not been cleared\r\n" +
                    "To clear all data in the OPN Scanner press and hold the small button for at least 6 seconds.", "Problem Has Occured", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Scans that were not read stay on the scanner.
            if (!bRead) return;

            // After Getting Data from OPN clear the scan data
            int err = Opticon.csp2.ClearData();
            // The scanner is cleared only after a successful read with no bad records. The return
            // codes of ClearData and Restore are not checked.
            err = Opticon.csp2.Restore();

        }

        /// <summary>
        /// Finds the scanner by trying every serial port name. For example, "COM8" gives 8 after
        /// the first three characters are dropped. The first port where Interrogate returns 0 is
        /// stored in the in-memory settings; if none answers, an exception is thrown.
        /// </summary>
        private void GetOPNPort()
        {
            string[] ports = SerialPort.GetPortNames();
            int nResult;
            int port;
            foreach (string s in ports)
            {
                port = Convert.ToInt16(s.Substring(3));
                nResult = Opticon.csp2.Init(port);
                // Only the Interrogate result decides success, because the Init result is
                // overwritten.
                nResult = Opticon.csp2.Interrogate();
                if (nResult == 0)
                {
                    Properties.Settings.Default.OPNPortNum = port.ToString();
                    return;
                }
            }
            throw new Exception();
        }


        /// <summary>
        /// Runs the whole csp2 exchange in a fixed order: interrogate, set the maximum barcode
        /// length, run a polling cycle, check the device licence, print device info, check for
        /// data, dump the raw bytes, then read the packets into m_sb. It returns false at the first
        /// failing step, and true only when the packets were read.
        /// </summary>
        public bool GetOPNData()
        {
            // Setup access to OPN
            int nResult;
            string sMsg = string.Empty;
            nResult = Opticon.csp2.SetDebugMode(1);
            nResult = Opticon.csp2.Interrogate();
            if (nResult != 0)
            {
                DisplayData(MessageType.Error, "Request response failed!\r\n");
                return false;
            }

            // Set maximum barcode length to 60 characters
            // This is arbitrary- I picked out some long barcodes
            // to see what their length was
            byte[] maxLengthData = new byte[]{0x3C};
            // Parameter code 34 matches "Max Barcode Len" in the Description table. 0x3C is 60.
            nResult = Opticon.csp2.SetParam(34, maxLengthData, 1);
            if (nResult != 0)
            {
                DisplayData(MessageType.Error, "Setting Barcode Max Length Failed!\r\n");
                return false;
            }


            // Mentioned in sample software- 
            // don't make any other library calls while polling
            nResult = Opticon.csp2.StartPolling(new Opticon.csp2.csp2CallBackFunction(this.CallbackFunction));
            if (nResult != 0)
            {
                DisplayData(MessageType.Error, "Start Polling failed!\r\n");
                return false;
            }

            // Enable polling
            nResult = Opticon.csp2.EnablePolling();
            if (nResult != 0)
            {
                DisplayData(MessageType.Error, "Enable Polling failed!\r\n");
                return false;
            }

            // Disable polling
            nResult = Opticon.csp2.DisablePolling();
            if (nResult != 0)
            {
                System.Diagnostics.Trace.WriteLine(" Fail!");
                DisplayData(MessageType.Error, "Disable Polling failed!\r\n");
                return false;
            }

            // Stop polling
            nResult = Opticon.csp2.StopPolling();
            if (nResult != 0)
            {
                DisplayData(MessageType.Error, "Stop Polling failed!\r\n");
                return false;
            }

            // Check if Device ID is registered
            string sDevice;
            nResult = Opticon.csp2.GetDeviceId(out sDevice);
            // A device whose ID OPNLicense rejects is refused before any scan data is read.
            bool b = OPNLicense.CheckLicense(sDevice);
            if (b == false)
            {
                sMsg = "Device ID: " + sDevice + " is not registered!\r\n";
                DisplayData(MessageType.Error, sMsg);
                return false;
            }
            DisplayData(MessageType.Incoming, "Device ID: " + sDevice + "\r\n");

            // Lets get some misc info on the OPN and print it out for the heck of it
            DisplayData(MessageType.Incoming, string.Format("Protocol: {0}", Opticon.csp2.GetProtocol()) + "\r\n");
            DisplayData(MessageType.Incoming, string.Format("SystemStatus: {0}", Opticon.csp2.GetSystemStatus()) + "\r\n");
            System.Text.StringBuilder sb;
            sb = new StringBuilder(256);
            Opticon.csp2.GetSwVersion(sb, 256);
            DisplayData(MessageType.Incoming, string.Format("Software version: {0}", sb) + "\r\n");

            // See if there's any scan data to process
            nResult = Opticon.csp2.DataAvailable();
            // DataAvailable reports failure with a negative value and an empty scanner with 0.
            // Both return false, so OPNstart will not clear the scanner.
            if (nResult < 0)
            {
                DisplayData(MessageType.Error, "Data Available failed!\r\n");
                return false;
            }
            else if (nResult == 0)
            {
                DisplayData(MessageType.Warning, "No Data Available!\r\n");
                return false;
            }

            // There is data so lets request it
            byte[] data = new byte[2000];
            Opticon.csp2.WakeUp();
            Opticon.csp2.Interrogate();
            // The first read into a 2000-byte buffer only measures the size. The data is read
            // again into an array of exactly that size for a trace dump of 16 hex bytes per line,
            // for example "3A,0D,".
            int bytesRead = Opticon.csp2.ReadRawData(data, data.Length);
            StringBuilder strb = new StringBuilder(100);

            // If we got data then let's print it out for the heck of it
            if (bytesRead > 0)
            {
                data = new byte[bytesRead];
                nResult = Opticon.csp2.ReadRawData(data, bytesRead);
                for (int j = 0; j < bytesRead; ++j)
                {
                    if (j % 16 == 0)
                    {
                        strb.AppendLine("");
                    }
                    strb.AppendFormat("{0:X02},", data[j]);
                }
                System.Diagnostics.Trace.WriteLine(strb);
            }
            else
            {
                System.Diagnostics.Trace.WriteLine(string.Format(" Fail! {0}", bytesRead));
            }

            // ReadData returns the number of packets, which GetPacket then indexes from 0.
            nResult = Opticon.csp2.ReadData();
            if (nResult < 0)
            {
                DisplayData(MessageType.Warning, "Read Data failed!\r\n");
                return false;
            }

            int nPackets = nResult;
            DisplayData(MessageType.Normal, "*** Raw Scan Data ***\r\n");
            string s;
            for (int i = 0; i < nPackets; ++i)
            {
                Opticon.csp2.BarCodeDataPacket packet;
                nResult = Opticon.csp2.GetPacket(out packet, i);
                // Builds one fixed layout per scan: the barcode padded to 100 characters, a
                // literal "1" field, then the time and date as "HH:mm:ss,MM/dd/yyyy". AppendLine
                // ends each line with the line separator that CreateRecords splits on.
                s = packet.strBarData.PadRight(100);
                s += ",      1,";
                s += packet.dtTimestamp.ToString("HH:mm:ss,MM/dd/yyyy");
                m_sb.AppendLine(s);
                DisplayData(MessageType.Outgoing, s+ "\r\n" );
            }

            return true;
        }
        #endregion

        public void CreateRecordsFromXML(string sFile)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;
            try
            {
                doc.Load(sFile);
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept.
                throw new Exception(ex.Message);
            }

            XmlNodeList list = null;
            list = doc.GetElementsByTagName("Order");
            // Each Line becomes a record carrying its Order's header fields: CreateSendFile's
            // mapping, reversed. Nothing is added unless the whole file reads.
            List<ItemRecord> records = new List<ItemRecord>();
            foreach (XmlNode nodex in list)
            {
                foreach (XmlNode line in nodex.SelectNodes("Line"))
                {
                    ItemRecord rec = new ItemRecord();
                    // The XmlNode indexer returns null for a missing child element, so any missing
                    // field throws here. Because records are collected first, that happens before
                    // m_RecordList changes.
                    rec.OrdNum = nodex["OrderNum"].InnerText;
                    rec.PONumber = nodex["PONumber"].InnerText;
                    rec.CustId = nodex["CustID"].InnerText;
                    rec.OrderPrefix = nodex["OrderPrefix"].InnerText;
                    rec.TimeStamp = line["TimeStamp"].InnerText;
                    rec.PartNum = line["PartNum"].InnerText;
                    rec.AltPartNum = line["AltPartNum"].InnerText;
                    rec.OrdQty = line["OrdQty"].InnerText;
                    rec.Date = line["OrdDate"].InnerText;
                    rec.Time = line["OrdTime"].InnerText;
                    rec.PkgQty = line["PkgQty"].InnerText;
                    rec.Location = line["BinLoc"].InnerText;
                    rec.BadRecordData = line["BadRecData"].InnerText;
                    // Convert.ToBoolean and Convert.ToInt32 throw on text such as "yes" or "",
                    // which also stops the whole file.
                    rec.IsPoRecord = Convert.ToBoolean(line["IsPORecord"].InnerText);
                    rec.RecNum = Convert.ToInt32(line["RecNum"].InnerText);
                    rec.AnyScan = Convert.ToBoolean(line["AnyScan"].InnerText);
                    rec.CodeType = line["CodeType"].InnerText;
                    rec.BinRef = line["BinRef"].InnerText;
                    records.Add(rec);
                }
            }
            // The new records are appended, not substituted. RecNum values read here are
            // overwritten when LoadDataset renumbers the list.
            m_RecordList.AddRange(records);


        }

        public void ClosePort()
        {
            if (comPort.IsOpen)
            {
                comPort.Close();
            }
        }

        public void RefreshScreen()
        {
            m_displayWindow.ResetText();
            DisplayData(MessageType.Normal, m_sTimeStamp);
        }
        public void ShowDetails()
        {
            m_displayWindow.Visible = true;
        }

        public void HideDetails()
        {
            m_displayWindow.Visible = false;
        }

        /// <summary>
        /// The order matters: the records are added first, then the tables are emptied and refilled
        /// from the full list.
        /// </summary>
        public void LoadItemsFromFile(string sFile)
        {
            CreateRecordsFromXML(sFile);
            ClearData();
            LoadItemRecords();
        }

        /// <summary>
        /// Sorts by OrdNum and then TimeStamp so that all lines of one order are next to each
        /// other. BuildOrders relies on this to add exactly one ListTable row per order.
        /// </summary>
        public void LoadItemRecords()
        {
            List<NortaTia.SortPropOrFieldAndDirection> sorting = new List<NortaTia.SortPropOrFieldAndDirection>();
            sorting.Add(new NortaTia.SortPropOrFieldAndDirection("OrdNum", false));
            sorting.Add(new NortaTia.SortPropOrFieldAndDirection("TimeStamp", false));
            m_RecordList = NortaTia.Sorting.MultiSort<ItemRecord>(m_RecordList, sorting);
            BuildOrders();
            LoadDataset();
            FireDataLoadedEvent();
        }

        /// <summary>
        /// Runs on the serial port's worker thread. Each call reads one byte, then either ends the
        /// transfer or reads up to the next "\n", and adds the line to m_sb. A byte of 255 is
        /// dropped without reading further.
        /// </summary>
        private void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte b = (byte)comPort.ReadByte();
            if (b == 255)
            {
                return;
            }

            if (b == 4)
            {
                // Byte 4 ends the transfer. The handshake is closed, the buffered lines are parsed
                // through BuildData, and bad records are reported. The DataLoaded handlers then
                // run on this worker thread.
                comPort.Write(";HSEND?");
                DisplayData(MessageType.Warning, "Complete!\r\n");
                BuildData();
                int nBadItems = 0;
                foreach (ItemRecord ir in m_NewRecordList)
                {
                    if (ir.BadRecordData != "") nBadItems++;
                }

                if (nBadItems != 0)
                {
                    System.Windows.Forms.MessageBox.Show(nBadItems.ToString() + " scan items had errors!\r\n", "Problem Has Occured", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return;
            }

            // get the first byte of data in char form
            char ch = Convert.ToChar(b);
            string s;
            try
            {
                // Get the rest of data using the stop character "\n"
                s = comPort.ReadTo("\n");
            }
            catch
            {
                return;
            }
            // add them together to get our string
            s = ch + s;
            int nIndex;
            // The handshake echo is never stored as data. Only a reply containing "HSSTART:OK"
            // moves the exchange on to the ASCII request.
            nIndex = s.IndexOf("HSSTART?");
            if (nIndex != -1)
            {
                nIndex = s.IndexOf("HSSTART:OK");
                if (nIndex != -1)
                {
                    DisplayData(MessageType.Warning, "Starting Data Transfer at " + DateTime.Now + "\r\n");

                    comPort.Write(";ASCII?");
                }
                return;
            }

            nIndex = s.IndexOf("ASCII?");
            if (nIndex != -1)
            {
                // Drops the first six characters, the length of "ASCII?", from the line that
                // carries that text.
                s = s.Substring(6);
                s += "\n";
            }
            else
            {
                s += "\n";
            }

            System.Diagnostics.Trace.WriteLine(s);
            DisplayData(MessageType.Outgoing, s.ToString());
            // Appends to the buffer created by HandShakeStart. Data arriving before that call
            // would find m_sb null.
            m_sb.Append(s);
        }

        /// <summary>
        /// Turns the buffered lines into records and shapes them in order: parse, carry PO numbers,
        /// number orders, and optionally consolidate. It then appends the new records to the full
        /// list and rebuilds the tables.
        /// </summary>
        public void BuildData()
        {
               CreateRecords(m_sb);

               string sPONumber = string.Empty;
               ArrayList alPOPointers = new ArrayList();
               int e = -1;
               // A PO record sets the PO number for every later item until the next PO record. For
               // example, [PO A, x, y, PO B, z] gives x and y the number A and z the number B.
               // Items before the first PO record get an empty string.
               foreach (ItemRecord item in m_NewRecordList)
               {
                   e++;
                   if (item.IsPoRecord)
                   {
                       sPONumber = item.PONumber;
                       alPOPointers.Add(e);
                   }
                   else
                   {
                       item.PONumber = sPONumber;
                   }
               }

               // remove po records
               e = alPOPointers.Count - 1;
               // Removes the PO records from the last index to the first, so earlier positions
               // stay valid. In the example above, index 3 is removed before index 0.
               for (; e > -1; --e)
               {
                   m_NewRecordList.RemoveAt(Convert.ToInt32(alPOPointers[e].ToString()));
               }

               // Must run after the PO numbers are filled, because order grouping uses CustId +
               // PONumber, and before Consolidate, whose key includes OrdNum.
               SetOrderNumbers();


               // now lets check for consolidations
               if (Properties.Settings.Default.Consolidate) Consolidate();

               foreach (ItemRecord item in m_NewRecordList)
               {
                   m_RecordList.Add(item);
               }

               // Lets signal that we synced successfully!
               if (m_syncStart != null) m_syncStart.Invoke();

               // Rebuilds from the whole accumulated list, not only this transfer.
               ClearData();
               LoadItemRecords();
        }

        private void AppendStringToFile(string sText)
        {
            FileManager f = new FileManager();
            string sMiscFile = f.GetMiscFile();
            // Opens the file in append mode, so the text is added after the existing content.
            StreamWriter sr = new StreamWriter(sMiscFile, true);
            sr.Write(sText);
            sr.Close();
        }

        private void SortListByOrdNum()
        {
            m_RecordList.Sort(delegate(ItemRecord p1, ItemRecord p2)
            {
                return p1.OrdNum.CompareTo(p2.OrdNum);
            });
        }

        private void FireDataLoadedEvent()
        {
            if (m_dataLoaded != null) m_dataLoaded();
        }

        /// <summary>
        /// Numbers the good records of this transfer from a stored counter. The number goes up by
        /// one whenever CustId + PONumber differs from the previous good record. For example, a
        /// stored 120 gives pairs (C1,P1),(C1,P1),(C2,P1) the numbers 00120, 00120 and 00121, and
        /// 121 is saved back. Bad records get no number and do not break a run.
        /// </summary>
        private void SetOrderNumbers()
        {
            Utility u = new Utility();
           
            string sNum=string.Empty;
            try
            {
                sNum = u.GetUniqueNumber();
            }
            catch
            {
                throw new Exception("Error getting unique order number!");
            }

            int nNum = Convert.ToInt32(sNum);
            // Decremented so that the first change of key raises it back to the number that was
            // read.
            nNum--;

            // Order numbers are kept in a sequential order so that when consolodation occurs there will
            // not be any order numbers not used.
            // Keep in mind that an entire psoted file/sync will contain only one Order Number.
            // This is so a psotable file can be reviewed before posting and if there are any errors
            // just corrected and redownloaded.
            string ordNum = string.Empty;
            foreach (ItemRecord item in m_NewRecordList)
            {
                if (item.BadRecordData == "")
                {
                    if(item.CustId+item.PONumber != ordNum)
                    {
                        nNum++;
                        ordNum = item.CustId + item.PONumber;
                    }

                    item.OrdNum = nNum.ToString("00000");
                    // The group key was already taken from the empty PONumber, so the generated
                    // value, such as "PFX-00120", does not change the grouping.
                    if (item.PONumber == "" && m_bGenPONumber) item.PONumber = item.OrderPrefix + "-" + item.OrdNum;

                }
            }

            try
            {
                // Saves the last number handed out. The next sync reads it back and starts after
                // it.
                u.UpdateUniqueNumber(nNum);
            }
            catch
            {
                throw new Exception("Error updating unique number!");
            }
        }


        /// <summary>
        /// Merges good records whose PartNum, AltPartNum, Location and OrdNum are the same. The
        /// quantity is summed into the first one seen and the later ones are deleted. For example,
        /// quantities "2" and "3" become "5" on the first record. An empty quantity counts as 0.
        /// </summary>
        private void Consolidate()
        {
            int ptr = -1;
            int dicPtr;

            float newQty;
            string key;
            ArrayList consolidate = new ArrayList();
            Dictionary<string, int> dic = new Dictionary<string, int>();

            foreach (ItemRecord item in m_NewRecordList)
            {
                // ptr is the record's own index in m_NewRecordList, bad records included.
                ptr++;
                if (item.BadRecordData == "")
                {
                    key = item.PartNum + item.AltPartNum + item.Location + item.OrdNum;
                    newQty = item.OrdQty == "" ? 0 : Convert.ToSingle(item.OrdQty);

                    try
                    {
                        // Will fail with exception
                        // if key already exists in which case
                        // we get it using TryGetValue and add
                        // its qty value.
                        // if not, then its a new part# and we store it in our dictionary
                        dic.Add(key, ptr);
                    }
                    catch
                    {
                        if (dic.TryGetValue(key, out dicPtr))
                        {
                            string sQty = m_NewRecordList[dicPtr].OrdQty;
                            if (sQty == "") sQty = "0"; //if nr it will throw an error
                            float f = Convert.ToSingle(sQty);
                            f = f + newQty;
                            m_NewRecordList[dicPtr].OrdQty = f.ToString();
                            consolidate.Add(ptr); //Store this index so we can delete it after deciding not to ...
                        }
                    }
                }
            }
            //.. remove it from our list of records.
            ptr = consolidate.Count - 1;
            // Deletes from the highest index down, so the indices collected earlier still point at
            // the right records.
            for (; ptr > -1; --ptr)
            {
                m_NewRecordList.RemoveAt(Convert.ToInt32(consolidate[ptr].ToString()));
            }
        }


        /// <summary>
        /// Adds a ListTable row each time OrdNum changes from the previous record. This gives one
        /// row per order only because LoadItemRecords sorted the list first. Rows.Add with three
        /// values leaves LineCount at its default.
        /// </summary>
        private void BuildOrders()
        {
                string sOrderNumber = string.Empty;
                DataTable dt;
                foreach (ItemRecord item in m_RecordList)
                {

                    if (item.OrdNum != sOrderNumber)
                    {
                        sOrderNumber = item.OrdNum;
                        dt = m_ds.Tables["ListTable"];
                        dt.Rows.Add(new object[] { item.OrdNum, item.CustId, item.PONumber });
                    }
                }
        }


        /// <summary>
        /// RecNum is reassigned 1, 2, 3 and so on in sorted order on every load. The array
        /// positions must match the column order set in CreateDatasetSchema.
        /// </summary>
        private void LoadDataset()
        {
            DataTable dt = m_ds.Tables["ScanTable"];
            int nRec = 0;
            foreach (ItemRecord item in m_RecordList)
            {
                nRec++;
                item.RecNum = nRec;
                dt.Rows.Add(new object[] { item.AltPartNum, item.PartNum, item.SellDesc, item.OrdQty, item.PkgQty, item.Location, item.TimeStamp, item.OrdNum,  
                                                  item.PONumber, item.CustId, item.Date, item.Time, item.BadRecordData, item.IsPoRecord, nRec});
            }
        }

        private void WriteToOutput()
        {
            foreach (ItemRecord item in m_RecordList)
            {
                if (item.IsPoRecord == true)
                {
                    Trace.WriteLine("*****NEW PO RECORD*******");
                    Trace.WriteLine("PONumber: " + item.PONumber);
                }
                else
                {
                    Trace.WriteLine("*****NEW RECORD*******");
                    Trace.WriteLine("PONumber: " + item.PONumber);
                    Trace.WriteLine("CustID: " + item.CustId);
                    Trace.WriteLine("AltPart: " + item.AltPartNum);
                    Trace.WriteLine("Internal Number: " + item.PartNum);
                    Trace.WriteLine("Location: " + item.Location);
                    Trace.WriteLine("Pkg Qty: " + item.PkgQty);
                    Trace.WriteLine("Ord Qty: " + item.OrdQty);
                    Trace.WriteLine("Time Stamp: " + item.TimeStamp);
                    Trace.WriteLine("DateRef: " + item.DateRef.ToString());
                    Trace.WriteLine("Bad Rec: " + item.BadRecordData);
                }
            }
        }

        /// <summary>
        /// Splits the buffer on "\r\n" and skips empty pieces, such as the one after the final line
        /// break. The ItemRecord constructor parses each piece, and a non-empty BadRecordData marks
        /// a line it rejected.
        /// </summary>
        private void CreateRecords(StringBuilder sb)
        {
            string[] message = Regex.Split(sb.ToString(), "\r\n");
            DisplayData(MessageType.Normal, "*** Processed Records *** " + DateTime.Now + "\r\n");
            for (int i = 0; i < message.Length; ++i)
            {
                if (message[i].Length != 0)
                {
                    ItemRecord temp = new ItemRecord(message[i]);
                    m_NewRecordList.Add(temp);
                    if (temp.BadRecordData != "")
                    {
                        DisplayData(MessageType.Error, "ERROR: " + temp.BadRecordData + "\r\n");
                    }
                    else
                    {
                        DisplayData(MessageType.Outgoing, "ADDED: Product Code:" + temp.PartNum + "  Alternate Code: " + temp.AltPartNum + "\r\n");
                    }
                }
            }
            DisplayData(MessageType.Normal, "End Data Transfer at " + DateTime.Now + "\r\n\r\n");
        }

        [STAThread]
        public void DisplayData(MessageType type, string msg)
        {

            // Invoke runs the update on the window's UI thread and waits for it. This lets the
            // serial worker thread and the csp2 path both log through this method.
            this.m_displayWindow.Invoke(new EventHandler(delegate
            {
                // Replaces any current selection with nothing, so the bold font and the colour
                // apply to the text appended next.
                m_displayWindow.SelectedText = string.Empty;
                m_displayWindow.SelectionFont = new Font(m_displayWindow.SelectionFont, FontStyle.Bold);
                m_displayWindow.SelectionColor = MessageColor[(int)type];
                m_displayWindow.AppendText(msg);
                m_displayWindow.ScrollToCaret();
            }));
        }

        /// <summary>
        /// Only the column positions and names are defined, with every column left at the default
        /// string type. LoadDataset and BuildOrders fill rows by position, so their value order
        /// must follow these columns.
        /// </summary>
        private void CreateDatasetSchema()
        {
            DataTable dt = m_ds.Tables.Add("ScanTable");

            dt.Columns.Add("AltPartNum");
            dt.Columns.Add("PartNum");
            dt.Columns.Add("SellDesc");
            dt.Columns.Add("OrdQty");

            dt.Columns.Add("PkgQty");
            dt.Columns.Add("Location");
            dt.Columns.Add("TimeStamp");
            dt.Columns.Add("OrderNum");

            dt.Columns.Add("PONumber");
            dt.Columns.Add("CustID");
            dt.Columns.Add("OrdDate");
            dt.Columns.Add("OrdTime");

            dt.Columns.Add("BadRec");
            dt.Columns.Add("IsPORecord");
            dt.Columns.Add("RecNum");


            dt = m_ds.Tables.Add("ListTable");

            dt.Columns.Add("OrderNum");
            dt.Columns.Add("CustID");
            dt.Columns.Add("PONumber");
            dt.Columns.Add("LineCount");

        }

        #region OPN Callback Functions

        /// <summary>
        /// Passed to StartPolling. It only writes a trace line.
        /// </summary>
        private void CallbackFunction()
        {

            System.Diagnostics.Trace.WriteLine("OPN-2001 Connected");
        }
        #endregion

        #region Public Enumerations
        public enum TransmissionType { Text, Hex };
        /// <summary>
        /// The numeric order of these values indexes MessageColor.
        /// </summary>
        public enum MessageType { Incoming, Outgoing, Normal, Warning, Error };
        #endregion
    }
}
