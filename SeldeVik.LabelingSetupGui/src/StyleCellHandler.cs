using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui
{
	/// <summary>
	/// The handler for "Label Style" column
	/// </summary>
    public class StyleCellHandler : LabelingTreeGridCellHandler
	{
		/// <summary>
		/// The is-labeled column index, kept so a style change can reset that column's cells.
		/// </summary>
		readonly int m_isLabeledColumnIndex;
		/// <summary>
		/// This constructor will store the is-labeled column index for further use when a value is put
		/// </summary>
		/// <param name="tgv"></param>
		/// <param name="handledColumn"></param>
		/// <param name="isLabeledColumn"></param>
        public StyleCellHandler(TreeGridView tgv, int handledColumn, int isLabeledColumn) : base(tgv, handledColumn)
		{
			// The is-labeled column's cells must be check box cells; AdjustIsLabeledColumn casts
			// to that type.
			m_isLabeledColumnIndex = isLabeledColumn;
		}

		/// <summary>
		/// Initialize the Label Style Column
		/// </summary>
		/// <param name="c">The DataGridViewColumn variable that needs to be intialized</param>
        public override void InitializeColumn(DataGridViewColumn c)
		{
			// The base setup runs before the column is hidden.
			base.InitializeColumn(c);
			//Label Style column is not shown in grid
			//This column is to store the label style data. 
			c.Visible = false;
		}

		/// <summary>
		/// LoadValue does nothing for the Label Style column.
		/// </summary>
		/// <param name="tgn">The TreeGridNode object that represents the node of the grid</param>
        public override void LoadValue(TreeGridNode tgn)
		{

        }
		/// <summary>
		/// SaveValue does nothing for the Label Style column.
		/// </summary>
		/// <param name="tgn">The TreeGridNode object that represents the node of the grid</param>
        public override void SaveValue(TreeGridNode tgn)
		{
		}

		/// <summary>
		/// Label Style column 's value is ILabelStyle object 
		/// It requires the Tag of a node have the ILabelStyle object
		/// </summary>
		/// <param name="tgn">The TreeGridNode object that represents the node of the grid</param>
		public override object GetCellValue(TreeGridNode tgn)
		{
            // The value is read from the tag, not from the hidden cell, so the tag is the only
            // source of truth.
            return GetUsableTagObject(tgn).LabelStylePresentedValue;
		}

		/// <summary>
		/// Unchecks the is-labeled cell of the node and its children that have no text expression defined.
		/// </summary>
		/// <param name="tgn">The TreeGridNode object that represents the node of the grid</param>
		private void AdjustIsLabeledColumn(TreeGridNode tgn)
		{
			// The cast throws if the stored index does not point at a check box column.
			DataGridViewCheckBoxCell isLabeledCell = (DataGridViewCheckBoxCell)tgn[m_isLabeledColumnIndex];
            // A node with no text expression cannot be labelled, so its check box is forced to 0.
            if (!GetUsableTagObject(tgn).TextExpressionDefined)
			{
				PutCellValue(tgn, 0, m_isLabeledColumnIndex);
			}
			// The recursion covers the whole subtree, so a style set on a parent rechecks every
			// descendant.
			foreach (TreeGridNode child in tgn.Nodes)
			{
				AdjustIsLabeledColumn(child);
			}
		}

		/// <summary>
		/// Stores the label style in the node tag and adjusts the is-labeled column
		/// </summary>
		/// <param name="tgn">The TreeGridNode object that represents the current node</param>
		/// <param name="value">The value needs to be committed to the node</param>
        public override void PutCellValue(TreeGridNode tgn, object value)
		{
            // The cast throws InvalidCastException for a non-style value; null passes through.
            GetUsableTagObject(tgn).LabelStylePresentedValue = (ILabelStyle)value;
			// The adjustment runs after the style is stored, so each node is rechecked against its
			// current tag.
			AdjustIsLabeledColumn(tgn);
		}

	}
}
