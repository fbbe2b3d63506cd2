using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Handler for IsLabeled column
    /// </summary>
    public class IsLabeledCellHandler : CheckBoxLabelingTreeGridCellHandler
    {
        /// <summary>
        /// Define Constructor for instantiate Handler
        /// </summary>
        /// <param name="tgv">TreeGridView</param>
        /// <param name="handledColumn">HandledColumnIndex</param>
        public IsLabeledCellHandler(TreeGridView tgv, int handledColumn) : base(tgv, handledColumn)
        {
        }

        /// <summary>
        /// The old cell value is not recorded for this column
        /// </summary>
        public override void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        /// <summary>
        /// Load cell value from the should-label setting; an unset value shows as indeterminate
        /// </summary>
        /// <param name="tgn">node</param>
        public override void LoadValue(TreeGridNode tgn)
        {
            // Null means no single setting applies, for example mixed children, and it maps to -1.
            bool? shouldLabel = GetUsableTagObject(tgn).ShouldLabelPresentedValue;
            int cellValue = -1;
            if (shouldLabel.HasValue)
            {
                cellValue = shouldLabel.Value ? 1 : 0;
            }
            PutCellValue(tgn, cellValue);
        }

        /// <summary>
        /// Save value to the should-label setting from cell value
        /// </summary>
        /// <param name="tgn">node</param>
        public override void SaveValue(TreeGridNode tgn)
        {
            // The unboxing cast assumes the cell holds an int.
            var cellValue = (int)GetCellValue(tgn);
            // Both 0 and -1 save as false, so an indeterminate cell becomes an explicit "not
            // labelled" on save.
            GetUsableTagObject(tgn).ShouldLabelPresentedValue = cellValue == 1;
        }
    }
}
