using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Base handler for check box columns whose cells hold 1 (checked), 0 (unchecked) or -1 (indeterminate)
    /// </summary>
    public abstract class CheckBoxLabelingTreeGridCellHandler : LabelingTreeGridCellHandler
    {
        /// <summary>
        /// When set, the handled cells are never switched to three-state mode
        /// </summary>
        public bool m_suspendThreeState;

        /// <summary>
        /// Creates a new instance of this cell handler
        /// </summary>
        /// <param name="tgv">tree grid view</param>
        /// <param name="handledColumn">handled column index</param>
        protected CheckBoxLabelingTreeGridCellHandler(TreeGridView tgv, int handledColumn)
            : base(tgv, handledColumn)
        {
        }

        /// <summary>
        /// Sets the checked, unchecked and indeterminate values of the column's cell template
        /// </summary>
        /// <param name="c">column to initialize</param>
        public override void InitializeColumn(DataGridViewColumn c)
        {
            // The cast assumes the column's template is a check box cell; any other column type
            // throws InvalidCastException here.
            var template = (DataGridViewCheckBoxCell)c.CellTemplate;
            // Cells store ints rather than bools, so every handler below unboxes with (int) and
            // expects exactly 1, 0 or -1.
            template.TrueValue = 1;
            template.FalseValue = 0;
            template.IndeterminateValue = -1;
            base.InitializeColumn(c);
        }

        /// <summary>
        /// Check box columns respond to cell content clicks
        /// </summary>
        public override bool RespondToCellContentClick
        {
            get { return true; }
        }

        /// <summary>
        /// Puts the value into the cell; buckets, layers and feature classes may show an indeterminate state
        /// </summary>
        /// <param name="tgn">tree grid node</param>
        /// <param name="value">integer value to set</param>
        public override void PutCellValue(TreeGridNode tgn, object value)
        {
            var checkCell = (DataGridViewCheckBoxCell)tgn[HandledColumnIndex];
            // Reset first so a cell reused for a different item type never keeps an earlier
            // three-state setting.
            checkCell.ThreeState = false;
            if (!m_suspendThreeState)
            {
                // Only grouping items (bucket, layer, feature class) can show -1; label classes
                // stay two-state unless three-state is suspended.
                if (GetUsableTagObject(tgn).Type == GridPresentableItemType.Bucket
                    || GetUsableTagObject(tgn).Type == GridPresentableItemType.Layer
                    || GetUsableTagObject(tgn).Type == GridPresentableItemType.FeatureClass)
                {
                    checkCell.ThreeState = true;
                }
            }
            // Unboxing requires a boxed int; a bool or long value throws InvalidCastException.
            int intValue = (int)value;
            base.PutCellValue(tgn, intValue, HandledColumnIndex);
        }

        /// <summary>
        /// Called before a cell value is updated
        /// </summary>
        public override bool OnCellUpdating(TreeGridNode tgn, object oldValue, object newValue)
        {
            return base.OnCellUpdating(tgn, oldValue, newValue);
        }

        /// <summary>
        /// Sets the parent cell to the indeterminate state
        /// </summary>
        /// <param name="tgn">tree grid node</param>
        protected override void ClearParentCommonSetting(TreeGridNode tgn)
        {
            // A parent whose children now differ shows -1, the indeterminate value set on the
            // template.
            PutCellValue(tgn.Parent, -1);
        }
    }
}
