using System;
using System.Windows.Forms;

namespace SeldeVik.Components.TreeGridView
{
	/// <summary>
	/// A check box column whose cells are DataGridViewDisableCheckBoxCell.
	/// </summary>
	public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
	{
		public override DataGridViewCell CellTemplate
		{
			get
			{
				// The getter returns a new cell on every read rather than the stored template.
				return new DataGridViewDisableCheckBoxCell();
			}
			set
			{
				// Only DataGridViewDisableCheckBoxCell itself, or one of its base types, passes
				// this check. A null value is allowed through.
				if ((value != null) && 
					!value.GetType().IsAssignableFrom(typeof(DataGridViewDisableCheckBoxCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewDisableCheckBoxCell");
				}
				base.CellTemplate = value;
			}
		}
	}
}
