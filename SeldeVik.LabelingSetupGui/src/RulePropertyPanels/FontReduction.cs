/*
 * Edits how many font-reduction steps a placement rule allows, through a checkbox and a numeric
 * spinner. Load sets the spinner's bounds from the config and fills both controls from the config
 * defaults or from the rule, with the spinner's change handler detached meanwhile. StoreProperty
 * later writes the count back to the rule, with zero meaning reduction is off. Toggling the
 * checkbox enables or disables the spinner and the glyph together.
 */
using System;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
	public class FontReduction : RulePropertyPanel
	{
		#region Private Members

		#region UI Components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox cbxAllowFontReduction;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudSteps;
		private System.Windows.Forms.Label label2;
		#endregion

		// Props
		private FontReductionConfig frConfig
		{
			// Casts the shared config to this panel's type; a non-null config of any other type
			// throws InvalidCastException.
			get { return (FontReductionConfig)this.MyConfig; }
		}

		#endregion

		#region Forms Lifecycle Methods

		public FontReduction()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		private void cbxAllowFontReduction_CheckedChanged(object sender, EventArgs e)
		{
			// A disabled spinner keeps its value, so re-checking the box brings back the last
			// count shown.
			this.nudSteps.Enabled = this.cbxAllowFontReduction.Checked;
			this.glyphBox.Enabled = this.cbxAllowFontReduction.Checked;
		}

		#endregion

		#region Public Methods

		public override bool StoreProperty()
		{
			// Zero stands for "not allowed", matching Load: checked with 3 stores 3, unchecked
			// stores 0, and the next Load then shows the default step count instead.
			if (this.cbxAllowFontReduction.Checked)
				this.m_placementRule.NumberOfFontReductions = (int)this.nudSteps.Value; // Number of font reductions field.
			else
				this.m_placementRule.NumberOfFontReductions = 0;

			return true; // OK
		}

		#endregion

		#region Private Methods

		private void FontReduction_Load(object sender, EventArgs e)
		{
			// The range warnings set here must outlive the values assigned here.
			this.nudSteps.ValueChanged -= this.nudSteps_ValueChanged;
			// Changing the bounds can clamp the current value and raise a change, which is why the
			// handler is detached before these lines.
			this.nudSteps.Maximum = this.frConfig.MaxSteps;
			this.nudSteps.Minimum = this.frConfig.MinSteps;
			this.nudSteps.Increment = 1;
			this.nudSteps.DecimalPlaces = 0; // Values are all whole numbers.

			if (this.m_loadDefaults == true)
			{
				this.cbxAllowFontReduction.Checked = this.frConfig.DefaultAllow;
				this.nudSteps.Value = (decimal)this.CheckValueRangeAndSetWarning(this.frConfig.DefaultSteps, this.frConfig.MinSteps, this.frConfig.MaxSteps, this.nudSteps);
			}
			else
			{
				// Any non-zero count, including a negative one, checks the box.
				this.cbxAllowFontReduction.Checked = this.m_placementRule.NumberOfFontReductions != 0;                             // Allow attribute.

				if (this.cbxAllowFontReduction.Checked)                                                                             // If allowed, set the number of steps field.
					this.nudSteps.Value = (decimal)this.CheckValueRangeAndSetWarning(this.m_placementRule.NumberOfFontReductions, this.frConfig.MinSteps, this.frConfig.MaxSteps, this.nudSteps);
				else                                                                                                                // If not allowed, use default number of steps field.
					this.nudSteps.Value = (decimal)this.CheckValueRangeAndSetWarning(this.frConfig.DefaultSteps, this.frConfig.MinSteps, this.frConfig.MaxSteps, this.nudSteps);
			}
			// The handler is reattached only after every assignment, so later edits clear the
			// error and warning on the spinner.
			this.nudSteps.ValueChanged += this.nudSteps_ValueChanged;

			// Add tool tip
			if (this.m_toolTip != null)
			{
				this.m_toolTip.SetToolTip(this, Properties.Resources.FontReduction_Steps);
			}
		}

		/// <summary>
		/// Fires for values set in code as well as by the user, but not while Load sets them.
		/// </summary>
		private void nudSteps_ValueChanged(object sender, EventArgs e)
		{
			// Either provider may be null, in which case that clearing step is skipped.
			if (this.errors != null)
				this.errors.SetError(this.nudSteps, ""); // Clear any error.

			if (this.warnings != null)
				this.warnings.SetError(this.nudSteps, ""); // Clear any warning.
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cbxAllowFontReduction = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nudSteps = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSteps)).BeginInit();
			this.SuspendLayout();
			// 
			// cbxAllowFontReduction
			// 
			this.cbxAllowFontReduction.AutoSize = true;
			this.cbxAllowFontReduction.Checked = true;
			this.cbxAllowFontReduction.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxAllowFontReduction.Location = new System.Drawing.Point(8, 8);
			this.cbxAllowFontReduction.Name = "cbxAllowFontReduction";
			this.cbxAllowFontReduction.Size = new System.Drawing.Size(127, 17);
			this.cbxAllowFontReduction.TabIndex = 0;
			this.cbxAllowFontReduction.Text = "Allow Font Reduction";
			this.cbxAllowFontReduction.UseVisualStyleBackColor = true;
			this.cbxAllowFontReduction.CheckedChanged += new System.EventHandler(this.cbxAllowFontReduction_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(93, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Max no. of steps:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nudSteps
			// 
			this.nudSteps.Location = new System.Drawing.Point(104, 30);
			this.nudSteps.Name = "nudSteps";
			this.nudSteps.Size = new System.Drawing.Size(45, 20);
			this.nudSteps.TabIndex = 2;
			this.nudSteps.ValueChanged += new System.EventHandler(this.nudSteps_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(161, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Each step reduces size by 0.5pt.";
			// 
			// FontReduction
			// 
			this.Controls.Add(this.cbxAllowFontReduction);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nudSteps);
			this.MainGlyphVisible = false;
			this.Name = "FontReduction";
			this.Load += new System.EventHandler(this.FontReduction_Load);
			this.Controls.SetChildIndex(this.nudSteps, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.cbxAllowFontReduction, 0);
			this.Controls.SetChildIndex(this.glyphBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSteps)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
