using System;
using System.Globalization;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// A command of the expression builder: a template whose {0}, {1}.. places are
    /// filled with the values of its parameters
    /// </summary>
    [Serializable]
    public class ExpressionCommand
    {
        private string m_name;
        private string m_uiName;
        private string m_description = "";
        private string m_template;
        private CommandParameter[] m_parameters = new CommandParameter[0];

        /// <summary>
        /// Gets or sets the name of the command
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
        /// Gets or sets the description of the command
        /// </summary>
        [XmlAttribute("description")]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Gets or sets the text inserted into the expression; {0}, {1}.. stand for
        /// the parameter values in their order
        /// </summary>
        [XmlAttribute("template")]
        public string Template
        {
            get { return m_template; }
            set { m_template = value; }
        }

        /// <summary>
        /// Gets or sets the parameters of the command
        /// </summary>
        [XmlArray("Parameters")]
        [XmlArrayItem("CharacterParameter", typeof(CharacterParameter))]
        [XmlArrayItem("ExpressionParameter", typeof(ExpressionParameter))]
        [XmlArrayItem("FileNameParameter", typeof(FileNameParameter))]
        [XmlArrayItem("NumericParameter", typeof(NumericParameter))]
        [XmlArrayItem("OptionParameter", typeof(OptionParameter))]
        public CommandParameter[] Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        /// <summary>
        /// The text of the command with the parameters' values filled in; numbers are
        /// written culture-independently
        /// </summary>
        public string BuildText()
        {
            object[] values = new object[m_parameters.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = m_parameters[i].Value;
            }
            return String.Format(CultureInfo.InvariantCulture, m_template ?? "", values);
        }

        /// <summary>
        /// The name shown in lists
        /// </summary>
        public override string ToString()
        {
            return m_uiName ?? m_name;
        }
    }
}
