/*
 * A line-rule property panel with one divided-highways checkbox: on load it takes the config
 * default or the rule's stored value, ticking it enables glyphBox, and StoreProperty copies it
 * back to the rule.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public class DividedHighways : LineRulePropertyPanel
    {
        private IContainer components;
        private CheckBox chbxDividedHighways;

        /// <summary>
        /// The cast throws if MyConfig is not a DividedHighwaysConfig.
        /// </summary>
        private DividedHighwaysConfig dhConfig => (DividedHighwaysConfig) MyConfig;

        public DividedHighways()
        {
            InitializeComponent();
        }

        private void chbxDividedHighways_CheckedChanged(object sender, EventArgs e)
        {
            glyphBox.Enabled = chbxDividedHighways.Checked;
        }

        public override bool StoreProperty()
        {
            LineRule.DividedRoads = chbxDividedHighways.Checked;
            // Nothing is validated, so storing never fails.
            return true;
        }

        private void DividedHighways_Load(object sender, EventArgs e)
        {
            // m_loadDefaults picks the config default over the rule's saved value.
            if (m_loadDefaults)
            {
                chbxDividedHighways.Checked = dhConfig.DefaultAllow;
            }
            else
            {
                chbxDividedHighways.Checked = LineRule.DividedRoads;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box starts checked, so loading true raises no CheckedChanged and leaves
        /// glyphBox.Enabled unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.chbxDividedHighways = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            this.SuspendLayout();
            // 
            // chbxDividedHighways
            // 
            this.chbxDividedHighways.AutoSize = true;
            this.chbxDividedHighways.Checked = true;
            this.chbxDividedHighways.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxDividedHighways.Location = new System.Drawing.Point(8, 27);
            this.chbxDividedHighways.Name = "chbxDividedHighways";
            this.chbxDividedHighways.Size = new System.Drawing.Size(111, 17);
            this.chbxDividedHighways.TabIndex = 0;
            this.chbxDividedHighways.Text = "Divided Highways";
            this.chbxDividedHighways.UseVisualStyleBackColor = true;
            this.chbxDividedHighways.CheckedChanged += new System.EventHandler(this.chbxDividedHighways_CheckedChanged);
            // 
            // DividedHighways
            // 
            this.Controls.Add(this.chbxDividedHighways);
            this.Name = "DividedHighways";
            this.Load += new System.EventHandler(this.DividedHighways_Load);
            this.Controls.SetChildIndex(this.chbxDividedHighways, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
