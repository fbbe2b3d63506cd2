/*
 * Edits where a line label is placed: either offset from the line (above, below and/or vertical
 * split, with a minimum and maximum distance in a chosen unit) or on the centerline. Load fills
 * the controls from the panel config when defaults are requested, otherwise from LineRule. Each
 * check-box and radio change re-dims the matching glyph, updates any AllowStacking sibling and
 * revalidates. StoreProperty validates, then writes the placement flags and the offsets back to
 * LineRule. A Leadering sibling panel, if present, can stand in for having no offset position
 * checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SeldeVik.Components;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
	public class LinePlacementPosition : LineRulePropertyPanel
	{
		/// <summary>
		/// Cache of the first Leadering control found among the parent's children; once set, it is
		/// not searched for again.
		/// </summary>
		private Leadering m_leaderingPanel;

		private IContainer components = null;
		private DimmedImage pbAbove;
		private RadioButton rbtnOffset;
		private RadioButton rbtnCenter;
		private CheckBox chbxAbove;
		private CheckBox chbxBelow;
		private CheckBox chbxVSplit;
		private DimmedImage pbBelow;
		private DimmedImage pbVSplit;
		private DimmedImage pbCenter;
		private Label lblLineMinOffset;
		protected ComboBox cbxLineOffsetUnits;
		private NumericUpDown nudLineMinOffset;
		private NumericUpDown nudLineMaxOffset;
		private Label lblLineMaxOffset;
		private GroupBox gbLineOffset;

		/// <summary>
		/// Null when MyConfig is not a LinePlacementPositionConfig.
		/// </summary>
		private LinePlacementPositionConfig ppConfig
		{
			get { return MyConfig as LinePlacementPositionConfig; }
		}

		public LinePlacementPosition()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fails only in offset mode when none of the three positions is checked and leadering is
		/// off. The error message differs depending on whether a Leadering sibling exists. Every
		/// other case clears the error on rbtnOffset.
		/// </summary>
		public Boolean ValidatePositions()
		{
			Boolean valid = true;

			if ( rbtnOffset.Checked )
			{
				if ( (!chbxVSplit.Checked && !chbxAbove.Checked && !chbxBelow.Checked) && !LeaderingIsOn() )
				{
					if ( errors != null )
					{
						if ( LeaderingPanel == null )
						{
							errors.SetError( rbtnOffset, Resources.PlacementPosition_NoPositionSelected );
						}
						else
						{
							errors.SetError( rbtnOffset, Resources.PlacementPosition_NoPositionSelectedWithLeadering );
						}
					}
					valid = false;
				}
				else
				{
					if ( errors != null )
					{
						errors.SetError( rbtnOffset, "" );
					}
				}
			}
			else
			{
				if ( errors != null )
				{
					errors.SetError( rbtnOffset, "" );
				}
			}

			InformParentOfValidation();
			return valid;
		}

		/// <summary>
		/// Reads Parent.Controls, so it needs the panel to be parented.
		/// </summary>
		Leadering LeaderingPanel
		{
			get
			{
				foreach ( Control obj in Parent.Controls )
				{
					if ( m_leaderingPanel == null )
					{
						m_leaderingPanel = obj as Leadering;

						if ( m_leaderingPanel != null )
						{
							break;
						}
					}
				}
				return m_leaderingPanel;
			}
		}

		/// <summary>
		/// With no Leadering sibling, leadering counts as off.
		/// </summary>
		Boolean LeaderingIsOn()
		{
			return (LeaderingPanel == null) ? false : LeaderingPanel.Leader;
		}

		/// <summary>
		/// Positions are validated and the placement flags are written before the offsets are
		/// checked. A failing offset check therefore returns false with the flags already stored in
		/// LineRule.
		/// </summary>
		public override Boolean StoreProperty()
		{
			if ( !ValidatePositions() )
			{
				return false;
			}

			// Centerline clears the three offset positions, so LineRule holds one placement mode
			// at a time.
			if ( rbtnCenter.Checked )
			{
				LineRule.PlaceAbove = LineRule.PlaceBelow = LineRule.PlaceVerticalSplit = false;
				LineRule.PlaceMiddle = true;
			}
			else
			{
				if ( (!chbxAbove.Checked && !chbxAbove.Checked && chbxAbove.Checked) )
				{
					if ( errors != null )
					{
						errors.SetError( rbtnOffset, Resources.PlacementPosition_NoPositionSelected );
					}
					return false;
				}

				LineRule.PlaceAbove = chbxAbove.Checked;
				LineRule.PlaceBelow = chbxBelow.Checked;
				LineRule.PlaceVerticalSplit = chbxVSplit.Checked;
				LineRule.PlaceMiddle = false;
			}

			if ( !ValidateMinOffset() )
			{
				return false;
			}

			if ( !ValidateMaxOffset() )
			{
				return false;
			}

			LineRule.OffsetUnitHint = cbxLineOffsetUnits.SelectedIndex;
			// Values are rounded to the spinner's 3 decimal places. Dividing by the unit's factor
			// reverses the multiplication Load applies, so a stored value round-trips through the
			// selected unit.
			Double min_value = Math.Round( (Double)nudLineMinOffset.Value, nudLineMinOffset.DecimalPlaces );
			Double max_value = Math.Round( (Double)nudLineMaxOffset.Value, nudLineMaxOffset.DecimalPlaces );
			LineRule.MinOffset = min_value / OffsetFromInchesFactorArray[LineRule.OffsetUnitHint];
			LineRule.MaxOffset = max_value / OffsetFromInchesFactorArray[LineRule.OffsetUnitHint];

			return true;
		}

		/// <summary>
		/// Matches the exact AllowStacking type, so subclasses are not updated. Above and below are
		/// reported only when offset mode is selected.
		/// </summary>
		private void RefreshStackingPanel()
		{
			foreach ( Control obj in Parent.Controls )
			{
				if ( obj.GetType() == typeof( AllowStacking ) )
				{
					( (AllowStacking)obj ).UpdateForLineLabelPosition( rbtnOffset.Checked && chbxAbove.Checked,
						rbtnOffset.Checked && chbxBelow.Checked, rbtnCenter.Checked );
				}
			}
		}

		public override void InitializePanel()
		{
			RefreshStackingPanel();
		}

		private void PlacementPosition_Load( Object sender, EventArgs e )
		{
			cbxLineOffsetUnits.Items.AddRange( OffsetUnitsArray );
			// Config defaults ignore LineRule entirely. The offset range resets to 0.2 to 0.2 in
			// unit index 0.
			if ( m_loadDefaults )
			{
				chbxAbove.Checked = ppConfig.PlaceAbove;
				chbxBelow.Checked = ppConfig.PlaceBelow;
				chbxVSplit.Checked = ppConfig.PlaceVSplit;
				if ( ppConfig.PlacementType == LinePlacementPositionConfig.LinePlacementType.CenterLine )
				{
					rbtnCenter.Checked = true;
				}
				else
				{
					rbtnOffset.Checked = true;
				}

				nudLineMinOffset.Value = 0.2M;
				nudLineMaxOffset.Value = 0.2M;
				cbxLineOffsetUnits.SelectedIndex = 0;
			}
			else
			{
				if ( LineRule.PlaceMiddle )
				{
					rbtnCenter.Checked = true;
				}
				else
				{
					rbtnOffset.Checked = true;
					chbxAbove.Checked = LineRule.PlaceAbove;
					chbxBelow.Checked = LineRule.PlaceBelow;
					chbxVSplit.Checked = LineRule.PlaceVerticalSplit;
				}

				// A hint of -1, or an index past the unit list, falls back to unit 0 with 0.2 for
				// both offsets instead of converting the stored values.
				if ( LineRule.OffsetUnitHint != -1 && LineRule.OffsetUnitHint < cbxLineOffsetUnits.Items.Count )
				{
					cbxLineOffsetUnits.SelectedIndex = LineRule.OffsetUnitHint;
					nudLineMinOffset.Value = (Decimal)( LineRule.MinOffset * OffsetFromInchesFactorArray[LineRule.OffsetUnitHint] );
					nudLineMaxOffset.Value = (Decimal)( LineRule.MaxOffset * OffsetFromInchesFactorArray[LineRule.OffsetUnitHint] );
				}
				else
				{
					cbxLineOffsetUnits.SelectedIndex = 0;
					nudLineMinOffset.Value = 0.2M;
					nudLineMaxOffset.Value = 0.2M;
				}
			}

			// rbtnOffset starts checked, so setting it true again raises no CheckedChanged. These
			// enables are therefore set directly rather than left to rbtnOffset_CheckedChanged.
			cbxLineOffsetUnits.Enabled = rbtnOffset.Checked;
			nudLineMinOffset.Enabled = nudLineMaxOffset.Enabled = rbtnOffset.Checked;

			ValidatePositions();

			// Hiding the offset group closes the gap it leaves. With the laid-out positions,
			// rbottom = 44+33 = 77, ybelow = 79-77 = 2, rvsplit = 79+33 = 112 and yhide =
			// 189-112-2 = 75. rbtnCenter moves from 200 to 125, pbCenter from 189 to 114 and
			// Height from 225 to 150.
			if ( !ppConfig.ShowOffsetRange )
			{
				gbLineOffset.Hide();
				lblLineMinOffset.Hide();

				nudLineMinOffset.Hide();
				lblLineMaxOffset.Hide();

				nudLineMaxOffset.Hide();
				cbxLineOffsetUnits.Hide();

				int rbottom = pbBelow.Location.Y + pbBelow.Height;	// rendering bottom of below glyph
				int tvsplit = pbVSplit.Location.Y;				// rendering top of vsplit glyph
				int ybelow = tvsplit - rbottom;						// distance to remove
				int rvsplit = pbVSplit.Location.Y + pbVSplit.Height;	// rendering bottom of split glyph
				int tcenter = pbCenter.Location.Y;				// rendering top of centerline glyph
				int yhide = tcenter - rvsplit - ybelow;		// distance group box occupied
				rbtnCenter.Location = new Point( rbtnCenter.Location.X, rbtnCenter.Location.Y - yhide );
				pbCenter.Location = new Point( pbCenter.Location.X, pbCenter.Location.Y - yhide );
				Height -= yhide;
			}
		}

		private void rbtnOffset_CheckedChanged( Object sender, EventArgs e )
		{
			// Disabling the check boxes raises their EnabledChanged handlers, which dim the glyphs
			// without changing the checked state.
			chbxAbove.Enabled = chbxBelow.Enabled = chbxVSplit.Enabled = rbtnOffset.Checked;
			cbxLineOffsetUnits.Enabled = rbtnOffset.Checked;
			nudLineMinOffset.Enabled = nudLineMaxOffset.Enabled = rbtnOffset.Checked;

			RefreshStackingPanel();
			ValidatePositions();
		}

		private void chbxAbove_EnabledChanged( Object sender, EventArgs e )
		{
			// A glyph is lit only when its box is both enabled and checked. Both the
			// EnabledChanged and CheckedChanged handlers recompute it.
			pbAbove.Enabled = chbxAbove.Enabled && chbxAbove.Checked;
		}

		private void chbxAbove_CheckedChanged( Object sender, EventArgs e )
		{
			pbAbove.Enabled = chbxAbove.Enabled && chbxAbove.Checked;

			RefreshStackingPanel();
			ValidatePositions();
		}

		private void chbxBelow_CheckedChanged( Object sender, EventArgs e )
		{
			pbBelow.Enabled = chbxBelow.Enabled && chbxBelow.Checked;

			RefreshStackingPanel();
			ValidatePositions();
		}

		private void chbxBelow_EnabledChanged( Object sender, EventArgs e )
		{
			pbBelow.Enabled = chbxBelow.Enabled && chbxBelow.Checked;
		}

		private void chbxVSplit_CheckedChanged( Object sender, EventArgs e )
		{
			pbVSplit.Enabled = chbxVSplit.Enabled && chbxVSplit.Checked;

			RefreshStackingPanel();
			ValidatePositions();
		}

		private void chbxVSplit_EnabledChanged( Object sender, EventArgs e )
		{
			pbVSplit.Enabled = chbxVSplit.Enabled && chbxVSplit.Checked;
		}

		private void rbtnCenter_CheckedChanged( Object sender, EventArgs e )
		{
			pbCenter.Enabled = rbtnCenter.Checked;

			ValidatePositions();
		}

		/// <summary>
		/// Validation runs on every spinner change, not only on store.
		/// </summary>
		private void nudLineMinOffset_ValueChanged( Object sender, EventArgs e )
		{
			ValidateMinOffset();
		}

		private void nudLineMaxOffset_ValueChanged( Object sender, EventArgs e )
		{
			ValidateMaxOffset();
		}

		/// <summary>
		/// Only checks when an error provider exists; without one it always returns true. When min
		/// exceeds max, max is raised to min instead of reporting an error. That assignment raises
		/// nudLineMaxOffset_ValueChanged, which revalidates the pair.
		/// </summary>
		Boolean ValidateMinOffset()
		{
			Boolean valid = true;

			if ( errors != null )
			{
				errors.SetError( nudLineMinOffset, "" );
				errors.SetError( nudLineMaxOffset, "" );

				Double min_value = Math.Round( (Double)nudLineMinOffset.Value, nudLineMinOffset.DecimalPlaces );
				Double max_value = Math.Round( (Double)nudLineMaxOffset.Value, nudLineMaxOffset.DecimalPlaces );

				if ( min_value < 0.0 )
				{
					errors.SetError( nudLineMinOffset, Resources.RuleProperties_ZeroOffset );
					valid = false;
				}
				else if ( min_value > max_value )
				{
					max_value = min_value;
					nudLineMaxOffset.Value = (Decimal)max_value;
					errors.SetError( nudLineMaxOffset, "" );
				}

				InformParentOfValidation();
			}

			return valid;
		}

		Boolean ValidateMaxOffset()
		{
			Boolean valid = true;

			if ( errors != null )
			{
				errors.SetError( nudLineMinOffset, "" );
				errors.SetError( nudLineMaxOffset, "" );

				Double min_value = Math.Round( (Double)nudLineMinOffset.Value, nudLineMinOffset.DecimalPlaces );
				Double max_value = Math.Round( (Double)nudLineMaxOffset.Value, nudLineMaxOffset.DecimalPlaces );

				// Negative max is reported before ordering. Equal min and max, such as 0.2 and
				// 0.2, passes.
				if ( max_value < 0.0 )
				{
					errors.SetError( nudLineMaxOffset, Resources.RuleProperties_ZeroOffset );
					valid = false;
				}
				else if ( max_value < min_value )
				{
					errors.SetError( nudLineMaxOffset, Resources.RuleProperties_MinMaxOffsetsReversed );
					valid = false;
				}

				InformParentOfValidation();
			}

			return valid;
		}

		/// <summary>
		/// Disposes the component container only on explicit disposal, then defers to the base
		/// panel.
		/// </summary>
		protected override void Dispose( Boolean disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds and positions the child controls. rbtnOffset and all three check boxes start
		/// checked and pbCenter starts disabled, and the layout gap calculation in Load reads these
		/// positions.
		/// </summary>
		private void InitializeComponent()
		{
			this.pbAbove = new DimmedImage();
			this.rbtnOffset = new RadioButton();
			this.rbtnCenter = new RadioButton();
			this.chbxAbove = new CheckBox();
			this.chbxBelow = new CheckBox();
			this.chbxVSplit = new CheckBox();
			this.pbBelow = new DimmedImage();
			this.pbVSplit = new DimmedImage();
			this.pbCenter = new DimmedImage();
			this.lblLineMinOffset = new Label();
			this.cbxLineOffsetUnits = new ComboBox();
			this.nudLineMinOffset = new NumericUpDown();
			this.nudLineMaxOffset = new NumericUpDown();
			this.lblLineMaxOffset = new Label();
			this.gbLineOffset = new GroupBox();
			( (ISupportInitialize)( this.glyphBox ) ).BeginInit();
			( (ISupportInitialize)( this.pbAbove ) ).BeginInit();
			( (ISupportInitialize)( this.pbBelow ) ).BeginInit();
			( (ISupportInitialize)( this.pbVSplit ) ).BeginInit();
			( (ISupportInitialize)( this.pbCenter ) ).BeginInit();
			( (ISupportInitialize)( this.nudLineMinOffset ) ).BeginInit();
			( (ISupportInitialize)( this.nudLineMaxOffset ) ).BeginInit();
			this.gbLineOffset.SuspendLayout();
			this.SuspendLayout();
			// 
			// pbAbove
			// 
			this.pbAbove.Image = Resources.LineAbove;
			this.pbAbove.Location = new Point( 145, 9 );
			this.pbAbove.Name = "pbAbove";
			this.pbAbove.Size = new Size( 100, 33 );
			this.pbAbove.TabIndex = 4;
			this.pbAbove.TabStop = false;
			// 
			// rbtnOffset
			// 
			this.rbtnOffset.AutoSize = true;
			this.rbtnOffset.Checked = true;
			this.rbtnOffset.Location = new Point( 8, 7 );
			this.rbtnOffset.Name = "rbtnOffset";
			this.rbtnOffset.Size = new Size( 53, 17 );
			this.rbtnOffset.TabIndex = 5;
			this.rbtnOffset.TabStop = true;
			this.rbtnOffset.Text = "Offset";
			this.rbtnOffset.UseVisualStyleBackColor = true;
			this.rbtnOffset.CheckedChanged += new EventHandler( this.rbtnOffset_CheckedChanged );
			// 
			// rbtnCenter
			// 
			this.rbtnCenter.AutoSize = true;
			this.rbtnCenter.Location = new Point( 8, 200 );
			this.rbtnCenter.Name = "rbtnCenter";
			this.rbtnCenter.Size = new Size( 72, 17 );
			this.rbtnCenter.TabIndex = 6;
			this.rbtnCenter.Text = "Centerline";
			this.rbtnCenter.UseVisualStyleBackColor = true;
			this.rbtnCenter.CheckedChanged += new EventHandler( this.rbtnCenter_CheckedChanged );
			// 
			// chbxAbove
			// 
			this.chbxAbove.AutoSize = true;
			this.chbxAbove.Checked = true;
			this.chbxAbove.CheckState = CheckState.Checked;
			this.chbxAbove.Location = new Point( 27, 28 );
			this.chbxAbove.Name = "chbxAbove";
			this.chbxAbove.Size = new Size( 57, 17 );
			this.chbxAbove.TabIndex = 7;
			this.chbxAbove.Text = "Above";
			this.chbxAbove.UseVisualStyleBackColor = true;
			this.chbxAbove.CheckedChanged += new EventHandler( this.chbxAbove_CheckedChanged );
			this.chbxAbove.EnabledChanged += new EventHandler( this.chbxAbove_EnabledChanged );
			// 
			// chbxBelow
			// 
			this.chbxBelow.AutoSize = true;
			this.chbxBelow.Checked = true;
			this.chbxBelow.CheckState = CheckState.Checked;
			this.chbxBelow.Location = new Point( 27, 53 );
			this.chbxBelow.Name = "chbxBelow";
			this.chbxBelow.Size = new Size( 55, 17 );
			this.chbxBelow.TabIndex = 8;
			this.chbxBelow.Text = "Below";
			this.chbxBelow.UseVisualStyleBackColor = true;
			this.chbxBelow.CheckedChanged += new EventHandler( this.chbxBelow_CheckedChanged );
			this.chbxBelow.EnabledChanged += new EventHandler( this.chbxBelow_EnabledChanged );
			// 
			// chbxVSplit
			// 
			this.chbxVSplit.AutoSize = true;
			this.chbxVSplit.Checked = true;
			this.chbxVSplit.CheckState = CheckState.Checked;
			this.chbxVSplit.Location = new Point( 27, 78 );
			this.chbxVSplit.Name = "chbxVSplit";
			this.chbxVSplit.Size = new Size( 84, 17 );
			this.chbxVSplit.TabIndex = 9;
			this.chbxVSplit.Text = "Vertical Split";
			this.chbxVSplit.UseVisualStyleBackColor = true;
			this.chbxVSplit.CheckedChanged += new EventHandler( this.chbxVSplit_CheckedChanged );
			this.chbxVSplit.EnabledChanged += new EventHandler( this.chbxVSplit_EnabledChanged );
			// 
			// pbBelow
			// 
			this.pbBelow.Image = Resources.LineBelow;
			this.pbBelow.Location = new Point( 145, 44 );
			this.pbBelow.Name = "pbBelow";
			this.pbBelow.Size = new Size( 100, 33 );
			this.pbBelow.TabIndex = 10;
			this.pbBelow.TabStop = false;
			// 
			// pbVSplit
			// 
			this.pbVSplit.Image = Resources.LineVSplit;
			this.pbVSplit.Location = new Point( 145, 79 );
			this.pbVSplit.Name = "pbVSplit";
			this.pbVSplit.Size = new Size( 100, 33 );
			this.pbVSplit.TabIndex = 11;
			this.pbVSplit.TabStop = false;
			// 
			// pbCenter
			// 
			this.pbCenter.Enabled = false;
			this.pbCenter.Image = Resources.LineCenter;
			this.pbCenter.Location = new Point( 145, 189 );
			this.pbCenter.Name = "pbCenter";
			this.pbCenter.Size = new Size( 100, 33 );
			this.pbCenter.TabIndex = 12;
			this.pbCenter.TabStop = false;
			// 
			// lblLineMinOffset
			// 
			this.lblLineMinOffset.AutoSize = true;
			this.lblLineMinOffset.Location = new Point( 8, 20 );
			this.lblLineMinOffset.Name = "lblLineMinOffset";
			this.lblLineMinOffset.Size = new Size( 73, 13 );
			this.lblLineMinOffset.TabIndex = 31;
			this.lblLineMinOffset.Text = "Initial Attempt:";
			// 
			// cbxLineOffsetUnits
			// 
			this.cbxLineOffsetUnits.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxLineOffsetUnits.FormattingEnabled = true;
			this.cbxLineOffsetUnits.Location = new Point( 139, 26 );
			this.cbxLineOffsetUnits.Name = "cbxLineOffsetUnits";
			this.cbxLineOffsetUnits.Size = new Size( 42, 21 );
			this.cbxLineOffsetUnits.TabIndex = 33;
			// 
			// nudLineMinOffset
			// 
			this.nudLineMinOffset.DecimalPlaces = 3;
			this.nudLineMinOffset.Increment = new Decimal( new int[] { 1, 0, 0, 131072 } );
			this.nudLineMinOffset.Location = new Point( 84, 16 );
			this.nudLineMinOffset.Name = "nudLineMinOffset";
			this.nudLineMinOffset.Size = new Size( 51, 20 );
			this.nudLineMinOffset.TabIndex = 34;
			this.nudLineMinOffset.ValueChanged += new EventHandler( this.nudLineMinOffset_ValueChanged );
			// 
			// nudLineMaxOffset
			// 
			this.nudLineMaxOffset.DecimalPlaces = 3;
			this.nudLineMaxOffset.Increment = new Decimal( new int[] { 1, 0, 0, 131072 } );
			this.nudLineMaxOffset.Location = new Point( 84, 38 );
			this.nudLineMaxOffset.Name = "nudLineMaxOffset";
			this.nudLineMaxOffset.Size = new Size( 51, 20 );
			this.nudLineMaxOffset.TabIndex = 38;
			this.nudLineMaxOffset.ValueChanged += new EventHandler( this.nudLineMaxOffset_ValueChanged );
			// 
			// lblLineMaxOffset
			// 
			this.lblLineMaxOffset.AutoSize = true;
			this.lblLineMaxOffset.Location = new Point( 8, 41 );
			this.lblLineMaxOffset.Name = "lblLineMaxOffset";
			this.lblLineMaxOffset.Size = new Size( 68, 13 );
			this.lblLineMaxOffset.TabIndex = 36;
			this.lblLineMaxOffset.Text = "Retry Up To:";
			// 
			// gbLineOffset
			// 
			this.gbLineOffset.Controls.Add( this.nudLineMaxOffset );
			this.gbLineOffset.Controls.Add( this.lblLineMinOffset );
			this.gbLineOffset.Controls.Add( this.lblLineMaxOffset );
			this.gbLineOffset.Controls.Add( this.cbxLineOffsetUnits );
			this.gbLineOffset.Controls.Add( this.nudLineMinOffset );
			this.gbLineOffset.Location = new Point( 27, 113 );
			this.gbLineOffset.Name = "gbLineOffset";
			this.gbLineOffset.Size = new Size( 200, 70 );
			this.gbLineOffset.TabIndex = 39;
			this.gbLineOffset.TabStop = false;
			this.gbLineOffset.Text = "Distance from Feature";
			// 
			// LinePlacementPosition
			// 
			this.Controls.Add( this.gbLineOffset );
			this.Controls.Add( this.pbCenter );
			this.Controls.Add( this.pbVSplit );
			this.Controls.Add( this.pbBelow );
			this.Controls.Add( this.chbxVSplit );
			this.Controls.Add( this.chbxBelow );
			this.Controls.Add( this.chbxAbove );
			this.Controls.Add( this.rbtnCenter );
			this.Controls.Add( this.rbtnOffset );
			this.Controls.Add( this.pbAbove );
			this.MainGlyphVisible = false;
			this.Name = "LinePlacementPosition";
			this.Size = new Size( 250, 225 );
			this.Load += new EventHandler( this.PlacementPosition_Load );
			this.Controls.SetChildIndex( this.pbAbove, 0 );
			this.Controls.SetChildIndex( this.rbtnOffset, 0 );
			this.Controls.SetChildIndex( this.rbtnCenter, 0 );
			this.Controls.SetChildIndex( this.chbxAbove, 0 );
			this.Controls.SetChildIndex( this.chbxBelow, 0 );
			this.Controls.SetChildIndex( this.chbxVSplit, 0 );
			this.Controls.SetChildIndex( this.pbBelow, 0 );
			this.Controls.SetChildIndex( this.pbVSplit, 0 );
			this.Controls.SetChildIndex( this.pbCenter, 0 );
			this.Controls.SetChildIndex( this.glyphBox, 0 );
			this.Controls.SetChildIndex( this.gbLineOffset, 0 );
			( (ISupportInitialize)( this.glyphBox ) ).EndInit();
			( (ISupportInitialize)( this.pbAbove ) ).EndInit();
			( (ISupportInitialize)( this.pbBelow ) ).EndInit();
			( (ISupportInitialize)( this.pbVSplit ) ).EndInit();
			( (ISupportInitialize)( this.pbCenter ) ).EndInit();
			( (ISupportInitialize)( this.nudLineMinOffset ) ).EndInit();
			( (ISupportInitialize)( this.nudLineMaxOffset ) ).EndInit();
			this.gbLineOffset.ResumeLayout( false );
			this.gbLineOffset.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
