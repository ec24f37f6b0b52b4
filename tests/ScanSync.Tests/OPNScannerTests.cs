using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ScanSync.Tests.TestSupport;

namespace ScanSync.Tests
{
    public class OPNScannerTests
    {
        [Fact]
        public void OPNstartWithTheStandInScannerIsRefusedByTheLicenceCheckAndKeepsTheScans()
        {
            ResetSettings();
            string sFile = Path.GetTempFileName();
            File.WriteAllLines(sFile, new[] { "OPN-TEST-42", "^ITHUMB1$LOC1$12$CUST01" });
            // The test expects the first line of this file to be reported as the device ID and the
            // second to be a scan.
            Environment.SetEnvironmentVariable("CSP2_SCANNER_FILE", sFile);
            try
            {
                RichTextBox rtb = DetailsWindow();
                CommunicationManager cm = Manager(rtb);

                cm.OPNstart();

                Assert.Contains("Device ID: OPN-TEST-42 is not registered!", rtb.Text);
                Assert.Empty(cm.RecordList);
                // The refused sync must leave both lines in the file.
                Assert.Equal(2, File.ReadAllLines(sFile).Length);
            }
            finally
            {
                // Cleared in finally so later tests do not read this file.
                Environment.SetEnvironmentVariable("CSP2_SCANNER_FILE", null);
                File.Delete(sFile);
            }
        }
    }
}
