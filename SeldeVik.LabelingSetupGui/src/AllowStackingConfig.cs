/*
 * Holds stacking settings as XML attributes: an allow flag, a line count range and its default,
 * and whether the step count is configurable. It creates an AllowStacking panel on request.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class AllowStackingConfig : RulePropertyConfig
  {
    /// <summary>
    /// With no attributes in the XML these initializers stand, giving a default of 1 line within a
    /// range of 1 to 10; values read from XML are stored unchecked, so the default can fall outside
    /// the range.
    /// </summary>
    private int m_defaultLines = 1;
    private bool m_defaultAllow = true;
    private int m_minLines = 1;
    private int m_maxLines = 10;
    private bool m_numberOfStepsConfigurable = true;

    [XmlAttribute("minLines")]
    public int MinLines
    {
      get { return m_minLines; }
      set { m_minLines = value; }
    }

    [XmlAttribute("maxLines")]
    public int MaxLines
    {
      get { return m_maxLines; }
      set { m_maxLines = value; }
    }

    [XmlAttribute("defaultLines")]
    public int DefaultLines
    {
      get { return m_defaultLines; }
      set { m_defaultLines = value; }
    }

    [XmlAttribute("defaultAllow")]
    public bool DefaultAllow
    {
      get { return m_defaultAllow; }
      set { m_defaultAllow = value; }
    }

    [XmlAttribute("numberOfStepsConfigurable")]
    public bool NumberOfStepsConfigurable
    {
      get { return m_numberOfStepsConfigurable; }
      set { m_numberOfStepsConfigurable = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new AllowStacking();
    }
  }
}
