using System;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Base class of the parameters of an <code>ExpressionCommand</code>
    /// </summary>
    [Serializable]
    public abstract class CommandParameter
    {
        /// <summary>
        /// The kinds of parameter; each has its own panel in the parameters dialog
        /// </summary>
        public enum ParameterType
        {
            Character,
            Expression,
            FileName,
            Numeric,
            Option
        }

        private ParameterType m_paramType;
        private string m_name;
        private string m_uiName;
        private string m_description = "";

        /// <summary>
        /// Gets the kind of the parameter; set by each subclass to match its class
        /// </summary>
        [XmlIgnore]
        public ParameterType ParamType
        {
            get { return m_paramType; }
            protected set { m_paramType = value; }
        }

        /// <summary>
        /// Gets or sets the name of the parameter
        /// </summary>
        [XmlAttribute("name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets the name shown to the user
        /// </summary>
        [XmlAttribute("uiName")]
        public string UiName
        {
            get { return m_uiName; }
            set { m_uiName = value; }
        }

        /// <summary>
        /// Gets or sets the description shown as tooltip
        /// </summary>
        [XmlAttribute("description")]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Gets or sets the value of the parameter; a value that the parameter does not
        /// accept throws a FormatException
        /// </summary>
        [XmlIgnore]
        public abstract object Value
        {
            get;
            set;
        }
    }
}
