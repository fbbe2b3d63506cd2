/*
 * Edits five placement flags of an area rule through checkboxes, each paired with an image.
 * Loading copies either the config defaults or the rule's flags into the boxes, and every box
 * change dims or lights its image and reruns ValidateChoice. ValidateChoice needs at least one
 * position ticked, or leadering switched on in a sibling Leadering panel, and marks the horizontal
 * box through the error provider. StoreProperty validates first and writes nothing when validation
 * fails.
 */
using System;
using System.Windows.Forms;
using SeldeVik.Components;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
  public class AreaPlacementPosition : AreaRulePropertyPanel
  {
    private System.ComponentModel.IContainer components = null;
    private DimmedImage pbHorizontal;
    private DimmedImage pbDominantAngle;
    private CheckBox chbxHorizontal;
    private CheckBox chbxDominantAngle;
    private CheckBox chbxAlongBoundary;
    private CheckBox chbxOutside;
    private CheckBox chbxBeyondBoundary;
    private DimmedImage pbAlongBoundary;
    private DimmedImage pbOutside;
    private DimmedImage pbBeyondBoundary;

    #region Constructor

    public AreaPlacementPosition()
    {
      InitializeComponent();
    }

    private AreaPlacementPositionConfig appConfig
    {
      get
      {
        return (AreaPlacementPositionConfig)m_config;
      }
    }

    #endregion

    #region IRulePropertyPanel implementation

    public override bool StoreProperty()
    {
      if (!ValidateChoice())
        return false;

      // The horizontal box maps to PlaceInside and the beyond-boundary box to
      // PlacePartiallyOutside; the load method uses the same pairing, so the two must change
      // together.
      AreaRule.PlaceAtDominantAngle = chbxDominantAngle.Checked;
      AreaRule.PlaceInside = chbxHorizontal.Checked;
      AreaRule.PlacePartiallyOutside = chbxBeyondBoundary.Checked;
      AreaRule.PlaceOutside = chbxOutside.Checked;
      AreaRule.PlaceAlongBoundary = chbxAlongBoundary.Checked;

      return true;
    }

    #endregion

    private void AreaPlacementPosition_Load(object sender, EventArgs e)
    {
      if (m_loadDefaults)
      {
        chbxDominantAngle.Checked = appConfig.PlaceAtDominantAngle;
        chbxHorizontal.Checked = appConfig.PlaceHorizontally;
        chbxBeyondBoundary.Checked = appConfig.AllowBeyondBoundary;
        chbxOutside.Checked = appConfig.AllowOutside;
        chbxAlongBoundary.Checked = appConfig.AllowAlongBoundary;
      }
      else
      {
        chbxDominantAngle.Checked = AreaRule.PlaceAtDominantAngle;
        chbxHorizontal.Checked = AreaRule.PlaceInside;
        chbxBeyondBoundary.Checked = AreaRule.PlacePartiallyOutside;
        chbxOutside.Checked = AreaRule.PlaceOutside;
        chbxAlongBoundary.Checked = AreaRule.PlaceAlongBoundary;
      }
    }

    /// <summary>
    /// Holds the first Leadering sibling once it has been found, so later lookups reuse it.
    /// </summary>
    private Leadering m_leaderingPanel;
    public bool ValidateChoice()
    {
      bool retval = true;
      // For example, all five boxes unticked with leadering off fails, while ticking any one box
      // or turning leadering on passes.
      if (!chbxAlongBoundary.Checked && !chbxBeyondBoundary.Checked && !chbxDominantAngle.Checked
        && !chbxHorizontal.Checked && !chbxOutside.Checked && !LeaderingIsOn())
      {
        // With no error provider attached, nothing is shown and the result stays true.
        if (errors != null)
        {
          // The message depends on whether a Leadering sibling exists, not on whether leadering is
          // on.
          if( LeaderingPanel == null )
            errors.SetError(chbxHorizontal, Properties.Resources.PlacementPosition_NoPositionSelected);
          else
            errors.SetError(chbxHorizontal, Properties.Resources.PlacementPosition_NoPositionSelectedWithLeadering);
          retval = false;
        }
      }
      else
      {
        if (errors != null)
          errors.SetError(chbxHorizontal, "");
      }

      // Runs on both pass and fail, so the parent is told about every recheck.
      InformParentOfValidation();
      return retval;
    }

    /// <summary>
    /// Scans the parent's controls for the first Leadering control and returns null if there is
    /// none; once the cache is set, the loop leaves it untouched.
    /// </summary>
    private Leadering LeaderingPanel
    {
      get
      {
        foreach (System.Windows.Forms.Control ctrl in this.Parent.Controls)
        {
          if (m_leaderingPanel == null)
          {
            m_leaderingPanel = ctrl as Leadering;
            if (m_leaderingPanel != null)
              break;
          }
        }
        return m_leaderingPanel;
      }
    }

    private bool LeaderingIsOn()
    {
      return (LeaderingPanel != null && LeaderingPanel.Leader);
    }

    #region Control value changed event handlers

    /// <summary>
    /// Each handler keeps its image's Enabled in step with its box, then revalidates so the error
    /// appears or clears at once.
    /// </summary>
    private void chbxHorizontal_CheckedChanged(object sender, EventArgs e)
    {
      pbHorizontal.Enabled = chbxHorizontal.Checked;
      ValidateChoice();
    }

    private void chbxDominantAngle_CheckedChanged(object sender, EventArgs e)
    {
      pbDominantAngle.Enabled = chbxDominantAngle.Checked;
      ValidateChoice();
    }

    private void chbxBeyondBoundary_CheckedChanged(object sender, EventArgs e)
    {
      pbBeyondBoundary.Enabled = chbxBeyondBoundary.Checked;
      ValidateChoice();
    }

    private void chbxOutside_CheckedChanged(object sender, EventArgs e)
    {
      pbOutside.Enabled = chbxOutside.Checked;
      ValidateChoice();
    }

    private void chbxAlongBoundary_CheckedChanged(object sender, EventArgs e)
    {
      pbAlongBoundary.Enabled = chbxAlongBoundary.Checked;
      ValidateChoice();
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
    /// Checked states are set before the handlers are attached, so the designer defaults trigger no
    /// validation; the two unticked boxes start with disabled images to match.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaPlacementPosition));
      this.pbHorizontal = new DimmedImage();
      this.pbDominantAngle = new DimmedImage();
      this.chbxHorizontal = new CheckBox();
      this.chbxDominantAngle = new CheckBox();
      this.chbxAlongBoundary = new CheckBox();
      this.chbxOutside = new CheckBox();
      this.chbxBeyondBoundary = new CheckBox();
      this.pbAlongBoundary = new DimmedImage();
      this.pbOutside = new DimmedImage();
      this.pbBeyondBoundary = new DimmedImage();
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbHorizontal)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbDominantAngle)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAlongBoundary)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbOutside)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbBeyondBoundary)).BeginInit();
      this.SuspendLayout();
      //
      // pbHorizontal
      //
      this.pbHorizontal.Enabled = false;
      this.pbHorizontal.Image = Properties.Resources.AreaHorizontal;
      this.pbHorizontal.Location = new System.Drawing.Point(142, 8);
      this.pbHorizontal.Name = "pbHorizontal";
      this.pbHorizontal.Size = new System.Drawing.Size(100, 33);
      this.pbHorizontal.TabIndex = 1;
      this.pbHorizontal.TabStop = false;
      //
      // pbDominantAngle
      //
      this.pbDominantAngle.Enabled = false;
      this.pbDominantAngle.Image = Properties.Resources.AreaDominantAngle;
      this.pbDominantAngle.Location = new System.Drawing.Point(142, 52);
      this.pbDominantAngle.Name = "pbDominantAngle";
      this.pbDominantAngle.Size = new System.Drawing.Size(100, 33);
      this.pbDominantAngle.TabIndex = 2;
      this.pbDominantAngle.TabStop = false;
      //
      // chbxHorizontal
      //
      this.chbxHorizontal.AutoSize = true;
      this.chbxHorizontal.Location = new System.Drawing.Point(8, 16);
      this.chbxHorizontal.Name = "chbxHorizontal";
      this.chbxHorizontal.Size = new System.Drawing.Size(103, 17);
      this.chbxHorizontal.TabIndex = 3;
      this.chbxHorizontal.Text = "Place Horizontal";
      this.chbxHorizontal.UseVisualStyleBackColor = true;
      this.chbxHorizontal.CheckedChanged += new EventHandler(this.chbxHorizontal_CheckedChanged);
      //
      // chbxDominantAngle
      //
      this.chbxDominantAngle.Location = new System.Drawing.Point(8, 49);
      this.chbxDominantAngle.Name = "chbxDominantAngle";
      this.chbxDominantAngle.Size = new System.Drawing.Size(101, 39);
      this.chbxDominantAngle.TabIndex = 4;
      this.chbxDominantAngle.Text = "Place at Dominant Angle";
      this.chbxDominantAngle.UseVisualStyleBackColor = true;
      this.chbxDominantAngle.CheckedChanged += new EventHandler(this.chbxDominantAngle_CheckedChanged);
      //
      // chbxAlongBoundary
      //
      this.chbxAlongBoundary.Checked = true;
      this.chbxAlongBoundary.CheckState = CheckState.Checked;
      this.chbxAlongBoundary.Location = new System.Drawing.Point(8, 182);
      this.chbxAlongBoundary.Name = "chbxAlongBoundary";
      this.chbxAlongBoundary.Size = new System.Drawing.Size(124, 36);
      this.chbxAlongBoundary.TabIndex = 13;
      this.chbxAlongBoundary.Text = "Place Inside, Along Boundary";
      this.chbxAlongBoundary.UseVisualStyleBackColor = true;
      this.chbxAlongBoundary.CheckedChanged += new EventHandler(this.chbxAlongBoundary_CheckedChanged);
      //
      // chbxOutside
      //
      this.chbxOutside.AutoSize = true;
      this.chbxOutside.Checked = true;
      this.chbxOutside.CheckState = CheckState.Checked;
      this.chbxOutside.Location = new System.Drawing.Point(8, 148);
      this.chbxOutside.Name = "chbxOutside";
      this.chbxOutside.Size = new System.Drawing.Size(92, 17);
      this.chbxOutside.TabIndex = 12;
      this.chbxOutside.Text = "Place Outside";
      this.chbxOutside.UseVisualStyleBackColor = true;
      this.chbxOutside.CheckedChanged += new EventHandler(this.chbxOutside_CheckedChanged);
      //
      // chbxBeyondBoundary
      //
      this.chbxBeyondBoundary.Checked = true;
      this.chbxBeyondBoundary.CheckState = CheckState.Checked;
      this.chbxBeyondBoundary.Location = new System.Drawing.Point(8, 95);
      this.chbxBeyondBoundary.Name = "chbxBeyondBoundary";
      this.chbxBeyondBoundary.Size = new System.Drawing.Size(124, 34);
      this.chbxBeyondBoundary.TabIndex = 11;
      this.chbxBeyondBoundary.Text = "Place Extending Beyond Boundary";
      this.chbxBeyondBoundary.UseVisualStyleBackColor = true;
      this.chbxBeyondBoundary.CheckedChanged += new EventHandler(this.chbxBeyondBoundary_CheckedChanged);
      //
      // pbAlongBoundary
      //
      this.pbAlongBoundary.Image = Properties.Resources.AreaAlongBoundary;
      this.pbAlongBoundary.Location = new System.Drawing.Point(142, 184);
      this.pbAlongBoundary.Name = "pbAlongBoundary";
      this.pbAlongBoundary.Size = new System.Drawing.Size(100, 33);
      this.pbAlongBoundary.TabIndex = 10;
      this.pbAlongBoundary.TabStop = false;
      //
      // pbOutside
      //
      this.pbOutside.Image = ((System.Drawing.Image)(resources.GetObject("pbOutside.Image")));
      this.pbOutside.Location = new System.Drawing.Point(142, 140);
      this.pbOutside.Name = "pbOutside";
      this.pbOutside.Size = new System.Drawing.Size(100, 33);
      this.pbOutside.TabIndex = 9;
      this.pbOutside.TabStop = false;
      //
      // pbBeyondBoundary
      //
      this.pbBeyondBoundary.Image = Properties.Resources.AreaBeyondBoundary;
      this.pbBeyondBoundary.Location = new System.Drawing.Point(142, 96);
      this.pbBeyondBoundary.Name = "pbBeyondBoundary";
      this.pbBeyondBoundary.Size = new System.Drawing.Size(100, 33);
      this.pbBeyondBoundary.TabIndex = 8;
      this.pbBeyondBoundary.TabStop = false;
      //
      // AreaPlacementPosition
      //
      this.Controls.Add(this.chbxAlongBoundary);
      this.Controls.Add(this.chbxOutside);
      this.Controls.Add(this.chbxBeyondBoundary);
      this.Controls.Add(this.pbAlongBoundary);
      this.Controls.Add(this.pbOutside);
      this.Controls.Add(this.pbBeyondBoundary);
      this.Controls.Add(this.chbxDominantAngle);
      this.Controls.Add(this.chbxHorizontal);
      this.Controls.Add(this.pbDominantAngle);
      this.Controls.Add(this.pbHorizontal);
      this.MainGlyphVisible = false;
      this.Name = "AreaPlacementPosition";
      this.Size = new System.Drawing.Size(250, 225);
      this.Load += new EventHandler(this.AreaPlacementPosition_Load);
      this.Controls.SetChildIndex(this.pbHorizontal, 0);
      this.Controls.SetChildIndex(this.glyphBox, 0);
      this.Controls.SetChildIndex(this.pbDominantAngle, 0);
      this.Controls.SetChildIndex(this.chbxHorizontal, 0);
      this.Controls.SetChildIndex(this.chbxDominantAngle, 0);
      this.Controls.SetChildIndex(this.pbBeyondBoundary, 0);
      this.Controls.SetChildIndex(this.pbOutside, 0);
      this.Controls.SetChildIndex(this.pbAlongBoundary, 0);
      this.Controls.SetChildIndex(this.chbxBeyondBoundary, 0);
      this.Controls.SetChildIndex(this.chbxOutside, 0);
      this.Controls.SetChildIndex(this.chbxAlongBoundary, 0);
      ((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbHorizontal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbDominantAngle)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbAlongBoundary)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbOutside)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbBeyondBoundary)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
