// Stand-in for Opticon's CSP2 library (a wrapper of the OPN scanner's native csp2.dll), which
// drives a device that is not here. It holds only the members the program calls.
// The stand-in scanner is present only when the variable CSP2_SCANNER_FILE names a text file:
// its first line is the device id, each further line one stored barcode. Without it no port
// answers. Results follow the library's: 0 for success, negative for failure, counts from
// DataAvailable and ReadData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Opticon
{
    public class csp2
    {
        public delegate void csp2CallBackFunction();

        public struct BarCodeDataPacket
        {
            public string strBarData;
            public DateTime dtTimestamp;
        }

        private const int STATUS_OK = 0;
        private const int COMMUNICATIONS_ERROR = -1;

        private static bool m_bOpen = false;
        private static csp2CallBackFunction m_callback;
        private static List<BarCodeDataPacket> m_packets = new List<BarCodeDataPacket>();

        private static string ScannerFile
        {
            get { return Environment.GetEnvironmentVariable("CSP2_SCANNER_FILE"); }
        }

        private static string[] ReadScanner()
        {
            string sFile = ScannerFile;
            if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile)) return null;
            return File.ReadAllLines(sFile);
        }

        /// <summary>
        /// This stub ignores nComPort and opens whenever the scanner file exists. The library opens
        /// the COM port given.
        /// </summary>
        public static int Init(int nComPort)
        {
            m_bOpen = ReadScanner() != null;
            return m_bOpen ? STATUS_OK : COMMUNICATIONS_ERROR;
        }

        public static int Interrogate()
        {
            return m_bOpen && ReadScanner() != null ? STATUS_OK : COMMUNICATIONS_ERROR;
        }

        public static int SetDebugMode(int nOnOff) { return STATUS_OK; }

        public static int SetParam(int nParam, byte[] data, int nLength)
        {
            return Interrogate();
        }

        public static int StartPolling(csp2CallBackFunction callback)
        {
            m_callback = callback;
            return Interrogate();
        }

        public static int EnablePolling()
        {
            int nResult = Interrogate();
            if (nResult == STATUS_OK && m_callback != null) m_callback();
            return nResult;
        }

        public static int DisablePolling() { return Interrogate(); }

        public static int StopPolling()
        {
            m_callback = null;
            return STATUS_OK;
        }

        public static int GetDeviceId(out string sDeviceId)
        {
            string[] lines = ReadScanner();
            sDeviceId = lines != null && lines.Length > 0 ? lines[0] : string.Empty;
            return lines != null ? STATUS_OK : COMMUNICATIONS_ERROR;
        }

        public static int GetProtocol() { return 2; }

        public static int GetSystemStatus() { return Interrogate(); }

        public static int GetSwVersion(StringBuilder sb, int nMaxLength)
        {
            sb.Append("CSP2 stand-in");
            return STATUS_OK;
        }

        public static int DataAvailable()
        {
            string[] lines = ReadScanner();
            return lines == null ? COMMUNICATIONS_ERROR : Math.Max(lines.Length - 1, 0);
        }

        public static int WakeUp() { return Interrogate(); }

        public static int ReadRawData(byte[] data, int nMaxLength)
        {
            string[] lines = ReadScanner();
            if (lines == null) return COMMUNICATIONS_ERROR;
            byte[] raw = Encoding.ASCII.GetBytes(string.Join("\r", lines, 1, lines.Length - 1));
            int nCount = Math.Min(raw.Length, nMaxLength);
            Array.Copy(raw, data, nCount);
            return nCount;
        }

        public static int ReadData()
        {
            string[] lines = ReadScanner();
            if (lines == null) return COMMUNICATIONS_ERROR;
            DateTime dtScanned = File.GetLastWriteTime(ScannerFile);
            m_packets.Clear();
            for (int i = 1; i < lines.Length; ++i)
            {
                BarCodeDataPacket packet = new BarCodeDataPacket();
                packet.strBarData = lines[i];
                packet.dtTimestamp = dtScanned;
                m_packets.Add(packet);
            }
            return m_packets.Count;
        }

        public static int GetPacket(out BarCodeDataPacket packet, int nPacketNumber)
        {
            packet = new BarCodeDataPacket();
            if (nPacketNumber < 0 || nPacketNumber >= m_packets.Count) return COMMUNICATIONS_ERROR;
            packet = m_packets[nPacketNumber];
            return STATUS_OK;
        }

        public static int ClearData()
        {
            string[] lines = ReadScanner();
            if (lines == null) return COMMUNICATIONS_ERROR;
            File.WriteAllLines(ScannerFile, new string[] { lines.Length > 0 ? lines[0] : string.Empty });
            m_packets.Clear();
            return STATUS_OK;
        }

        public static int Restore()
        {
            m_bOpen = false;
            return STATUS_OK;
        }
    }
}
