using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SeldeVik.Components.TreeGridView
{
	/// <summary>
	/// A check box cell that can be disabled: a disabled cell is drawn grey and does not
	/// toggle when clicked or when the space key is pressed.
	/// </summary>
	public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
	{
		private bool m_enabled = true;

		/// <summary>
		/// Gets or sets whether the check box can be toggled
		/// </summary>
		public bool Enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				if (DataGridView != null && RowIndex >= 0)
					DataGridView.InvalidateCell(this);
			}
		}

		/// <summary>
		/// Copies the cell with its enabled state
		/// </summary>
		public override object Clone()
		{
			DataGridViewDisableCheckBoxCell cell = (DataGridViewDisableCheckBoxCell)base.Clone();
			cell.m_enabled = m_enabled;
			return cell;
		}

		protected override void OnContentClick(DataGridViewCellEventArgs e)
		{
			if (m_enabled)
				base.OnContentClick(e);
		}

		protected override void OnContentDoubleClick(DataGridViewCellEventArgs e)
		{
			if (m_enabled)
				base.OnContentDoubleClick(e);
		}

		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if (m_enabled)
				base.OnMouseDown(e);
		}

		protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
		{
			if (m_enabled)
				base.OnMouseUp(e);
		}

		protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
		{
			if (m_enabled)
				base.OnKeyDown(e, rowIndex);
		}

		protected override void OnKeyUp(KeyEventArgs e, int rowIndex)
		{
			if (m_enabled)
				base.OnKeyUp(e, rowIndex);
		}

		/// <summary>
		/// Paints an enabled cell as usual, a disabled one with a grey check box.
		/// </summary>
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if (m_enabled)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
					cellStyle, advancedBorderStyle, paintParts);
				return;
			}
			if ((paintParts & DataGridViewPaintParts.Background) != 0)
			{
				bool selected = (elementState & DataGridViewElementStates.Selected) != 0;
				using (Brush b = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
				{
					graphics.FillRectangle(b, cellBounds);
				}
			}
			if ((paintParts & DataGridViewPaintParts.Border) != 0)
				PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
			CheckBoxState state = CheckBoxState.UncheckedDisabled;
			if (IsValue(value, TrueValue, true, CheckState.Checked))
				state = CheckBoxState.CheckedDisabled;
			else if (IsValue(value, IndeterminateValue, null, CheckState.Indeterminate))
				state = CheckBoxState.MixedDisabled;
			Size size = CheckBoxRenderer.GetGlyphSize(graphics, state);
			CheckBoxRenderer.DrawCheckBox(graphics, new Point(cellBounds.X + (cellBounds.Width - size.Width) / 2,
				cellBounds.Y + (cellBounds.Height - size.Height) / 2), state);
		}

		private static bool IsValue(object value, object cellValue, object boolValue, CheckState state)
		{
			if (value == null)
				return false;
			return (cellValue != null && value.Equals(cellValue)) || value.Equals(boolValue) || value.Equals(state);
		}
	}
}
