// Stand-in for the OPN scanner's device registration, the maker's licence service, which can't
// be had here. It always refuses: no device is registered.
namespace ScanSync
{
    static class OPNLicense
    {
        public static bool CheckLicense(string sDeviceId)
        {
            return false;
        }
    }
}
