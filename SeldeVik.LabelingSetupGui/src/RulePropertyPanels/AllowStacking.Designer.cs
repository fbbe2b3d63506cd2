namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    partial class AllowStacking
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
            this.cbxAllowStacking = new System.Windows.Forms.CheckBox();
            this.lblNumberOfLines = new System.Windows.Forms.Label();
            this.nudLines = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLines)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxAllowStacking
            // 
            this.cbxAllowStacking.AutoSize = true;
            this.cbxAllowStacking.Checked = true;
            this.cbxAllowStacking.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxAllowStacking.Location = new System.Drawing.Point(8, 17);
            this.cbxAllowStacking.Name = "cbxAllowStacking";
            this.cbxAllowStacking.Size = new System.Drawing.Size(96, 17);
            this.cbxAllowStacking.TabIndex = 0;
            this.cbxAllowStacking.Text = "Allow Stacking";
            this.cbxAllowStacking.UseVisualStyleBackColor = true;
            this.cbxAllowStacking.CheckedChanged += new System.EventHandler(this.cbxAllowStacking_CheckedChanged);
            // 
            // lblNumberOfLines
            // 
            this.lblNumberOfLines.Location = new System.Drawing.Point(23, 40);
            this.lblNumberOfLines.Name = "lblNumberOfLines";
            this.lblNumberOfLines.Size = new System.Drawing.Size(67, 18);
            this.lblNumberOfLines.TabIndex = 1;
            this.lblNumberOfLines.Text = "Max Lines:";
            // 
            // nudLines
            // 
            this.nudLines.Location = new System.Drawing.Point(96, 40);
            this.nudLines.Name = "nudLines";
            this.nudLines.Size = new System.Drawing.Size(45, 20);
            this.nudLines.TabIndex = 2;
            this.nudLines.ValueChanged += new System.EventHandler(this.nudLines_ValueChanged);
            // 
            // AllowStacking
            // 
            this.Controls.Add(this.cbxAllowStacking);
            this.Controls.Add(this.lblNumberOfLines);
            this.Controls.Add(this.nudLines);
            this.MainGlyphVisible = false;
            this.Name = "AllowStacking";
            this.Load += new System.EventHandler(this.AllowStacking_Load);
            this.Controls.SetChildIndex(this.nudLines, 0);
            this.Controls.SetChildIndex(this.lblNumberOfLines, 0);
            this.Controls.SetChildIndex(this.cbxAllowStacking, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbxAllowStacking;
        private System.Windows.Forms.Label lblNumberOfLines;
        private System.Windows.Forms.NumericUpDown nudLines;
    }
}
