/*
 * Edits a placement rule's ForceLabel flag through one check box. Load fills the box from the
 * config default or from the rule, depending on m_loadDefaults, and StoreProperty copies the box
 * state back.
 */
using System;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public partial class AllowLabelsOverlap : RulePropertyPanel
    {
        AllowLabelsOverlapConfig allowOverlapConfig { get { return (AllowLabelsOverlapConfig)MyConfig; } }

        public AllowLabelsOverlap() : base()
        {
            InitializeComponent();
        }


        public override bool StoreProperty()
        {
            // No validation is needed for a single flag, so this always succeeds.
            m_placementRule.ForceLabel = this.cbAllowOverlap.Checked;
            return true;
        }

        private void AllowLabelsOverlap_Load(object sender, EventArgs e)
        {
            if (m_loadDefaults)
            {
                // Only apply the defaults
                this.cbAllowOverlap.Checked = this.allowOverlapConfig.DefaultAllow;
            }
            else
            {
                cbAllowOverlap.Checked = m_placementRule.ForceLabel;
            }
        }

        private void cbAllowOverlap_CheckedChanged(object sender, EventArgs e)
        {
            // The glyph greys out together with the box.
            this.glyphBox.Enabled = this.cbAllowOverlap.Checked;
        }
    }
}
