/*
 * Edits the spacing between words on the line rule, where a stored value of 0 means spreading is
 * off. Loading multiplies the stored value by the selected unit's factor for display.
 * StoreProperty divides the spinner value by that factor and remembers the unit index as a hint
 * for the next load.
 */
using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
  public class WordSpacing : GenericSpacing
  {
    protected override void OnLoad(EventArgs e)
    {
      // base.OnLoad raises Load, so the unit list and spinner range exist before the rule's values
      // are applied here.
      base.OnLoad(e);

      chbxSpreadWords.Checked = (LineRule.SpaceBetweenWords != 0);
      if (chbxSpreadWords.Checked)
      {
        // If the unit hint is present and has a value that makes sense - try to use it.
        if (LineRule.SpaceBetweenWordsUnitHint != -1 &&
            LineRule.SpaceBetweenWordsUnitHint < cbxUnits.Items.Count)
        {
          cbxUnits.SelectedIndex = LineRule.SpaceBetweenWordsUnitHint;
        }

        UnitWrapper uw = (UnitWrapper)cbxUnits.SelectedItem;
        Double convertedValue = LineRule.SpaceBetweenWords * uw.m_conversionFactor;
        nudSpacing.Value = (Decimal)CheckValueRangeAndSetWarning
          (convertedValue, spacingConfig.MinSpacing, spacingConfig.MaxSpacing, nudSpacing);
      }
      else
      {
        // When spreading is off, the spinner shows the configured default, clamped to the
        // configured range.
        nudSpacing.Value = (Decimal)CheckValueRangeAndSetWarning
        (spacingConfig.DefaultSpacing, spacingConfig.MinSpacing, spacingConfig.MaxSpacing, nudSpacing);
      }
    }

    #region Constructors
    public WordSpacing()
    {
      this.chbxSpreadWords.Text = Resources.SpreadWordsOptionName;
    }
    #endregion

    #region Collect user inputs here
    public override Boolean StoreProperty()
    {
      if (chbxSpreadWords.Checked)
      {
        if (cbxUnits.Items.Count == 0)
        {
          return false;
        }

        UnitWrapper uw = (UnitWrapper)cbxUnits.SelectedItem;
        LineRule.SpaceBetweenWords = ((Double)nudSpacing.Value) / uw.m_conversionFactor;
        LineRule.SpaceBetweenWordsUnitHint = cbxUnits.SelectedIndex;
      }
      else
      {
        // Zero is the value that load reads back as an unchecked box.
        LineRule.SpaceBetweenWords = 0;
      }

      return true;
    }
    #endregion
  }
}
