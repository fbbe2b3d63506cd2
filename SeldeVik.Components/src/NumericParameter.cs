using System;
using System.Globalization;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Represents a numeric parameter, whole or floating
    /// </summary>
    [Serializable]
    public class NumericParameter : CommandParameter
    {
        private bool m_isFloat;
        // Without minVal/maxVal in the configuration the range is that of a new NumericUpDown.
        private double m_minVal = 0;
        private double m_maxVal = 100;
        private double m_defaultVal;
        private object m_value;

        /// <summary>
        /// Creates a new <code>NumericParameter</code>
        /// </summary>
        public NumericParameter()
        {
            ParamType = ParameterType.Numeric;
        }

        /// <summary>
        /// Gets or sets whether the value may have decimals
        /// </summary>
        [XmlAttribute("isFloat")]
        public bool IsFloat
        {
            get { return m_isFloat; }
            set { m_isFloat = value; }
        }

        /// <summary>
        /// Gets or sets the smallest value allowed
        /// </summary>
        [XmlAttribute("minVal")]
        public double MinVal
        {
            get { return m_minVal; }
            set { m_minVal = value; }
        }

        /// <summary>
        /// Gets or sets the largest value allowed
        /// </summary>
        [XmlAttribute("maxVal")]
        public double MaxVal
        {
            get { return m_maxVal; }
            set { m_maxVal = value; }
        }

        /// <summary>
        /// Gets or sets the default value
        /// </summary>
        [XmlAttribute("defaultVal")]
        public double DefaultVal
        {
            get { return m_defaultVal; }
            set { m_defaultVal = value; }
        }

        /// <summary>
        /// Gets or sets the value. Text is read in the current culture; a value that is
        /// no number, not whole for a whole-number parameter, or outside MinVal..MaxVal
        /// throws a FormatException.
        /// </summary>
        [XmlIgnore]
        public override object Value
        {
            get { return m_value; }
            set
            {
                double d;
                if (value == null || !Double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                    throw new FormatException(String.Format("'{0}' is not a number", value));
                if (!m_isFloat && d != Math.Floor(d))
                    throw new FormatException(String.Format("{0} must be a whole number", UiName));
                if (d < m_minVal || d > m_maxVal)
                    throw new FormatException(String.Format("{0} must be between {1} and {2}", UiName, m_minVal, m_maxVal));
                m_value = m_isFloat ? (object)d : (object)(long)d;
            }
        }
    }
}
