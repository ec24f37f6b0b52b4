using System;
using System.Reflection;
using System.IO;

namespace NorneNex
{
    /// <summary>
    /// NorneNex Class
    /// </summary>
    class Utility
    {
               
        #region GetUniqueNumber
        /// <summary>
        /// Obtain a unique identifier number for storage file eg. Ordnums
        /// </summary>
        /// <returns></returns>
        public string GetUniqueNumber()
        {            
            // Returns the next number without saving it. Until UpdateUniqueNumber stores it,
            // repeated calls give the same value.
            try
            {                
                return SetUniqueNumber();                
            }
            catch
            {
                // Any failure, such as a stored value that is not numeric, reaches callers only as
                // this one message.
                throw new Exception("GetUniqueNumber Failed!");
            }
        }
        #endregion
        
        #region GetStorageFile
        /// <summary>
        /// Gets the storage file for the UniqueNumber or OrderNum
        /// </summary>
        /// <returns></returns>
        private string GetStorageFile()
        {
            string sFile = Assembly.GetEntryAssembly().Location;
            sFile = Path.GetDirectoryName(sFile);            
            sFile += "\\UNum.txt";
            return sFile;
        }
        #endregion

        #region UpdateUniqueNumber
        /// <summary>
        /// Updates the static field to save it in the local storage
        /// </summary>
        /// <param name="Num"></param>
        public void UpdateUniqueNumber(int Num)
        {
            // The number is stored zero-padded, so 42 becomes "00042". Save keeps it for the next
            // run.
            string sNum = Num.ToString("00000");
            ScanSync.Properties.Settings.Default.UniqueFileNum = sNum;
            ScanSync.Properties.Settings.Default.Save();
        }
        #endregion

        #region GetOrderPrefix
        /// <summary>
        /// Gets order prefix
        /// </summary>
        /// <returns></returns>
        public string GetOrderPrefix()
        {
            string sPrefix = ScanSync.Properties.Settings.Default.OrderPrefix;
            // "Default" is a sentinel setting that means use the Windows user name instead.
            if (sPrefix == "Default")
            {
                sPrefix = Environment.UserName;
            }
            // Spaces are stripped so the prefix forms one token, e.g. "North Depot" becomes
            // "NorthDepot".
            sPrefix = sPrefix.Replace(" ", "");
            return sPrefix;
        }
        #endregion
        
        #region SetUniqueNumber
        /// <summary>
        /// Sets the Unique number for Order or other identifier
        /// </summary>
        /// <param name="StorageFile"></param>
        /// <returns></returns>
        private string SetUniqueNumber(string StorageFile)
        {
            string sNum = string.Empty;
            StreamReader sr;
            try
            {
                sr = new StreamReader(StorageFile);
                sNum = sr.ReadLine();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            int iNum = Convert.ToInt32(sNum);
            iNum++;
            sNum = iNum.ToString("00000");
            sr.Close();
            return sNum;
        }
        #endregion

        #region SetUniqueNumber from settings
        /// <summary>
        /// Gets the next unique number from the saved settings
        /// </summary>
        /// <returns></returns>
        private string SetUniqueNumber()
        {
            string sNum = string.Empty;

            sNum = ScanSync.Properties.Settings.Default.UniqueFileNum;
            // An empty setting counts as "00000", so the first number handed out is "00001".
            if (sNum == "")
            {
                sNum = "00000";
            }
            int iNum = Convert.ToInt32(sNum);
            iNum++;
            // The format sets a minimum width only: "00041" gives "00042", but 99999 gives
            // "100000".
            sNum = iNum.ToString("00000");
            return sNum;
        }
        #endregion
    }
}
