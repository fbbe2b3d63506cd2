/*
 * Lets the user choose how the lines of a multiline label are justified for one placement rule,
 * using four radio buttons, and writes the choice back to the rule. Load checks one button, taken
 * either from the config default or from the rule's stored value. Checking it fires the shared
 * CheckedChanged handler, which shows the matching glyph. StoreProperty later turns whichever
 * button is checked back into a Justification value. The base-class state (m_config,
 * m_loadDefaults, m_placementRule) is read in Load, so it must be set before the panel loads.
 */
using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
	/// <summary>
	/// Panel choosing how the lines of a multiline label are justified: by the feature, left,
	/// center or right.
	/// </summary>
	public class MultilineJustification : RulePropertyPanel
	{
		#region Private Members

		#region UI Components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblJustification;
		private System.Windows.Forms.RadioButton rbtnFeature;
		private System.Windows.Forms.RadioButton rbtnLeft;
		private System.Windows.Forms.RadioButton rbtnCenter;
		private System.Windows.Forms.RadioButton rbtnRight;
		#endregion

		private MultilineJustificationConfig mjConfig
		{
			// Throws InvalidCastException if m_config is not a MultilineJustificationConfig.
			get { return (MultilineJustificationConfig)this.m_config; }
		}

		#endregion

		#region Forms Lifecycle Methods

		public MultilineJustification()
		{
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// No button is checked at design time, so Load always checks one, which sets the glyph.
		/// </summary>
		private void MultilineJustification_Load(object sender, EventArgs e)
		{
			// In defaults mode the rule's stored justification is never consulted; only the
			// config's DefaultAllow decides.
			if (this.m_loadDefaults == true)
			{
				// Allowed by default means the lines follow the feature; otherwise they are left
				// justified.
				if (this.mjConfig.DefaultAllow)
					this.rbtnFeature.Checked = true;
				else
					this.rbtnLeft.Checked = true;
			}
			else
			{
				// Justification.Feature, and any value not listed below, falls through to the
				// Feature button.
				switch (this.m_placementRule.MultilineJustification)
				{
					case Justification.Left:
						this.rbtnLeft.Checked = true;
						break;
					case Justification.Center:
						this.rbtnCenter.Checked = true;
						break;
					case Justification.Right:
						this.rbtnRight.Checked = true;
						break;
					default:
						this.rbtnFeature.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// All four buttons share this handler; the glyph of the checked one is shown, in the area
		/// variant for area rules and the point variant otherwise.
		/// </summary>
		private void rbtn_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rbtn = (RadioButton)sender;
			// CheckedChanged also fires for the button being unchecked, so only the newly checked
			// one sets the glyph; with no rule there is no feature type to pick a variant from.
			if (!rbtn.Checked || this.m_placementRule == null)
				return;
			// For example, an area rule with Center checked asks for "AreaCenterJustify", and a
			// point rule with Left checked asks for "PointLeftJustify".
			string prefix = (this.m_placementRule.FeatureType == FeatureType.Area) ? "Area" : "Point";
			this.SetGlyph(prefix + (string)rbtn.Tag + "Justify");
		}

		#endregion

		#region Public Methods

		public override bool StoreProperty()
		{
			// Radio buttons in one container allow one check at a time; if none is checked,
			// Feature is stored.
			if (this.rbtnLeft.Checked)
				this.m_placementRule.MultilineJustification = Justification.Left;
			else if (this.rbtnCenter.Checked)
				this.m_placementRule.MultilineJustification = Justification.Center;
			else if (this.rbtnRight.Checked)
				this.m_placementRule.MultilineJustification = Justification.Right;
			else
				this.m_placementRule.MultilineJustification = Justification.Feature;

			// There is no invalid choice here, so storing never fails.
			return true;
		}

		#endregion

		#region Windows Form Designer generated code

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

		/// <summary>
		/// Each button's Tag ("Feature", "Left", "Center", "Right") is the middle part of the glyph
		/// name built in rbtn_CheckedChanged, so a Tag must match a glyph resource name.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblJustification = new System.Windows.Forms.Label();
			this.rbtnFeature = new System.Windows.Forms.RadioButton();
			this.rbtnLeft = new System.Windows.Forms.RadioButton();
			this.rbtnCenter = new System.Windows.Forms.RadioButton();
			this.rbtnRight = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
			this.SuspendLayout();
			// 
			// lblJustification
			// 
			this.lblJustification.AutoSize = true;
			this.lblJustification.Location = new System.Drawing.Point(5, 6);
			this.lblJustification.Name = "lblJustification";
			this.lblJustification.Size = new System.Drawing.Size(120, 13);
			this.lblJustification.TabIndex = 0;
			this.lblJustification.Text = "Multiline Justification:";
			// 
			// rbtnFeature
			// 
			this.rbtnFeature.AutoSize = true;
			this.rbtnFeature.Location = new System.Drawing.Point(8, 24);
			this.rbtnFeature.Name = "rbtnFeature";
			this.rbtnFeature.Size = new System.Drawing.Size(61, 17);
			this.rbtnFeature.TabIndex = 1;
			this.rbtnFeature.TabStop = true;
			this.rbtnFeature.Tag = "Feature";
			this.rbtnFeature.Text = "Feature";
			this.rbtnFeature.UseVisualStyleBackColor = true;
			this.rbtnFeature.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// rbtnLeft
			// 
			this.rbtnLeft.AutoSize = true;
			this.rbtnLeft.Location = new System.Drawing.Point(8, 46);
			this.rbtnLeft.Name = "rbtnLeft";
			this.rbtnLeft.Size = new System.Drawing.Size(43, 17);
			this.rbtnLeft.TabIndex = 2;
			this.rbtnLeft.TabStop = true;
			this.rbtnLeft.Tag = "Left";
			this.rbtnLeft.Text = "Left";
			this.rbtnLeft.UseVisualStyleBackColor = true;
			this.rbtnLeft.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// rbtnCenter
			// 
			this.rbtnCenter.AutoSize = true;
			this.rbtnCenter.Location = new System.Drawing.Point(90, 24);
			this.rbtnCenter.Name = "rbtnCenter";
			this.rbtnCenter.Size = new System.Drawing.Size(56, 17);
			this.rbtnCenter.TabIndex = 3;
			this.rbtnCenter.TabStop = true;
			this.rbtnCenter.Tag = "Center";
			this.rbtnCenter.Text = "Center";
			this.rbtnCenter.UseVisualStyleBackColor = true;
			this.rbtnCenter.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// rbtnRight
			// 
			this.rbtnRight.AutoSize = true;
			this.rbtnRight.Location = new System.Drawing.Point(90, 46);
			this.rbtnRight.Name = "rbtnRight";
			this.rbtnRight.Size = new System.Drawing.Size(50, 17);
			this.rbtnRight.TabIndex = 4;
			this.rbtnRight.TabStop = true;
			this.rbtnRight.Tag = "Right";
			this.rbtnRight.Text = "Right";
			this.rbtnRight.UseVisualStyleBackColor = true;
			this.rbtnRight.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
			// 
			// MultilineJustification
			// 
			this.Controls.Add(this.rbtnRight);
			this.Controls.Add(this.rbtnCenter);
			this.Controls.Add(this.rbtnLeft);
			this.Controls.Add(this.rbtnFeature);
			this.Controls.Add(this.lblJustification);
			this.Name = "MultilineJustification";
			this.Load += new System.EventHandler(this.MultilineJustification_Load);
			this.Controls.SetChildIndex(this.lblJustification, 0);
			this.Controls.SetChildIndex(this.glyphBox, 0);
			this.Controls.SetChildIndex(this.rbtnFeature, 0);
			this.Controls.SetChildIndex(this.rbtnLeft, 0);
			this.Controls.SetChildIndex(this.rbtnCenter, 0);
			this.Controls.SetChildIndex(this.rbtnRight, 0);
			((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
