/*
 * Keeps the default position along a line as an XML attribute and returns a new
 * LinePositionProperties panel per call.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class LinePositionPropertiesConfig : RulePropertyConfig
  {
    public enum LinePositionType
    {
      Start = 0,
      Center = 1,
      End = 2
    }

    /// <summary>
    /// Set to Center rather than Start, the zero value, so a config with no defaultPosition
    /// attribute begins at Center.
    /// </summary>
    private LinePositionType m_defaultPosition = LinePositionType.Center;

    [XmlAttribute("defaultPosition")]
    public LinePositionType DefaultPosition
    {
      get { return m_defaultPosition; }
      set { m_defaultPosition = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new LinePositionProperties();
    }
  }
}
