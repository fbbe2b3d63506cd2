/*
 * Drives the feature type column of the labeling tree grid: it loads each row's presented feature
 * type from the node tag, saves the chosen value back, and keeps dependent cells of the same row
 * in step. Writing a feature type through PutCellValue also resets the row's labeled flag and
 * placement rule cell, so the rule column shows the default rule for the new type or is locked for
 * Mixed and Text. Edits go through OnCellUpdating, which may ask for confirmation, then runs the
 * base class inheritance logic and calls the row-buttons callback. Parents whose children disagree
 * show Mixed.
 */
using System;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Combo column keyed by feature type that shows an icon for each entry; InitializeColumn casts
    /// the column it receives to this type.
    /// </summary>
    public class FTDataGridViewColumn : DataGridViewKeyImageComboBoxColumn<Interfaces.FeatureType>
    {
    }

    public class FeatureTypeCellHandler : LabelingTreeGridCellHandler
    {
        /// <summary>
        /// Callback passed in through the constructor and run after every accepted feature type
        /// edit; it may be null.
        /// </summary>
        public delegate void AdjustRowButtons();

        readonly int m_isLabeledColumnIndex;
        readonly int m_ruleColumnIndex = -1;
        readonly Interfaces.ILabelingSetup m_labelingSetup;
        AdjustRowButtons m_adjustRowButtons;

        public FeatureTypeCellHandler(TreeGridView tgv, int handledColumnIndex, int ruleColumnIndex, int isLabeledColumnIndex,
            Interfaces.ILabelingSetup labelingSetup, AdjustRowButtons adjustRowButtons)
            : base(tgv, handledColumnIndex)
        {
            m_labelingSetup = labelingSetup;
            m_isLabeledColumnIndex = isLabeledColumnIndex;
            m_ruleColumnIndex = ruleColumnIndex;
            m_adjustRowButtons = adjustRowButtons;
        }

        public override void LoadValue(TreeGridNode tgn)
        {
            Interfaces.FeatureType value = GetUsableTagObject(tgn).FeatureTypePresentedValue;
            Interfaces.Layer owningLayer = null;
            // Walks from the node itself up through its ancestors, stopping before the level 0
            // root, and keeps the nearest node tagged with a Layer.
            for (TreeGridNode j = tgn; j.Level > 0; j = j.Parent)
            {
                Interfaces.Layer layer = j.Tag as Interfaces.Layer;
                if (layer != null)
                {
                    owningLayer = layer;
                    break;
                }
            }
            // The cell is editable only under a layer whose own presented type is Mixed; with no
            // layer above, or under a layer of a single type, it is read-only.
            if (owningLayer != null)
            {
                tgn.Cells[HandledColumnIndex].ReadOnly = owningLayer.FeatureTypePresentedValue != Interfaces.FeatureType.Mixed;
            }
            else
            {
                tgn.Cells[HandledColumnIndex].ReadOnly = true;
            }

            // A Mixed layer that has a concrete default feature type shows that default instead;
            // for other tags, or a Mixed default, Mixed stays.
            if (value == Interfaces.FeatureType.Mixed)
            {
                object tag = tgn.Tag;
                if (tag == null)
                {
                    throw new NullReferenceException("Tag of the node cannot be null");
                }
                Interfaces.Layer tagLayer = tag as Interfaces.Layer;
                if (tagLayer != null && tagLayer.DefaultFeatureType != Interfaces.FeatureType.Mixed)
                {
                    value = tagLayer.DefaultFeatureType;
                }
            }

            PutCellValue(tgn, value);
        }

        public override void SaveValue(TreeGridNode tgn)
        {
            GetUsableTagObject(tgn).FeatureTypePresentedValue = (Interfaces.FeatureType)GetCellValue(tgn);
        }

        /// <summary>
        /// Children that disagree leave the parent showing Mixed instead of the empty value the
        /// base class would put there.
        /// </summary>
        protected override void ClearParentCommonSetting(TreeGridNode tgn)
        {
            PutCellValue(tgn.Parent, Interfaces.FeatureType.Mixed);
        }

        public override bool OnCellUpdating(TreeGridNode tgn, object oldValue, object newValue)
        {
            // Confirmation is skipped only when the old value was Mixed and the node and all its
            // descendants still read Mixed; Cancel rolls back the edit and returns false.
            if ((Interfaces.FeatureType)oldValue != Interfaces.FeatureType.Mixed ||
                !IsFeatureTypeMixed(tgn))
            {
                if (MessageBox.Show(Resources.LabelingSetupDialog_ConfirmFeatureTypeUpdate,
                    Resources.ConfirmationTitle,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    m_treeGridView.CancelEdit();
                    return false;
                }
            }
            bool res = base.OnCellUpdating(tgn, oldValue, newValue);
            if (m_adjustRowButtons != null)
            {
                m_adjustRowButtons();
            }
            return res;
        }

        /// <summary>
        /// True when this node and, recursively, every descendant hold Mixed in the CN_FEATURE_TYPE
        /// column; the loop stops at the first one that does not.
        /// </summary>
        private bool IsFeatureTypeMixed(TreeGridNode tgn)
        {
            bool res = ((Interfaces.FeatureType)tgn[LabelingSetupDialog.CN_FEATURE_TYPE].Value == Interfaces.FeatureType.Mixed);
            if (res)
            {
                foreach (TreeGridNode node in tgn.Nodes)
                {
                    if (!IsFeatureTypeMixed(node))
                    {
                        res = false;
                        break;
                    }
                }
            }
            return res;
        }

        public override void InitializeColumn(DataGridViewColumn c)
        {
            FTDataGridViewColumn ctc = (FTDataGridViewColumn)c;
            // Only Area, Line, Point and Mixed are offered, so Text cannot be picked from the
            // combo.
            ctc.Items.Clear();
            ctc.Items.Add(Interfaces.FeatureType.Area, Resources.AreaIcon);
            ctc.Items.Add(Interfaces.FeatureType.Line, Resources.LineIcon);
            ctc.Items.Add(Interfaces.FeatureType.Point, Resources.PointIcon);
            ctc.Items.Add(Interfaces.FeatureType.Mixed, Resources.MixedIcon);
        }

        public override void PutCellValue(TreeGridNode tgn, object value, int column)
        {
            // Writing a value the cell already holds does nothing, so the rule and labeled cells
            // are not reset when the feature type did not change.
            if (value == null && GetCellValue(tgn, column) == null)
            {
                return;
            }
            if (value != null && value.Equals(GetCellValue(tgn, column)))
            {
                return;
            }
            if (column == HandledColumnIndex)
            {
                Interfaces.FeatureType fType = (Interfaces.FeatureType)value;
                // Mixed and Text rows get no labeling: the labeled cell is set to 0, and the rule
                // cell is emptied and locked with an explanatory tooltip.
                if (fType == Interfaces.FeatureType.Mixed || fType == Interfaces.FeatureType.Text)
                {
                    base.PutCellValue(tgn, 0, m_isLabeledColumnIndex);
                    base.PutCellValue(tgn, null, m_ruleColumnIndex);
                    tgn[m_ruleColumnIndex].ReadOnly = true;
                    tgn[m_ruleColumnIndex].ToolTipText = Resources.LabelingSetupDialog_PropertyNotDefinedForMixedLayer;
                }
                else
                {
                    tgn[m_ruleColumnIndex].ReadOnly = false;
                    tgn[m_ruleColumnIndex].ToolTipText = "";
                    // For a concrete type the rule cell gets the Guid of the non-shared rule named
                    // as that type's default, or null when no such rule exists.
                    Interfaces.IPlacementRule rule = m_labelingSetup.PlacementRules.GetByName(
                        m_labelingSetup.GetDefaultPlacementRuleName(fType), false);
                    string ruleGuid = rule != null ? rule.Guid : null;
                    base.PutCellValue(tgn, ruleGuid, m_ruleColumnIndex);
                }
                base.PutCellValue(tgn, value, HandledColumnIndex);
            }
            else
            {
                base.PutCellValue(tgn, value, column);
            }
        }

        public override bool RuleButtonEnabled(TreeGridNode tgn)
        {
            return ButtonsEnabled(tgn);
        }

        public override bool StyleButtonEnabled(TreeGridNode tgn)
        {
            return ButtonsEnabled(tgn);
        }

        public override bool LabelScaleRangeButtonEnabled(TreeGridNode tgn)
        {
            return ButtonsEnabled(tgn);
        }

        private bool ButtonsEnabled(TreeGridNode tgn)
        {
            // The rule, style and scale range buttons share this test: it returns false for
            // feature category rows and for rows showing Text or Mixed, and true otherwise,
            // including when the cell is empty.
            if (GetUsableTagObject(tgn).Type == Interfaces.GridPresentableItemType.FeatureCategory)
            {
                return false;
            }
            if (tgn.Cells[HandledColumnIndex].Value != null)
            {
                if ((Interfaces.FeatureType)tgn.Cells[HandledColumnIndex].Value == Interfaces.FeatureType.Text
                || (Interfaces.FeatureType)tgn.Cells[HandledColumnIndex].Value == Interfaces.FeatureType.Mixed)
                {
                    //the property is not available for the standalone text or the mixed layer
                    return false;
                }
            }
            return true;
        }
    }
}
