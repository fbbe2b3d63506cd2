/*
 * Defines spacing settings shared by three config types: the base returns a GenericSpacing panel,
 * while WordSpacingConfig and LabelSpacingConfig inherit every field and attribute name and change
 * only the panel they create.
 */
using System;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;

namespace SeldeVik.LabelingSetupGui
{
  [Serializable]
  public class GenericSpacingConfig : RulePropertyConfig
  {
    private bool m_defaultAllow = true;
    /// <summary>
    /// Default spacing and minimum both start at 0, with a maximum of 100.
    /// </summary>
    private double m_defaultSpacing;
    /// <summary>
    /// The default lists semicolon-separated entries, each a unit name and a number after a comma;
    /// the numbers are how many of that unit make one inch, and defaultUnits names the first entry.
    /// </summary>
    private string m_units = "cm,2.54;in,1.0;pt,72.0";
    private string m_defaultUnits = "cm";
    private double m_MinSpacing;
    private double m_maxSpacing = 100;
    /// <summary>
    /// Serialized under the attribute name nameResource, not optionNameResource, so the XML must
    /// use the shorter name.
    /// </summary>
    private string m_optionNameResource = "";

    [XmlAttribute("defaultAllow")]
    public bool DefaultAllow
    {
      get { return m_defaultAllow; }
      set { m_defaultAllow = value; }
    }

    [XmlAttribute("defaultSpacing")]
    public double DefaultSpacing
    {
      get { return m_defaultSpacing; }
      set { m_defaultSpacing = value; }
    }

    [XmlAttribute("units")]
    public string Units
    {
      get { return m_units; }
      set { m_units = value; }
    }

    [XmlAttribute("defaultUnits")]
    public string DefaultUnits
    {
      get { return m_defaultUnits; }
      set { m_defaultUnits = value; }
    }

    [XmlAttribute("minSpacing")]
    public double MinSpacing
    {
      get { return m_MinSpacing; }
      set { m_MinSpacing = value; }
    }

    [XmlAttribute("maxSpacing")]
    public double MaxSpacing
    {
      get { return m_maxSpacing; }
      set { m_maxSpacing = value; }
    }

    [XmlAttribute("nameResource")]
    public string OptionNameResource
    {
      get { return m_optionNameResource; }
      set { m_optionNameResource = value; }
    }

    public override RulePropertyPanel GetNewPanel()
    {
      return new GenericSpacing();
    }
  }

  [Serializable]
  public class WordSpacingConfig : GenericSpacingConfig
  {
    public override RulePropertyPanel GetNewPanel()
    {
      return new WordSpacing();
    }
  }

  [Serializable]
  public class LabelSpacingConfig : GenericSpacingConfig
  {
    public override RulePropertyPanel GetNewPanel()
    {
      return new LabelSpacing();
    }
  }
}
