/*
 * Holds the halo font settings as a ControlGroupConfig, which XmlSerializer writes and reads under
 * a StylePropertiesConfig root element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SeldeVik.LabelingSetupGui
{
    [Serializable]
    [XmlRoot("StylePropertiesConfig")]
    public class StylePropertiesConfig
    {      
        // This contains all the font properties used be the halo style
        private ControlGroupConfig m_haloPropertiesConfig = new ControlGroupConfig();

        /// <summary>
        /// On load, the serializer fills this element through the setter, which replaces the empty
        /// group created with the field.
        /// </summary>
        [XmlElement("HaloPropertiesConfig")]
         public ControlGroupConfig HaloPropertiesConfig
        {
            get { return m_haloPropertiesConfig; }
            set { m_haloPropertiesConfig = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before
        /// filling it.
        /// </summary>
        public StylePropertiesConfig()
        {
        }

    }
}
