/*
 * Drives a line-rule property panel made of a checkbox, a spacing spinner and a unit list, with
 * the checkbox turning the other controls on or off. When the panel loads, it takes the spinner's
 * range from the spacing config. It then fills the unit list from a config string of "name,factor"
 * pairs separated by ';'. Subclasses override OnLoad and StoreProperty to map one rule value to
 * and from the spinner through the selected unit's factor.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
  public partial class GenericSpacing : LineRulePropertyPanel
  {
    #region Private & protected members.

    protected GenericSpacingConfig spacingConfig
    {
      get { return (GenericSpacingConfig)MyConfig; }
    }

    readonly private Char[] UNITS_SEPARATOR = { ';' };
    readonly private Char[] FACTOR_SEPARATOR = { ',' };
    #endregion

    #region Constructors
    public GenericSpacing()
    {
      InitializeComponent();
    }
    #endregion

    #region Manage GUI events here
    private void chbxSpreadWords_CheckedChanged(object sender, EventArgs e)
    {
      // Turning spacing off greys out the spinner, the unit list and the glyph together.
      nudSpacing.Enabled = cbxUnits.Enabled = glyphBox.Enabled = chbxSpreadWords.Checked;
    }
    #endregion

    #region Provide additional initialization routine
    private void GenericSpacing_Load(object sender, EventArgs e)
    {
      nudSpacing.Maximum = (Decimal)spacingConfig.MaxSpacing;
      nudSpacing.Minimum = (Decimal)spacingConfig.MinSpacing;

      String[] units = spacingConfig.Units.Split(UNITS_SEPARATOR);

      foreach (String s in units)
      {
        try
        {
          String[] splitted = s.Split(FACTOR_SEPARATOR);
          if (splitted.Length != 2)
          {
            throw new FormatException("Wrong unit specification.");
          }

          // The factor is written with '.', which is swapped for the current culture's decimal
          // separator so Double.Parse reads "2.54" correctly under cultures that use ','. A
          // malformed pair is skipped and reported on the unit list.
          Double factor = Double.Parse(splitted[1].Replace(".",
            System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
          cbxUnits.Items.Add(new UnitWrapper(splitted[0], factor));
        }
        catch (FormatException fe)
        {
          if (errors != null)
            errors.SetError(cbxUnits, fe.Message);
        }
      }      

      if (cbxUnits.Items.Count > 0)
      {
        // FindStringExact matches the unit names shown by UnitWrapper.ToString. If there is no
        // match it returns -1, which leaves nothing selected.
        cbxUnits.SelectedIndex = cbxUnits.FindStringExact(spacingConfig.DefaultUnits);
      }
      else
      {
        // The fallback unit has factor 1.0, so the list is never empty after loading.
        cbxUnits.Items.Add(new UnitWrapper("in", 1.0));
        cbxUnits.SelectedIndex = 0;
      }

      if (m_loadDefaults)
      {
        chbxSpreadWords.Checked = spacingConfig.DefaultAllow;
        nudSpacing.Value = (Decimal)
          CheckValueRangeAndSetWarning(spacingConfig.DefaultSpacing, spacingConfig.MinSpacing, spacingConfig.MaxSpacing, nudSpacing);
      }
    }
    #endregion

    private void nudSpacing_ValueChanged(object sender, EventArgs e)
    {
      if (errors != null)
        errors.SetError(nudSpacing, "");
    }

    /// <summary>
    /// Pairs a unit name with its factor, and the unit list displays only the name.
    /// </summary>
    protected class UnitWrapper
    {
      public readonly String m_unit;
      public readonly Double m_conversionFactor;

      public UnitWrapper(String unit, Double conversionFactor)
      {
        m_unit = unit;
        m_conversionFactor = conversionFactor;
      }

      public override string ToString()
      {
        return m_unit;
      }
    }
  }
}
