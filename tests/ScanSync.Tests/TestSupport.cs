using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ScanSync.Properties;
using Xunit;

// The tests share the program's settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScanSync.Tests
{
    static class TestSupport
    {
        /// <summary>
        /// A scan line as GetOPNData lays it out: the code padded to 100, the quantity, the time
        /// and the date.
        /// </summary>
        public static string Line(string code, string qty = "1")
        {
            return code.PadRight(100) + "," + qty.PadLeft(7) + ",10:15:30,03/15/2024";
        }

        /// <summary>
        /// The settings the record rules read, at their defaults, with the stored order number
        /// at 119.
        /// </summary>
        public static void ResetSettings()
        {
            Settings.Default.AllowAnyScan = false;
            Settings.Default.AnyScanCodeType = "I";
            Settings.Default.CustomerCode = "";
            Settings.Default.OrderPrefix = "Default";
            Settings.Default.Consolidate = true;
            Settings.Default.UseBinForQty = false;
            Settings.Default.UniqueFileNum = "00119";
            Settings.Default.OPNPortNum = "1";
        }

        public static RichTextBox DetailsWindow()
        {
            RichTextBox rtb = new RichTextBox();
            rtb.CreateControl();
            return rtb;
        }

        public static CommunicationManager Manager(RichTextBox rtb, bool autoGenPONumber = false)
        {
            return new CommunicationManager("57600", "None", "1", "8", "COM8", rtb, autoGenPONumber);
        }

        /// <summary>
        /// Fills the manager's scan buffer as comPort_DataReceived fills it, then builds the
        /// records as both syncs do.
        /// </summary>
        public static List<ItemRecord> Sync(CommunicationManager cm, params string[] lines)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string line in lines) sb.Append(line + "\r\n");
            typeof(CommunicationManager).GetField("m_sb", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cm, sb);
            cm.BuildData();
            return cm.RecordList;
        }
    }
}
