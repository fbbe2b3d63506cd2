using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Handler for IsObstacle column
    /// </summary>
    public class IsObstacleCellHandler : CheckBoxLabelingTreeGridCellHandler
    {
        /// <summary>
        /// Define Constructor for instantiate Handler
        /// </summary>
        /// <param name="tgv">TreeGridView</param>
        /// <param name="handledColumn">HandledColumnIndex</param>
        public IsObstacleCellHandler(TreeGridView tgv, int handledColumn) : base(tgv, handledColumn)
        {
        }

        /// <summary>
        /// Load cell value from the obstacle setting
        /// </summary>
        /// <param name="tgn">node</param>
        public override void LoadValue(TreeGridNode tgn)

        {
            // Null maps to -1 so the check box can show the indeterminate state.
            bool? b = GetUsableTagObject(tgn).IsObstaclePresentedValue;
            if (!b.HasValue)
            {
                PutCellValue(tgn, -1);
            }
            else if (b.Value)
            {
                PutCellValue(tgn, 1);
            }
            else
            {
                PutCellValue(tgn, 0);
            }

        }
        /// <summary>
        /// Save value to the obstacle setting from cell value
        /// </summary>
        /// <param name="tgn">node</param>
        public override void SaveValue(TreeGridNode tgn)
        {
            // The unboxing cast assumes the cell holds an int.
            var iValue = (int)GetCellValue(tgn);
            var bValue = false;
            // Only 1 saves as true; 0 and -1 both save as false, so an indeterminate state is lost
            // on save.
            if (iValue == 1)
            {
                bValue = true;
            }
            else
            {
                bValue = false;
            }
            GetUsableTagObject(tgn).IsObstaclePresentedValue = bValue;
        }
    }
}
