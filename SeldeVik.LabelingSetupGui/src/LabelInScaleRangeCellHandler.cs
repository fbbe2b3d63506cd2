using System;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Handler for the "Label in scale" column
    /// </summary>
    public class LabelInScaleRangeCellHandler : CheckBoxLabelingTreeGridCellHandler
    {
        /// <summary>
        /// Creates a new instance of this cell handler
        /// </summary>
        public LabelInScaleRangeCellHandler(TreeGridView tgv, int handledColumn)
            : base(tgv, handledColumn)
        {
        }


        /// <summary>
        /// Loads the Applied flag of the node's scale range, creating a default range when none is
        /// stored.
        /// </summary>
        public override void LoadValue(TreeGridNode tgn)
        {
            object TagItem = tgn.Tag;
            if (TagItem == null) throw new NullReferenceException("Tag of the node cannot be null");
            IGridPresentableLabelingItem ltag = TagItem as IGridPresentableLabelingItem;
            if (ltag == null) throw new ArgumentException("Node tag object must implement IGridPresentableLabelingItem interface");
            ScaleRange tagScaleRange = ltag.LabelInScaleRangePresentedValue;
            if (tagScaleRange == null)
            {
                // Creating the range here guarantees PutCellValue and RefreshToolTip later find a
                // non-null range on this tag.
                tagScaleRange = new ScaleRange();
                ltag.LabelInScaleRangePresentedValue = tagScaleRange;
            }
            // Applied is passed straight through, so it must be an int of 1, 0 or -1 to satisfy
            // the cast in PutCellValue.
            PutCellValue(tgn, tagScaleRange.Applied);
        }

        /// <summary>
        /// Save value to tag property, do not need to save value because we change Applied property when put cell value
        /// </summary>
        /// <param name="tgn">tree grid node</param>
        public override void SaveValue(TreeGridNode tgn)
        {
            //note that we do not need to save value to tag property
            //because we change Applied property when we put cell value
        }

        /// <summary>
        /// Put cell value. No need to save value to tag property.
        /// </summary>
        /// <param name="tgn">tree grid node</param>
        /// <param name="value">value to set</param>
        public override void PutCellValue(TreeGridNode tgn, object value)
        {
            // The base call runs first, so the three-state mode is decided before the tag is
            // updated.
            base.PutCellValue(tgn, value);
            int iValue = (int)value;
            object TagItem = tgn.Tag;
            if (TagItem == null) throw new NullReferenceException("Tag of the node cannot be null");

            // The cell value is written straight into the tag's range; this is why SaveValue is
            // empty.
            switch (GetUsableTagObject(tgn).Type)
            {
                // Each case relies on the range already existing, as LoadValue ensures; a null
                // range throws here.
                case GridPresentableItemType.Bucket:
                    (TagItem as Bucket).LabelInScaleRangePresentedValue.Applied = iValue;
                    break;
                case GridPresentableItemType.Layer:
                    (TagItem as Layer).LabelInScaleRangePresentedValue.Applied = iValue;
                    break;
                case GridPresentableItemType.FeatureClass:
                    (TagItem as FeatureClass).LabelInScaleRangePresentedValue.Applied = iValue;
                    break;
                case GridPresentableItemType.LabelClass:
                    (TagItem as LabelClass).LabelInScaleRangePresentedValue.Applied = iValue;
                    break;

                // Other item types only get the cell value and leave no trace in the tag.
                default:
                    break;
            }
        }


        /// <summary>
        /// Fetches the scale range object of the node and shows it as the tooltip
        /// of the label in scale range cell
        /// </summary>
        /// <param name="tgn">tree grid node</param>
        public void RefreshToolTip(TreeGridNode tgn)
        {
            // The column index is a fixed dialog constant, not this handler's HandledColumnIndex.
            DataGridViewCell targetCell = this.m_treeGridView.Rows[tgn.RowIndex].Cells[LabelingSetupDialog.CN_LABEL_IN_SCALE_RANGE];
            object TagItem = tgn.Tag;
            if (TagItem == null) throw new NullReferenceException("Tag of the node cannot be null");
            IGridPresentableLabelingItem ltag = TagItem as IGridPresentableLabelingItem;
            if (ltag == null) throw new ArgumentException("Node tag object must implement IGridPresentableLabelingItem interface");
            ScaleRange tagScaleRange = ltag.LabelInScaleRangePresentedValue;
            // The default range of 0 to the unlimited value counts as no range and shows
            // "undefined".
            if (tagScaleRange.MinScale == 0 && tagScaleRange.MaxScale == ScaleRange.UnlimitedMaxValue)
            {
                targetCell.ToolTipText = "undefined";
            }
            else if (tagScaleRange.MaxScale == ScaleRange.UnlimitedMaxValue)
            {
                // "f" formats with two decimals by default, for example 2500 gives
                // "2500.00-unlimited".
                targetCell.ToolTipText = string.Format("{0:f}-unlimited", tagScaleRange.MinScale);
            }
            else
            {
                // For example a range of 1000 to 50000 shows "1000.00-50000.00".
                targetCell.ToolTipText = string.Format("{0:f}-{1:f}", tagScaleRange.MinScale, tagScaleRange.MaxScale);
            }
        }
    }


}
