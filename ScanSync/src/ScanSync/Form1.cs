/*
 * Form1 connects the menu to one CommunicationManager. The constructor builds that manager from
 * fixed serial strings and the saved port name, and its two tables feed the grids. Most handlers
 * hand their work to RunJob as a delegate, so a failure becomes a message box and the app keeps
 * running. Handlers that need a file go through ChooseFile and stop when it returns null. The
 * manager's events may arrive on another thread, so they are sent back to the UI thread before
 * they touch controls. The settings handlers prompt one field at a time and write nothing unless
 * every prompt is confirmed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Printing;

namespace ScanSync
{
    /// <summary>
    /// The main window: the orders and scan lines of one CommunicationManager, its details
    /// window, and a menu item for each job.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The one manager for the form's lifetime; its port is closed when the form closes.
        /// </summary>
        private CommunicationManager m_comm;

        public Form1()
        {
            InitializeComponent();
            m_comm = new CommunicationManager("57600", "None", "1", "8", Properties.Settings.Default.PortName, rtbDetails, false);
            m_comm.DataLoaded += new CommunicationManager.DataLoadedEventHandler(comm_DataLoaded);
            m_comm.SyncStart += new CommunicationManager.SyncStartEvent(comm_SyncStart);
            // The grids bind to the manager's own tables by name, so a later refresh of the
            // binding shows whatever those tables hold now.
            dgvOrders.DataSource = m_comm.dataSet.Tables["ListTable"];
            dgvScans.DataSource = m_comm.dataSet.Tables["ScanTable"];
        }

        #region helpers
        /// <summary>
        /// Runs one job; an exception out of it is shown to the user.
        /// </summary>
        private void RunJob(Action job)
        {
            // Every exception is caught, so the handler returns normally; any change the job made
            // before it failed stays in place.
            try
            {
                job();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Scan Sync", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for a file; null when cancelled.
        /// </summary>
        private static string ChooseFile(FileDialog dialog)
        {
            // The using block disposes the dialog that is passed in, so each caller hands over a
            // new one and must not reuse it.
            using (dialog)
            {
                dialog.Filter = "Send files (*.xml)|*.xml|All files (*.*)|*.*";
                // Cancel or closing the dialog gives null, and every caller tests for null and
                // returns without doing anything.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private void ShowReply(string reply)
        {
            // The reply goes to the details output as an incoming message, and a line break is
            // added so the next message starts on its own line.
            m_comm.DisplayData(CommunicationManager.MessageType.Incoming, reply + "\r\n");
        }
        #endregion

        #region manager events
        private void comm_DataLoaded()
        {
            // DataLoaded can come from the serial port's thread.
            if (InvokeRequired)
            {
                // BeginInvoke queues this same handler on the UI thread and returns at once; on
                // that second pass InvokeRequired is false, so the grids are refreshed there.
                BeginInvoke(new CommunicationManager.DataLoadedEventHandler(comm_DataLoaded));
                return;
            }
            ((CurrencyManager)BindingContext[dgvOrders.DataSource]).Refresh();
            ((CurrencyManager)BindingContext[dgvScans.DataSource]).Refresh();
        }

        private void comm_SyncStart()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CommunicationManager.SyncStartEvent(comm_SyncStart));
                return;
            }
            // The time is the local time when the event is handled on the UI thread, formatted in
            // the current culture.
            toolStripStatusLabel1.Text = "Last sync: " + DateTime.Now;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including the Exit menu item, which only calls Close.
            m_comm.ClosePort();
        }
        #endregion

        #region Scanner menu
        private void syncScannerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate { m_comm.HandShakeStart(); });
        }

        private void syncOPNScannerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate { m_comm.OPNstart(); });
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                // The record list is emptied first and then the manager's displayed data is
                // cleared.
                m_comm.RecordList.Clear();
                m_comm.ClearData();
            });
        }

        private void autoGeneratePONumbersToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked on each click, so this runs on every toggle and copies
            // the new state straight to the manager.
            m_comm.AutoGenPONumber = autoGeneratePONumbersToolStripMenuItem.Checked;
        }
        #endregion

        #region File menu
        private void openSendFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                string sFile = ChooseFile(new OpenFileDialog());
                // Loading replaces or extends the manager's data; the grids update through the
                // DataLoaded event.
                if (sFile != null) m_comm.LoadItemsFromFile(sFile);
            });
        }

        private void saveSendFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                string sFile = ChooseFile(new SaveFileDialog());
                if (sFile == null) return;
                // XMLFile and SendList must both be set before CreateSendFile; SendList is the
                // manager's live record list, not a snapshot.
                XMLBuilder xb = new XMLBuilder();
                xb.XMLFile = sFile;
                xb.SendList = m_comm.RecordList;
                xb.CreateSendFile();
            });
        }

        private void printSendFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                string sFile = ChooseFile(new OpenFileDialog());
                if (sFile == null) return;
                PrintEngine engine = new PrintEngine();
                // Each order is added just before its own detail lines, so the preview shows every
                // order followed by its details; a page break can fall between them.
                foreach (Order order in new XMLBuilder().LoadOrdersFromXML(sFile))
                {
                    engine.AddPrintObject(order);
                    foreach (OrderDetail detail in order)
                    {
                        engine.AddPrintObject(detail);
                    }
                }
                engine.ShowPreview();
            });
        }

        private void printScanListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                PrintEngine engine = new PrintEngine();
                // Each record becomes one block, printed in list order.
                foreach (ItemRecord record in m_comm.RecordList)
                {
                    engine.AddPrintObject(record);
                }
                engine.ShowPreview();
            });
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region View menu
        private void showDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_comm.ShowDetails();
        }

        private void hideDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_comm.HideDetails();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate { m_comm.RefreshScreen(); });
        }
        #endregion

        #region Web menu
        private void sendOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                string sFile = ChooseFile(new OpenFileDialog());
                if (sFile == null) return;
                string sUser = string.Empty;
                string sPassword = string.Empty;
                // Both prompts start empty, and the password prompt passes true, unlike the user
                // name prompt. Cancelling at either prompt stops the send before any web call.
                if (InputDialog.InputBox("Send Orders", "User name:", ref sUser, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("Send Orders", "Password:", ref sPassword, true) != DialogResult.OK) return;
                WebCall web = new WebCall(WebCall.ServiceUrl, "vmi", Properties.Settings.Default.TBEUname, sUser, sPassword);
                ShowReply(web.submitOrders(sFile));
            });
        }

        private void postSendFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                string sFile = ChooseFile(new OpenFileDialog());
                if (sFile == null) return;
                // Unlike Send Orders, this call uses a user name and password written into the
                // code and never asks the user.
                WebCall web = new WebCall(WebCall.ServiceUrl, "vmi", Properties.Settings.Default.TBEUname, "TBEBIN", "YOUR_PASSWORD");
                XmlDocument reply = web.PostXMLTransaction(sFile);
                // A null reply is shown as the text "No reply" instead of throwing when OuterXml
                // is read.
                ShowReply(reply == null ? "No reply" : reply.OuterXml);
            });
        }

        private void checkVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                WebCall web = new WebCall(WebCall.ServiceUrl, "vmi", Properties.Settings.Default.TBEUname, "TBEBIN", "YOUR_PASSWORD");
                ShowReply("Version: " + web.getVersion());
            });
        }
        #endregion

        #region Settings menu
        private void emailSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                EMailManager em = new EMailManager();
                string sFrom = em.From;
                string sDisplayName = em.FromDisplayName;
                string sTo = em.To;
                string sCC = em.CC;
                // The four values are kept in locals, so cancelling any prompt leaves the saved
                // settings as they were.
                if (InputDialog.InputBox("Email Settings", "From:", ref sFrom, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("Email Settings", "From Display Name:", ref sDisplayName, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("Email Settings", "To:", ref sTo, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("Email Settings", "CC:", ref sCC, false) != DialogResult.OK) return;
                Properties.Settings.Default.EmailFrom = sFrom;
                Properties.Settings.Default.EmailFromDisplayName = sDisplayName;
                Properties.Settings.Default.EmailTo = sTo;
                Properties.Settings.Default.EmailCC = sCC;
                // Save persists the new values; without it they would last only until the app
                // exits.
                Properties.Settings.Default.Save();
            });
        }

        private void sMTPSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunJob(delegate
            {
                XMLBuilder xb = new XMLBuilder();
                xb.XMLFile = Path.Combine(Application.StartupPath, "SMTPSettings.xml");
                string sUserEmail = string.Empty;
                string sHost = string.Empty;
                // When the settings file does not exist, the prompts start blank and the port
                // starts at 25.
                int nPort = 25;
                string sUName = string.Empty;
                string sPassWord = string.Empty;
                if (File.Exists(xb.XMLFile)) xb.ReadSMTPXml(ref sUserEmail, ref sHost, ref nPort, ref sUName, ref sPassWord);
                string sPort = nPort.ToString();
                if (InputDialog.InputBox("SMTP Settings", "User Email:", ref sUserEmail, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("SMTP Settings", "Host:", ref sHost, false) != DialogResult.OK) return;
                // The port is edited as text, so Convert.ToInt32 at the end parses it. For
                // example, "abc" throws a FormatException, which RunJob reports, and the file is
                // left unwritten.
                if (InputDialog.InputBox("SMTP Settings", "Port:", ref sPort, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("SMTP Settings", "User Name:", ref sUName, false) != DialogResult.OK) return;
                if (InputDialog.InputBox("SMTP Settings", "Password:", ref sPassWord, true) != DialogResult.OK) return;
                xb.CreateSMTPXml(sUserEmail, sHost, Convert.ToInt32(sPort), sUName, sPassWord);
            });
        }
        #endregion
    }
}
