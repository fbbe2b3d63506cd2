/*
 * Keeps a single defaultAllow XML attribute, true unless the XML says otherwise, and returns a new
 * DividedHighways panel per call.
 */
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  public class DividedHighwaysConfig : RulePropertyConfig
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
      return new DividedHighways();
    }
  }
}
