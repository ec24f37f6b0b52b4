using System;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ScanSync.Tests.TestSupport;

namespace ScanSync.Tests
{
    public class Form1Tests
    {
        private static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name; if the field is renamed, GetField returns
            // null and this throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void TheMainWindowShowsTheManagersOrdersAndScanLines()
        {
            using (Form1 form = new Form1())
            {
                CommunicationManager cm = Field<CommunicationManager>(form, "m_comm");

                Assert.Same(cm.dataSet.Tables["ListTable"], Field<DataGridView>(form, "dgvOrders").DataSource);
                Assert.Same(cm.dataSet.Tables["ScanTable"], Field<DataGridView>(form, "dgvScans").DataSource);
            }
        }

        [Fact]
        public void HandShakeStartOnAMissingPortShowsThePortErrorAndAddsNoRecord()
        {
            const string sPort = "COM_SCANSYNC_MISSING";
            string sError = null;
            // Opening the port here captures the platform's own message for a missing port, so the
            // assert needs no message text written into the test.
            try
            {
                new SerialPort(sPort).Open();
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            RichTextBox rtb = DetailsWindow();
            CommunicationManager cm = new CommunicationManager("57600", "None", "1", "8", sPort, rtb, false);

            cm.HandShakeStart();

            Assert.NotNull(sError);
            Assert.Contains(sError, rtb.Text);
            Assert.Empty(cm.RecordList);
        }
    }
}
