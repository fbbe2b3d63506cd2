/*
 * Lets the user pick point label positions in priority order from nine buttons, and set an initial
 * and maximum distance in a chosen unit. Each click toggles a button in or out of m_positions,
 * then every selected button is relabeled by its place in that list and validation runs. On load
 * the rule's stored sequence, or the config default, is replayed as clicks. StoreProperty writes
 * the button tags as a comma-separated sequence and converts offsets back to inches. An empty
 * selection passes only while a sibling Leadering panel has Leader on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.Common;
using SeldeVik.Components;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public partial class PointPlacementPosition : PointRulePropertyPanel
    {
        /// <summary>
        /// Entry i is btn_i; used to blank every button before relabeling.
        /// </summary>
        Button[] m_positionButtons;
        Leadering m_leaderingPanel;

        /// <summary>
        /// Selected buttons in priority order; a button's index here picks its label and its place
        /// in the stored sequence.
        /// </summary>
        List<Button> m_positions = new List<Button>();
        /// <summary>
        /// Labels from a comma-separated resource; there must be at least as many as selected
        /// buttons or ReassignButtonLabels throws.
        /// </summary>
        List<String> m_labels = new List<String>();
        char[] POSITIONS_SEPARATOR = new char[] {','};

        public PointPlacementPosition()
        {
            InitializeComponent();
            m_positionButtons = new Button[] {
                btn_0, btn_1, btn_2, btn_3, btn_4, btn_5, btn_6, btn_7, btn_8
            };
            m_labels.AddRange(Resources.PlacementPosition_PositionLabels.Split(POSITIONS_SEPARATOR));
            this.glyphBox.Visible = false;
        }

        /// <summary>
        /// Supplies DefaultSequence and ShowOffsetRange; MyConfig must be a
        /// PointPlacementPositionConfig or the cast throws.
        /// </summary>
        private PointPlacementPositionConfig ppConfig
        {
            get
            {
                return (PointPlacementPositionConfig)this.MyConfig;
            }
        }

        /// <summary>
        /// Toggles the clicked button; removing one from the middle shifts later picks up, e.g.
        /// picks [3,1,8] minus 1 become [3,8], relabeled with the first and second labels.
        /// </summary>
        private void positionButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            if (m_positions.Contains(button))
            {
                m_positions.Remove(button);
                button.Text = "";
            }
            else
            {
                m_positions.Add(button);
            }
            ReassignButtonLabels();

            ValidatePositions();
        }


        private void PlacementPosition_Load(object sender, EventArgs e)
        {
            String[] posns = null;

            // populate the units selector
            cbxPointOffsetUnits.Items.AddRange(OffsetUnitsArray);

            // Defaults use index 0 of OffsetUnitsArray, inches, so 0.02 here means 0.02 in.
            if (m_loadDefaults)
            {
                posns = ppConfig.DefaultSequence.Split(POSITIONS_SEPARATOR);
                // set default values
                nudPointMinOffset.Value = (decimal)0.02d;
                nudPointMaxOffset.Value = (decimal)0.02d;
                cbxPointOffsetUnits.SelectedIndex = 0;
            }
            else
            {
                // A rule with a null or empty sequence falls back to the config default, the same
                // as a new rule.
                if (PointRule.Positions == null
                    || PointRule.Positions.Length == 0)
                {
                    posns = ppConfig.DefaultSequence.Split(POSITIONS_SEPARATOR);
                }
                else
                {
                    posns = PointRule.Positions.Split(POSITIONS_SEPARATOR);
                }
                // Set value of the Offset Units ComboBox
                if (PointRule.OffsetUnitHint != -1 && PointRule.OffsetUnitHint < cbxPointOffsetUnits.Items.Count)
                {
                    cbxPointOffsetUnits.SelectedIndex = PointRule.OffsetUnitHint;
                    // Min is set before max: its ValueChanged runs ValidateMinOffset, which may
                    // raise max to match, and the next line then overwrites max. A converted value
                    // outside the control's Minimum–Maximum range makes the Value setter throw
                    // ArgumentOutOfRangeException.
                    nudPointMinOffset.Value = (decimal)(PointRule.MinOffset * OffsetFromInchesFactorArray[PointRule.OffsetUnitHint]);
                    nudPointMaxOffset.Value = (decimal)(PointRule.MaxOffset * OffsetFromInchesFactorArray[PointRule.OffsetUnitHint]);
                }
                else // Set default values.
                {
                    cbxPointOffsetUnits.SelectedIndex = 0;
                    nudPointMinOffset.Value = (decimal)0.02d;
                    nudPointMaxOffset.Value = (decimal)0.02d;
                }
            }

            if (posns.Length > 0)
            {
                foreach (String posn in posns)
                {
                    // Replays each token as a click; the recursive Find is needed because the
                    // buttons sit inside pnlPositions. Tokens matching no btn_ name are skipped,
                    // and a repeated token toggles its button off again, so "1,1" leaves nothing
                    // selected.
                    Control[] buttons = Controls.Find("btn_" + posn, true);
                    if (buttons.Length > 0)
                    {
                        Button button = (Button)buttons[0];
                        positionButton_Click(button, null);
                    }
                }
            }

            ValidatePositions();

            // Hiding the offset group shrinks the panel by the gap below label1; with the designer
            // layout, (149+72)-(116+30)=75, so a height of 225 becomes 150.
            if (!ppConfig.ShowOffsetRange)
            {
                this.lblPointMinOffset.Hide();
                this.nudPointMinOffset.Hide();
                this.lblPointMaxOffset.Hide();
                this.nudPointMaxOffset.Hide();
                this.cbxPointOffsetUnits.Hide();
                this.gbPointOffset.Hide();
                this.Height -= (this.gbPointOffset.Location.Y + this.gbPointOffset.Height)
                    - (this.label1.Location.Y + label1.Height);
            }
        }

        private void btnClearLast_Click(object sender, EventArgs e)
        {
            if (m_positions.Count > 0)
            {
                m_positions.RemoveAt(m_positions.Count - 1);
                ReassignButtonLabels();
            }
            ValidatePositions();
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            if (m_positions.Count > 0)
            {
                m_positions.Clear();
                ReassignButtonLabels();
            }
            ValidatePositions();
        }

        private void nudMinOffset_ValueChanged(object sender, EventArgs e)
        {
            ValidateMinOffset();
        }

        private void nudMaxOffset_ValueChanged(object sender, EventArgs e)
        {
            ValidateMaxOffset();
        }

        /// <summary>
        /// Blanks all nine buttons first so deselected ones lose their label, then labels the
        /// selected ones in list order from m_labels.
        /// </summary>
        private void ReassignButtonLabels()
        {
            foreach (Button button in m_positionButtons)
            {
                button.Text = "";
            }
            int count = 0;
            foreach (Button button in m_positions)
            {
                if (count >= m_labels.Count)
                {
                    throw new Exception("Not enough labels specified for point positions.");
                }
                button.Text = m_labels[count++];
            }
        }

        public override bool StoreProperty()
        {
            // Returns false before writing anything when no position is chosen and leadering is
            // off.
            if (!ValidatePositions())
                return false;

            StringBuilder sb = new StringBuilder();
            // Builds the sequence from button tags, e.g. btn_3 then btn_0 give "3,0," trimmed
            // below to "3,0"; an empty selection yields an empty string.
            foreach (Button button in m_positions)
            {
                sb.Append(button.Tag).Append(POSITIONS_SEPARATOR);
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }

            // Positions is written before the offset checks, so a false return from them still
            // leaves the new sequence on the rule.
            PointRule.Positions = sb.ToString();

            // Input validation
            if (!ValidateMinOffset()) return false;
            if (!ValidateMaxOffset()) return false;

            // Store Offset Unit Hint
            PointRule.OffsetUnitHint = this.cbxPointOffsetUnits.SelectedIndex;

            // Round Offset Values
            double minPointOffset = Math.Round((double)this.nudPointMinOffset.Value, this.nudPointMinOffset.DecimalPlaces);
            double maxPointOffset = Math.Round((double)this.nudPointMaxOffset.Value, this.nudPointMaxOffset.DecimalPlaces);

            // Store offsets in inches
            this.PointRule.MinOffset = minPointOffset / OffsetFromInchesFactorArray[PointRule.OffsetUnitHint];
            // Dividing by the unit's factor stores inches, e.g. 1.27 cm / 2.54 = 0.5 in; Load
            // multiplies by the same factor to restore the display.
            this.PointRule.MaxOffset = maxPointOffset / OffsetFromInchesFactorArray[PointRule.OffsetUnitHint];

            return true;
        }

        /// <summary>
        /// Invalid only when no position is chosen and leadering is off; the message differs when a
        /// Leadering sibling exists but is off. The parent form is notified whether or not an
        /// ErrorProvider is attached.
        /// </summary>
        public bool ValidatePositions()
        {
            bool valid = false;
            if (m_positions.Count == 0 && !LeaderingIsOn())
            {
                if (errors != null)
                {
                    errors.SetIconAlignment(pnlPositions, ErrorIconAlignment.BottomRight);
                    if (LeaderingPanel == null)
                    {
                        errors.SetError(pnlPositions,
                            Resources.PlacementPosition_NoPositionSelected);
                    }
                    else
                    {
                        errors.SetError(pnlPositions,
                            Resources.PlacementPosition_NoPositionSelectedWithLeadering);
                    }
                }
                valid = false;
            }
            else
            {
                if (errors != null)
                {
                    errors.SetError(pnlPositions, "");
                }
                valid = true;
            }
            InformParentOfValidation();
            return valid;
        }

        /// <summary>
        /// Checks run only with an ErrorProvider attached, otherwise it returns true. A min above
        /// max is not an error: max is raised to match, which fires ValidateMaxOffset through
        /// ValueChanged.
        /// </summary>
        private bool ValidateMinOffset()
        {
            bool result = true;
            if (errors != null)
            {
                errors.SetError(this.nudPointMinOffset, "");
                errors.SetError(this.nudPointMaxOffset, "");
                double minOffset = Math.Round((double)this.nudPointMinOffset.Value, this.nudPointMinOffset.DecimalPlaces);
                double maxOffset = Math.Round((double)this.nudPointMaxOffset.Value, this.nudPointMaxOffset.DecimalPlaces);
                if (minOffset < 0.0d)
                {
                    errors.SetError(this.nudPointMinOffset, Resources.RuleProperties_ZeroOffset);
                    result = false;
                }
                else if (minOffset > maxOffset)
                {
                    maxOffset = minOffset;
                    this.nudPointMaxOffset.Value = (decimal)maxOffset;
                    errors.SetError(this.nudPointMaxOffset, "");
                }
                InformParentOfValidation();
            }
            return result;
        }

        /// <summary>
        /// Unlike the min check, a max below min is reported as an error rather than corrected.
        /// </summary>
        private bool ValidateMaxOffset()
        {
            bool result = true;
            if (errors != null)
            {
                errors.SetError(this.nudPointMinOffset, "");
                errors.SetError(this.nudPointMaxOffset, "");
                double minOffset = Math.Round((double)this.nudPointMinOffset.Value, this.nudPointMinOffset.DecimalPlaces);
                double maxOffset = Math.Round((double)this.nudPointMaxOffset.Value, this.nudPointMaxOffset.DecimalPlaces);
                if (maxOffset < 0.0d)
                {
                    errors.SetError(this.nudPointMaxOffset, Resources.RuleProperties_ZeroOffset);
                    result = false;
                }
                else if (maxOffset < minOffset)
                {
                    errors.SetError(this.nudPointMaxOffset, Resources.RuleProperties_MinMaxOffsetsReversed);
                    result = false;
                }
                InformParentOfValidation();
            }
            return result;
        }

        /// <summary>
        /// Caches the first Leadering among sibling controls; a miss is not cached, so each call
        /// rescans. Requires Parent to be set, since reading Parent.Controls with no parent throws
        /// NullReferenceException.
        /// </summary>
        private Leadering LeaderingPanel
        {
            get
            {
                foreach (Control control in this.Parent.Controls)
                {
                    if (m_leaderingPanel == null)
                    {
                        m_leaderingPanel = control as Leadering;
                        if (m_leaderingPanel != null)
                        {
                            break;
                        }
                    }
                }
                return m_leaderingPanel;
            }
        }

        /// <summary>
        /// On only when a sibling Leadering panel exists and its Leader is true.
        /// </summary>
        private bool LeaderingIsOn()
        {
            return (LeaderingPanel != null && LeaderingPanel.Leader);
        }

    }

}
