using SeldeVik.Components;
using System;
using System.CodeDom.Compiler;
using System.Resources;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Represents a file name parameter
    /// </summary>
    [Serializable]
    public class FileNameParameter : CommandParameter
    {
        private string m_defaultVal;
        private string m_browseFilter;

        private string m_value;

        /// <summary>
        /// Defaults to true, so a browse button is shown unless the setting turns it off.
        /// </summary>
        private bool m_useBrowseDialog = true;

        /// <summary>
        /// Creates a new <code>FileNameParameter</code>
        /// </summary>
        public FileNameParameter()
            : base()
        {
            // The panel factory switches on this type, so it must match the class or the cast
            // there fails.
            ParamType = ParameterType.FileName;
        }

        /// <summary>
        /// Gets or sets whether the user should see a buttonm to use the standard windows
        /// file dialog
        /// </summary>
        [XmlAttribute("useBrowseDialog")]
        public bool UseBrowseDialog
        {
            get { return m_useBrowseDialog; }
            set
            {
                m_useBrowseDialog = value;
            }
        }

        /// <summary>
        /// Gets or sets the default value for the parameter
        /// </summary>
        [XmlAttribute("defaultPath")]
        public string DefaultVal
        {
            get { return m_defaultVal; }
            set
            {
                m_defaultVal = value;
            }
        }

        /// <summary>
        /// Gets or sets the filter string
        /// </summary>
        [XmlAttribute("browseFilter")]
        public string BrowseFilter
        {
            get { return m_browseFilter; }
            set
            {
                m_browseFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for this parameter
        /// </summary>
        public override object Value
        {
            get { return m_value; }
            // The value is stored as text, so any object is reduced to its ToString form; a null
            // value throws here.
            set { m_value = value.ToString(); }
        }
    }
}
