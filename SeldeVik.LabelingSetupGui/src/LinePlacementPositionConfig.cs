/*
 * Stores line placement choices as XML attributes: three side flags, a placement type and an
 * offset-range flag. It creates a LinePlacementPosition panel on request.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class LinePlacementPositionConfig : RulePropertyConfig
  {
    /// <summary>
    /// Explicit values pin Offset to 0, the value an unset field takes, so new configs start at
    /// Offset.
    /// </summary>
    public enum LinePlacementType
    {
      Offset = 0,
      CenterLine = 1
    }

    private bool m_placeAbove = true;
    private bool m_placeBelow = true;
    private bool m_placeVSplit = true;
    private LinePlacementType m_placementType;
    /// <summary>
    /// Starts false, while the three side flags above start true.
    /// </summary>
    private bool m_showOffsetRange;

    [XmlAttribute("placeAbove")]
    public bool PlaceAbove
    {
      get { return m_placeAbove; }
      set { m_placeAbove = value; }
    }

    [XmlAttribute("placeBelow")]
    public bool PlaceBelow
    {
      get { return m_placeBelow; }
      set { m_placeBelow = value; }
    }

    [XmlAttribute("placeVSplit")]
    public bool PlaceVSplit
    {
      get { return m_placeVSplit; }
      set { m_placeVSplit = value; }
    }

    /// <summary>
    /// XmlSerializer writes the enum by member name, so the attribute reads "Offset" or
    /// "CenterLine", and other text fails deserialization.
    /// </summary>
    [XmlAttribute("placementType")]
    public LinePlacementType PlacementType
    {
      get { return m_placementType; }
      set { m_placementType = value; }
    }

    [XmlAttribute("showOffsetRange")]
    public bool ShowOffsetRange
    {
      get { return m_showOffsetRange; }
      set { m_showOffsetRange = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new LinePlacementPosition();
    }
  }
}
