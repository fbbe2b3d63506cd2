/*
 * Edits the rule's NumberOfStackedLines, where zero means stacking is off and a positive value is
 * the allowed line count. Load sets the spinner's range from the config and shows it only when the
 * count is configurable, then fills the controls from defaults or from the rule. StoreProperty
 * folds the check box, its enabled state and the spinner back into that one number.
 * UpdateForLineLabelPosition picks the glyph for the current line label positions.
 */
using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public partial class AllowStacking : RulePropertyPanel
    {
        AllowStackingConfig asConfig { get { return (AllowStackingConfig)MyConfig; } }

        public AllowStacking() 
        {
            InitializeComponent();
        }

        private void cbxAllowStacking_CheckedChanged(object sender, EventArgs e)
        {
            nudLines.Enabled = cbxAllowStacking.Checked;
            glyphBox.Enabled = cbxAllowStacking.Checked;
        }

        private void AllowStacking_Load(object sender, EventArgs e)
        {
            // The range warnings set here must outlive the values assigned here.
            nudLines.ValueChanged -= nudLines_ValueChanged;
            nudLines.Maximum = asConfig.MaxLines;
            nudLines.Minimum = asConfig.MinLines;
            nudLines.Increment = 1;
            // DecimalPlaces stays the designer's 0: setting it rewrites the same text, after which
            // Mono takes the next typed text for the program's own and never parses it.
            // The line count spinner and its label are shown only when the config allows the count
            // to be chosen.
            nudLines.Visible = lblNumberOfLines.Visible = asConfig.NumberOfStepsConfigurable;

            if (m_loadDefaults)
            {
                // Only apply the defaults
                cbxAllowStacking.Checked = asConfig.DefaultAllow;
                // A hidden spinner is left as it is, because StoreProperty ignores it and stores 1
                // instead.
                if (nudLines.Visible) 
                {
                    this.nudLines.Value = (decimal)CheckValueRangeAndSetWarning(asConfig.DefaultLines, asConfig.MinLines, asConfig.MaxLines, nudLines);
                }
            }
            else
            {
                // Any positive count reads as stacking on; for example, a rule holding 3 checks
                // the box and passes 3 through the range check into a visible spinner.
                cbxAllowStacking.Checked = m_placementRule.NumberOfStackedLines > 0;
                if (nudLines.Visible && cbxAllowStacking.Checked)
                {
                    nudLines.Value = (decimal)CheckValueRangeAndSetWarning(m_placementRule.NumberOfStackedLines, asConfig.MinLines, asConfig.MaxLines, nudLines);
                }
            }
            nudLines.ValueChanged += nudLines_ValueChanged;
        }

        /// <summary>
        /// A user edit removes the error and warning left on the spinner; either provider may be
        /// null.
        /// </summary>
        private void nudLines_ValueChanged(object sender, EventArgs e)
        {
            if (errors != null)
                errors.SetError(nudLines, "");
            if (warnings != null)
                warnings.SetError(nudLines, "");

        }

        public override bool StoreProperty()
        {
            // Disabled or unchecked gives 0; otherwise the visible spinner's value, or 1 when it
            // is hidden. For example, checked with the spinner visible at 4 stores 4.
            m_placementRule.NumberOfStackedLines = (cbxAllowStacking.Enabled && cbxAllowStacking.Checked) ? (nudLines.Visible ? (int)nudLines.Value : 1) : 0;
            return true;
        }

        /// <summary>
        /// Middle takes precedence over above and below. With no position at all the check box is
        /// disabled, so StoreProperty then stores 0.
        /// </summary>
        public void UpdateForLineLabelPosition(bool above, bool below, bool middle)
        {
            // Re-enabled first so that a later call undoes an earlier call with no positions.
            cbxAllowStacking.Enabled = true;
            glyphBox.Enabled = cbxAllowStacking.Checked;
            if (middle)
            {
                glyphBox.Image = Properties.Resources.LineStackingMiddle;
            }
            else
            {
                if (above && below)
                {
                    glyphBox.Image = Properties.Resources.LineStacking;
                }
                else
                {
                    if (above)
                        glyphBox.Image = Properties.Resources.LineStackingAbove;
                    else
                    {
                        if (below)
                            glyphBox.Image = Properties.Resources.LineStackingBelow;
                        else
                        {
                            cbxAllowStacking.Enabled = false;
                            glyphBox.Enabled = false;
                        }
                    }
                }
            }
        }
    }
}
