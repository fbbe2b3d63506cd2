/*
 * Carries the same three boundary flags and attribute names as AreaPlacementPositionConfig,
 * without its orientation flags, and hands out an AreaPositionProperties panel.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class AreaPositionPropertiesConfig : RulePropertyConfig
  {
    /// <summary>
    /// All three start true, so an element with no attributes allows placement beyond, outside and
    /// along the boundary.
    /// </summary>
    private bool m_allowBeyondBoundary = true;
    private bool m_allowOutside = true;
    private bool m_allowAlongBoundary = true;

    [XmlAttribute("allowBeyondBoundary")]
    public bool AllowBeyondBoundary
    {
      get { return m_allowBeyondBoundary; }
      set { m_allowBeyondBoundary = value; }
    }

    [XmlAttribute("allowOutside")]
    public bool AllowOutside
    {
      get { return m_allowOutside; }
      set { m_allowOutside = value; }
    }

    [XmlAttribute("allowAlongBoundary")]
    public bool AllowAlongBoundary
    {
      get { return m_allowAlongBoundary; }
      set { m_allowAlongBoundary = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new AreaPositionProperties();
    }
  }
}
