/*
 * Keeps one defaultAllow XML attribute, starting true, and returns a new JoinLineFeatures panel
 * each time GetNewPanel is called.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class JoinLineFeaturesConfig : RulePropertyConfig
  {
    private bool m_defaultAllow = true;

    [XmlAttribute("defaultAllow")]
    public bool DefaultAllow
    {
      get { return m_defaultAllow; }
      set { m_defaultAllow = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new JoinLineFeatures();
    }
  }
}
