/*
 * Holds leader line settings as XML attributes: an allow flag, a style index, and a width with its
 * range. It returns a new Leadering panel on request.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class LeaderingConfig : RulePropertyConfig
  {
    private bool m_defaultAllow = true;
    /// <summary>
    /// Left at zero, the first arrow style (Arrow0) of the Leadering panel.
    /// </summary>
    private int m_defaultStyle;
    /// <summary>
    /// Unconfigured, the width defaults to 1.0 within a range of 0 to 1000; the setters store
    /// whatever XML or code supplies, so nothing here keeps DefaultWidth between MinWidth and
    /// MaxWidth.
    /// </summary>
    private double m_defaultWidth = 1.0d;
    private double m_minWidth;
    private double m_maxWidth = 1000.0d;

    [XmlAttribute("defaultAllow")]
    public bool DefaultAllow
    {
      get { return m_defaultAllow; }
      set { m_defaultAllow = value; }
    }

    [XmlAttribute("defaultStyle")]
    public int DefaultStyle
    {
      get { return m_defaultStyle; }
      set { m_defaultStyle = value; }
    }

    [XmlAttribute("defaultWidth")]
    public double DefaultWidth
    {
      get { return m_defaultWidth; }
      set { m_defaultWidth = value; }
    }

    [XmlAttribute("minWidth")]
    public double MinWidth
    {
      get { return m_minWidth; }
      set { m_minWidth = value; }
    }

    [XmlAttribute("maxWidth")]
    public double MaxWidth
    {
      get { return m_maxWidth; }
      set { m_maxWidth = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new Leadering();
    }
  }
}
