namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
  partial class GenericSpacing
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
      this.chbxSpreadWords = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.cbxUnits = new System.Windows.Forms.ComboBox();
      this.nudSpacing = new System.Windows.Forms.NumericUpDown();
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSpacing)).BeginInit();
      this.SuspendLayout();
      // 
      // chbxSpreadWords
      // 
      this.chbxSpreadWords.AutoSize = true;
      this.chbxSpreadWords.Checked = true;
      this.chbxSpreadWords.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chbxSpreadWords.Location = new System.Drawing.Point(8, 8);
      this.chbxSpreadWords.Name = "chbxSpreadWords";
      this.chbxSpreadWords.Size = new System.Drawing.Size(94, 17);
      this.chbxSpreadWords.TabIndex = 1;
      this.chbxSpreadWords.Text = "Spread Words";
      this.chbxSpreadWords.UseVisualStyleBackColor = true;
      this.chbxSpreadWords.CheckedChanged += new System.EventHandler(this.chbxSpreadWords_CheckedChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(8, 27);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(49, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "Spacing:";
      // 
      // cbxUnits
      // 
      this.cbxUnits.FormattingEnabled = true;
      this.cbxUnits.Location = new System.Drawing.Point(68, 44);
      this.cbxUnits.Name = "cbxUnits";
      this.cbxUnits.Size = new System.Drawing.Size(45, 21);
      this.cbxUnits.TabIndex = 3;
      // 
      // nudSpacing
      // 
      this.nudSpacing.DecimalPlaces = 2;
      this.nudSpacing.Location = new System.Drawing.Point(8, 45);
      this.nudSpacing.Name = "nudSpacing";
      this.nudSpacing.Size = new System.Drawing.Size(54, 20);
      this.nudSpacing.TabIndex = 4;
      this.nudSpacing.ValueChanged += new System.EventHandler(this.nudSpacing_ValueChanged);
      // 
      // GenericSpacing
      // 
      this.Controls.Add(this.chbxSpreadWords);
      this.Controls.Add(this.nudSpacing);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.cbxUnits);
      this.MainGlyphVisible = true;
      this.Name = "GenericSpacing";
      this.Load += new System.EventHandler(this.GenericSpacing_Load);
      this.Controls.SetChildIndex(this.cbxUnits, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.nudSpacing, 0);
      this.Controls.SetChildIndex(this.glyphBox, 0);
      this.Controls.SetChildIndex(this.chbxSpreadWords, 0);
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSpacing)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    protected System.Windows.Forms.CheckBox chbxSpreadWords;
    protected System.Windows.Forms.Label label1;
    protected System.Windows.Forms.ComboBox cbxUnits;
    protected System.Windows.Forms.NumericUpDown nudSpacing;
  }
}
