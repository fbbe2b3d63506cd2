/*
 * Edits the spacing between repeated label instances on the line rule. A stored value of 0 means
 * repeating is off. Loading shows the stored value in the chosen unit, and StoreProperty writes it
 * back in the rule's own unit together with the unit index. For example, a stored 2 with factor
 * 2.54 displays as 5.08, and storing 5.08 gives 2 again.
 */
using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
  public class LabelSpacing : GenericSpacing
  {
    public LabelSpacing()
    {
      this.chbxSpreadWords.Text = Resources.RepeatLabelsOptionName;
    }

    protected override void OnLoad(EventArgs e)
    {
      // base.OnLoad raises Load, so GenericSpacing_Load fills the units and sets the spinner range
      // before the values below replace any defaults.
      base.OnLoad(e);

      chbxSpreadWords.Checked = (LineRule.SpaceBetweenLabelInstances != 0);
      if (chbxSpreadWords.Checked)
      {
        // If the unit hint is present and has a value that makes sense - try to use it.
        if (LineRule.SpaceBetweenLabelInstancesUnitHint != -1 &&
            LineRule.SpaceBetweenLabelInstancesUnitHint < cbxUnits.Items.Count)
        {
          cbxUnits.SelectedIndex = LineRule.SpaceBetweenLabelInstancesUnitHint;
        }

        UnitWrapper uw = (UnitWrapper)cbxUnits.SelectedItem;
        Double convertedValue = LineRule.SpaceBetweenLabelInstances * uw.m_conversionFactor;
        nudSpacing.Value = (Decimal)CheckValueRangeAndSetWarning
          (convertedValue, spacingConfig.MinSpacing, spacingConfig.MaxSpacing, nudSpacing);
      }
      else
      {
        nudSpacing.Value = (Decimal)CheckValueRangeAndSetWarning
        (spacingConfig.DefaultSpacing, spacingConfig.MinSpacing, spacingConfig.MaxSpacing, nudSpacing);
      }
    }

    #region Collect user inputs here
    public override Boolean StoreProperty()
    {
      if (chbxSpreadWords.Checked)
      {
        if (cbxUnits.Items.Count == 0)
        {
          // With no units there is no factor to divide by, so nothing is stored.
          return false;
        }

        UnitWrapper uw = (UnitWrapper)cbxUnits.SelectedItem;
        LineRule.SpaceBetweenLabelInstances = ((Double)nudSpacing.Value) / uw.m_conversionFactor;
        LineRule.SpaceBetweenLabelInstancesUnitHint = cbxUnits.SelectedIndex;
      }
      else
      {
        LineRule.SpaceBetweenLabelInstances = 0;
      }

      return true;
    }
    #endregion
  }
}
