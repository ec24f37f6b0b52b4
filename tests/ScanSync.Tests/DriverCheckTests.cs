using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ScanSync.Tests
{
    public class DriverCheckTests
    {
        /// <summary>
        /// Runs USBDriverCheck under Mono, with no input, from its build folder or from sDir.
        /// </summary>
        private static string RunDriverCheck(out int exitCode, string sDir = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "USBDriverCheck.exe");
            psi.WorkingDirectory = sDir ?? BuildFolder();
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            using (Process process = Process.Start(psi))
            {
                // Closing input at once means the program reads end of input, so any wait for a
                // key press returns instead of hanging the test.
                process.StandardInput.Close();
                // All output is read before WaitForExit, so a child that fills the redirected pipe
                // cannot block both sides.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        private static string BuildFolder()
        {
            string sDir = Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(sDir, "ScanSync.sln"))) sDir = Path.GetDirectoryName(sDir);
            return Path.Combine(sDir, "bin", "USBDriverCheck");
        }

        [Fact]
        public void AFailedInstallIsReportedAndLeavesTheFlagFalse()
        {
            // Each test starts with no DriverInstalled flag; the false argument keeps an absent
            // key from throwing.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\CIScanSync", false);
            string sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            // Only the exe is copied, so the program finds the failing script beside it instead of
            // the installer in the build folder.
            File.Copy(Path.Combine(BuildFolder(), "USBDriverCheck.exe"), Path.Combine(sDir, "USBDriverCheck.exe"));
            // An installer that runs for a second, then fails.
            string sInstaller = Path.Combine(sDir, "USB Drivers Installer.exe");
            File.WriteAllText(sInstaller, "#!/bin/sh\nsleep 1\nexit 3\n");
            // The script needs the execute bit before the check program can start it.
            Process.Start("chmod", "+x \"" + sInstaller + "\"").WaitForExit();

            int exitCode;
            string output = RunDriverCheck(out exitCode, sDir);
            // The folder is removed before the asserts, so a failing assert does not leave it
            // behind.
            Directory.Delete(sDir, true);

            Assert.Equal(1, exitCode);
            Assert.Contains("exited with code 3", output);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\CIScanSync"))
            {
                Assert.Equal("false", key.GetValue("DriverInstalled"));
            }
        }

        [Fact]
        public void TheInstallerRunsOnceAndTheFlagStaysTrue()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\CIScanSync", false);

            int firstExit, secondExit;
            string first = RunDriverCheck(out firstExit);
            // The second run sees the flag written by the first and must not start the installer
            // again.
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
