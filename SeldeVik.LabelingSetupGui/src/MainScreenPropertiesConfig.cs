using System;
using System.Xml.Serialization;

namespace SeldeVik.LabelingSetupGui
{
/// <summary>
/// This class package a bunch of miscellaneous configurations together as one object
/// </summary>
    [Serializable]
    [XmlRoot("MainScreenPropertiesConfig")]
    public class MainScreenPropertiesConfig
    {
        /// <summary>
        /// Created up front so a missing XML element still gives a non-null group.
        /// </summary>
        private ControlGroupConfig m_scaleRangePropertiesConfig = new ControlGroupConfig();
        private ControlGroupConfig m_multipleMapsPropertiesConfig = new ControlGroupConfig();
        private ControlGroupConfig m_multipleLabelClassPropertiesConfig = new ControlGroupConfig();
        /// <summary>
        /// Scale range Group Config on Labeling Setup Screen
        /// </summary>
        [XmlElement("ScaleRangePropertiesConfig")]
        public ControlGroupConfig ScaleRangePropertiesConfig
        {
            get { return m_scaleRangePropertiesConfig; }
            set { this.m_scaleRangePropertiesConfig = value; }
        }
        /// <summary>
        /// Multiple map Group Config on Labeling Setup Screen
        /// </summary>
        [XmlElement("MultipleMapPropertiesConfig")]
        public ControlGroupConfig MultipleMapPropertiesConfig
        {
            get { return m_multipleMapsPropertiesConfig; }
            set { this.m_multipleMapsPropertiesConfig = value; }
        }

        /// <summary>
        /// Multiple label class Group Config on Labeling Setup Screen
        /// </summary>
        [XmlElement("MultipleLabelClassPropertiesConfig")]
        public ControlGroupConfig MultipleLabelClassPropertiesConfig
        {
            get { return m_multipleLabelClassPropertiesConfig; }
            set { this.m_multipleLabelClassPropertiesConfig = value; }
        }
    }
}
