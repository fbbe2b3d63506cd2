/*
 * Stores two flags as XML attributes and builds an AllowOverline panel, passing the feature-class
 * flag into its constructor.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class AllowOverlineConfig : RulePropertyConfig
  {
    private bool m_defaultAllow = true;
    private bool m_allowSelectFeatureClasses;

    [XmlAttribute("defaultAllow")]
    public bool DefaultAllow
    {
      get { return m_defaultAllow; }
      set { m_defaultAllow = value; }
    }

    [XmlAttribute("allowSelectFeatureClasses")]
    public bool AllowSelectFeatureClasses
    {
      get { return m_allowSelectFeatureClasses; }
      set { m_allowSelectFeatureClasses = value; }
    }


    /// <summary>
    /// The bool is copied at the call, so a panel built earlier keeps the value it was given even
    /// if AllowSelectFeatureClasses changes later.
    /// </summary>
    public override RulePropertyPanel GetNewPanel()
    {
      return new AllowOverline(m_allowSelectFeatureClasses);
    }
  }
}
