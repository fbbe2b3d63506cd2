using SeldeVik.Components.TreeGridView;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui
{
	/// <summary>
	/// Handler override for Name Column
	/// </summary>
    public class NameCellHandler : LabelingTreeGridCellHandler
	{
		/// <summary>
		/// constructor of Handler
		/// </summary>
		/// <param name="tgv">tree grid view</param>
		/// <param name="handledColumn">handled column index</param>
        public NameCellHandler(TreeGridView tgv, int handledColumn) : base(tgv, handledColumn)
		{	
		}

		/// <summary>
		/// Load the name of the item
		/// </summary>
		/// <param name="tgn">tree grid node</param>
        public override void LoadValue(TreeGridNode tgn)
		{
            // The name comes from the tag and is read-only here; edits are never written back.
            PutCellValue(tgn, GetUsableTagObject(tgn).NamePresentedValue);
		}

		/// <summary>
		/// Save value, do nothing
		/// </summary>
		/// <param name="tgn">tree grid node</param>
        public override void SaveValue(TreeGridNode tgn)
		{
			//Do nothing
		}
	}
}
