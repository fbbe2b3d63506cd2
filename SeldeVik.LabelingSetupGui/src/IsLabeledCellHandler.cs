using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Handler for IsLabeled column
    /// </summary>
    public class IsLabeledCellHandler : CheckBoxLabelingTreeGridCellHandler
    {
        /// <summary>
        /// While labelling goes down from a ticked row: the rows below it that cannot be
        /// labelled, and why
        /// </summary>
        List<TreeGridNode> m_refusedNodes;
        List<string> m_refusals;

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
        /// Labelling is turned on only where it is possible: a row that cannot be labelled is
        /// refused, and the rows below a ticked row that cannot be labelled stay off. The user is
        /// told why.
        /// </summary>
        public override bool OnCellUpdating(TreeGridNode tgn, object oldValue, object newValue)
        {
            if ((int)newValue != 1)
            {
                return base.OnCellUpdating(tgn, oldValue, newValue);
            }
            string reason = GetReasonLabelingNotPossible(tgn);
            if (reason != null)
            {
                MessageBox.Show(Resources.LabelingSetupDialog_LabelingNotPossibleBecauseOf + reason,
                    Resources.ChangeNotAllowedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            m_refusedNodes = new List<TreeGridNode>();
            m_refusals = new List<string>();
            bool res = base.OnCellUpdating(tgn, oldValue, newValue);
            List<TreeGridNode> refusedNodes = m_refusedNodes;
            m_refusedNodes = null;
            // The rows above a row that stayed off show what their children now hold.
            foreach (TreeGridNode node in refusedNodes)
            {
                RefreshInheritance(node);
            }
            if (refusedNodes.Count > 0)
            {
                MessageBox.Show(Resources.LabelingSetupDialog_LabelingCanNotBeSetForAllChildren + Environment.NewLine
                    + Resources.LabelingSetupDialog_LabelingNotPossibleBecauseOf + String.Join(" ", m_refusals.ToArray()),
                    Resources.ChangeNotAllowedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return res;
        }

        /// <summary>
        /// A row below the ticked one that cannot be labelled keeps its value
        /// </summary>
        protected override void SetValueForNodesBranch(object value, TreeGridNode tgn, int columnIndex)
        {
            string reason = m_refusedNodes != null ? GetReasonLabelingNotPossible(tgn) : null;
            if (reason != null)
            {
                m_refusedNodes.Add(tgn);
                if (!m_refusals.Contains(reason))
                {
                    m_refusals.Add(reason);
                }
                return;
            }
            base.SetValueForNodesBranch(value, tgn, columnIndex);
        }

        /// <summary>
        /// Why a row without children cannot be labelled: a bucket or a row without label
        /// classes, a label class of mixed or text type (as its cell shows it) or without a text
        /// expression. Null when it can, and for a row with children.
        /// </summary>
        private static string GetReasonLabelingNotPossible(TreeGridNode tgn)
        {
            if (tgn.Nodes.Count > 0)
            {
                return null;
            }
            IGridPresentableLabelingItem item = GetUsableTagObject(tgn);
            if (item.Type == GridPresentableItemType.Bucket)
            {
                return Resources.LeafNodeIsBucket;
            }
            if (item.Type != GridPresentableItemType.LabelClass)
            {
                return Resources.LabelingSetupDialog_NoLabelClasses;
            }
            object featureType = tgn[LabelingSetupDialog.CN_FEATURE_TYPE].Value;
            if (FeatureType.Mixed.Equals(featureType))
            {
                return Resources.LabelingSetupDialog_LabelingOfMixedLayerNotSupported;
            }
            if (FeatureType.Text.Equals(featureType))
            {
                return Resources.LabelingSetupDialog_LabelingOfTextLayerNotSupported;
            }
            if (!item.TextExpressionDefined)
            {
                return Resources.LabelingSetupDialog_TextExpressionNeeded;
            }
            return null;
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
