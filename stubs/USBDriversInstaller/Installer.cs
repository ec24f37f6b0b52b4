// Stand-in for "USB Drivers Installer.exe", the scanner maker's USB driver installer, which can't
// be had here. It installs nothing: it says that it ran and exits 0.
namespace USBDriversInstaller
{
    class Installer
    {
        static int Main()
        {
            System.Console.WriteLine("USB Drivers Installer (stand-in) ran");
            return 0;
        }
    }
}
