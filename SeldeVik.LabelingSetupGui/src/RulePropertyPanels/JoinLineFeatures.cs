/*
 * Lets the user choose between joining line features or labelling each one, and writes that choice
 * to the line rule. On load the radio pair is set from the config default or from the rule's saved
 * value, picked by m_loadDefaults; the shared handler then dims the image of the unchosen option.
 * StoreProperty copies the selection back and always accepts it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
 
namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public class JoinLineFeatures : LineRulePropertyPanel
    {
        private IContainer components;
        private RadioButton rbtnJoin;
        private RadioButton rbtnJoinNot;
        private Components.DimmedImage pbJoin;
        private Components.DimmedImage pbJoinNot;

        public JoinLineFeatures()
        {
            InitializeComponent();
        }
 
        /// <summary>
        /// The cast throws if m_config is not a JoinLineFeaturesConfig; it is read only when
        /// defaults are loaded.
        /// </summary>
        private JoinLineFeaturesConfig joinConfig
        {
            get { return (JoinLineFeaturesConfig)m_config; }
        }

        private void rbtnJoin_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons share this handler, so each change updates both images and only the
            // selected choice's image stays enabled.
            pbJoin.Enabled = rbtnJoin.Checked;
            pbJoinNot.Enabled = rbtnJoinNot.Checked;
        }

        private void JoinLineFeatures_Load(object sender, EventArgs e)
        {
            if (m_loadDefaults)
            {
                // Exactly one button is set checked; the radio group clears the other, which
                // raises the handler and syncs the images.
                if (joinConfig.DefaultAllow)
                    rbtnJoin.Checked = true;
                else
                    rbtnJoinNot.Checked = true;
            }
            else
            {
                // Setting an already checked button raises no change, so the designer state (join
                // checked, pbJoinNot disabled) must already match for the images to agree.
                if (LineRule.JoinFeatures)
                    rbtnJoin.Checked = true;
                else
                    rbtnJoinNot.Checked = true;
            }
        }
        public override bool StoreProperty()
        {
            // Only rbtnJoin is read, because the two buttons are exclusive and "each feature"
            // means false.
            LineRule.JoinFeatures = rbtnJoin.Checked;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JoinLineFeatures));
            this.rbtnJoin = new System.Windows.Forms.RadioButton();
            this.rbtnJoinNot = new System.Windows.Forms.RadioButton();
            this.pbJoin = new SeldeVik.Components.DimmedImage();
            this.pbJoinNot = new SeldeVik.Components.DimmedImage();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbJoin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbJoinNot)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtnJoin
            // 
            this.rbtnJoin.AutoSize = true;
            this.rbtnJoin.Checked = true;
            this.rbtnJoin.Location = new System.Drawing.Point(8, 15);
            this.rbtnJoin.Name = "rbtnJoin";
            this.rbtnJoin.Size = new System.Drawing.Size(124, 17);
            this.rbtnJoin.TabIndex = 1;
            this.rbtnJoin.TabStop = true;
            this.rbtnJoin.Text = "Label Joined Feature";
            this.rbtnJoin.UseVisualStyleBackColor = true;
            this.rbtnJoin.CheckedChanged += new System.EventHandler(this.rbtnJoin_CheckedChanged);
            // 
            // rbtnJoinNot
            // 
            this.rbtnJoinNot.AutoSize = true;
            this.rbtnJoinNot.Location = new System.Drawing.Point(8, 38);
            this.rbtnJoinNot.Name = "rbtnJoinNot";
            this.rbtnJoinNot.Size = new System.Drawing.Size(118, 17);
            this.rbtnJoinNot.TabIndex = 2;
            this.rbtnJoinNot.Text = "Label Each Feature";
            this.rbtnJoinNot.UseVisualStyleBackColor = true;
            this.rbtnJoinNot.CheckedChanged += new System.EventHandler(this.rbtnJoin_CheckedChanged);
            // 
            // pbJoin
            // 
            this.pbJoin.Image = ((System.Drawing.Image)(resources.GetObject("pbJoin.Image")));
            this.pbJoin.Location = new System.Drawing.Point(142, 1);
            this.pbJoin.Name = "pbJoin";
            this.pbJoin.Size = new System.Drawing.Size(100, 33);
            this.pbJoin.TabIndex = 3;
            this.pbJoin.TabStop = false;
            // 
            // pbJoinNot
            // 
            this.pbJoinNot.Enabled = false;
            this.pbJoinNot.Image = global::SeldeVik.LabelingSetupGui.Properties.Resources.JoinLineFeaturesNot;
            this.pbJoinNot.Location = new System.Drawing.Point(142, 36);
            this.pbJoinNot.Name = "pbJoinNot";
            this.pbJoinNot.Size = new System.Drawing.Size(100, 33);
            this.pbJoinNot.TabIndex = 4;
            this.pbJoinNot.TabStop = false;
            // 
            // JoinLineFeatures
            // 
            this.Controls.Add(this.pbJoinNot);
            this.Controls.Add(this.pbJoin);
            this.Controls.Add(this.rbtnJoinNot);
            this.Controls.Add(this.rbtnJoin);
            this.Name = "JoinLineFeatures";
            this.Load += new System.EventHandler(this.JoinLineFeatures_Load);
            this.Controls.SetChildIndex(this.rbtnJoin, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            this.Controls.SetChildIndex(this.rbtnJoinNot, 0);
            this.Controls.SetChildIndex(this.pbJoin, 0);
            this.Controls.SetChildIndex(this.pbJoinNot, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbJoin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbJoinNot)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
