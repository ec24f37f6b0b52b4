using ScanSync.Properties;
using Xunit;
using static ScanSync.Tests.TestSupport;

namespace ScanSync.Tests
{
    /// <summary>
    /// Look-ups on the web service stand-in (stubs/scanservice.py), reached through http_proxy.
    /// </summary>
    public class WebServiceTests
    {
        public WebServiceTests()
        {
            ResetSettings();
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
            Assert.Equal(line, new ItemRecord(line).BadRecordData);
        }
    }
}
