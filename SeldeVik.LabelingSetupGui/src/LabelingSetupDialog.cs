using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SeldeVik.Common;
using SeldeVik.Components;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// The main Labeling Setup screen that LabelingSetup.Show opens: a tree grid of the setup
    /// (buckets, layers, feature classes, label classes) with one cell handler per column, the
    /// Rule and Style dialogs for the selected row and, for a multi-map setup, a map selector.
    /// LabelingSetup creates it once and sets the configs, paths and flags after the
    /// constructor, so they are read each time the screen opens.
    /// </summary>
    public partial class LabelingSetupDialog : MtForm
    {
        /// <summary>
        /// Column indexes of the setup grid, one per cell handler.
        /// </summary>
        public const int CN_NAME = 0;
        public const int CN_FEATURE_TYPE = 1;
        public const int CN_IS_LABELED = 2;
        public const int CN_RULE = 3;
        public const int CN_STYLE = 4;
        public const int CN_PRIORITY = 5;
        public const int CN_IS_OBSTACLE = 6;
        public const int CN_LABEL_IN_SCALE_RANGE = 7;

        /// <summary>
        /// The host's setup: its paths, validators and font size granularity serve every map.
        /// </summary>
        private ILabelingSetup m_labelingSetup;
        /// <summary>
        /// The setup the grid shows: the host's, or the selected map's.
        /// </summary>
        private ILabelingSetup m_currentSetup;
        private ExpressionBuilderConfig m_expressionBuilderConfig;
        private LabelingSetupConfig m_labelingSetupConfig;
        private string m_symbolParserDllPath;
        private bool m_simpleDisplayControlFlag;
        private bool m_runningForGTechFlag;
        private IMaps m_maps;

        /// <summary>
        /// The cell handlers, indexed by column.
        /// </summary>
        private ILabelingTreeGridCellHandler[] m_handlers;
        /// <summary>
        /// The value of the edited cell before the edit.
        /// </summary>
        private object m_oldValue;
        /// <summary>
        /// Set while the grid is filled or a handler writes cells, so that the grid events
        /// do not take those writes for user edits.
        /// </summary>
        private bool m_loading;
        private bool m_updating;
        /// <summary>
        /// The map shown, the index into Maps.
        /// </summary>
        private int m_shownMap = -1;
        /// <summary>
        /// The state of each setup when the screen opened, restored on Cancel.
        /// </summary>
        private List<SetupSnapshot> m_snapshots = new List<SetupSnapshot>();
        /// <summary>
        /// The rule that Rule... edits: its own name does not count as taken.
        /// </summary>
        private IPlacementRule m_editedRule;

        public LabelingSetupDialog(ILabelingSetup labelingSetup)
        {
            InitializeComponent();
            m_labelingSetup = labelingSetup;
            m_currentSetup = labelingSetup;
        }

        #region Properties

        public ExpressionBuilderConfig ExpressionBuilderConfig
        {
            get { return m_expressionBuilderConfig; }
            set { m_expressionBuilderConfig = value; }
        }

        public LabelingSetupConfig LabelingSetupConfig
        {
            get { return m_labelingSetupConfig; }
            set { m_labelingSetupConfig = value; }
        }

        /// <summary>
        /// The folder of the symbol parser library (LabelingSetup.SymbolParserDllFolderPath).
        /// </summary>
        public string SymbolParserDllPath
        {
            get { return m_symbolParserDllPath; }
            set { m_symbolParserDllPath = value; }
        }

        public bool SimpleDisplayControlFlag
        {
            get { return m_simpleDisplayControlFlag; }
            set { m_simpleDisplayControlFlag = value; }
        }

        public bool RunningForGTechFlag
        {
            get { return m_runningForGTechFlag; }
            set { m_runningForGTechFlag = value; }
        }

        /// <summary>
        /// The maps of a multi-map setup; null for a single setup.
        /// </summary>
        public IMaps Maps
        {
            get { return m_maps; }
            set { m_maps = value; }
        }

        /// <summary>
        /// The config, or an empty one (every group shown, no help) when none was set.
        /// </summary>
        private LabelingSetupConfig Config
        {
            get
            {
                if (m_labelingSetupConfig == null)
                {
                    m_labelingSetupConfig = new LabelingSetupConfig();
                }
                return m_labelingSetupConfig;
            }
        }

        /// <summary>
        /// The node of the selected row, null when none.
        /// </summary>
        private TreeGridNode CurrentNode
        {
            get
            {
                if (tgvSetup.CurrentRow == null)
                {
                    return null;
                }
                return tgvSetup.GetNodeForRow(tgvSetup.CurrentRow);
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Reads the config, the help and the main screen's groups; they are set after the
        /// constructor and may change between two showings.
        /// </summary>
        private void ApplyConfig()
        {
            LabelingSetupConfig config = Config;
            LabelingSetupHelpConfig help = config.HelpConfig ?? new LabelingSetupHelpConfig();
            m_helpConfig = help.MainScreenHelpConfig;
            MtForm_Load(this, EventArgs.Empty);
            btnHelp.Enabled = m_helpConfig != null && !String.IsNullOrEmpty(m_helpConfig.HelpSourceUrl);

            // The rule dialogs read these statics when they are created.
            RuleProperties.Config = config.RulePropertiesConfig;
            RuleProperties.AreaPropertiesConfig = help.AreaRulePropertiesHelpConfig;
            RuleProperties.PointPropertiesConfig = help.PointRulePropertiesHelpConfig;
            RuleProperties.LinePropertiesConfig = help.LineRulePropertiesHelpConfig;

            pnlMap.Visible = m_maps != null && config.MainScreenPropertiesConfig.MultipleMapPropertiesConfig.ShowControlGroup;
            btnScaleRange.Visible = config.MainScreenPropertiesConfig.ScaleRangePropertiesConfig.ShowControlGroup;
            pnlLabelClasses.Visible = config.MainScreenPropertiesConfig.MultipleLabelClassPropertiesConfig.ShowControlGroup;
        }

        private void FillMapSelector()
        {
            m_loading = true;
            cbxMaps.Items.Clear();
            m_shownMap = -1;
            if (m_maps != null)
            {
                for (int i = 0; i < m_maps.Count; i++)
                {
                    IMap map = m_maps.GetByIndex(i);
                    cbxMaps.Items.Add(map.Name);
                    if (map.LabelingSetup == m_labelingSetup)
                    {
                        m_shownMap = i;
                    }
                }
                cbxMaps.SelectedIndex = m_shownMap;
            }
            m_loading = false;
        }

        private void CreateHandlers(ILabelingSetup setup)
        {
            m_handlers = new ILabelingTreeGridCellHandler[8];
            m_handlers[CN_NAME] = new NameCellHandler(tgvSetup, CN_NAME);
            m_handlers[CN_FEATURE_TYPE] = new FeatureTypeCellHandler(tgvSetup, CN_FEATURE_TYPE, CN_RULE, CN_IS_LABELED, setup, AdjustRowButtons);
            m_handlers[CN_IS_LABELED] = new IsLabeledCellHandler(tgvSetup, CN_IS_LABELED);
            m_handlers[CN_RULE] = new RuleCellHandler(tgvSetup, CN_RULE, CN_FEATURE_TYPE, setup);
            m_handlers[CN_STYLE] = new StyleCellHandler(tgvSetup, CN_STYLE, CN_IS_LABELED);
            m_handlers[CN_PRIORITY] = new PriorityCellHandler(tgvSetup, CN_PRIORITY);
            m_handlers[CN_IS_OBSTACLE] = new IsObstacleCellHandler(tgvSetup, CN_IS_OBSTACLE);
            m_handlers[CN_LABEL_IN_SCALE_RANGE] = new LabelInScaleRangeCellHandler(tgvSetup, CN_LABEL_IN_SCALE_RANGE);
        }

        /// <summary>
        /// Fills the grid with a setup: buckets with their buckets and layers, then the layers
        /// in no bucket; under a layer its feature classes, or the label classes of its default
        /// feature class when it has none.
        /// </summary>
        private void LoadSetup(ILabelingSetup setup)
        {
            m_loading = true;
            try
            {
                m_currentSetup = setup;
                tgvSetup.CancelEdit();
                tgvSetup.Nodes.Clear();
                CreateHandlers(setup);
                // The priority handler adds its items to the column it is given.
                colPriority.Items.Clear();
                foreach (ILabelingTreeGridCellHandler handler in m_handlers)
                {
                    handler.InitializeColumn(tgvSetup.Columns[handler.HandledColumnIndex]);
                }
                colLabelInScaleRange.Visible = Config.MainScreenPropertiesConfig.ScaleRangePropertiesConfig.ShowControlGroup;

                // Every node is added expanded, so that every cell is in the grid while its value
                // is loaded.
                List<ILayer> layersInBuckets = new List<ILayer>();
                for (int i = 0; i < setup.Buckets.Count; i++)
                {
                    AddBucket(tgvSetup.Nodes, setup.Buckets.GetByIndex(i), layersInBuckets);
                }
                for (int i = 0; i < setup.Layers.Count; i++)
                {
                    ILayer layer = setup.Layers.GetByIndex(i);
                    if (!layersInBuckets.Contains(layer))
                    {
                        AddLayer(tgvSetup.Nodes, layer);
                    }
                }
                foreach (TreeGridNode node in tgvSetup.Nodes)
                {
                    LoadValues(node);
                }
                // A parent row's rule is the one its children share: the feature type column put
                // the type's default rule there.
                foreach (TreeGridNode node in tgvSetup.Nodes)
                {
                    RefreshRuleOfParents(node);
                }
                foreach (TreeGridNode node in tgvSetup.Nodes)
                {
                    CollapseLayers(node);
                }
                // The grid sorted the rows as they were added, before their values were loaded.
                if (tgvSetup.SortedColumn != null)
                {
                    tgvSetup.Sort(tgvSetup.SortedColumn, tgvSetup.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
                }
            }
            finally
            {
                m_loading = false;
            }
            AdjustRowButtons();
        }

        private void AddBucket(TreeGridNodeCollection nodes, IBucket bucket, List<ILayer> layersInBuckets)
        {
            TreeGridNode node = AddNode(nodes, bucket);
            for (int i = 0; i < bucket.Buckets.Count; i++)
            {
                AddBucket(node.Nodes, bucket.Buckets.GetByIndex(i), layersInBuckets);
            }
            for (int i = 0; i < bucket.Layers.Count; i++)
            {
                ILayer layer = bucket.Layers.GetByIndex(i);
                layersInBuckets.Add(layer);
                AddLayer(node.Nodes, layer);
            }
        }

        private void AddLayer(TreeGridNodeCollection nodes, ILayer layer)
        {
            TreeGridNode node = AddNode(nodes, layer);
            if (layer.FeatureClasses.Count > 0)
            {
                for (int i = 0; i < layer.FeatureClasses.Count; i++)
                {
                    IFeatureClass featureClass = layer.FeatureClasses.GetByIndex(i);
                    AddLabelClasses(AddNode(node.Nodes, featureClass), featureClass);
                }
            }
            else
            {
                AddLabelClasses(node, layer.DefaultFeatureClass);
            }
        }

        private void AddLabelClasses(TreeGridNode node, IFeatureClass featureClass)
        {
            for (int i = 0; i < featureClass.LabelClasses.Count; i++)
            {
                TreeGridNode labelClassNode = AddNode(node.Nodes, featureClass.LabelClasses.GetByIndex(i));
                // Label classes take no obstacle flag (their feature class holds it).
                ((DataGridViewDisableCheckBoxCell)labelClassNode[CN_IS_OBSTACLE]).Enabled = false;
            }
        }

        private static TreeGridNode AddNode(TreeGridNodeCollection nodes, object item)
        {
            TreeGridNode node = nodes.Add();
            node.Tag = item;
            node.Expand();
            return node;
        }

        /// <summary>
        /// Loads the values of a node and its descendants, column by column: the feature type
        /// before the rule, which depends on it, and the labelling before the style.
        /// </summary>
        private void LoadValues(TreeGridNode node)
        {
            foreach (ILabelingTreeGridCellHandler handler in m_handlers)
            {
                if (!TakesValue(handler, node))
                {
                    continue;
                }
                handler.LoadValue(node);
            }
            ((LabelInScaleRangeCellHandler)m_handlers[CN_LABEL_IN_SCALE_RANGE]).RefreshToolTip(node);
            AdjustIsLabeledCell(node);
            foreach (TreeGridNode child in node.Nodes)
            {
                LoadValues(child);
            }
        }

        private void RefreshRuleOfParents(TreeGridNode node)
        {
            if (node.Nodes.Count == 0)
            {
                ((LabelingTreeGridCellHandler)m_handlers[CN_RULE]).RefreshInheritance(node);
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                RefreshRuleOfParents(child);
            }
        }

        /// <summary>
        /// Whether the node has a value in the handler's column: a label class has no obstacle
        /// flag of its own.
        /// </summary>
        private static bool TakesValue(ILabelingTreeGridCellHandler handler, TreeGridNode node)
        {
            return handler.HandledColumnIndex != CN_IS_OBSTACLE
                || LabelingTreeGridCellHandler.GetUsableTagObject(node).Type != GridPresentableItemType.LabelClass;
        }

        /// <summary>
        /// A label class of a mixed or text type cannot be labelled: its check box is disabled
        /// until its type is set.
        /// </summary>
        private void AdjustIsLabeledCell(TreeGridNode node)
        {
            if (LabelingTreeGridCellHandler.GetUsableTagObject(node).Type != GridPresentableItemType.LabelClass)
            {
                return;
            }
            object value = node[CN_FEATURE_TYPE].Value;
            bool enabled = value == null || ((FeatureType)value != FeatureType.Mixed && (FeatureType)value != FeatureType.Text);
            ((DataGridViewDisableCheckBoxCell)node[CN_IS_LABELED]).Enabled = enabled;
        }

        private void CollapseLayers(TreeGridNode node)
        {
            if (node.Tag is ILayer)
            {
                node.Collapse();
                return;
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                CollapseLayers(child);
            }
        }

        /// <summary>
        /// Writes every row back into the model, parents before their children, so that each
        /// child's own value is the one that stays.
        /// </summary>
        private void SaveValues(TreeGridNode node)
        {
            foreach (ILabelingTreeGridCellHandler handler in m_handlers)
            {
                if (TakesValue(handler, node))
                {
                    handler.SaveValue(node);
                }
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                SaveValues(child);
            }
        }

        private void SaveSetup()
        {
            tgvSetup.EndEdit();
            foreach (TreeGridNode node in tgvSetup.Nodes)
            {
                SaveValues(node);
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Enables the Rule, Style and Scale Range buttons when every handler allows them for the
        /// selected row.
        /// </summary>
        public void AdjustRowButtons()
        {
            TreeGridNode node = CurrentNode;
            bool ruleEnabled = node != null && m_handlers != null;
            bool styleEnabled = ruleEnabled;
            bool scaleRangeEnabled = ruleEnabled;
            if (ruleEnabled)
            {
                foreach (ILabelingTreeGridCellHandler handler in m_handlers)
                {
                    ruleEnabled &= handler.RuleButtonEnabled(node);
                    styleEnabled &= handler.StyleButtonEnabled(node);
                    scaleRangeEnabled &= handler.LabelScaleRangeButtonEnabled(node);
                }
            }
            btnRule.Enabled = ruleEnabled;
            btnStyle.Enabled = styleEnabled;
            btnScaleRange.Enabled = scaleRangeEnabled;
        }

        /// <summary>
        /// Which children a row's edits cascade to, for the warning of the Rule and Style
        /// dialogs.
        /// </summary>
        private static InheritanceWarningType GetInheritanceWarning(TreeGridNode node)
        {
            if (node.Nodes.Count == 0)
            {
                return InheritanceWarningType.None;
            }
            if (node.Nodes[0].Tag is IFeatureClass)
            {
                return InheritanceWarningType.ChildFeatureClasses;
            }
            return InheritanceWarningType.ChildLabelClasses;
        }

        /// <summary>
        /// The layer a row belongs to, null for a bucket.
        /// </summary>
        private static ILayer GetLayer(TreeGridNode node)
        {
            for (TreeGridNode n = node; n != null && n.Level > 0; n = n.Parent)
            {
                ILayer layer = n.Tag as ILayer;
                if (layer != null)
                {
                    return layer;
                }
            }
            return null;
        }

        /// <summary>
        /// The line feature classes of the setup, which a line rule may allow labels to cross.
        /// A layer without feature classes stands for its default feature class.
        /// </summary>
        private IFeatureClassIdentifiers GetLinearFeatureClasses()
        {
            FeatureClassIdentifiers linear = new FeatureClassIdentifiers();
            foreach (TreeGridNode node in tgvSetup.Nodes)
            {
                AddLinearFeatureClasses(node, linear);
            }
            return linear;
        }

        private static void AddLinearFeatureClasses(TreeGridNode node, FeatureClassIdentifiers linear)
        {
            ILayer layer = node.Tag as ILayer;
            if (layer != null && layer.FeatureClasses.Count == 0)
            {
                if (IsLine(node))
                {
                    linear.Add(layer.Name, layer.DefaultFeatureClass.Name ?? "");
                }
                return;
            }
            IFeatureClass featureClass = node.Tag as IFeatureClass;
            if (featureClass != null)
            {
                if (IsLine(node))
                {
                    linear.Add(((ILayer)node.Parent.Tag).Name, featureClass.Name);
                }
                return;
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                AddLinearFeatureClasses(child, linear);
            }
        }

        private static bool IsLine(TreeGridNode node)
        {
            object value = node[CN_FEATURE_TYPE].Value;
            return value != null && (FeatureType)value == FeatureType.Line;
        }

        /// <summary>
        /// The rule name check of RuleProperties: a name (with its shared flag) may be used by
        /// one rule only; the edited rule keeps its own.
        /// </summary>
        private bool ValidateRuleName(string newRuleName, string guid, bool shared, ref string error)
        {
            IPlacementRule rule = m_currentSetup.PlacementRules.GetByName(newRuleName, shared);
            if (rule != null && rule != m_editedRule && rule.Guid != guid)
            {
                error = Resources.LabelingSetupDialog_RuleNameNotUnique;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the values of a rule into another of the same class, keeping the target's
        /// Guid: the reverse of PlacementRule.Clone, whose memberwise copy shares the overline
        /// list, which is copied here by its setter.
        /// </summary>
        private static void CopyRuleValues(IPlacementRule from, IPlacementRule to)
        {
            string guid = to.Guid;
            for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType.IsValueType || field.FieldType == typeof(string))
                    {
                        field.SetValue(to, field.GetValue(from));
                    }
                }
            }
            to.Guid = guid;
            to.OverlineFeatureClasses = from.OverlineFeatureClasses;
        }

        /// <summary>
        /// Opens RuleProperties for the row's rule, or for a new rule when the row has none.
        /// The dialog edits a copy: with the name unchanged the copy's values go into the rule;
        /// a new or renamed rule is added to the rules and set in the row.
        /// </summary>
        private void btnRule_Click(object sender, EventArgs e)
        {
            TreeGridNode node = CurrentNode;
            if (node == null)
            {
                return;
            }
            tgvSetup.EndEdit();
            FeatureType featureType = (FeatureType)node[CN_FEATURE_TYPE].Value;
            IPlacementRules rules = m_currentSetup.PlacementRules;
            IPlacementRule defaultRule = rules.GetByName(m_currentSetup.GetDefaultPlacementRuleName(featureType), false);
            if (defaultRule == null)
            {
                MessageBox.Show(this, Resources.LabelingSetupDialog_DefaultRulesNotConfigured, Resources.WarningTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string oldGuid = node[CN_RULE].Value as string;
            m_editedRule = rules.GetByGuid(oldGuid);
            FeatureClassIdentifiers oldOverline = new FeatureClassIdentifiers();
            RuleProperties dlg;
            if (m_editedRule != null)
            {
                oldOverline.CopyFrom(m_editedRule.OverlineFeatureClasses);
                dlg = RuleProperties.CreateDialog(m_editedRule.Clone());
                dlg.IsInCreateMode = false;
            }
            else
            {
                dlg = RuleProperties.CreateDialog(featureType, "");
                dlg.IsInCreateMode = true;
            }
            dlg.DefaultRule = defaultRule;
            dlg.ValidateRuleName = ValidateRuleName;
            dlg.InheritanceWarning = GetInheritanceWarning(node);
            if (featureType == FeatureType.Line)
            {
                dlg.LinearFeatureClasses = GetLinearFeatureClasses();
            }
            IPlacementRule edited = dlg.PlacementRule;
            DialogResult result = dlg.ShowDialog(this);
            IPlacementRule editedRule = m_editedRule;
            m_editedRule = null;
            if (result != DialogResult.OK)
            {
                if (editedRule != null)
                {
                    // The rule's overline list as it was before the dialog.
                    editedRule.OverlineFeatureClasses = oldOverline;
                }
                return;
            }

            if (editedRule != null && rules.GetByName(edited.Name, edited.Shared) == editedRule)
            {
                CopyRuleValues(edited, editedRule);
                ((RuleCellHandler)m_handlers[CN_RULE]).RefreshToolTip(node);
                tgvSetup.InvalidateColumn(CN_RULE);
                return;
            }

            IPlacementRule newRule = edited;
            if (editedRule != null)
            {
                newRule = Interfaces.PlacementRule.GetNewPlacementRule(featureType);
                CopyRuleValues(edited, newRule);
                editedRule.OverlineFeatureClasses = oldOverline;
            }
            rules.AddExisting(newRule);
            // The combos of the row and its children must list the new rule before its Guid is
            // put into the cells.
            m_handlers[CN_RULE].OnCellEndEdit(tgvSetup, new DataGridViewCellEventArgs(CN_RULE, node.RowIndex));
            UpdateCell(node, CN_RULE, oldGuid, newRule.Guid);
        }

        /// <summary>
        /// Opens StyleProperties on a copy of the row's style; on OK the style is put into the
        /// row, and through it into every label class below.
        /// </summary>
        private void btnStyle_Click(object sender, EventArgs e)
        {
            TreeGridNode node = CurrentNode;
            if (node == null)
            {
                return;
            }
            tgvSetup.EndEdit();
            ILabelStyle rowStyle = LabelingTreeGridCellHandler.GetUsableTagObject(node).LabelStylePresentedValue;
            LabelStyle style = new LabelStyle();
            if (rowStyle != null)
            {
                style.CopyFrom(rowStyle);
            }
            LabelingSetupConfig config = Config;
            LabelingSetupHelpConfig help = config.HelpConfig ?? new LabelingSetupHelpConfig();
            StyleProperties dlg = new StyleProperties(config.StylePropertiesConfig);
            dlg.LabelStyle = style;
            dlg.Layer = GetLayer(node);
            dlg.InheritanceWarning = GetInheritanceWarning(node);
            dlg.FontSizeGranularity = m_labelingSetup.FontSizeGranularity;
            dlg.DefaultSymbolFilePath = m_labelingSetup.DefaultSymbolFilePath;
            dlg.TextExpressionValidator = m_labelingSetup.TextExpressionValidator;
            dlg.SymbolExpressionValidator = m_labelingSetup.SymbolExpressionValidator;
            dlg.SymbolParserDllPath = m_symbolParserDllPath;
            dlg.ExpressionBuilderConfigFile = m_labelingSetup.ExpressionBuilderConfigPath;
            dlg.HelpConfig = help.StylePropertiesHelpConfig;
            dlg.SymbolExpressionHelpConfig = help.SymbolExpressionHelpConfig;
            dlg.ExpressionBuilderHelpConfig = help.ExpressionBuilderHelpConfig;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                m_updating = true;
                try
                {
                    m_handlers[CN_STYLE].PutCellValue(node, dlg.LabelStyle);
                }
                finally
                {
                    m_updating = false;
                }
            }
        }

        /// <summary>
        /// The scale ranges of the label classes of a row and its descendants.
        /// </summary>
        private static void AddScaleRanges(TreeGridNode node, List<ScaleRange> ranges)
        {
            IGridPresentableLabelingItem item = LabelingTreeGridCellHandler.GetUsableTagObject(node);
            if (item.Type == GridPresentableItemType.LabelClass)
            {
                ranges.Add(item.LabelInScaleRangePresentedValue);
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                AddScaleRanges(child, ranges);
            }
        }

        /// <summary>
        /// Sets the scales given (null keeps a label class's own) in the label classes of a row
        /// and its descendants, each in a range of its own: the presented range of a parent is
        /// one object for all its children, and Applied stays each label class's.
        /// </summary>
        private static void SetScaleRanges(TreeGridNode node, double? minScale, double? maxScale)
        {
            IGridPresentableLabelingItem item = LabelingTreeGridCellHandler.GetUsableTagObject(node);
            if (item.Type == GridPresentableItemType.LabelClass)
            {
                ScaleRange range = new ScaleRange();
                range.CopyFrom(item.LabelInScaleRangePresentedValue);
                range.MinScale = minScale ?? range.MinScale;
                range.MaxScale = maxScale ?? range.MaxScale;
                item.LabelInScaleRangePresentedValue = range;
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                SetScaleRanges(child, minScale, maxScale);
            }
        }

        /// <summary>
        /// Opens the Scale Range dialog on the minimum and maximum scale of the row's label
        /// classes, undefined where they differ; on OK the scales go into each of them.
        /// </summary>
        private void btnScaleRange_Click(object sender, EventArgs e)
        {
            TreeGridNode node = CurrentNode;
            if (node == null)
            {
                return;
            }
            List<ScaleRange> ranges = new List<ScaleRange>();
            AddScaleRanges(node, ranges);
            ScaleRange first = ranges.Count > 0 ? ranges[0] : LabelingTreeGridCellHandler.GetUsableTagObject(node).LabelInScaleRangePresentedValue;
            double? minScale = first.MinScale;
            double? maxScale = first.MaxScale;
            foreach (ScaleRange range in ranges)
            {
                minScale = range.MinScale == minScale ? minScale : null;
                maxScale = range.MaxScale == maxScale ? maxScale : null;
            }
            ScaleRangeDialog dlg = new ScaleRangeDialog(minScale, maxScale);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                SaveSetup();
                SetScaleRanges(node, dlg.MinScale, dlg.MaxScale);
                ReloadSetup(node.Tag);
            }
        }

        private void ShowWarning(string text)
        {
            MessageBox.Show(this, text, Resources.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The feature class whose label classes are the children of a row: a feature class's
        /// own, or a layer's default feature class.
        /// </summary>
        private static IFeatureClass GetLabelClassOwner(TreeGridNode node)
        {
            ILayer layer = node.Tag as ILayer;
            return layer != null ? layer.DefaultFeatureClass : node.Tag as IFeatureClass;
        }

        /// <summary>
        /// Asks for the name of a label class (the one renamed, or null for a new one) of a
        /// feature class: null when the prompt is cancelled or another label class of the
        /// feature class has the name.
        /// </summary>
        private string AskLabelClassName(string title, IFeatureClass featureClass, ILabelClass labelClass)
        {
            LabelClassNameDialog dlg = new LabelClassNameDialog(title, labelClass == null ? "" : labelClass.Name);
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }
            for (int i = 0; i < featureClass.LabelClasses.Count; i++)
            {
                ILabelClass sibling = featureClass.LabelClasses.GetByIndex(i);
                if (sibling != labelClass && sibling.Name == dlg.LabelClassName)
                {
                    ShowWarning(Resources.AddLabelClass_DuplicateName);
                    return null;
                }
            }
            return dlg.LabelClassName;
        }

        /// <summary>
        /// Fills the grid anew from the setup (the grid's values were saved into it before it
        /// changed), with the rows expanded as they were, and selects the row of an item.
        /// </summary>
        private void ReloadSetup(object item)
        {
            List<object> expanded = new List<object>();
            NoteExpanded(tgvSetup.Nodes, expanded);
            LoadSetup(m_currentSetup);
            foreach (object tag in expanded)
            {
                TreeGridNode row = FindNode(tgvSetup.Nodes, tag);
                if (row != null)
                {
                    row.Expand();
                }
            }
            TreeGridNode node = FindNode(tgvSetup.Nodes, item);
            if (node == null)
            {
                return;
            }
            for (TreeGridNode parent = node.Parent; parent.Level > 0; parent = parent.Parent)
            {
                parent.Expand();
            }
            tgvSetup.CurrentCell = node.Cells[CN_NAME];
        }

        private static void NoteExpanded(TreeGridNodeCollection nodes, List<object> expanded)
        {
            foreach (TreeGridNode node in nodes)
            {
                if (node.IsExpanded && node.Nodes.Count > 0)
                {
                    expanded.Add(node.Tag);
                }
                NoteExpanded(node.Nodes, expanded);
            }
        }

        private static TreeGridNode FindNode(TreeGridNodeCollection nodes, object item)
        {
            foreach (TreeGridNode node in nodes)
            {
                TreeGridNode found = node.Tag == item ? node : FindNode(node.Nodes, item);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a label class, with a name that no other label class of its feature class has,
        /// under the selected feature class or layer without feature classes.
        /// </summary>
        private void btnAddLabelClass_Click(object sender, EventArgs e)
        {
            TreeGridNode node = CurrentNode;
            ILayer layer = node == null ? null : node.Tag as ILayer;
            if (node == null || (layer != null && layer.FeatureClasses.Count > 0))
            {
                ShowWarning(Resources.AddLabelClass_To_OneFeatureClass);
                return;
            }
            if (layer == null && !(node.Tag is IFeatureClass))
            {
                ShowWarning(Resources.AddLabelClass_ParentNotLayerOrFeatureClass);
                return;
            }
            if (layer == null && !(node.Parent.Tag is ILayer))
            {
                ShowWarning(Resources.AddLabelClass_FeatureClassParentNotLayer);
                return;
            }
            IFeatureClass featureClass = GetLabelClassOwner(node);
            string name = AskLabelClassName("Add Label Class", featureClass, null);
            if (name == null)
            {
                return;
            }
            SaveSetup();
            ILabelClass labelClass = featureClass.LabelClasses.Add(name);
            labelClass.FeatureType = (FeatureType)node[CN_FEATURE_TYPE].Value;
            ReloadSetup(labelClass);
        }

        private void btnDeleteLabelClass_Click(object sender, EventArgs e)
        {
            TreeGridNode node = CurrentNode;
            if (node == null)
            {
                ShowWarning(Resources.DeleteLabelClass_SelectOne);
                return;
            }
            ILabelClass labelClass = node.Tag as ILabelClass;
            if (labelClass == null)
            {
                ShowWarning(Resources.DeleteLabelClass_SelectedRowNotLabelClass);
                return;
            }
            ILabelClasses labelClasses = GetLabelClassOwner(node.Parent).LabelClasses;
            SaveSetup();
            for (int i = 0; i < labelClasses.Count; i++)
            {
                if (labelClasses.GetByIndex(i) == labelClass)
                {
                    labelClasses.RemoveAt(i);
                    break;
                }
            }
            ReloadSetup(node.Parent.Tag);
        }

        private void btnRenameLabelClass_Click(object sender, EventArgs e)
        {
            TreeGridNode node = CurrentNode;
            if (node == null)
            {
                ShowWarning(Resources.RenameLabelClass_SelectOne);
                return;
            }
            ILabelClass labelClass = node.Tag as ILabelClass;
            if (labelClass == null)
            {
                ShowWarning(Resources.RenameLabelClass_SelectedRowNotLabelClass);
                return;
            }
            string name = AskLabelClassName("Rename Label Class", GetLabelClassOwner(node.Parent), labelClass);
            if (name == null)
            {
                return;
            }
            labelClass.Name = name;
            m_loading = true;
            m_handlers[CN_NAME].LoadValue(node);
            m_loading = false;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, m_helpConfig.HelpSourceUrl);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveSetup();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Each showing reads the config, notes the setups as they are (for Cancel) and fills
        /// the grid anew.
        /// </summary>
        private void LabelingSetupDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            ApplyConfig();
            m_snapshots.Clear();
            m_snapshots.Add(new SetupSnapshot(m_labelingSetup));
            if (m_maps != null)
            {
                for (int i = 0; i < m_maps.Count; i++)
                {
                    if (m_maps.GetByIndex(i).LabelingSetup != m_labelingSetup)
                    {
                        m_snapshots.Add(new SetupSnapshot(m_maps.GetByIndex(i).LabelingSetup));
                    }
                }
            }
            FillMapSelector();
            LoadSetup(m_labelingSetup);
        }

        /// <summary>
        /// Closing other than by OK puts every setup back as it was when the screen opened.
        /// </summary>
        private void LabelingSetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                tgvSetup.CancelEdit();
                foreach (SetupSnapshot snapshot in m_snapshots)
                {
                    snapshot.Restore();
                }
            }
        }

        /// <summary>
        /// Switches to another map's setup, after the changes of the one shown are saved or
        /// dropped.
        /// </summary>
        private void cbxMaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_loading || cbxMaps.SelectedIndex == m_shownMap || cbxMaps.SelectedIndex < 0)
            {
                return;
            }
            DialogResult answer = MessageBox.Show(this, Resources.LabelingSetupDialog_SaveOnSwitchToAnotherMap,
                Resources.ConfirmationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel)
            {
                m_loading = true;
                cbxMaps.SelectedIndex = m_shownMap;
                m_loading = false;
                return;
            }
            if (answer == DialogResult.Yes)
            {
                SaveSetup();
            }
            else
            {
                tgvSetup.CancelEdit();
                foreach (SetupSnapshot snapshot in m_snapshots)
                {
                    if (snapshot.Setup == m_currentSetup)
                    {
                        snapshot.Restore();
                    }
                }
            }
            m_shownMap = cbxMaps.SelectedIndex;
            LoadSetup(m_maps.GetByIndex(m_shownMap).LabelingSetup);
        }

        private void tgvSetup_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (m_loading)
            {
                return;
            }
            m_oldValue = tgvSetup.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            m_handlers[e.ColumnIndex].OnCellBeginEdit(sender, e);
        }

        private void tgvSetup_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (m_loading)
            {
                return;
            }
            m_handlers[e.ColumnIndex].OnCellEndEdit(sender, e);
        }

        /// <summary>
        /// A click on a check box sets the other value (a box of mixed children is ticked)
        /// through the column's handler; the check box columns are read-only to the grid, which
        /// would store its own true and false rather than the handlers' 1 and 0.
        /// </summary>
        private void tgvSetup_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (m_loading || m_updating || e.RowIndex < 0 || e.ColumnIndex < 0 || !m_handlers[e.ColumnIndex].RespondToCellContentClick)
            {
                return;
            }
            TreeGridNode node = tgvSetup.GetNodeForRow(tgvSetup.Rows[e.RowIndex]);
            int column = e.ColumnIndex;
            DataGridViewDisableCheckBoxCell cell = node[column] as DataGridViewDisableCheckBoxCell;
            if (cell == null || !cell.Enabled)
            {
                return;
            }
            object oldValue = cell.Value;
            object newValue = (oldValue is int && (int)oldValue == 1) ? 0 : 1;
            BeginInvoke((MethodInvoker)delegate { UpdateCell(node, column, oldValue, newValue); });
        }

        /// <summary>
        /// A choice in a combo cell goes through the column's handler at once, so the rows
        /// below follow it.
        /// </summary>
        private void tgvSetup_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo = e.Control as ComboBox;
            if (combo != null)
            {
                combo.SelectionChangeCommitted -= new EventHandler(EditingCombo_SelectionChangeCommitted);
                combo.SelectionChangeCommitted += new EventHandler(EditingCombo_SelectionChangeCommitted);
            }
        }

        private void EditingCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            DataGridViewCell cell = tgvSetup.CurrentCell;
            if (m_loading || m_updating || cell == null || !tgvSetup.IsCurrentCellInEditMode)
            {
                return;
            }
            object formattedValue = ((IDataGridViewEditingControl)sender).GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Commit);
            object newValue = cell.ParseFormattedValue(formattedValue, cell.InheritedStyle, null, null);
            object oldValue = cell.Value;
            if (Object.Equals(oldValue, newValue))
            {
                return;
            }
            TreeGridNode node = tgvSetup.GetNodeForRow(tgvSetup.Rows[cell.RowIndex]);
            int column = cell.ColumnIndex;
            BeginInvoke((MethodInvoker)delegate { UpdateCell(node, column, oldValue, newValue); });
        }

        /// <summary>
        /// The grid has committed an edit into the cell (when the cell is left). The handlers
        /// expect the cell to hold the old value until they accept the new one, so the old value
        /// is put back and the change goes through the column's handler once the grid has
        /// finished the commit.
        /// </summary>
        private void tgvSetup_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_loading || m_updating || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            TreeGridNode node = tgvSetup.GetNodeForRow(tgvSetup.Rows[e.RowIndex]);
            int column = e.ColumnIndex;
            object oldValue = m_oldValue;
            object newValue = node[column].Value;
            if (Object.Equals(oldValue, newValue))
            {
                return;
            }
            m_updating = true;
            try
            {
                node[column].Value = oldValue;
            }
            finally
            {
                m_updating = false;
            }
            BeginInvoke((MethodInvoker)delegate { UpdateCell(node, column, oldValue, newValue); });
        }

        /// <summary>
        /// Puts a new value into a cell through its handler, which may refuse it: the cell then
        /// keeps the old value.
        /// </summary>
        private void UpdateCell(TreeGridNode node, int column, object oldValue, object newValue)
        {
            bool accepted;
            m_updating = true;
            try
            {
                accepted = m_handlers[column].OnCellUpdating(node, oldValue, newValue);
                if (!accepted && !Object.Equals(node[column].Value, oldValue))
                {
                    node[column].Value = oldValue;
                }
                m_oldValue = node[column].Value;
                if (tgvSetup.IsCurrentCellInEditMode)
                {
                    tgvSetup.RefreshEdit();
                }
            }
            finally
            {
                m_updating = false;
            }
            if (column == CN_FEATURE_TYPE)
            {
                AdjustIsLabeledCells(node);
            }
            tgvSetup.Invalidate();
            AdjustRowButtons();
        }

        private void AdjustIsLabeledCells(TreeGridNode node)
        {
            AdjustIsLabeledCell(node);
            foreach (TreeGridNode child in node.Nodes)
            {
                AdjustIsLabeledCells(child);
            }
        }

        /// <summary>
        /// A header click sorts the rows within their parents by the column, with the column's
        /// handler as the comparer.
        /// </summary>
        private void tgvSetup_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = tgvSetup.Columns[e.ColumnIndex];
            if (column.SortMode == DataGridViewColumnSortMode.NotSortable || tgvSetup.Rows.Count == 0)
            {
                return;
            }
            ListSortDirection direction = ListSortDirection.Ascending;
            if (tgvSetup.SortedColumn == column && tgvSetup.SortOrder == SortOrder.Ascending)
            {
                direction = ListSortDirection.Descending;
            }
            tgvSetup.EndEdit();
            tgvSetup.Sort(column, direction);
        }

        private void tgvSetup_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            TreeGridNode a = tgvSetup.GetNodeForRow(tgvSetup.Rows[e.RowIndex1]);
            TreeGridNode b = tgvSetup.GetNodeForRow(tgvSetup.Rows[e.RowIndex2]);
            if (a == null || b == null || a == b)
            {
                return;
            }
            e.SortResult = m_handlers[e.Column.Index].Compare(a, b);
            e.Handled = true;
        }

        private void tgvSetup_SelectionChanged(object sender, EventArgs e)
        {
            if (m_loading)
            {
                return;
            }
            AdjustRowButtons();
        }

        /// <summary>
        /// A value a cell cannot show (a rule not in its list yet) is not an error for the user.
        /// </summary>
        private void tgvSetup_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// Draws the check boxes from the handlers' values: 1 checked, 0 unchecked, -1 mixed,
        /// greyed where the cell is disabled.
        /// </summary>
        private void tgvSetup_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Handled)
            {
                return;
            }
            DataGridViewDisableCheckBoxCell cell = tgvSetup.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewDisableCheckBoxCell;
            if (cell == null)
            {
                return;
            }
            e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            int value = e.Value is int ? (int)e.Value : 0;
            CheckBoxState state = value == 1 ? CheckBoxState.CheckedNormal
                : value == -1 ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal;
            if (!cell.Enabled)
            {
                state = value == 1 ? CheckBoxState.CheckedDisabled
                    : value == -1 ? CheckBoxState.MixedDisabled : CheckBoxState.UncheckedDisabled;
            }
            Size size = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.CellBounds.X + (e.CellBounds.Width - size.Width) / 2,
                e.CellBounds.Y + (e.CellBounds.Height - size.Height) / 2), state);
            e.Handled = true;
        }

        #endregion

        /// <summary>
        /// The cell of the rule and priority columns: its value is the ValueMember of one of its
        /// items, shown as that item's DisplayMember, as the handlers fill them. (Mono's combo
        /// cell would show, list and store the items themselves.)
        /// </summary>
        private class LookupComboBoxCell : DataGridViewComboBoxCell
        {
            private static object GetMember(object item, string member)
            {
                if (String.IsNullOrEmpty(member))
                {
                    return item;
                }
                PropertyDescriptor property = TypeDescriptor.GetProperties(item)[member];
                return property == null ? item : property.GetValue(item);
            }

            private string GetText(object item)
            {
                return Convert.ToString(GetMember(item, DisplayMember));
            }

            private object FindItem(object value)
            {
                foreach (object item in Items)
                {
                    if (Object.Equals(GetMember(item, ValueMember), value))
                    {
                        return item;
                    }
                }
                return null;
            }

            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                object item = FindItem(value);
                return item == null ? "" : GetText(item);
            }

            /// <summary>
            /// The value of the item with the text; a text of no item leaves the value as it is.
            /// </summary>
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                string text = Convert.ToString(formattedValue);
                foreach (object item in Items)
                {
                    if (GetText(item) == text)
                    {
                        return GetMember(item, ValueMember);
                    }
                }
                return GetValue(RowIndex);
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                ComboBox combo = DataGridView.EditingControl as ComboBox;
                if (combo != null)
                {
                    combo.DisplayMember = DisplayMember;
                    combo.SelectedItem = FindItem(GetValue(rowIndex));
                }
            }
        }

        /// <summary>
        /// What the screen changes in a setup, noted when it opens: the rules (their list and
        /// values) and, for every feature class, its obstacle flag and its label classes, with
        /// their name, type, labelling, rule, priority, scale range and style.
        /// </summary>
        private class SetupSnapshot
        {
            private readonly ILabelingSetup m_setup;
            private readonly List<MethodInvoker> m_restore = new List<MethodInvoker>();

            public SetupSnapshot(ILabelingSetup setup)
            {
                m_setup = setup;
                List<IPlacementRule> rules = new List<IPlacementRule>();
                for (int i = 0; i < setup.PlacementRules.Count; i++)
                {
                    IPlacementRule rule = setup.PlacementRules.GetByIndex(i);
                    IPlacementRule values = rule.Clone();
                    FeatureClassIdentifiers overline = new FeatureClassIdentifiers();
                    overline.CopyFrom(rule.OverlineFeatureClasses);
                    rules.Add(rule);
                    m_restore.Add(delegate
                    {
                        CopyRuleValues(values, rule);
                        rule.OverlineFeatureClasses = overline;
                    });
                }
                m_restore.Add(delegate
                {
                    IPlacementRules placementRules = setup.PlacementRules;
                    while (placementRules.Count > 0)
                    {
                        placementRules.RemoveAt(placementRules.Count - 1);
                    }
                    foreach (IPlacementRule rule in rules)
                    {
                        placementRules.AddExisting(rule);
                    }
                });
                List<ILayer> layers = new List<ILayer>();
                for (int i = 0; i < setup.Layers.Count; i++)
                {
                    layers.Add(setup.Layers.GetByIndex(i));
                }
                for (int i = 0; i < setup.Buckets.Count; i++)
                {
                    AddBucketLayers(setup.Buckets.GetByIndex(i), layers);
                }
                List<IFeatureClass> featureClasses = new List<IFeatureClass>();
                foreach (ILayer layer in layers)
                {
                    if (!featureClasses.Contains(layer.DefaultFeatureClass))
                    {
                        featureClasses.Add(layer.DefaultFeatureClass);
                    }
                    for (int i = 0; i < layer.FeatureClasses.Count; i++)
                    {
                        if (!featureClasses.Contains(layer.FeatureClasses.GetByIndex(i)))
                        {
                            featureClasses.Add(layer.FeatureClasses.GetByIndex(i));
                        }
                    }
                }
                foreach (IFeatureClass featureClass in featureClasses)
                {
                    Note(featureClass);
                }
            }

            public ILabelingSetup Setup
            {
                get { return m_setup; }
            }

            private static void AddBucketLayers(IBucket bucket, List<ILayer> layers)
            {
                for (int i = 0; i < bucket.Layers.Count; i++)
                {
                    if (!layers.Contains(bucket.Layers.GetByIndex(i)))
                    {
                        layers.Add(bucket.Layers.GetByIndex(i));
                    }
                }
                for (int i = 0; i < bucket.Buckets.Count; i++)
                {
                    AddBucketLayers(bucket.Buckets.GetByIndex(i), layers);
                }
            }

            private void Note(IFeatureClass featureClass)
            {
                bool isObstacle = featureClass.IsObstacle;
                m_restore.Add(delegate { featureClass.IsObstacle = isObstacle; });
                List<ILabelClass> labelClasses = new List<ILabelClass>();
                m_restore.Add(delegate
                {
                    LabelClasses list = (LabelClasses)featureClass.LabelClasses;
                    while (list.Count > 0)
                    {
                        list.RemoveAt(list.Count - 1);
                    }
                    foreach (ILabelClass labelClass in labelClasses)
                    {
                        list.AddExisting(labelClass);
                    }
                });
                for (int i = 0; i < featureClass.LabelClasses.Count; i++)
                {
                    ILabelClass labelClass = featureClass.LabelClasses.GetByIndex(i);
                    labelClasses.Add(labelClass);
                    string name = labelClass.Name;
                    FeatureType featureType = labelClass.FeatureType;
                    bool shouldLabel = labelClass.ShouldLabel;
                    string ruleName = labelClass.LabelingRuleName;
                    bool ruleShared = labelClass.LabelingRuleShared;
                    int priority = labelClass.Priority;
                    ScaleRange scaleRange = labelClass.LabelInScaleRange;
                    ScaleRange scaleValues = new ScaleRange();
                    scaleValues.CopyFrom(scaleRange);
                    LabelStyle style = new LabelStyle();
                    style.CopyFrom(labelClass.LabelStyle);
                    m_restore.Add(delegate
                    {
                        labelClass.Name = name;
                        labelClass.FeatureType = featureType;
                        labelClass.ShouldLabel = shouldLabel;
                        labelClass.LabelingRuleName = ruleName;
                        labelClass.LabelingRuleShared = ruleShared;
                        labelClass.Priority = priority;
                        labelClass.LabelInScaleRange = scaleRange;
                        scaleRange.CopyFrom(scaleValues);
                        labelClass.LabelStyle.CopyFrom(style);
                    });
                }
            }

            public void Restore()
            {
                foreach (MethodInvoker restore in m_restore)
                {
                    restore();
                }
            }
        }
    }
}
