/*
 * Runs the Web menu's calls and the item look-ups against the scanning web service. Each test
 * starts from reset settings and its own temporary file, which Dispose deletes. SaveTwoOrders
 * writes a two-order send file into that file, and the send tests pass it to a WebCall built by
 * Web. They then check the service reply and the copy the service keeps under KeepDir. The look-up
 * tests build ItemRecord objects from scanned lines and compare the fields filled in from the
 * service's data.
 */
using System;
using System.IO;
using System.Linq;
using ScanSync.Properties;
using Xunit;
using static ScanSync.Tests.TestSupport;

namespace ScanSync.Tests
{
    /// <summary>
    /// Look-ups and the Web menu's jobs on the web service stand-in (stubs/scanservice.py), reached
    /// through http_proxy.
    /// </summary>
    public class WebServiceTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file for each test instance, and xUnit makes a new
        /// instance for every test, so no two tests share this file.
        /// </summary>
        private readonly string m_sFile = Path.GetTempFileName();

        public WebServiceTests()
        {
            // Resetting before each test stops a setting changed by one test, such as
            // CustomerCode, from carrying into the next.
            ResetSettings();
        }

        public void Dispose()
        {
            File.Delete(m_sFile);
        }

        private static string KeepDir
        {
            // Falls back to /tmp/scanservice when SCANSERVICE_DIR is unset, and must name the
            // folder where the service stores what it receives.
            get { return Environment.GetEnvironmentVariable("SCANSERVICE_DIR") ?? "/tmp/scanservice"; }
        }

        /// <summary>
        /// A WebCall as the Web menu makes it, to the service address.
        /// </summary>
        private static WebCall Web()
        {
            return new WebCall(WebCall.ServiceUrl, "vmi", Settings.Default.TBEUname, "TBEBIN", "YOUR_PASSWORD");
        }

        /// <summary>
        /// Saves a send file of two orders, one for each customer, the second with an accented PO.
        /// </summary>
        private void SaveTwoOrders()
        {
            XMLBuilder xb = new XMLBuilder();
            xb.XMLFile = m_sFile;
            xb.SendList = Sync(Manager(DetailsWindow()), Line("P1"), Line("^IX1$L1$5$A"), Line("P\u00D62"), Line("^IX1$$$B"));
            xb.CreateSendFile();
        }

        [Fact]
        public void SendOrdersDeliversTheSendFileAndTheServiceCountsItsOrders()
        {
            SaveTwoOrders();

            Assert.Contains("\"orders\": 2", Web().submitOrders(m_sFile));
            // The service keeps its copy under the temp file's own name, and that copy's text must
            // equal the sent text exactly.
            string sKept = Path.Combine(KeepDir, Path.GetFileName(m_sFile));
            Assert.Equal(File.ReadAllText(m_sFile), File.ReadAllText(sKept));
        }

        [Fact]
        public void PostSendFileReturnsTheServiceReplyDocument()
        {
            SaveTwoOrders();

            Assert.Equal("2", Web().PostXMLTransaction(m_sFile).SelectSingleNode("/Reply/Orders").InnerText);
            // Max picks the name that sorts last among the posted-*.xml files, which is taken as
            // the latest post, and it throws if there are none.
            string sPosted = Directory.GetFiles(KeepDir, "posted-*.xml").Max();
            Assert.Contains("<PONumber>P\u00D62</PONumber>", File.ReadAllText(sPosted));
        }

        [Fact]
        public void CheckVersionReturnsTheServiceVersion()
        {
            Assert.Contains("\"version\": \"1.0.0.0\"", Web().getVersion());
        }

        [Fact]
        public void AnInventoryCodeTakesTheServiceProductAndTheCustomerSetting()
        {
            Settings.Default.CustomerCode = "CUST7";
            ItemRecord r = new ItemRecord(Line("^100001", "4"));

            Assert.Equal(new[] { "", "BOLT-M8", "50", "Hex bolt M8 x 30", "CUST7", "4", "03-15-24" },
                new[] { r.BadRecordData, r.PartNum, r.PkgQty, r.SellDesc, r.CustId, r.OrdQty, r.Date });
        }

        [Fact]
        public void ABinCodeTakesTheServiceCustomerLocationAndProduct()
        {
            ItemRecord r = new ItemRecord(Line("^20000001", "3"));

            Assert.Equal(new[] { "", "CUST01", "WASH-M8", "W8-ALT", "A-01-03", "200", "^20000001", "Flat washer M8", "3" },
                new[] { r.BadRecordData, r.CustId, r.PartNum, r.AltPartNum, r.Location, r.PkgQty, r.BinRef, r.SellDesc, r.OrdQty });
        }

        [Fact]
        public void AnUnlistedCodeGivesABadRecord()
        {
            string line = Line("^999999");
            // For a code the service doesn't list, the whole scanned line comes back as
            // BadRecordData, while the listed codes above leave it empty.
            Assert.Equal(line, new ItemRecord(line).BadRecordData);
        }
    }
}
