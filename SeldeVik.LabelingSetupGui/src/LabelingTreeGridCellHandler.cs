/*
 * Base class for one column of the labeling tree grid, holding the logic that keeps parent and
 * child rows consistent. An accepted edit writes the cell, then RefreshInheritance pushes the
 * value down through SetValueForNodesBranch, and RefreshParent walks upward, giving each parent
 * the common value of its children or clearing it when they differ. Subclasses supply LoadValue
 * and SaveValue and may override PutCellValue, the parent hooks and CompareValues, which all of
 * these paths call. The same object also serves as the row comparer, sorting siblings by cell
 * value while keeping every child below its ancestors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using System.Collections;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui
{
    public abstract class LabelingTreeGridCellHandler : ILabelingTreeGridCellHandler, IComparer<TreeGridNode>
    {
        readonly int m_handledColumn = -1;

        protected readonly TreeGridView m_treeGridView;

        public LabelingTreeGridCellHandler(TreeGridView tgv, int handledColumn)
        {
            m_handledColumn = handledColumn;
            m_treeGridView = tgv;
        }

        /// <summary>
        /// Every node handled here must carry a tag implementing IGridPresentableLabelingItem: a
        /// null tag throws NullReferenceException, and any other tag throws ArgumentException.
        /// </summary>
        public static IGridPresentableLabelingItem GetUsableTagObject(TreeGridNode tgn)
        {
            object obj = tgn.Tag;
            if (obj == null)
            {
                throw new NullReferenceException("Tag of the node cannot be null");
            }
            IGridPresentableLabelingItem ipo = obj as IGridPresentableLabelingItem;
            if (ipo == null)
            {
                throw new ArgumentException("Node tag object must implement IGridPresentableLabelingItem interface");
            }
            return ipo;
        }

        /// <summary>
        /// Called by RefreshParent when all siblings hold the same value; overrides can prepare the
        /// parent row before it is written.
        /// </summary>
        protected virtual void PromoteValueToTheParent(TreeGridNode tgn, object newValue)
        {
            PutCellValue(tgn.Parent, newValue);
        }

        protected virtual void ClearParentCommonSetting(TreeGridNode tgn)
        {
            PutCellValue(tgn.Parent, null);
        }

        protected virtual void SetValueForNodesBranch(object value, TreeGridNode tgn)
        {
            SetValueForNodesBranch(value, tgn, HandledColumnIndex);
        }

        /// <summary>
        /// Writes the value into this node and then recursively into its children; the node's own
        /// cell is written before the stop conditions below are applied to its children.
        /// </summary>
        protected virtual void SetValueForNodesBranch(object value, TreeGridNode tgn, int columnIndex)
        {
            if (columnIndex == LabelingSetupDialog.CN_IS_OBSTACLE
                && GetUsableTagObject(tgn).Type == GridPresentableItemType.LabelClass)
            {
                //Label obstacle flag is inherited from the parent layer and cannot be changed by label class
                return;
            }

            PutCellValue(tgn, value);
            if (tgn.Nodes.Count > 0)
            {
                if (GetUsableTagObject(tgn).Type == GridPresentableItemType.FeatureCategory)
                {
                    //for the row featureTypes will always show 'mixed content' even
                    //if the value is consistent -- so we don't update them that
                    //way from the feature category, we set rule and style placeholders in descendant layers
                    if (columnIndex == LabelingSetupDialog.CN_RULE || columnIndex == LabelingSetupDialog.CN_STYLE)
                    {
                        return;
                    }
                }
                // For the obstacle column, children tagged as LabelClass are skipped together with
                // their subtrees, and a child with a null tag throws.
                foreach (TreeGridNode node in tgn.Nodes)
                {
                    bool handleIt = true;
                    if (columnIndex == LabelingSetupDialog.CN_IS_OBSTACLE)
                    {
                        //Label obstacle flag is inherited from the parent layer and cannot be changed by label class
                        object obj = node.Tag;
                        if (obj == null)
                        {
                            throw new NullReferenceException("Tag of the node cannot be null");
                        }
                        if (obj is LabelClass)
                        {
                            handleIt = false;
                        }
                    }
                    if (handleIt)
                    {
                        SetValueForNodesBranch(value, node, columnIndex);
                    }
                }
            }
        }

        #region ILabelingTreeGridCellHandler Members
        public abstract void LoadValue(TreeGridNode tgn);

        public abstract void SaveValue(TreeGridNode tgn);

        public virtual void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        public virtual void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        public virtual bool OnCellUpdating(TreeGridNode tgn, object oldValue, object newValue)
        {
            // Only rows with children ask before their value spreads downward; leaf rows are
            // written directly.
            bool inheritValue = tgn.Nodes.Count > 0;
            // For the obstacle column only the first child is checked: if it is a label class, no
            // warning is shown.
            if (inheritValue && HandledColumnIndex == LabelingSetupDialog.CN_IS_OBSTACLE)
            {
                //Label obstacle flag is inherited from the parent layer and cannot be changed by label class
                object obj = tgn.Nodes[0].Tag;
                if (obj == null)
                {
                    throw new NullReferenceException("Tag of the node cannot be null");
                }
                if (obj is LabelClass)
                {
                    inheritValue = false;
                }
            }
            if (inheritValue)
            {
                SuppressableWarningConfirmation suppressableWarning = new SuppressableWarningConfirmation(
                    Resources.LabelingSetupDialog_ConfirmInheritance, Resources.ConfirmationTitle, "SuppressInheritanceWarning");

                // Any answer other than No continues; No restores the editor's value, leaves the
                // cell unchanged and returns false.
                if (suppressableWarning.ShowDialog() == DialogResult.No)
                {
                    m_treeGridView.RefreshEdit();
                    return false;
                }
                PutCellValue(tgn, newValue);
            }
            else
            {
                PutCellValue(tgn, newValue);
            }

            RefreshInheritance(tgn, newValue);
            return true;
        }

        public virtual bool RespondToCellContentClick {
            get { return false; }
        }

        public void RefreshInheritance(TreeGridNode tgn)
        {
            object value = GetCellValue(tgn);
            RefreshInheritance(tgn, value);
        }

        protected void RefreshInheritance(TreeGridNode tgn, object newValue)
        {
            // Children are overwritten first, so the upward pass sees this node's subtree already
            // holding the new value.
            if (tgn.Nodes.Count > 0)
            {
                SetValueForNodesBranch(newValue, tgn);
            }

            // For checkbox columns, three-state display is allowed while the parents are recomputed
            // and suspended afterwards.
            CheckBoxLabelingTreeGridCellHandler chtgch = this as CheckBoxLabelingTreeGridCellHandler;
            if (chtgch != null)
            {
                chtgch.m_suspendThreeState = false;
            }

            RefreshParent(tgn, newValue);

            if (chtgch != null)
            {
                chtgch.m_suspendThreeState = true;
            }
        }

        public void RefreshParent(TreeGridNode tgn, object newValue)
        {
            // Only nodes at level 2 or deeper have a parent row to recompute, since level 1 rows
            // sit under the root. The parent is promoted only when every sibling, this node
            // included, holds a value equal to newValue, with two nulls counting as equal:
            // siblings holding 3 and 3 with newValue 3 promote 3, while 3 and 5 clear the parent.
            // The recursion then checks the parent's siblings against the same newValue.
            if (tgn.Level > 1)
            {
                bool promote = true;
                foreach (TreeGridNode node in tgn.Parent.Nodes)
                {
                    object cellValue = node.Cells[HandledColumnIndex].Value;
                    if (cellValue != null || newValue != null)
                    {
                        if (!(cellValue != null && cellValue.Equals(newValue)))
                        {
                            promote = false;
                            break;
                        }
                    }
                }

                if (promote)
                {
                    PromoteValueToTheParent(tgn, newValue);
                }
                else
                {
                    ClearParentCommonSetting(tgn);
                }
                RefreshParent(tgn.Parent, newValue);
            }
        }

        public virtual object GetCellValue(TreeGridNode tgn)
        {
            return GetCellValue(tgn, HandledColumnIndex);
        }

        public virtual object GetCellValue(TreeGridNode tgn, int columnIndex)
        {
            return tgn.Cells[columnIndex].Value;
        }

        public virtual void PutCellValue(TreeGridNode tgn, object value)
        {
            PutCellValue(tgn, value, HandledColumnIndex);
        }

        /// <summary>
        /// Every handler path writes cells through this method, so subclasses override it to update
        /// dependent cells of the row.
        /// </summary>
        public virtual void PutCellValue(TreeGridNode tgn, object value, int column)
        {
            tgn.Cells[column].Value = value;
        }

        public virtual void InitializeColumn(DataGridViewColumn c)
        {
        }

        public int HandledColumnIndex { get { return m_handledColumn; } }

        public virtual bool StyleButtonEnabled(TreeGridNode tgn)
        {
            return true;
        }

        public virtual bool RuleButtonEnabled(TreeGridNode tgn)
        {
            return true;
        }

        public virtual bool LabelScaleRangeButtonEnabled(TreeGridNode tgn)
        {
            return true;
        }

        public virtual void OnDataChanged(TreeGridNode tgn)
        {
        }
        #endregion

        #region IComparer<TreeGridNode> Members
        bool m_reversedSorting;

        public bool ReversedSorting
        {
            get { return m_reversedSorting; }
            set { m_reversedSorting = value; }
        }

        public int Compare(TreeGridNode a, TreeGridNode b)
        {
            bool asc = (m_treeGridView.SortOrder == SortOrder.Ascending);
            int factor = asc ? 1 : -1;
            // Lifts the deeper node until both are on one level, then lifts both together until
            // they are siblings, so only the values of those sibling ancestors are compared.
            while (!a.Parent.Equals(b.Parent))
            {
                if (a.Level > b.Level)
                {
                    // When one node lies under the other, the ancestor gets a sign that still
                    // places it first after the grid reverses a descending sort: a node under b
                    // returns 1 ascending and -1 descending.
                    if (b.Equals(a.Parent))
                    {
                        return factor;
                    }
                    else
                    {
                        a = a.Parent;
                    }
                }
                else if (b.Level > a.Level)
                {
                    if (a.Equals(b.Parent))
                    {
                        return -factor;
                    }
                    else
                    {
                        b = b.Parent;
                    }
                }
                else
                {
                    a = a.Parent;
                    b = b.Parent;
                }
            }
            // Equal values keep the siblings' tree order, in both directions: the grid reverses
            // the result of a descending sort.
            int res = CompareValues(GetCellValue(a), GetCellValue(b));
            if (res == 0)
            {
                List<TreeGridNode> siblings = new List<TreeGridNode>(a.Parent.Nodes);
                return factor * siblings.IndexOf(a).CompareTo(siblings.IndexOf(b));
            }

            // With ReversedSorting off, the value result is returned as is and the grid applies
            // the direction; with it on, the result is also multiplied by the direction factor.
            return m_reversedSorting ? res * factor : res;
        }

        /// <summary>
        /// Nulls sort first, then values are compared by their ToString text, so numbers compare as
        /// text: "10" sorts before "9".
        /// </summary>
        public virtual int CompareValues(object a, object b)
        {
            if (a == null && b == null)
            {
                return 0;
            }
            if (a == null)
            {
                return -1;
            }
            if (b == null)
            {
                return 1;
            }
            return a.ToString().CompareTo(b.ToString());
        }
        #endregion
    }
}
