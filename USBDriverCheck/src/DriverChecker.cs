/*
 * Checks a registry flag under HKLM SOFTWARE\CIScanSync and, unless it reads true, runs the USB
 * driver installer that sits beside the executable, then sets the flag. Main calls DriverCheck,
 * which reads or creates the flag and calls LoadUSBDrivers; any exception reaches Main, which
 * prints it, waits for Enter and returns 1, otherwise 0.
 */
using System;

namespace USBDriverCheck
{
    class DriverChecker
    {
        static int Main()
        {
            int exitCode = 0;

            try
            {
                DriverCheck();
            }
            catch (Exception ex)
            {
                exitCode = 1;

                string message = ex.Message + ".\r\nPress Enter to Exit!";

                System.Console.WriteLine(message);
                System.Console.ReadLine();
            }

            return exitCode;
        }

        static void DriverCheck()
        {
            System.Console.WriteLine("Checking for Driver");

            // Opened writable because the flag is written later; null means the key is absent and
            // the else branch creates it.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\CIScanSync", true);
            bool isDriverInstalled = false;

            if (key != null)
            {
                // A missing value falls back to "false"; text other than true or false makes
                // Convert.ToBoolean throw, which Main reports.
                string keyValue = key.GetValue("DriverInstalled", "false").ToString();

                if (keyValue != null)
                {
                    isDriverInstalled = Convert.ToBoolean(keyValue);
                }
            }
            else
            {
                try
                {
                    // A newly created key leaves isDriverInstalled false, so the installer runs on
                    // this same pass.
                    key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\CIScanSync");
                    key.SetValue("DriverInstalled", "false");
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }

            if (!isDriverInstalled)
            {
                try
                {
                    LoadUSBDrivers();
                    // Set only after the installer exits with code 0, so a failed start or install
                    // leaves the flag false and the next run tries again.
                    key.SetValue("DriverInstalled", "true");
                }
                catch (Exception ex)
                {
                    // Closed here because throwing skips the Close at the end of the method.
                    key.Close();
                    throw new Exception(ex.Message);
                }
            }

            key.Close();
        }

        static void LoadUSBDrivers()
        {
            string installerPath = System.Reflection.Assembly.GetEntryAssembly().Location;

            //Strip out the filename for the executable so we can add the installer's file name
            installerPath = System.IO.Path.GetDirectoryName(installerPath);
            // For an executable at C:\App\Check.exe this gives C:\App\USB Drivers Installer.exe.
            installerPath += @"\USB Drivers Installer.exe";

            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
            psi.FileName = installerPath;

            using (System.Diagnostics.Process addDriversProcess = System.Diagnostics.Process.Start(psi))
            {
                // Waits for the installer's window to accept input before waiting for it to exit.
                addDriversProcess.WaitForInputIdle();

                addDriversProcess.WaitForExit();
                // A failed or cancelled install exits with a code other than 0.
                if (addDriversProcess.ExitCode != 0)
                {
                    throw new Exception("USB Drivers Installer exited with code " + addDriversProcess.ExitCode);
                }
            }
        }
    }
}
