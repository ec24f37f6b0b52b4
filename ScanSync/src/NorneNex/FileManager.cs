using System.Reflection;
using System.IO;

namespace NorneNex
{
    /// <summary>
    /// Locates the program's local files
    /// </summary>
    class FileManager
    {
        #region GetMiscFile
        /// <summary>
        /// Gets the misc file in the program's folder
        /// </summary>
        /// <returns></returns>
        public string GetMiscFile()
        {
            string sFile = Assembly.GetEntryAssembly().Location;
            sFile = Path.GetDirectoryName(sFile);
            return Path.Combine(sFile, "Misc.txt");
        }
        #endregion
    }
}
