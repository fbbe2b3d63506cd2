namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    partial class AllowLabelsOverlap
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbAllowOverlap = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            this.SuspendLayout();
            // 
            // cbAllowOverlap
            // 
            this.cbAllowOverlap.AutoSize = true;
            this.cbAllowOverlap.Checked = true;
            this.cbAllowOverlap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowOverlap.Location = new System.Drawing.Point(8, 27);
            this.cbAllowOverlap.Name = "cbAllowOverlap";
            this.cbAllowOverlap.Size = new System.Drawing.Size(145, 17);
            this.cbAllowOverlap.TabIndex = 0;
            this.cbAllowOverlap.Text = "Allow Overlapping Labels";
            this.cbAllowOverlap.UseVisualStyleBackColor = true;
            this.cbAllowOverlap.CheckedChanged += new System.EventHandler(this.cbAllowOverlap_CheckedChanged);
            // 
            // AllowLabelsOverlap
            // 
            this.Controls.Add(this.cbAllowOverlap);
            this.Name = "AllowLabelsOverlap";
            this.Load += new System.EventHandler(this.AllowLabelsOverlap_Load);
            this.Controls.SetChildIndex(this.cbAllowOverlap, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbAllowOverlap;
    }
}
