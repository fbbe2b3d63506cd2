/*
 * Edits three boundary-related placement flags of an area rule, each shown as a checkbox paired
 * with an image that the box enables or dims. Loading copies the config defaults or the rule's
 * flags into the boxes, and StoreProperty copies them back.
 */
using System;
using System.Windows.Forms;
using SeldeVik.Components;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{

  public class AreaPositionProperties : AreaRulePropertyPanel
  {
    private System.ComponentModel.IContainer components = null;
    private DimmedImage pbBeyondBoundary;
    private DimmedImage pbOutside;
    private DimmedImage pbAlongBoundary;
    private CheckBox chbxBeyondBoundary;
    private CheckBox chbxOutside;
    private CheckBox chbxAlongBoundary;

    #region Constructor
    public AreaPositionProperties()
    {
      InitializeComponent();
    }

    private AreaPositionPropertiesConfig appConfig
    {
      get
      {
        return (AreaPositionPropertiesConfig)m_config;
      }
    }

    #endregion

    #region Control value changed event handlers

    /// <summary>
    /// Each handler only toggles its image; unlike the placement-position panel there is no
    /// validation here, so all three boxes can be off.
    /// </summary>
    private void chbxBeyondBoundary_CheckedChanged(object sender, EventArgs e)
    {
      pbBeyondBoundary.Enabled = chbxBeyondBoundary.Checked;
    }

    private void chbxOutside_CheckedChanged(object sender, EventArgs e)
    {
      pbOutside.Enabled = chbxOutside.Checked;
    }

    private void chbxAlongBoundary_CheckedChanged(object sender, EventArgs e)
    {
      pbAlongBoundary.Enabled = chbxAlongBoundary.Checked;
    }

    /// <summary>
    /// With m_loadDefaults set the boxes come from the config, otherwise from the rule; setting
    /// Checked to false fires the handlers above and dims the images.
    /// </summary>
    private void AreaPositionProperties_Load(object sender, EventArgs e)
    {
      if (m_loadDefaults)
      {
        chbxBeyondBoundary.Checked = appConfig.AllowBeyondBoundary;
        chbxOutside.Checked = appConfig.AllowOutside;
        chbxAlongBoundary.Checked = appConfig.AllowAlongBoundary;
      }
      else
      {
        chbxBeyondBoundary.Checked = AreaRule.PlacePartiallyOutside;
        chbxOutside.Checked = AreaRule.PlaceOutside;
        chbxAlongBoundary.Checked = AreaRule.PlaceAlongBoundary;
      }
    }
    #endregion

    #region IRulePropertyPanel implementation
    /// <summary>
    /// Always returns true because any combination of the three flags is accepted; the
    /// beyond-boundary box maps to PlacePartiallyOutside.
    /// </summary>
    public override bool StoreProperty()
    {
      AreaRule.PlacePartiallyOutside = chbxBeyondBoundary.Checked;
      AreaRule.PlaceOutside = chbxOutside.Checked;
      AreaRule.PlaceAlongBoundary = chbxAlongBoundary.Checked;

      return true;
    }
    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// All three boxes start checked with enabled images, and their handlers are attached only
    /// after Checked is set.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaPositionProperties));
      this.pbBeyondBoundary = new DimmedImage();
      this.pbOutside = new DimmedImage();
      this.pbAlongBoundary = new DimmedImage();
      this.chbxBeyondBoundary = new CheckBox();
      this.chbxOutside = new CheckBox();
      this.chbxAlongBoundary = new CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbBeyondBoundary)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbOutside)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAlongBoundary)).BeginInit();
      this.SuspendLayout();
      //
      // pbBeyondBoundary
      //
      this.pbBeyondBoundary.Image = Properties.Resources.AreaBeyondBoundary;
      this.pbBeyondBoundary.Location = new System.Drawing.Point(142, 8);
      this.pbBeyondBoundary.Name = "pbBeyondBoundary";
      this.pbBeyondBoundary.Size = new System.Drawing.Size(100, 33);
      this.pbBeyondBoundary.TabIndex = 1;
      this.pbBeyondBoundary.TabStop = false;
      //
      // pbOutside
      //
      this.pbOutside.Image = ((System.Drawing.Image)(resources.GetObject("pbOutside.Image")));
      this.pbOutside.Location = new System.Drawing.Point(142, 58);
      this.pbOutside.Name = "pbOutside";
      this.pbOutside.Size = new System.Drawing.Size(100, 33);
      this.pbOutside.TabIndex = 2;
      this.pbOutside.TabStop = false;
      //
      // pbAlongBoundary
      //
      this.pbAlongBoundary.Image = Properties.Resources.AreaAlongBoundary;
      this.pbAlongBoundary.Location = new System.Drawing.Point(142, 108);
      this.pbAlongBoundary.Name = "pbAlongBoundary";
      this.pbAlongBoundary.Size = new System.Drawing.Size(100, 33);
      this.pbAlongBoundary.TabIndex = 3;
      this.pbAlongBoundary.TabStop = false;
      //
      // chbxBeyondBoundary
      //
      this.chbxBeyondBoundary.Checked = true;
      this.chbxBeyondBoundary.CheckState = CheckState.Checked;
      this.chbxBeyondBoundary.Location = new System.Drawing.Point(8, 7);
      this.chbxBeyondBoundary.Name = "chbxBeyondBoundary";
      this.chbxBeyondBoundary.Size = new System.Drawing.Size(124, 34);
      this.chbxBeyondBoundary.TabIndex = 4;
      this.chbxBeyondBoundary.Text = "Allow Extending Beyond Boundary";
      this.chbxBeyondBoundary.UseVisualStyleBackColor = true;
      this.chbxBeyondBoundary.CheckedChanged += new EventHandler(this.chbxBeyondBoundary_CheckedChanged);
      //
      // chbxOutside
      //
      this.chbxOutside.AutoSize = true;
      this.chbxOutside.Checked = true;
      this.chbxOutside.CheckState = CheckState.Checked;
      this.chbxOutside.Location = new System.Drawing.Point(8, 66);
      this.chbxOutside.Name = "chbxOutside";
      this.chbxOutside.Size = new System.Drawing.Size(90, 17);
      this.chbxOutside.TabIndex = 6;
      this.chbxOutside.Text = "Allow Outside";
      this.chbxOutside.UseVisualStyleBackColor = true;
      this.chbxOutside.CheckedChanged += new EventHandler(this.chbxOutside_CheckedChanged);
      //
      // chbxAlongBoundary
      //
      this.chbxAlongBoundary.Checked = true;
      this.chbxAlongBoundary.CheckState = CheckState.Checked;
      this.chbxAlongBoundary.Location = new System.Drawing.Point(8, 106);
      this.chbxAlongBoundary.Name = "chbxAlongBoundary";
      this.chbxAlongBoundary.Size = new System.Drawing.Size(124, 36);
      this.chbxAlongBoundary.TabIndex = 7;
      this.chbxAlongBoundary.Text = "Allow Inside, Along Boundary";
      this.chbxAlongBoundary.UseVisualStyleBackColor = true;
      this.chbxAlongBoundary.CheckedChanged += new EventHandler(this.chbxAlongBoundary_CheckedChanged);
      //
      // AreaPositionProperties
      //
      this.Controls.Add(this.chbxAlongBoundary);
      this.Controls.Add(this.chbxOutside);
      this.Controls.Add(this.chbxBeyondBoundary);
      this.Controls.Add(this.pbAlongBoundary);
      this.Controls.Add(this.pbOutside);
      this.Controls.Add(this.pbBeyondBoundary);
      this.MainGlyphVisible = false;
      this.Name = "AreaPositionProperties";
      this.Size = new System.Drawing.Size(250, 150);
      this.Load += new EventHandler(this.AreaPositionProperties_Load);
      this.Controls.SetChildIndex(this.pbBeyondBoundary, 0);
      this.Controls.SetChildIndex(this.glyphBox, 0);
      this.Controls.SetChildIndex(this.pbOutside, 0);
      this.Controls.SetChildIndex(this.pbAlongBoundary, 0);
      this.Controls.SetChildIndex(this.chbxBeyondBoundary, 0);
      this.Controls.SetChildIndex(this.chbxOutside, 0);
      this.Controls.SetChildIndex(this.chbxAlongBoundary, 0);
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbBeyondBoundary)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbOutside)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAlongBoundary)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
