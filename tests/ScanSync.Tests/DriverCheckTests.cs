using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ScanSync.Tests
{
    public class DriverCheckTests
    {
        /// <summary>
        /// Runs USBDriverCheck from its build folder under Mono, with no input.
        /// </summary>
        private static string RunDriverCheck(out int exitCode)
        {
            string sDir = Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(sDir, "ScanSync.sln"))) sDir = Path.GetDirectoryName(sDir);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "USBDriverCheck.exe");
            psi.WorkingDirectory = Path.Combine(sDir, "bin", "USBDriverCheck");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            using (Process process = Process.Start(psi))
            {
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        [Fact]
        public void TheInstallerRunsOnceAndTheFlagStaysTrue()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\CIScanSync", false);

            int firstExit, secondExit;
            string first = RunDriverCheck(out firstExit);
            string second = RunDriverCheck(out secondExit);

            Assert.Equal(0, firstExit);
            Assert.Equal(0, secondExit);
            Assert.Contains("USB Drivers Installer (stand-in) ran", first);
            Assert.DoesNotContain("USB Drivers Installer", second);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\CIScanSync"))
            {
                Assert.Equal("true", key.GetValue("DriverInstalled"));
            }
        }
    }
}
