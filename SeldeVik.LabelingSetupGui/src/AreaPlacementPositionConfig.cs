/*
 * Stores five area placement flags as XML attributes and returns a new AreaPlacementPosition panel
 * from GetNewPanel.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class AreaPlacementPositionConfig : RulePropertyConfig
  {
    /// <summary>
    /// Both orientation flags start false while the three boundary flags below start true; nothing
    /// here stops both orientation flags from being set at once.
    /// </summary>
    private bool m_placeHorizontally;
    private bool m_placeAtDominantAngle;
    private bool m_allowBeyondBoundary = true;
    private bool m_allowOutside = true;
    private bool m_allowAlongBoundary = true;

    /// <summary>
    /// XmlSerializer builds the object through its parameterless constructor and assigns only the
    /// attributes present in the XML, so any missing attribute keeps its field initializer.
    /// </summary>
    [XmlAttribute("placeHorizontally")]
    public bool PlaceHorizontally
    {
      get { return m_placeHorizontally; }
      set { m_placeHorizontally = value; }
    }

    [XmlAttribute("placeAtDominantAngle")]
    public bool PlaceAtDominantAngle
    {
      get { return m_placeAtDominantAngle; }
      set { m_placeAtDominantAngle = value; }
    }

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
      return new AreaPlacementPosition();
    }
  }
}
