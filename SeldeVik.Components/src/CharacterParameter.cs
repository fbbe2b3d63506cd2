using System;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Represents a parameter of exactly one character, such as a separator
    /// </summary>
    [Serializable]
    public class CharacterParameter : CommandParameter
    {
        private char m_defaultVal = ' ';
        private object m_value;

        /// <summary>
        /// Creates a new <code>CharacterParameter</code>
        /// </summary>
        public CharacterParameter()
        {
            ParamType = ParameterType.Character;
        }

        /// <summary>
        /// Gets or sets the default character (written as its character code in XML)
        /// </summary>
        [XmlAttribute("defaultVal")]
        public char DefaultVal
        {
            get { return m_defaultVal; }
            set { m_defaultVal = value; }
        }

        /// <summary>
        /// Gets or sets the value; anything but exactly one character throws a FormatException
        /// </summary>
        [XmlIgnore]
        public override object Value
        {
            get { return m_value; }
            set
            {
                string s = value == null ? "" : value.ToString();
                if (s.Length != 1)
                    throw new FormatException(String.Format("{0} must be exactly one character", UiName));
                m_value = s[0];
            }
        }
    }
}
