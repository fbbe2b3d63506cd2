using System;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Represents a parameter that is itself an expression, such as a field name
    /// </summary>
    [Serializable]
    public class ExpressionParameter : CommandParameter
    {
        private bool m_suggestFields;
        private string m_defaultVal;
        private string m_value;

        /// <summary>
        /// Creates a new <code>ExpressionParameter</code>
        /// </summary>
        public ExpressionParameter()
        {
            ParamType = ParameterType.Expression;
        }

        /// <summary>
        /// Gets or sets whether the known fields are offered in a list
        /// </summary>
        [XmlAttribute("suggestFields")]
        public bool SuggestFields
        {
            get { return m_suggestFields; }
            set { m_suggestFields = value; }
        }

        /// <summary>
        /// Gets or sets the default value
        /// </summary>
        [XmlAttribute("defaultVal")]
        public string DefaultVal
        {
            get { return m_defaultVal; }
            set { m_defaultVal = value; }
        }

        /// <summary>
        /// Gets or sets the value, stored as text
        /// </summary>
        [XmlIgnore]
        public override object Value
        {
            get { return m_value; }
            set { m_value = value.ToString(); }
        }
    }
}
