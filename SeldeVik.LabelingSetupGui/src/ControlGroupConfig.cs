using System;
using System.Xml.Serialization;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Shows or hides one group of controls of a dialog. A group is shown when the
    /// showControlGroup attribute is absent from the XML.
    /// </summary>
    [Serializable]
    public class ControlGroupConfig
    {
        private bool m_showControlGroup = true;

        [XmlAttribute("showControlGroup")]
        public bool ShowControlGroup
        {
            get { return m_showControlGroup; }
            set { m_showControlGroup = value; }
        }
    }
}
