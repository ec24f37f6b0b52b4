/*
 * Holds the sender address, sender display name, CC and To values for outgoing mail, seeds them
 * from the application settings when an instance is constructed, and lets callers change each one
 * afterwards through its properties.
 */
namespace ScanSync
{
    class EMailManager
    {

        private string m_sFrom = string.Empty;
        private string m_sFromDisplayName = string.Empty;
        private string m_sCC = string.Empty;
        private string m_sTo = string.Empty;


        /// <summary>
        /// The values are read from the settings only here, so later changes to the settings do not
        /// reach an instance that already exists.
        /// </summary>
        public EMailManager()
        {
            m_sFrom = Properties.Settings.Default.EmailFrom;
            m_sFromDisplayName = Properties.Settings.Default.EmailFromDisplayName;
            m_sCC = Properties.Settings.Default.EmailCC;
            m_sTo = Properties.Settings.Default.EmailTo;
        }


        public string From
        {
            get { return m_sFrom; }
            set { m_sFrom = value; }
        }

        public string FromDisplayName
        {
            get { return m_sFromDisplayName; }
            set { m_sFromDisplayName = value; }
        }
      
        public string To 
        { 
            get { return m_sTo; }
            set { m_sTo = value; } 
        }
       
        public string CC 
        { 
            get { return m_sCC; }
            set { m_sCC = value; }
        }
    }
}
