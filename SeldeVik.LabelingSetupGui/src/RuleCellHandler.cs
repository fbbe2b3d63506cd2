/*
 * Handles the placement rule column, where each cell holds a rule Guid and its combo lists
 * PlacementRule objects shown by formatted name. Loading resolves the tag's rule name and shared
 * flag, falls back to the non-shared default rule for the row's feature type, and marks an
 * unresolved name in red; saving writes the name and shared flag back for leaf rows only. The
 * row's feature type is read from the feature type column, so that cell must already hold a
 * FeatureType. Combo item lists are narrowed to the row's feature type when editing starts, and
 * widened to all rules afterwards and wherever values are pushed between rows.
 */
using System;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.Properties;
using System.Drawing;

namespace SeldeVik.LabelingSetupGui
{
    public class RuleCellHandler : LabelingTreeGridCellHandler
    {
        readonly int m_featureTypeColumnIndex = -1;
        readonly ILabelingSetup m_labelingSetup;

        /// <summary>
        /// Formats a rule's display name. A non-shared rule whose name matches any default rule
        /// name, compared case-insensitively through ToUpper, is shown under the generic default
        /// label (a feature type without a default rule matches none). Shared rules always get the
        /// shared suffix.
        /// </summary>
        protected void RuleNameFormatHandler(IPlacementRule sender,
            PlacementRule.NameFormattedEventArgs args)
        {
            string defaultLineRuleName = (m_labelingSetup.GetDefaultPlacementRuleName(FeatureType.Line) ?? "").ToUpper();
            string defaultPointRuleName = (m_labelingSetup.GetDefaultPlacementRuleName(FeatureType.Point) ?? "").ToUpper();
            string defaultAreaRuleName = (m_labelingSetup.GetDefaultPlacementRuleName(FeatureType.Area) ?? "").ToUpper();
            if (!sender.Shared && (defaultLineRuleName == sender.Name.ToUpper() ||
                defaultPointRuleName == sender.Name.ToUpper() ||
                defaultAreaRuleName == sender.Name.ToUpper()))
            {
                args.FormattedName = Resources.LabelingSetupDialog_DefaultRuleName;
            }
            else
            {
                args.FormattedName = sender.Name;
            }
            if (sender.Shared)
            {
                args.FormattedName += Resources.LabelingSetupDialog_RuleShared;
            }
        }

        /// <summary>
        /// A null featureType lists every rule; otherwise only rules of that type are added.
        /// </summary>
        private void PopulateRulesCombo(DataGridViewComboBoxCell.ObjectCollection items, FeatureType? featureType)
        {
            items.Clear();
            for (int i = 0; i < m_labelingSetup.PlacementRules.Count; i++)
            {
                PlacementRule rule = (PlacementRule)m_labelingSetup.PlacementRules.GetByIndex(i);
                if (featureType != null && featureType != rule.FeatureType)
                {
                    continue;
                }
                // The handler is removed before it is added, so each rule has it once however often
                // the combo is repopulated.
                rule.NameFormatted -= new PlacementRule.NameFormattedHandler(RuleNameFormatHandler);
                rule.NameFormatted += new PlacementRule.NameFormattedHandler(RuleNameFormatHandler);
                items.Add(rule);
            }
        }

        bool m_parentFromNullToNull = true;

        /// <summary>
        /// Resets the cell style to the grid default, then shows the rule's description as the
        /// tooltip when the Guid resolves; otherwise the previous tooltip text stays.
        /// </summary>
        public void RefreshToolTip(TreeGridNode tgn)
        {
            string guid = GetCellValue(tgn) as string;
            tgn[HandledColumnIndex].Style = m_treeGridView.DefaultCellStyle;
            if (guid != null)
            {
                IPlacementRule rule = m_labelingSetup.PlacementRules.GetByGuid(guid);
                if (rule != null)
                {
                    tgn[HandledColumnIndex].ToolTipText = rule.Description;
                }
            }
        }

        /// <summary>
        /// Rebuilds the row after its data changed: style and tooltip are cleared, combo items are
        /// rebuilt for the subtree by the row's feature type, the current value is spread to
        /// children and parents, and the tooltip is restored.
        /// </summary>
        public override void OnDataChanged(TreeGridNode tgn)
        {
            DataGridViewCell c = tgn[HandledColumnIndex];
            c.Style = m_treeGridView.DefaultCellStyle;
            c.ToolTipText = "";
            PopulateRulesComboForTheNode(tgn);
            RefreshInheritance(tgn);
            RefreshToolTip(tgn);
        }

        /// <summary>
        /// Non-shared rules sort before shared ones because false compares below true, then rules
        /// sort by name; a null Guid falls back to the base order.
        /// </summary>
        public override int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return base.CompareValues(a, b);
            }
            IPlacementRule pra = m_labelingSetup.PlacementRules.GetByGuid(a.ToString());
            IPlacementRule prb = m_labelingSetup.PlacementRules.GetByGuid(b.ToString());
            if (pra.Shared.CompareTo(prb.Shared) != 0)
            {
                return pra.Shared.CompareTo(prb.Shared);
            }
            return pra.Name.CompareTo(prb.Name);
        }

        public override void InitializeColumn(DataGridViewColumn c)
        {
            DataGridViewComboBoxColumn rc = (DataGridViewComboBoxColumn)c;
            rc.ValueMember = "Guid";
            rc.DisplayMember = "FormattedName";
            PopulateRulesCombo(rc.Items, null);
        }

        /// <summary>
        /// While the editor is open, the row's combo and those of its descendants offer only rules
        /// of the row's feature type.
        /// </summary>
        public override void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = m_treeGridView.Rows[e.RowIndex];
            TreeGridNode tgn = m_treeGridView.GetNodeForRow(row);
            PopulateRulesComboForTheNode(tgn);
        }

        public override void LoadValue(TreeGridNode tgn)
        {
            string name = GetUsableTagObject(tgn).LabelingRuleNamePresentedValue;
            bool? shared = GetUsableTagObject(tgn).LabelingRuleSharedStatusPresentedValue;
            string guid = null;
            bool rulePlaceholderRequired = false;

            // The cast needs the feature type cell already loaded, so the feature type column must
            // be loaded before this one.
            FeatureType usableObjectFeatureType = (FeatureType)tgn[m_featureTypeColumnIndex].Value;
            IPlacementRule rule = null;
            if (shared != null && name != null)
            {
                rule = m_labelingSetup.PlacementRules.GetByName(name, (bool)shared);
            }

            // Falls back when the tag names no rule, has no shared flag, or names a rule that does
            // not exist or has another feature type.
            if (name == null || !shared.HasValue || rule == null || rule.FeatureType != usableObjectFeatureType)
            {
                if (tgn.Nodes.Count > 0)
                {
                    return; //we won't need a default value for the groups where rule cannot be missing
                }
                if (usableObjectFeatureType == FeatureType.Mixed || usableObjectFeatureType == FeatureType.Text)
                {
                    return; //no rules for text or mixed, nothing will be found and no default required
                }
                // A name that was given but could not be used stays visible: the tooltip names it
                // and the text turns red. Example: a tag naming non-shared rule X of type Line on
                // an Area row ends up red, with X in the tooltip and the default Area rule's Guid
                // as its value.
                if (name != null && shared.HasValue)
                {
                    tgn[HandledColumnIndex].ToolTipText = Resources.LabelingSetupDialog_RuleNotFound.Replace("{0}", name);
                    // A style of its own, as the cell's may be the grid's shared default style.
                    tgn[HandledColumnIndex].Style = new DataGridViewCellStyle { ForeColor = Color.Red };
                    rulePlaceholderRequired = true;
                }

                // The default is the non-shared rule carrying the type's default name; if none
                // exists, the cell is set to null.
                name = m_labelingSetup.GetDefaultPlacementRuleName(usableObjectFeatureType);
                IPlacementRule defaultRule = m_labelingSetup.PlacementRules.GetByName(name, false);
                if (defaultRule != null)
                {
                    guid = defaultRule.Guid;
                }
            }
            else
            {
                guid = m_labelingSetup.PlacementRules.GetByName(name, (bool)shared).Guid;
            }
            PutCellValue(tgn, guid);
            // RefreshToolTip would reset the red style, so it is skipped for a placeholder.
            if (!rulePlaceholderRequired)
            {
                RefreshToolTip(tgn);
            }
        }

        public override void SaveValue(TreeGridNode tgn)
        {
            if (tgn.Nodes.Count > 0)
            {
                return;
            }
            // A Guid that resolves to no rule clears the stored name and leaves the shared flag as
            // it was.
            string guid = (string)GetCellValue(tgn);
            IPlacementRule rule = m_labelingSetup.PlacementRules.GetByGuid(guid);
            if (rule == null)
            {
                GetUsableTagObject(tgn).LabelingRuleNamePresentedValue = null;
                return;
            }
            GetUsableTagObject(tgn).LabelingRuleNamePresentedValue = rule.Name;
            GetUsableTagObject(tgn).LabelingRuleSharedStatusPresentedValue = rule.Shared;
        }

        public override bool OnCellUpdating(TreeGridNode tgn, object oldValue, object newValue)
        {
            // A group row set to empty is written without confirmation and without pushing the
            // empty value to its children or parents.
            if (tgn.Nodes.Count > 0 && newValue == null)
            {
                PutCellValue(tgn, newValue);
                return true;
            }
            bool res = base.OnCellUpdating(tgn, oldValue, newValue);
            if (res)
            {
                RefreshToolTip(tgn);
                if (tgn.Nodes.Count > 0 && newValue == null)
                {
                    return res;
                }
                // The children received the new Guid through the base propagation; their tooltips
                // are refreshed and their subtrees' combos widened to all rules, so that Guid is
                // among their items.
                foreach (TreeGridNode node in tgn.Nodes)
                {
                    RefreshToolTip(node);
                    PopulateRulesComboForTheNode(node, null);
                }
            }
            return res;
        }

        /// <summary>
        /// After editing, the combo lists every rule again, undoing the filtering applied in
        /// OnCellBeginEdit.
        /// </summary>
        public override void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = m_treeGridView.Rows[e.RowIndex];
            TreeGridNode tgn = m_treeGridView.GetNodeForRow(row);
            PopulateRulesComboForTheNode(tgn, null);
            RefreshToolTip(tgn);
        }

        /// <summary>
        /// The parent's subtree gets every rule before the promoted Guid is written, so the value
        /// is among the parent's items whatever its feature type.
        /// </summary>
        protected override void PromoteValueToTheParent(TreeGridNode tgn, object newValue)
        {
            PopulateRulesComboForTheNode(tgn.Parent, null);
            base.PromoteValueToTheParent(tgn, newValue);
        }

        public RuleCellHandler(TreeGridView tgv, int handledColumnIndex, int featureTypeColumnIndex, ILabelingSetup labelingSetup)
            : base(tgv, handledColumnIndex)
        {
            m_featureTypeColumnIndex = featureTypeColumnIndex;
            m_labelingSetup = labelingSetup;
        }

        /// <summary>
        /// Applies the same filter to the node and, recursively, to all its descendants.
        /// </summary>
        private void PopulateRulesComboForTheNode(TreeGridNode tgn, FeatureType? ft)
        {
            DataGridViewComboBoxCell c = (DataGridViewComboBoxCell)tgn.Cells[HandledColumnIndex];
            PopulateRulesCombo(c.Items, ft);
            foreach (TreeGridNode child in tgn.Nodes)
            {
                PopulateRulesComboForTheNode(child, ft);
            }
        }

        /// <summary>
        /// Filters by the node's own feature type cell and uses that type for the whole subtree.
        /// </summary>
        private void PopulateRulesComboForTheNode(TreeGridNode tgn)
        {
            FeatureType ft = (FeatureType)GetCellValue(tgn, m_featureTypeColumnIndex);
            PopulateRulesComboForTheNode(tgn, ft);
        }


    }
}
