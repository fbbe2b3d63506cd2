/*
 * Check-box grid column whose constructor installs a DataGridViewDisableCheckBoxCell template; its
 * CellTemplate setter throws InvalidCastException when given a non-null template of a type it does
 * not accept.
 */
using System;
using System.Windows.Forms;

namespace SeldeVik.Components.TreeGridView
{
	public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
	{
		public DataGridViewDisableCheckBoxColumn()
		{
			CellTemplate = new DataGridViewDisableCheckBoxCell();
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// Null passes straight to the base; otherwise a DataGridViewDisableCheckBoxCell
				// must be assignable to the value's runtime type.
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
