using System.Configuration;
using System.Web;

namespace ScanSync.Properties {
    internal sealed partial class Settings  {
        
        public Settings() {
            this.SettingChanging += this.SettingChangingEventHandler;
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        /// <summary>
        /// Empty handler; settings changes pass through with no validation here.
        /// </summary>
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }
        
        /// <summary>
        /// Saving is never cancelled here. Each setting is set to its own value first, because
        /// Mono saves a setting still at its default as empty.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
            foreach (SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
        }
    }
}
