using SeldeVik.Components;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Represents an option in the OptionParameter type parameter
    /// </summary>
    [Serializable]
    public class OptionParameterItem
    {
        private string m_name;
        private string m_value;
        private bool m_default;
        private string m_description = "";

        /// <summary>
        /// The name of the option as displayed to the user
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The underlying value of the option
        /// </summary>
        [XmlAttribute("value")]
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Whether this is the default option
        /// </summary>
        [XmlAttribute("default")]
        public bool Default
        {
            get { return m_default; }
            set { m_default = value; }
        }

        /// <summary>
        /// The description of this item
        /// </summary>
        [XmlAttribute("description")]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// The name of the option as displayed to the user
        /// </summary>
        public override string ToString()
        {
            // The combo box shows items through ToString, so this is the text the user sees in the
            // list.
            return m_name;
        }
    }

    /// <summary>
    /// This type of parameter is used when a list of options
    /// is supposed to be presented to the user
    /// </summary>
    [Serializable]
    public class OptionParameter : CommandParameter
    {
        private string m_value;

        /// <summary>
        /// Starts as an empty array so the panel can loop over the options without a null check; an
        /// empty list gives a combo box with nothing selected.
        /// </summary>
        private OptionParameterItem[] m_optionsList = new OptionParameterItem[0];

        /// <summary>
        /// Creates a new option parameter
        /// </summary>
        public OptionParameter()
        {
            // Ties this class to the Option case in the panel factory.
            ParamType = ParameterType.Option;
        }

        /// <summary>
        /// The list of options to choose between
        /// </summary>
        public OptionParameterItem[] OptionsList
        {
            get { return m_optionsList; }
            set { m_optionsList = value; }
        }

        /// <summary>
        /// The value of the parameter
        /// </summary>
        public override object Value
        {
            get { return m_value; }
            // Stores the chosen item's Value, not its display Name, as text; a null value throws
            // here.
            set { m_value = value.ToString(); }
        }
    }
}
