using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using System.Collections;

namespace SeldeVik.LabelingSetupGui
{
	/// <summary>
	/// Edit and display logic for one tree grid column. It also acts as the sort comparer for that
	/// column.
	/// </summary>
	public interface ILabelingTreeGridCellHandler : IComparer<TreeGridNode>
	{
		void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e);
		void OnCellEndEdit(object sender, DataGridViewCellEventArgs e);
		/// <summary>
		/// The bool return lets the handler accept or reject the value change.
		/// </summary>
		bool OnCellUpdating(TreeGridNode tgn, object oldValue, object newValue);
		bool RespondToCellContentClick { get; }
		
		/// <summary>
		/// Loads the value from the model - for update.
		/// </summary>
		void LoadValue(TreeGridNode tgn);

		/// <summary>
		/// Saves the value to the model - on update.
		/// </summary>
		void SaveValue(TreeGridNode tgn);

		/// <summary>
		/// Gets the cell value from the UI.
		/// </summary>
		/// <param name="tgn">The tree grid node to get the value from.</param>
		/// <returns>The value if found in the tree grid node - otherwise null.</returns>
		Object GetCellValue(TreeGridNode tgn);
		void PutCellValue(TreeGridNode tgn, Object value);
		void InitializeColumn(DataGridViewColumn c);
		int HandledColumnIndex { get; }
		bool StyleButtonEnabled(TreeGridNode tgn);
		bool RuleButtonEnabled(TreeGridNode tgn);
		bool LabelScaleRangeButtonEnabled(TreeGridNode tgn);
		void OnDataChanged(TreeGridNode tgn);
		
		/// <summary>
		/// Whether the sort eval should be on the normal value or the reversed value.
		/// </summary>
		bool ReversedSorting { get; set; }
    }
}
