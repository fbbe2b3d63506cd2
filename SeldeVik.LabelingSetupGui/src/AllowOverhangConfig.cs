/*
 * Holds an allow flag plus an overhang range and default, each written as an XML attribute, and
 * hands out a new AllowOverhang panel on each GetNewPanel call.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable()]
  public class AllowOverhangConfig : RulePropertyConfig
  {
    private bool m_defaultAllow = true;
    /// <summary>
    /// Left at zero, so with maxOverhang at 100 the unconfigured range is 0 to 100 and the default
    /// of 35 lies inside it; the setters accept any value, so nothing here keeps min, default and
    /// max in order.
    /// </summary>
    private double m_minOverhang;
    private double m_maxOverhang = 100.0;
    private double m_DefaultOverhang = 35;

    [System.Xml.Serialization.XmlAttribute("defaultAllow")]
    public bool DefaultAllow
    {
      get { return m_defaultAllow; }
      set { m_defaultAllow = value; }
    }

    [System.Xml.Serialization.XmlAttribute("minOverhang")]
    public double MinOverhang
    {
      get { return m_minOverhang; }
      set { m_minOverhang = value; }
    }

    [System.Xml.Serialization.XmlAttribute("maxOverhang")]
    public double MaxOverhang
    {
      get { return m_maxOverhang; }
      set { m_maxOverhang = value; }
    }

    [System.Xml.Serialization.XmlAttribute("defaultOverhang")]
    public double DefaultOverhang
    {
      get { return m_DefaultOverhang; }
      set { m_DefaultOverhang = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new AllowOverhang();
    }
  }
}
