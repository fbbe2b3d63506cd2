using System;
using System.Xml.Serialization;

namespace SeldeVik.Components
{
    /// <summary>
    /// Configuration of the expression builder, read with XmlSerializer from the host's
    /// expression builder configuration file
    /// </summary>
    [Serializable]
    public class ExpressionBuilderConfig
    {
        private ExpressionCommand[] m_commands = new ExpressionCommand[0];

        /// <summary>
        /// Gets or sets the commands the user can insert
        /// </summary>
        [XmlArray("Commands")]
        [XmlArrayItem("ExpressionCommand")]
        public ExpressionCommand[] Commands
        {
            get { return m_commands; }
            set { m_commands = value; }
        }
    }
}
