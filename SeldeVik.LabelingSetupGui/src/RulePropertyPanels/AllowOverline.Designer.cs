namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    partial class AllowOverline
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
            this.cbAllowOverline = new System.Windows.Forms.CheckBox();
            this.radioButtonOverlineAll = new System.Windows.Forms.RadioButton();
            this.radioButtonOverlineSelected = new System.Windows.Forms.RadioButton();
            this.gbFeatureClassesToCross = new System.Windows.Forms.GroupBox();
            this.btnSelectFeatureClasses = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
            this.gbFeatureClassesToCross.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbAllowOverline
            // 
            this.cbAllowOverline.AutoSize = true;
            this.cbAllowOverline.Checked = true;
            this.cbAllowOverline.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowOverline.Location = new System.Drawing.Point(8, 6);
            this.cbAllowOverline.Name = "cbAllowOverline";
            this.cbAllowOverline.Size = new System.Drawing.Size(154, 17);
            this.cbAllowOverline.TabIndex = 0;
            this.cbAllowOverline.Text = "Allow Labels to Cross Lines";
            this.cbAllowOverline.UseVisualStyleBackColor = true;
            this.cbAllowOverline.CheckedChanged += new System.EventHandler(this.cbAllowOverline_CheckedChanged);
            // 
            // radioButtonOverlineAll
            // 
            this.radioButtonOverlineAll.AutoSize = true;
            this.radioButtonOverlineAll.Checked = true;
            this.radioButtonOverlineAll.Location = new System.Drawing.Point(6, 16);
            this.radioButtonOverlineAll.Name = "radioButtonOverlineAll";
            this.radioButtonOverlineAll.Size = new System.Drawing.Size(36, 17);
            this.radioButtonOverlineAll.TabIndex = 1;
            this.radioButtonOverlineAll.TabStop = true;
            this.radioButtonOverlineAll.Text = "All";
            this.radioButtonOverlineAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonOverlineSelected
            // 
            this.radioButtonOverlineSelected.AutoSize = true;
            this.radioButtonOverlineSelected.Location = new System.Drawing.Point(45, 16);
            this.radioButtonOverlineSelected.Name = "radioButtonOverlineSelected";
            this.radioButtonOverlineSelected.Size = new System.Drawing.Size(67, 17);
            this.radioButtonOverlineSelected.TabIndex = 2;
            this.radioButtonOverlineSelected.Text = "Selected";
            this.radioButtonOverlineSelected.UseVisualStyleBackColor = true;
            this.radioButtonOverlineSelected.CheckedChanged += new System.EventHandler(this.radioButtonOverlineSelected_CheckedChanged);
            // 
            // gbFeatureClassesToCross
            // 
            this.gbFeatureClassesToCross.Controls.Add(this.radioButtonOverlineAll);
            this.gbFeatureClassesToCross.Controls.Add(this.radioButtonOverlineSelected);
            this.gbFeatureClassesToCross.Controls.Add(this.btnSelectFeatureClasses);
            this.gbFeatureClassesToCross.Location = new System.Drawing.Point(7, 23);
            this.gbFeatureClassesToCross.Name = "gbFeatureClassesToCross";
            this.gbFeatureClassesToCross.Size = new System.Drawing.Size(169, 41);
            this.gbFeatureClassesToCross.TabIndex = 3;
            this.gbFeatureClassesToCross.TabStop = false;
            this.gbFeatureClassesToCross.Text = "Feature Classes to Cross";
            // 
            // btnSelectFeatureClasses
            // 
            this.btnSelectFeatureClasses.Location = new System.Drawing.Point(113, 13);
            this.btnSelectFeatureClasses.Name = "btnSelectFeatureClasses";
            this.btnSelectFeatureClasses.Size = new System.Drawing.Size(52, 23);
            this.btnSelectFeatureClasses.TabIndex = 4;
            this.btnSelectFeatureClasses.Text = "Select";
            this.btnSelectFeatureClasses.UseVisualStyleBackColor = true;
            this.btnSelectFeatureClasses.Click += new System.EventHandler(this.btnSelectFeatureClasses_Click);
            // 
            // AllowOverline
            // 
            this.Controls.Add(this.cbAllowOverline);
            this.Controls.Add(this.gbFeatureClassesToCross);
            this.MainGlyphVisible = false;
            this.Name = "AllowOverline";
            this.Load += new System.EventHandler(this.AllowOverline_Load);
            this.Controls.SetChildIndex(this.gbFeatureClassesToCross, 0);
            this.Controls.SetChildIndex(this.cbAllowOverline, 0);
            this.Controls.SetChildIndex(this.glyphBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
            this.gbFeatureClassesToCross.ResumeLayout(false);
            this.gbFeatureClassesToCross.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbAllowOverline;
        private System.Windows.Forms.RadioButton radioButtonOverlineAll;
        private System.Windows.Forms.RadioButton radioButtonOverlineSelected;
        private System.Windows.Forms.GroupBox gbFeatureClassesToCross;
        private System.Windows.Forms.Button btnSelectFeatureClasses;
    }
}
