/*
 * Edits one line rule's overhang amount, where an amount of zero means overhang is not allowed. On
 * load the panel fills its checkbox and spinner either from the config defaults or from the rule.
 * StoreProperty writes the spinner value back only while the checkbox is ticked, and writes zero
 * otherwise.
 */
using System;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
  public class AllowOverhang : LineRulePropertyPanel
  {
    private System.ComponentModel.IContainer components = null;
    private CheckBox chbxAllowOverhang;
    private NumericUpDown nudOverhang;
    private Label label1;
    private Label label2;

    #region Constructor

    public AllowOverhang()
    {
      InitializeComponent();
    }

    private AllowOverhangConfig aoConfig
    {
      get
      {
        return (AllowOverhangConfig)m_config;
      }
    }

    #endregion

    /// <summary>
    /// Enables or disables the spinner and the glyph together, so an unticked box never shows an
    /// editable amount.
    /// </summary>
    private void chbxAllowOverhang_CheckedChanged(object sender, EventArgs e)
    {
      glyphBox.Enabled = nudOverhang.Enabled = chbxAllowOverhang.Checked;
    }

    #region IRulePropertyPanel implementation

    /// <summary>
    /// Returns true in every case. For example, ticked with 12.5 stores 12.5, while unticked stores
    /// 0.0 whatever the spinner shows.
    /// </summary>
    public override bool StoreProperty()
    {
      if (chbxAllowOverhang.Checked)
        LineRule.OverhangAmount = (double)nudOverhang.Value;
      else
        LineRule.OverhangAmount = 0.0;

      return true;
    }

    #endregion

    private void AllowOverhang_Load(object sender, EventArgs e)
    {
      // Bounds are set before Value because NumericUpDown throws when Value falls outside
      // Minimum..Maximum.
      nudOverhang.Maximum = (decimal)aoConfig.MaxOverhang;
      nudOverhang.Minimum = (decimal)aoConfig.MinOverhang;

      if (m_loadDefaults)
      {
        chbxAllowOverhang.Checked = aoConfig.DefaultAllow;
        nudOverhang.Value = (decimal)CheckValueRangeAndSetWarning(aoConfig.DefaultOverhang, aoConfig.MinOverhang, aoConfig.MaxOverhang, nudOverhang);
      }
      else
      {
        // A stored amount of exactly 0.0 reads back as unticked, and the spinner then shows the
        // config default instead of zero.
        chbxAllowOverhang.Checked = !(LineRule.OverhangAmount == 0.0);
        if (chbxAllowOverhang.Checked)
          nudOverhang.Value = (decimal)CheckValueRangeAndSetWarning(LineRule.OverhangAmount, aoConfig.MinOverhang, aoConfig.MaxOverhang, nudOverhang);
        else
          nudOverhang.Value = (decimal)CheckValueRangeAndSetWarning(aoConfig.DefaultOverhang, aoConfig.MinOverhang, aoConfig.MaxOverhang, nudOverhang);
      }
    }

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.chbxAllowOverhang = new CheckBox();
      this.nudOverhang = new NumericUpDown();
      this.label1 = new Label();
      this.label2 = new Label();
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudOverhang)).BeginInit();
      this.SuspendLayout();
      //
      // chbxAllowOverhang
      //
      this.chbxAllowOverhang.AutoSize = true;
      this.chbxAllowOverhang.Checked = true;
      this.chbxAllowOverhang.CheckState = CheckState.Checked;
      this.chbxAllowOverhang.Location = new System.Drawing.Point(8, 14);
      this.chbxAllowOverhang.Name = "chbxAllowOverhang";
      this.chbxAllowOverhang.Size = new System.Drawing.Size(101, 17);
      this.chbxAllowOverhang.TabIndex = 1;
      this.chbxAllowOverhang.Text = "Allow Overhang";
      this.chbxAllowOverhang.UseVisualStyleBackColor = true;
      this.chbxAllowOverhang.CheckedChanged += new EventHandler(this.chbxAllowOverhang_CheckedChanged);
      //
      // nudOverhang
      //
      this.nudOverhang.DecimalPlaces = 1;
      this.nudOverhang.Location = new System.Drawing.Point(58, 37);
      this.nudOverhang.Name = "nudOverhang";
      this.nudOverhang.Size = new System.Drawing.Size(48, 20);
      this.nudOverhang.TabIndex = 2;
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(106, 39);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(15, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "%";
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 39);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(46, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "Amount:";
      //
      // AllowOverhang
      //
      this.Controls.Add(this.chbxAllowOverhang);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.nudOverhang);
      this.Controls.Add(this.label1);
      this.Name = "AllowOverhang";
      this.Load += new EventHandler(this.AllowOverhang_Load);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.nudOverhang, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.chbxAllowOverhang, 0);
      this.Controls.SetChildIndex(this.glyphBox, 0);
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudOverhang)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
