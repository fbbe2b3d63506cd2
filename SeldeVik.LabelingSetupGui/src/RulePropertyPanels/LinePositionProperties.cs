/*
 * Lets the user choose whether a line label anchors at the feature's start, center or end, using
 * three radio buttons. Load checks one button from the config default or from the rule's current
 * anchor, and each button's change handler swaps the glyph image to match. StoreProperty maps the
 * checked button back onto the rule's LabelAnchor.
 */
using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
	public class LinePositionProperties : LineRulePropertyPanel
	{
		#region Private Members

		#region UI Components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton rbtnCenter;
		private System.Windows.Forms.RadioButton rbtnEnd;
		private System.Windows.Forms.RadioButton rbtnStart;
		#endregion

		// Props
		private LinePositionPropertiesConfig lppConfig
		{
			// Casts the base config to this panel's type; a non-null config of any other type
			// throws InvalidCastException.
			get { return (LinePositionPropertiesConfig)this.m_config; }
		}



		#endregion

		#region Forms Lifecycle Methods

		public LinePositionProperties()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		private void LinePositionProperties_Load(object sender, EventArgs e)
		{
			// If load defaults required....
			if (this.m_loadDefaults == true)
			{
				LinePositionPropertiesConfig.LinePositionType position = this.lppConfig.DefaultPosition;

				switch (position)
				{
					case LinePositionPropertiesConfig.LinePositionType.Start:
						this.rbtnStart.Checked = true;
						break;
					case LinePositionPropertiesConfig.LinePositionType.Center:
						this.rbtnCenter.Checked = true;
						break;
					// Any position other than Start or Center, End included, falls through to End.
					default:
						// End
						this.rbtnEnd.Checked = true;
						break;
				}
			}
			else
			{
				// Set UI values from line rule
				LineLabelAnchor anchor = this.LineRule.LabelAnchor;

				switch (anchor)
				{
					case LineLabelAnchor.FeatureStart:
						this.rbtnStart.Checked = true;
						break;
					case LineLabelAnchor.FeatureCenter:
						this.rbtnCenter.Checked = true;
						break;
					// Default End
					default:
						// Anchors other than FeatureStart and FeatureCenter show as End, so
						// StoreProperty will write FeatureEnd for them.
						this.rbtnEnd.Checked = true;
						break;
				}
			}
		}

		private void rbtnCenter_CheckedChanged(object sender, EventArgs e)
		{
			// These handlers set the image without reading Checked, so the glyph follows whichever
			// button's event fired last.
			this.glyphBox.Image = Properties.Resources.LinePositionMiddle;
		}

		private void rbtnStart_CheckedChanged(object sender, EventArgs e)
		{
			this.glyphBox.Image = Properties.Resources.LinePositionStart;
		}

		private void rbtnEnd_CheckedChanged(object sender, EventArgs e)
		{
			this.glyphBox.Image = Properties.Resources.LinePositionEnd;
		}

		#endregion

		#region Public Methods

		public override bool StoreProperty()
		{
			// With no button checked, End is stored, the same fallback Load uses.
			if (this.rbtnCenter.Checked)
				this.LineRule.LabelAnchor = SeldeVik.LabelingSetupGui.Interfaces.LineLabelAnchor.FeatureCenter; // Line position field.
			else if (this.rbtnStart.Checked)
				this.LineRule.LabelAnchor = SeldeVik.LabelingSetupGui.Interfaces.LineLabelAnchor.FeatureStart; // Line position field.
			else
				this.LineRule.LabelAnchor = SeldeVik.LabelingSetupGui.Interfaces.LineLabelAnchor.FeatureEnd; // Line position field.

			// This panel has no invalid state, so it always reports success.
			return true; // OK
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
			this.rbtnCenter = new System.Windows.Forms.RadioButton();
			this.rbtnEnd = new System.Windows.Forms.RadioButton();
			this.rbtnStart = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.glyphBox)).BeginInit();
			this.SuspendLayout();
			// 
			// rbtnCenter
			// 
			this.rbtnCenter.AutoSize = true;
			this.rbtnCenter.Location = new System.Drawing.Point(8, 4);
			this.rbtnCenter.Name = "rbtnCenter";
			this.rbtnCenter.Size = new System.Drawing.Size(56, 17);
			this.rbtnCenter.TabIndex = 1;
			this.rbtnCenter.TabStop = true;
			this.rbtnCenter.Text = "Center";
			this.rbtnCenter.UseVisualStyleBackColor = true;
			this.rbtnCenter.CheckedChanged += new System.EventHandler(this.rbtnCenter_CheckedChanged);
			// 
			// rbtnEnd
			// 
			this.rbtnEnd.AutoSize = true;
			this.rbtnEnd.Location = new System.Drawing.Point(8, 50);
			this.rbtnEnd.Name = "rbtnEnd";
			this.rbtnEnd.Size = new System.Drawing.Size(44, 17);
			this.rbtnEnd.TabIndex = 2;
			this.rbtnEnd.TabStop = true;
			this.rbtnEnd.Text = "End";
			this.rbtnEnd.UseVisualStyleBackColor = true;
			this.rbtnEnd.CheckedChanged += new System.EventHandler(this.rbtnEnd_CheckedChanged);
			// 
			// rbtnStart
			// 
			this.rbtnStart.AutoSize = true;
			this.rbtnStart.Location = new System.Drawing.Point(8, 27);
			this.rbtnStart.Name = "rbtnStart";
			this.rbtnStart.Size = new System.Drawing.Size(47, 17);
			this.rbtnStart.TabIndex = 3;
			this.rbtnStart.TabStop = true;
			this.rbtnStart.Text = "Start";
			this.rbtnStart.UseVisualStyleBackColor = true;
			this.rbtnStart.CheckedChanged += new System.EventHandler(this.rbtnStart_CheckedChanged);
			// 
			// LinePositionProperties
			// 
			this.Controls.Add(this.rbtnStart);
			this.Controls.Add(this.rbtnEnd);
			this.Controls.Add(this.rbtnCenter);
			this.Name = "LinePositionProperties";
			this.Load += new System.EventHandler(this.LinePositionProperties_Load);
			this.Controls.SetChildIndex(this.rbtnCenter, 0);
			this.Controls.SetChildIndex(this.glyphBox, 0);
			this.Controls.SetChildIndex(this.rbtnEnd, 0);
			this.Controls.SetChildIndex(this.rbtnStart, 0);
			((System.ComponentModel.ISupportInitialize)(this.glyphBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
