using System.Configuration;
using System.Web;

namespace ScanSync {
    internal sealed class Settings  {
        
        public Settings() {
        }
        
        /// <summary>
        /// Empty handler; settings changes pass through with no validation here.
        /// </summary>
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }
        
        /// <summary>
        /// Empty handler; saving is never cancelled here.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
    }
}
