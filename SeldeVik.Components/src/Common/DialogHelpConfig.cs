using System;

namespace SeldeVik.Common
{
    /// <summary>
    /// Help configuration of one dialog, read from the host's configuration file
    /// </summary>
    [Serializable]
    public class DialogHelpConfig
    {
        private string m_helpSourceUrl;

        /// <summary>
        /// Gets or sets the help file of the dialog
        /// </summary>
        public string HelpSourceUrl
        {
            get { return m_helpSourceUrl; }
            set { m_helpSourceUrl = value; }
        }
    }
}
