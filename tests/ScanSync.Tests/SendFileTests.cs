using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;
using static ScanSync.Tests.TestSupport;

namespace ScanSync.Tests
{
    public class SendFileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temp file and
        /// freshly reset settings, and Dispose deletes that file.
        /// </summary>
        private readonly string m_sFile = Path.GetTempFileName();

        public SendFileTests()
        {
            ResetSettings();
        }

        public void Dispose()
        {
            File.Delete(m_sFile);
        }

        private static string Describe(ItemRecord r)
        {
            // Joins every compared field, so a field lost in the save and load shows up in the
            // assert's diff.
            return string.Join("|", r.OrdNum, r.PONumber, r.CustId, r.OrderPrefix, r.TimeStamp, r.PartNum, r.AltPartNum, r.OrdQty,
                r.Date, r.Time, r.PkgQty, r.Location, r.BadRecordData, r.IsPoRecord, r.RecNum, r.AnyScan, r.CodeType, r.BinRef);
        }

        private static List<string> Rows(DataTable table)
        {
            List<string> rows = new List<string>();
            foreach (DataRow row in table.Rows) rows.Add(string.Join("|", row.ItemArray));
            return rows;
        }

        [Fact]
        public void ASavedSendFileWithABadScanLoadsBackAsTheSameRecordsAndOrders()
        {
            CommunicationManager saved = Manager(DetailsWindow());
            // Two order lines and four scans give four records; the unlisted ^999999 keeps its
            // whole line as bad record data.
            Sync(saved, Line("P1"), Line("^IX1$L1$5$A", "2"), Line("^999999"), Line("^AY1$L2$$A", "3"), Line("P2"), Line("^IX1$$$B"));
            XMLBuilder xb = new XMLBuilder();
            xb.XMLFile = m_sFile;
            xb.SendList = saved.RecordList;
            xb.CreateSendFile();

            CommunicationManager loaded = Manager(DetailsWindow());
            loaded.LoadItemsFromFile(m_sFile);

            Assert.Equal(4, loaded.RecordList.Count);
            Assert.Equal(Line("^999999"), loaded.RecordList[0].BadRecordData);
            // The loaded records must match the saved ones in order as well as in content.
            Assert.Equal(saved.RecordList.ConvertAll(Describe), loaded.RecordList.ConvertAll(Describe));
            Assert.Equal(Rows(saved.dataSet.Tables["ListTable"]), Rows(loaded.dataSet.Tables["ListTable"]));
            Assert.Equal(Rows(saved.dataSet.Tables["ScanTable"]), Rows(loaded.dataSet.Tables["ScanTable"]));
        }

        [Fact]
        public void SmtpSettingsReadBackFromTheirFileWithThePortAsANumber()
        {
            XMLBuilder xb = new XMLBuilder();
            xb.XMLFile = m_sFile;
            // The & and < in the password check that XML escaping survives the round trip.
            xb.CreateSMTPXml("orders@example.com", "smtp.example.com", 587, "mailer", "p&ss<1>");
            string sUserEmail = "", sHost = "", sUName = "", sPassWord = "";
            // Starting at 25 shows that 587 was read from the file.
            int nPort = 25;

            xb.ReadSMTPXml(ref sUserEmail, ref sHost, ref nPort, ref sUName, ref sPassWord);

            Assert.Equal(new object[] { "orders@example.com", "smtp.example.com", 587, "mailer", "p&ss<1>" },
                new object[] { sUserEmail, sHost, nPort, sUName, sPassWord });
        }

        [Fact]
        public void AFileThatIsNotASendFileIsReportedAndAddsNothing()
        {
            // Order elements with empty fields, and then text that is not XML, must both throw and
            // leave RecordList empty.
            File.WriteAllText(m_sFile, "<Orders><Order><OrderNum>1</OrderNum><PONumber/><CustID/><OrderPrefix/>" +
                "<Line><TimeStamp/></Line></Order></Orders>");
            CommunicationManager cm = Manager(DetailsWindow());

            Assert.ThrowsAny<Exception>(() => cm.LoadItemsFromFile(m_sFile));
            File.WriteAllText(m_sFile, "not xml");
            Assert.ThrowsAny<Exception>(() => cm.LoadItemsFromFile(m_sFile));
            Assert.Empty(cm.RecordList);
        }
    }
}
