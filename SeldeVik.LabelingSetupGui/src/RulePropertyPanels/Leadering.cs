/*
 * Edits a rule's leader line settings: whether leader lines are allowed, their width and an arrow
 * style index. The constructor fills the arrow combo with images that cbxArrowType_DrawItem paints
 * itself. Load fills the controls from config defaults or from the rule, and StoreProperty writes
 * them back. After Load and after each toggle of the allow box, the placement position panels that
 * share this panel's parent are told to revalidate, and the Leader property exposes the box state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public partial class Leadering : RulePropertyPanel
    {
        LeaderingConfig leaderingConfig { get { return (LeaderingConfig)MyConfig; } }

        public Leadering() : base()
        {
            InitializeComponent();

            // The stored ArrowStyle is the position in this list, so the order of these lines
            // fixes what each saved index means.
            cbxArrowType.Items.Add(Properties.Resources.Arrow0);
            cbxArrowType.Items.Add(Properties.Resources.Arrow1);
            cbxArrowType.Items.Add(Properties.Resources.Arrow2);
            cbxArrowType.Items.Add(Properties.Resources.Arrow3);
            cbxArrowType.Items.Add(Properties.Resources.Arrow4);
            cbxArrowType.Items.Add(Properties.Resources.Arrow5);
            cbxArrowType.Items.Add(Properties.Resources.Arrow6);
            cbxArrowType.Items.Add(Properties.Resources.Arrow7);
            cbxArrowType.Items.Add(Properties.Resources.Arrow8);
            cbxArrowType.Items.Add(Properties.Resources.Arrow9);
            cbxArrowType.Items.Add(Properties.Resources.Arrow10);
            cbxArrowType.Items.Add(Properties.Resources.Arrow11);
        }

        public override bool StoreProperty()
        {
            // Width and style are written only while leader lines are allowed; otherwise the rule
            // keeps its earlier ArrowStyle and LeaderWidth.
            m_placementRule.LeaderLabel = cbAllowLeadering.Checked;
            if (cbAllowLeadering.Checked)
            {
                m_placementRule.ArrowStyle = cbxArrowType.SelectedIndex;
                m_placementRule.LeaderWidth = (double)nudLeaderWidth.Value;
            }
            return true;
        }

        /// <summary>
        /// Whether leader lines are allowed.
        /// </summary>
        public bool Leader
        {
            get { return cbAllowLeadering.Checked; }
        }

        private void Leadering_Load(object sender, EventArgs e)
        {
            // The range warnings set here must outlive the values assigned here.
            nudLeaderWidth.ValueChanged -= nudLeaderWidth_ValueChanged;
            if (m_loadDefaults)
            {
                // Only apply the defaults
                cbAllowLeadering.Checked = leaderingConfig.DefaultAllow;
                nudLeaderWidth.Value = (decimal)CheckValueRangeAndSetWarning(leaderingConfig.DefaultWidth, leaderingConfig.MinWidth, leaderingConfig.MaxWidth, nudLeaderWidth);
                // The style is checked against bounds 0 and Count - 1, which is 0 to 11 for the
                // twelve items added in the constructor.
                cbxArrowType.SelectedIndex = (int)CheckValueRangeAndSetWarning(leaderingConfig.DefaultStyle, 0, cbxArrowType.Items.Count-1, cbxArrowType);
            }
            else
            {
                cbAllowLeadering.Checked = m_placementRule.LeaderLabel;
                if (cbAllowLeadering.Checked)
                {
                    nudLeaderWidth.Value = (decimal)CheckValueRangeAndSetWarning(m_placementRule.LeaderWidth, leaderingConfig.MinWidth, leaderingConfig.MaxWidth, nudLeaderWidth);
                    cbxArrowType.SelectedIndex = (int)CheckValueRangeAndSetWarning(m_placementRule.ArrowStyle, 0, cbxArrowType.Items.Count - 1, cbxArrowType);
                }
                else
                {
                    // With leader lines off the controls show the config defaults, not the rule's
                    // stored values, so turning them on starts from the defaults.
                    nudLeaderWidth.Value = (decimal)CheckValueRangeAndSetWarning(leaderingConfig.DefaultWidth, leaderingConfig.MinWidth, leaderingConfig.MaxWidth, nudLeaderWidth);
                    cbxArrowType.SelectedIndex = (int)CheckValueRangeAndSetWarning(leaderingConfig.DefaultStyle, 0, cbxArrowType.Items.Count - 1, cbxArrowType);
                }
            }
            nudLeaderWidth.ValueChanged += nudLeaderWidth_ValueChanged;

            // Called last, once the allow box holds its loaded state.
            UpdatePlacementPositionValidation();
        }

        private void cbAllowLeadering_CheckedChanged(object sender, EventArgs e)
        {
            // The glyph and both value controls follow the allow box.
            glyphBox.Enabled = cbAllowLeadering.Checked;
            cbxArrowType.Enabled = cbAllowLeadering.Checked;
            nudLeaderWidth.Enabled = cbAllowLeadering.Checked;
            UpdatePlacementPositionValidation();
        }

        /// <summary>
        /// We have to clear the errors in the placement position or else we will get an invalid label 
        /// type posted in certain circumstances. 
        /// ValidateChoice is a method of the AreaPlacementPosition control; ValidatePositions is a method of
        /// the LinePlacementPosition and PointPlacementPosition controls.
        /// </summary>
        private void UpdatePlacementPositionValidation()
        {
            // Parent must be non-null here. Its controls include this panel, and each sibling of a
            // matching type gets its own validation call.
            foreach (Control c in this.Parent.Controls)
            {
                AreaPlacementPosition areaPosition = c as AreaPlacementPosition;
                if (areaPosition != null)
                    areaPosition.ValidateChoice();

                LinePlacementPosition linePosition = c as LinePlacementPosition;
                if (linePosition != null)
                    linePosition.ValidatePositions();

                PointPlacementPosition pointPosition = c as PointPlacementPosition;
                if (pointPosition != null)
                    pointPosition.ValidatePositions();
            }
        }

        private void cbxArrowType_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Background of the item.
            e.DrawBackground();

            // Draw a focus rectangle if required.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                e.DrawFocusRectangle();

            // Each item is an Image added in the constructor. It is drawn at its own size from the
            // item's top-left corner. Index -1 (nothing selected yet) draws no image.
            if (e.Index < 0)
                return;
            Image image = (Image)cbxArrowType.Items[e.Index];
            e.Graphics.DrawImageUnscaled(image, e.Bounds.Location);
        }

        private void nudLeaderWidth_ValueChanged(object sender, EventArgs e)
        {
            // A user edit removes the error and warning left on the width spinner; either provider
            // may be null.
            if (errors != null)
                errors.SetError(nudLeaderWidth, "");
            if (warnings != null)
                warnings.SetError(nudLeaderWidth, "");

        }
    }
}
