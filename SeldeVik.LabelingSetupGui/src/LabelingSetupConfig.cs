using System;
using System.Xml.Serialization;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// The root of the GUI config file (LabelingSetup.GuiConfigPath): the help pages and the
    /// configurations of the main screen, the rule dialogs and the style dialog.
    /// Sections missing from the XML keep the defaults created below.
    /// </summary>
    [Serializable]
    [XmlRoot("LabelingSetupConfig")]
    public class LabelingSetupConfig
    {
        private LabelingSetupHelpConfig m_helpConfig = new LabelingSetupHelpConfig();
        private RulePropertiesManagerConfig m_rulePropertiesConfig = new RulePropertiesManagerConfig();
        private StylePropertiesConfig m_stylePropertiesConfig = new StylePropertiesConfig();
        private MainScreenPropertiesConfig m_mainScreenPropertiesConfig = new MainScreenPropertiesConfig();

        /// <summary>
        /// Help pages of every dialog; LabelingSetup prepends the help folder to each of them.
        /// </summary>
        [XmlElement("HelpConfig")]
        public LabelingSetupHelpConfig HelpConfig
        {
            get { return m_helpConfig; }
            set { m_helpConfig = value; }
        }

        /// <summary>
        /// Panels of the Point, Line and Area rule dialogs and the rule sharing group.
        /// </summary>
        [XmlElement("RulePropertiesConfig")]
        public RulePropertiesManagerConfig RulePropertiesConfig
        {
            get { return m_rulePropertiesConfig; }
            set { m_rulePropertiesConfig = value; }
        }

        /// <summary>
        /// Groups of the Style Properties dialog.
        /// </summary>
        [XmlElement("StylePropertiesConfig")]
        public StylePropertiesConfig StylePropertiesConfig
        {
            get { return m_stylePropertiesConfig; }
            set { m_stylePropertiesConfig = value; }
        }

        /// <summary>
        /// Groups of the main Labeling Setup screen.
        /// </summary>
        [XmlElement("MainScreenPropertiesConfig")]
        public MainScreenPropertiesConfig MainScreenPropertiesConfig
        {
            get { return m_mainScreenPropertiesConfig; }
            set { m_mainScreenPropertiesConfig = value; }
        }
    }
}
