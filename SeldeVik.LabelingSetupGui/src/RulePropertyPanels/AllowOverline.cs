/*
 * Edits whether labels may cross lines and, optionally, which linear feature classes they may
 * cross. Load copies the rule's OverlineAllowed flag and class list into the check box, the
 * All/Selected radio pair and m_overlineFeatureClasses. The Select button passes that same
 * collection to a dialog, and StoreProperty writes the flag and the collection back to the rule.
 * The source list for the dialog comes from LinearFeatureClasses, or else from LinearLayerNodes
 * with OverlineFeatureLayerIndexes, which the host sets before the button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels 
{
    public partial class AllowOverline : RulePropertyPanel
    {
        List<TreeGridNode> m_linearLayerNodes;
        List<int> m_overlineFeatureLayerIndexes;
        IFeatureClassIdentifiers m_linearFeatureClasses;
        /// <summary>
        /// Taken from the rule on Load, or a new empty collection when defaults load or the rule
        /// has none; StoreProperty and the Selected radio handler call Clear on it, so Load must
        /// have run first.
        /// </summary>
        IFeatureClassIdentifiers m_overlineFeatureClasses;
        /// <summary>
        /// Write-only inputs from the host; the click handler prefers this one over
        /// LinearLayerNodes.
        /// </summary>
        public IFeatureClassIdentifiers LinearFeatureClasses { set { m_linearFeatureClasses = value; } }
        public List<TreeGridNode> LinearLayerNodes { set { m_linearLayerNodes = value; } }
        public List<int> OverlineFeatureLayerIndexes { set { m_overlineFeatureLayerIndexes = value; } }

        AllowOverlineConfig allowOverlineConfig { get { return (AllowOverlineConfig)MyConfig; } }

        public AllowOverline(bool allowSelectFeatureClasses)
        {
            InitializeComponent();
            // With selection disallowed the whole group is hidden and disabled, and Load tests
            // gbFeatureClassesToCross.Enabled, so it never switches to Selected.
            if (!allowSelectFeatureClasses)
            {
                gbFeatureClassesToCross.Enabled = false;
                gbFeatureClassesToCross.Visible = false;
                radioButtonOverlineAll.Enabled = false;
                radioButtonOverlineAll.Visible = false;
                radioButtonOverlineSelected.Enabled = false;
                radioButtonOverlineSelected.Visible = false;
                btnSelectFeatureClasses.Enabled = false;
                btnSelectFeatureClasses.Visible = false;
            }
        }

        public override bool StoreProperty()
        {
            // Three outcomes. Unchecked stores false with an empty list. All stores true with an
            // empty list. Selected with a non-empty list stores true with that list, but with an
            // empty list it stores false.
            bool bAllowed = cbAllowOverline.Checked;
            if (!cbAllowOverline.Checked)
            {
                // We're not allowing crossoffs. Make sure the feature classes are empty.
                m_overlineFeatureClasses.Clear();
            }
            else if (radioButtonOverlineAll.Checked)
            {
                // We're allowing crossoffs for all feature classes. Make sure the feature classes are empty.
                m_overlineFeatureClasses.Clear();
            }
            else if (m_overlineFeatureClasses.Count == 0)
            {
                // We're allowing crossoffs for selected feature classes only, but none are selected. Set the bAllowed flag to false.
                bAllowed = false;
            }
            m_placementRule.OverlineAllowed = bAllowed;
            // The collection is written in every case, including the cleared ones.
            m_placementRule.OverlineFeatureClasses = m_overlineFeatureClasses;
            return true;
        }

        private void AllowOverline_Load(object sender, EventArgs e)
        {
            // Start from "All"; "Selected" is checked only when the rule already lists classes
            // and selection is allowed.
            radioButtonOverlineSelected.Checked = false;
            btnSelectFeatureClasses.Enabled = false;

            if (m_loadDefaults)
            {
                // Only apply the defaults
                this.cbAllowOverline.Checked = this.allowOverlineConfig.DefaultAllow;
                m_overlineFeatureClasses = new FeatureClassIdentifiers();
            }
            else          
            {
                cbAllowOverline.Checked = m_placementRule.OverlineAllowed;
                m_overlineFeatureClasses = m_placementRule.OverlineFeatureClasses;
                if (m_overlineFeatureClasses == null)
                {
                    m_overlineFeatureClasses = new FeatureClassIdentifiers();
                }
                else if (m_overlineFeatureClasses.Count > 0 && gbFeatureClassesToCross.Enabled)
                {
                    radioButtonOverlineSelected.Checked = true;
                    btnSelectFeatureClasses.Enabled = true;
                }
            }
            // Set here as well because assigning Checked the value it already holds raises no
            // CheckedChanged, so the handler may not have run.
            radioButtonOverlineAll.Enabled = this.cbAllowOverline.Checked;
            radioButtonOverlineSelected.Enabled = this.cbAllowOverline.Checked;
        }

        private void cbAllowOverline_CheckedChanged(object sender, EventArgs e)
        {
            glyphBox.Enabled = this.cbAllowOverline.Checked;
            radioButtonOverlineAll.Enabled = this.cbAllowOverline.Checked;
            radioButtonOverlineSelected.Enabled = this.cbAllowOverline.Checked;
            // The button needs both conditions: crossing allowed and Selected chosen.
            btnSelectFeatureClasses.Enabled = this.cbAllowOverline.Checked && radioButtonOverlineSelected.Checked;
        }

        private void radioButtonOverlineSelected_CheckedChanged(object sender, EventArgs e)
        {
            btnSelectFeatureClasses.Enabled = radioButtonOverlineSelected.Checked;
            // Choosing All unchecks Selected, which lands here, so returning to Selected starts
            // from an empty list.
            if (!radioButtonOverlineSelected.Checked)
            {
                // Crossing only selected feature classes is no longer chosen; clear the feature class selections
                m_overlineFeatureClasses.Clear();
            }
        }

        private void btnSelectFeatureClasses_Click(object sender, EventArgs e)
        {
            // With neither input set the click does nothing.
            if (m_linearFeatureClasses != null)
            {
                OverlineFeatureClassesDialog dlg = new OverlineFeatureClassesDialog(m_linearFeatureClasses, m_overlineFeatureClasses);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowInTaskbar = false;
                dlg.ShowDialog(this);
                // ShowDialog does not dispose the form when it closes, so it is disposed here.
                dlg.Dispose();
            }
            else if (m_linearLayerNodes != null)
            {
                OverlineLayersDialog dlg = new OverlineLayersDialog(m_linearLayerNodes, m_overlineFeatureLayerIndexes, m_overlineFeatureClasses);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowInTaskbar = false;
                dlg.ShowDialog(this);
                dlg.Dispose();
            }
        }
     }
}
