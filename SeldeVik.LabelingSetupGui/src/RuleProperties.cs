/*
 * Defines a modal dialog for editing one placement rule's name, description and shared flag, plus
 * a stack of property panels chosen by configuration, and the XML-serializable classes that
 * describe those panels. Callers first set the static Config (and help configs), then obtain a
 * form through CreateDialog, which picks the per-feature-type panel list, icon and help config and
 * binds either a new rule or an existing one. Properties such as DefaultRule, InheritanceWarning
 * and the linear feature data must be set before the form loads, because the Load handler builds
 * the panels from them. On OK the name is validated and each panel stores its values into the
 * edited rule; only then are name, description and sharing written back. The form disposes itself
 * when closed.
 */
namespace SeldeVik.LabelingSetupGui
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SeldeVik.LabelingSetupGui.Interfaces;
    using SeldeVik.LabelingSetupGui.Properties;
    using SeldeVik.LabelingSetupGui.RulePropertyPanels;
    using SeldeVik.Common;
    using System.Text.RegularExpressions;
    using Components.TreeGridView;

    /// <summary>
    /// Encapsulates the UI for setting extended properties of a placement rule.
    /// </summary>
    public class RuleProperties : MtForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RuleProperties"/> class.
        /// </summary>
        protected RuleProperties()
        {
            // The designer call creates the warnings provider, so it has to run before the warning
            // icon is assigned.
            InitializeComponent();
            // Gives the warnings provider its own icon so warnings look different from the errors
            // provider's icons on the same controls.
            this.warnings.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.WarningHS.GetHicon());
        }

        /// <summary>
        /// Hide the option to share rules.
        /// </summary>
        public void HideShareRuleOption()
        {
            // Unchecking before hiding means a rule saved from this dialog gets Shared = false,
            // since the OK handler copies the checkbox state into the rule. If the box was
            // checked, this raises CheckedChanged, which revalidates the name.
            this.chbxShared.Checked = false;
            this.chbxShared.Visible = false;
        }

        /// <summary>
        /// Creates a new RuleProperties form with a placement rule based on the settings in the config file.
        /// </summary>
        /// <param name="featureType">The type of placement rule (Point, Line, Area)</param>
        /// <param name="ruleName">The initial rule name.</param>
        /// <returns>A new RuleProperties instance</returns>
        public static RuleProperties CreateDialog(FeatureType featureType, string ruleName)
        {
            // A null rule makes the general overload build a fresh rule of this type and use
            // ruleName as its initial name.
            return CreateDialog(featureType, null, ruleName);
        }

        /// <summary>
        /// Creates a new RuleProperties form with a placement rule based on the settings in an existing rule.
        /// </summary>
        /// <param name="placementRule">The placement rule whose features (settings) will be used as initial values.</param>
        /// <returns>A new RuleProperties instance</returns>
        public static RuleProperties CreateDialog(IPlacementRule placementRule)
        {
            // The feature type comes from the rule itself, and the name is passed as null because
            // it is taken from the rule.
            return CreateDialog(placementRule.FeatureType, placementRule, null);
        }

        /// <summary>
        /// General init method called from other CreateDialog methods.
        /// Arguments have already been validated.
        /// At least one of the last two parameters is null. 
        /// If placementRule is supplied, ruleName is ignored.
        /// </summary>
        /// <param name="featureType"></param>
        /// <param name="placementRule"></param>
        /// <param name="ruleName"></param>
        /// <returns></returns>
        public static RuleProperties CreateDialog(FeatureType featureType, IPlacementRule placementRule, string ruleName)
        {
            // The constructor is protected, so these factory methods are how outside code gets an
            // instance.
            RuleProperties ruleProperties = new RuleProperties();
            // Each supported type takes its panel list from the static manager config, its help
            // config from the matching static property, which stays null unless set, and its
            // window icon.
            switch (featureType)
            {
                case FeatureType.Area:
                    ruleProperties.m_dialogConfig = m_config.AreaRuleConfig;
                    ruleProperties.m_helpConfig = RuleProperties.AreaPropertiesConfig;
                    ruleProperties.Icon = System.Drawing.Icon.FromHandle(Resources.AreaIcon.GetHicon());
                    break;
                case FeatureType.Line:
                    ruleProperties.m_dialogConfig = m_config.LineRuleConfig;
                    ruleProperties.Icon = System.Drawing.Icon.FromHandle(Resources.LineIcon.GetHicon());
                    ruleProperties.m_helpConfig = LinePropertiesConfig;
                    break;
                case FeatureType.Point:
                    ruleProperties.m_dialogConfig = m_config.PointRuleConfig;
                    ruleProperties.Icon = System.Drawing.Icon.FromHandle(Resources.PointIcon.GetHicon());
                    ruleProperties.m_helpConfig = PointPropertiesConfig;
                    break;
                default:
                    // Any FeatureType value other than Area, Line or Point is rejected here.
                    throw new NotImplementedException("This feature type is not supported.");
            }
            if (placementRule == null)
            {
                // The rule must be assigned before the name box is filled. Setting Text raises
                // TextChanged, and that handler compares against the rule's name and validates
                // using its Guid.
                ruleProperties.PlacementRule = Interfaces.PlacementRule.GetNewPlacementRule(featureType);
                ruleProperties.tbRuleName.Text = ruleName;
                ruleProperties.tbRuleDescription.Text = "";
                ruleProperties.chbxShared.Checked = false;
                // True makes LoadPanels fill every panel from DefaultRule instead of from the rule
                // being edited.
                ruleProperties.ResetToDefaults = true;
            }
            else
            {
                ruleProperties.PlacementRule = placementRule;
                ruleProperties.tbRuleName.Text = placementRule.Name;
                ruleProperties.tbRuleDescription.Text = placementRule.Description;
                ruleProperties.chbxShared.Checked = placementRule.Shared;
                // False makes the panels start from the existing rule's own values.
                ruleProperties.ResetToDefaults = false;
            }
            // The manager config can hide the share checkbox for every dialog it creates.
            if (!m_config.RuleSharingConfig.ShowControlGroup)
            {
                ruleProperties.HideShareRuleOption();
            }

            return ruleProperties;
        }

        /// <summary>
        /// Verify that the selected rule name is valid.
        /// </summary>
        /// <returns></returns>
        private bool ValidateName()
        {
            // Every check below runs even after an earlier one fails. Each failure calls SetError
            // on the same box, so the last failing message is the one shown.
            bool valid = true;

            // Clears any earlier message so a name that has become valid loses its icon.
            errors.SetError(tbRuleName, "");

            // The external check is optional. It receives the text, the rule's Guid and the shared
            // flag, and reports a message through the ref argument.
            if (ValidateRuleName != null)
            {
                string error_message = "";
                if (!ValidateRuleName(tbRuleName.Text, m_placementRule.Guid, chbxShared.Checked, ref error_message))
                {
                    errors.SetError(this.tbRuleName, error_message);
                    valid = false;
                }
            }
            // For an empty name the regex check below also passes (match length 0 equals text
            // length 0), so the empty-name message is the one that stays.
            if (tbRuleName.Text.Length == 0)
            {
                errors.SetError(tbRuleName, Resources.RuleProperties_RuleNameCannotBeEmpty);
                valid = false;
            }

            // The first run of allowed characters must span the whole text. "Road 1" matches 6 of
            // 6 characters and is valid; "Road#1" matches only "Road", 4 of 6, and is rejected;
            // "#Road" matches "Road", 4 of 5, and is rejected.
            if (m_ruleNameRegEx.Match(tbRuleName.Text).Length != tbRuleName.Text.Length)
            {
                errors.SetError(tbRuleName, Resources.RuleProperties_RuleNonConformantRuleName);
                valid = false;
            }

            // Refreshes the OK button after the error state has changed.
            ValidationChanged(null, null);
            return valid;
        }

        /// <summary>
        /// The normal load keeps the rule source chosen by ResetToDefaults and allows the form to
        /// grow.
        /// </summary>
        private void LoadPanels()
        {
            LoadPanels(false);
        }

        /// <summary>
        /// Handler for the value Changed event for the error provider.
        /// Disable the button that corresponds to the error provider than got the event.
        /// </summary>
        /// <param name="sender">Object raising this event.</param>
        /// <param name="e">Event arguments.</param>
        public override void ValidationChanged(object sender, ValidateChangedEventArgs e)
        {
            // Passes the OK button and the errors provider to the base form's helper after any
            // validation change.
            AdjustOkButtonInCaseOfErrors(btnOK, errors);
        }

        /// <summary>
        /// Load the configurable UI panels with content.
        /// </summary>
        /// <param name="forceReset">If true, set all of the panels back to their initial state.</param>
        private void LoadPanels(bool forceReset)
        {

            // Clearing first lets a reset rebuild every panel from scratch instead of adding a
            // second set. The panels taken out are disposed.
            Control[] oldPanels = new Control[this.pnlMain.Controls.Count];
            // Copying to an array first lets the collection be cleared before its controls are
            // disposed.
            this.pnlMain.Controls.CopyTo(oldPanels, 0);
            this.pnlMain.Controls.Clear();
            foreach (Control oldPanel in oldPanels)
            {
                oldPanel.Dispose();
            }

            // Built the panels.
            // The dialog grows once in height when the panels exceed 600
            // and once in width when they exceed 750.
            int totalPanelHeight = 0;
            // These flags cap the growth at one step in each direction, however tall the panels
            // get.
            bool increasedHeight = false;
            bool increasedWidth = false;

            List<RulePropertyPanel> newPanels = new List<RulePropertyPanel>();
            // Panels are created in the configured order, skipping any whose showPanel attribute
            // is false.
            foreach (RulePropertyConfig config in this.m_dialogConfig.Configuration)
            {
                if (config.ShowPanel)
                {
                    // Each call builds a new panel, which receives the form's shared error and
                    // warning providers and tooltip.
                    RulePropertyPanel panel = config.GetNewPanel();
                    panel.Errors = this.errors;
                    panel.Warnings = this.warnings;
                    panel.MyConfig = config;
                    panel.ToolTip = this.toolTip;
                    panel.LoadDefaults = false;
                    // Either flag selects the default rule as the panel's starting values, so a
                    // reset or a dialog opened in reset mode shows DefaultRule's values.
                    if (this.ResetToDefaults | forceReset)
                    {
                        panel.PlacementRule = this.m_defaultRule;
                    }
                    else
                    {
                        panel.PlacementRule = this.m_placementRule;
                    }
                    // Overline panels receive feature classes when that field is set, and
                    // otherwise layer nodes with their indexes. The fields are read directly, so
                    // reading the LinearFeatureClasses getter beforehand creates an empty instance
                    // and makes this take the first branch.
                    if (panel is RulePropertyPanels.AllowOverline)
                    {
                        if (m_linearFeatureClasses != null)
                        {
                            ((RulePropertyPanels.AllowOverline)panel).LinearFeatureClasses = m_linearFeatureClasses;
                        }
                        else if (m_linearLayerNodes != null)
                        {
                            ((RulePropertyPanels.AllowOverline)panel).LinearLayerNodes = m_linearLayerNodes;
                            ((RulePropertyPanels.AllowOverline)panel).OverlineFeatureLayerIndexes = m_overlineFeatureLayerIndexes;
                        }
                    }

                    newPanels.Add(panel);
                    // Example: heights 200, 250 and 200 give totals 200, 450 and 650. The third
                    // passes 600, so the form grows 75 pixels in height, while the total never
                    // passes 750, so the width stays.
                    totalPanelHeight += panel.Height;
                    // A reset skips growth so that pressing Default does not enlarge a form that
                    // already grew on load.
                    if (!forceReset)
                    {
                        if ((totalPanelHeight > 600) && (!increasedHeight))
                        {
                            this.Height += 75;
                            increasedHeight = true;
                        }

                        if ((totalPanelHeight > 750) && (!increasedWidth))
                        {
                            this.Width += 250;
                            increasedWidth = true;
                        }
                    }
                }
            }

            // Adding the panels in one batch after they are built lets the top-down flow panel
            // stack them in configuration order.
            this.pnlMain.Controls.AddRange(newPanels.ToArray());

            foreach (Control ctrl in this.pnlMain.Controls)
            {
                RulePropertyPanel panel = ctrl as RulePropertyPanel;
                if (panel != null)
                {
                    // InitializePanel runs while each panel still holds its starting rule (default
                    // or current). Afterwards every panel is pointed at the edited rule, so later
                    // stores go into that rule even after a reset.
                    panel.InitializePanel();
                    panel.PlacementRule = this.m_placementRule;
                }
            }
        }

        private void SetOkButtonText()
        {
            // This is true either when the caller set create mode or when the name no longer
            // matches the rule's name, so renaming an existing rule also shows "Create".
            if (IsInCreateMode)
            {
                this.btnOK.Text = "Create";
            }
            else
            {
                this.btnOK.Text = "OK";
            }
        }

        #region "Variables"

        /// <summary>
        /// Sets the placement rule whose values are loaded into the panels when resetting to defaults.
        /// </summary>
        public IPlacementRule DefaultRule
        {
            // Only used by LoadPanels when ResetToDefaults or a forced reset selects default
            // values.
            set { m_defaultRule = value; }
        }

        /// <summary>
        /// Sets whether or not to display an inheritance warning
        /// </summary>
        public InheritanceWarningType InheritanceWarning
        {
            // Read only when the form is first shown.
            set { m_inheritanceWarning = value; }
        }

        private IPlacementRule m_defaultRule;
        private InheritanceWarningType m_inheritanceWarning;

        /// <summary>
        /// Starts true; CreateDialog overwrites it for both new and existing rules.
        /// </summary>
        protected bool m_resetToDefaults = true;
        /// <summary>
        /// CreateDialog replaces this placeholder with the rule that is actually edited.
        /// </summary>
        private IPlacementRule m_placementRule = new PlacementRule();
        private RulePropertiesDialogConfig m_dialogConfig = new RulePropertiesDialogConfig();
        /// <summary>
        /// Static, so one manager config is shared by every dialog, and replacing it through Config
        /// affects only dialogs created afterwards.
        /// </summary>
        private static RulePropertiesManagerConfig m_config = new RulePropertiesManagerConfig();
        /// <summary>
        /// These help configs stay null until their static properties are set, and CreateDialog
        /// copies whichever one matches the feature type.
        /// </summary>
        private static DialogHelpConfig m_areaPropertiesConfig = null;
        private static DialogHelpConfig m_pointPropertiesConfig = null;
        private static DialogHelpConfig m_linePropertiesConfig = null;

        /// <summary>
        /// Gets the configuration of the rule dialog, including the (boolean) settings to show each panel
        /// and which glyph to use with each panel.
        /// </summary>
        public RulePropertiesDialogConfig DialogConfig
        {
            // Returns the per-type panel list chosen in CreateDialog.
            get { return m_dialogConfig; }
        }

        /// <summary>
        /// Gets or sets the under lying configuration file.
        /// </summary>
        public static RulePropertiesManagerConfig Config
        {
            // Set this before calling CreateDialog; the default is an empty manager config.
            get { return RuleProperties.m_config; }
            set { RuleProperties.m_config = value; }
        }

        /// <summary>
        /// Gets or sets the placement rule that the UI will display and update
        /// </summary>
        public IPlacementRule PlacementRule
        {
            get { return m_placementRule; }
            // Replacing the rule after the panels are built does not rebind them; LoadPanels
            // assigns panels only while it runs.
            set { m_placementRule = value; }
        }

        /// <summary>
        /// Gets or sets whether or not the rule will be reset to its default
        /// values when it is opened.
        /// </summary>
        public virtual bool ResetToDefaults
        {
            // Virtual so a derived dialog can decide where the panels take their starting values.
            get { return m_resetToDefaults; }
            set { m_resetToDefaults = value; }
        }

        /// <summary>
        /// Null means only the emptiness and character checks apply.
        /// </summary>
        private ValidateRuleNameHandler m_validateRuleName;
        /// <summary>
        /// Delegate for a method to check the uniqueness of a rule name
        /// </summary>
        public ValidateRuleNameHandler ValidateRuleName
        {
            get
            {
                return m_validateRuleName;
            }
            set
            {
                m_validateRuleName = value;
            }
        }

        private bool m_isInCreateMode;
        /// <summary>
        /// Sets whether the text on the OK button is "Create" or "OK"
        /// </summary>
        public bool IsInCreateMode
        {
            get
            {
                // A name change counts as create mode even if the flag was never set.
                return m_isNameUpdated || m_isInCreateMode;
            }
            set
            {
                m_isInCreateMode = value;
            }
        }

        /// <summary>
        /// Allowed characters are ASCII letters, digits, hyphen, underscore and space. Whole-text
        /// coverage is enforced in ValidateName by comparing lengths, not by anchors.
        /// </summary>
        private Regex m_ruleNameRegEx = new Regex(@"[a-zA-Z0-9\-_ ]+");
        private bool m_isNameUpdated;

        /// <summary>
        /// Gets and sets the help configuration for the Area Rule Properties dialog.
        /// </summary>
        public static DialogHelpConfig AreaPropertiesConfig
        {
            get { return RuleProperties.m_areaPropertiesConfig; }
            set { RuleProperties.m_areaPropertiesConfig = value; }
        }

        /// <summary>
        /// Gets and sets the help configuration for the Point Rule Properties dialog.
        /// </summary>
        public static DialogHelpConfig PointPropertiesConfig
        {
            get { return RuleProperties.m_pointPropertiesConfig; }
            set { RuleProperties.m_pointPropertiesConfig = value; }
        }

        /// <summary>
        /// Gets and sets the help configuration for the Line Rule Properties dialog.
        /// </summary>
        public static DialogHelpConfig LinePropertiesConfig
        {
            get { return RuleProperties.m_linePropertiesConfig; }
            set { RuleProperties.m_linePropertiesConfig = value; }
        }

        /// <summary>
        /// Gets or sets the Feature Classes that participate in a linear graph network.
        /// </summary>
        public IFeatureClassIdentifiers LinearFeatureClasses
        {
            get
            {
                // Reading this property creates and keeps an empty instance, so it never returns
                // null.
                if (m_linearFeatureClasses == null)
                {
                    m_linearFeatureClasses = new FeatureClassIdentifiers();
                    return m_linearFeatureClasses;
                }
                return m_linearFeatureClasses;
            }
            set { m_linearFeatureClasses = value; }
        }

        /// <summary>
        /// Gets or sets the Feature Classes in Layers that participate in a linear graph network.
        /// </summary>
        public List<TreeGridNode> LinearLayerNodes
        {
            get
            {
                // Lazily creates an empty list so callers can add nodes without a null check.
                if (m_linearLayerNodes == null)
                {
                    m_linearLayerNodes = new List<TreeGridNode>();
                }
                return m_linearLayerNodes;
            }
            set { m_linearLayerNodes = value; }
        }

        /// <summary>
        /// Gets or sets the Feature Class Indexes of Layers that participate in a linear graph network.
        /// </summary>
        public List<int> OverlineFeatureLayerIndexes
        {
            set
            {
                m_overlineFeatureLayerIndexes = value;
            }
            get
            {
                // Same lazy creation as LinearLayerNodes; these indexes are passed to the overline
                // panel together with the nodes.
                if (m_overlineFeatureLayerIndexes == null)
                {
                    m_overlineFeatureLayerIndexes = new List<int>();
                }
                return m_overlineFeatureLayerIndexes;
            }
        }

        private List<TreeGridNode> m_linearLayerNodes;
        private List<int> m_overlineFeatureLayerIndexes;
        private IFeatureClassIdentifiers m_linearFeatureClasses;
        #endregion

        #region "Events"
        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            // Using &= rather than && makes the name check run even when child validation already
            // failed, so its error icon still appears.
            bool valid = ValidateChildren();
            valid &= ValidateName();
            // The cast relies on pnlMain holding only the panels added by LoadPanels. With &&,
            // once a check fails the remaining panels' StoreProperty is skipped.
            foreach (Control ctrl in this.pnlMain.Controls)
            {
                RulePropertyPanel panel = (RulePropertyPanel)ctrl;
                valid = valid && panel.StoreProperty();
            }
            // Name, description and sharing are written to the rule only when validation passes.
            if (valid)
            {
                // These header fields are written to the rule only after every panel has stored
                // its values successfully.
                m_placementRule.Name = tbRuleName.Text;
                m_placementRule.Description = tbRuleDescription.Text;
                m_placementRule.Shared = chbxShared.Checked;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                // On failure the dialog stays open so the user can correct the marked fields.
                MessageBox.Show(this, Resources.PleaseFixValidationProblems, Resources.ValidationProblemsTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets the result explicitly before closing, although the button's designer
            // DialogResult is also Cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void RuleProperties_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form disposes itself on close, so an instance cannot be shown again; callers
            // read the edited rule through their own reference or PlacementRule.
            this.Dispose();
        }

        private void RuleProperties_Load(object sender, EventArgs e)
        {
            // Panels are built at load time rather than in CreateDialog, so properties set on the
            // instance between creation and ShowDialog are picked up.
            LoadPanels();
            this.SetOkButtonText();
            base.MtForm_Load(sender, e);
        }

        #endregion // Events

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // The second button (Cancel) is the default, so pressing Enter does not reset by
            // accident.
            DialogResult answer = MessageBox.Show(this, Resources.ResetToDefaultsConfirmation, Resources.ConfirmationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (answer == DialogResult.OK)
            {
                // A forced reset reloads every panel from DefaultRule without growing the form;
                // name, description and sharing are left unchanged.
                LoadPanels(true);
            }
        }

        private void tbRuleName_TextChanged(object sender, EventArgs e)
        {
            // Example: for a rule named "Roads", typing "Roads2" sets this to true and the button
            // reads "Create"; typing back "Roads" reverts it.
            m_isNameUpdated = !tbRuleName.Text.Equals(m_placementRule.Name);
            SetOkButtonText();
            ValidateName();
        }

        private void chbxShared_CheckedChanged(object sender, EventArgs e)
        {
            // The external name check receives the shared flag, so toggling it can change whether
            // the name is accepted.
            ValidateName();
        }

        private void RuleProperties_Shown(object sender, EventArgs e)
        {
            // Runs once the form is visible; any other warning type leaves the text box as
            // designed.
            if (m_inheritanceWarning == InheritanceWarningType.ChildFeatureClasses)
            {
                tbInheritanceWarning.Text = "Your layer level edits will apply to all child feature classes."
                                            + " The initial values were chosen from the first child feature class.";
                tbInheritanceWarning.Visible = true;
            }
            else if (m_inheritanceWarning == InheritanceWarningType.ChildLabelClasses)
            {
                tbInheritanceWarning.Text = "Your layer level edits will apply to all child label classes."
                                            + " The initial values were chosen from the first child label class.";
                tbInheritanceWarning.Visible = true;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbRuleDescription;
        private System.Windows.Forms.TextBox tbRuleName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chbxShared;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDefault;
        private ErrorProviderFixed errors;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.FlowLayoutPanel pnlMain;
        private ErrorProviderFixed warnings;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox tbInheritanceWarning;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header panel docks to the top and the button strip to the bottom, and pnlMain fills
        /// the space between as a top-down flow. The errors and warnings providers are both
        /// attached to the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbRuleDescription = new System.Windows.Forms.TextBox();
            this.tbRuleName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chbxShared = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbInheritanceWarning = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errors = new ErrorProviderFixed(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain = new System.Windows.Forms.FlowLayoutPanel();
            this.warnings = new ErrorProviderFixed(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warnings)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbRuleDescription);
            this.panel1.Controls.Add(this.tbRuleName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.chbxShared);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(4, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(505, 85);
            this.panel1.TabIndex = 0;
            // 
            // tbRuleDescription
            // 
            this.tbRuleDescription.Location = new System.Drawing.Point(80, 34);
            this.tbRuleDescription.Multiline = true;
            this.tbRuleDescription.Name = "tbRuleDescription";
            this.tbRuleDescription.Size = new System.Drawing.Size(418, 40);
            this.tbRuleDescription.TabIndex = 4;
            // 
            // tbRuleName
            // 
            this.warnings.SetIconPadding(this.tbRuleName, -20);
            this.errors.SetIconPadding(this.tbRuleName, -20);
            this.tbRuleName.Location = new System.Drawing.Point(80, 8);
            this.tbRuleName.Name = "tbRuleName";
            this.tbRuleName.Size = new System.Drawing.Size(350, 20);
            this.tbRuleName.TabIndex = 3;
            this.tbRuleName.TextChanged += new System.EventHandler(this.tbRuleName_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Description:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(22, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chbxShared
            // 
            this.chbxShared.AutoSize = true;
            this.chbxShared.Location = new System.Drawing.Point(436, 10);
            this.chbxShared.Name = "chbxShared";
            this.chbxShared.Size = new System.Drawing.Size(60, 17);
            this.chbxShared.TabIndex = 0;
            this.chbxShared.Text = "&Shared";
            this.toolTip.SetToolTip(this.chbxShared, Resources.RuleProperties_SharedTooltip);
            this.chbxShared.UseVisualStyleBackColor = true;
            this.chbxShared.CheckedChanged += new System.EventHandler(this.chbxShared_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbInheritanceWarning);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(4, 385);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(505, 46);
            this.panel2.TabIndex = 1;
            // 
            // tbInheritanceWarning
            // 
            this.tbInheritanceWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbInheritanceWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbInheritanceWarning.Location = new System.Drawing.Point(0, 0);
            this.tbInheritanceWarning.Multiline = true;
            this.tbInheritanceWarning.Name = "tbInheritanceWarning";
            this.tbInheritanceWarning.ReadOnly = true;
            this.tbInheritanceWarning.Size = new System.Drawing.Size(257, 46);
            this.tbInheritanceWarning.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnDefault);
            this.panel3.Controls.Add(this.btnOK);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(257, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(248, 46);
            this.panel3.TabIndex = 3;
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(10, 11);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(75, 23);
            this.btnDefault.TabIndex = 0;
            this.btnDefault.Text = "&Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(92, 11);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(172, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errors
            // 
            this.errors.ContainerControl = this;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlMain.Location = new System.Drawing.Point(4, 85);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(505, 300);
            this.pnlMain.TabIndex = 3;
            // 
            // warnings
            // 
            this.warnings.ContainerControl = this;
            // 
            // RuleProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 431);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleProperties";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rule Properties";
            this.Load += new System.EventHandler(this.RuleProperties_Load);
            this.Shown += new System.EventHandler(this.RuleProperties_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RuleProperties_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warnings)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }

    #region "Configuration"
    /// <summary>
    /// XML root for the whole rule-properties configuration: one sharing group and one dialog
    /// config per feature type. Each field starts with an empty instance, so an element missing
    /// from the file leaves an empty default instead of null.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("RulePropertiesConfig")]
    public class RulePropertiesManagerConfig
    {
        private ControlGroupConfig m_ruleSharingConfig = new ControlGroupConfig();
        private RulePropertiesDialogConfig m_pointRuleConfig = new RulePropertiesDialogConfig();
        private RulePropertiesDialogConfig m_lineRuleConfig = new RulePropertiesDialogConfig();
        private RulePropertiesDialogConfig m_areaRuleConfig = new RulePropertiesDialogConfig();

        [System.Xml.Serialization.XmlElement("RuleSharingPropertiesConfig")]
        public ControlGroupConfig RuleSharingConfig
        {
            get { return m_ruleSharingConfig; }
            set { m_ruleSharingConfig = value; }
        }

        [System.Xml.Serialization.XmlElement("PointRulePropertiesDialog")]
        public RulePropertiesDialogConfig PointRuleConfig
        {
            get { return m_pointRuleConfig; }
            set { m_pointRuleConfig = value; }
        }
        [System.Xml.Serialization.XmlElement("AreaRulePropertiesDialog")]
        public RulePropertiesDialogConfig AreaRuleConfig
        {
            get { return m_areaRuleConfig; }
            set { m_areaRuleConfig = value; }
        }

        [System.Xml.Serialization.XmlElement("LineRulePropertiesDialog")]
        public RulePropertiesDialogConfig LineRuleConfig
        {
            get { return m_lineRuleConfig; }
            set { m_lineRuleConfig = value; }
        }
    }

    [Serializable]
    public class RulePropertiesDialogConfig
    {
        /// <summary>
        /// An empty array by default, so a dialog config without PanelConfigs yields a dialog with
        /// no panels.
        /// </summary>
        private RulePropertyConfig[] m_panelsConfiguration = new RulePropertyConfig[] { };

        /// <summary>
        /// Each element name maps to a concrete config subclass. A new panel config type must be
        /// listed here for its XML element to deserialize into it.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("AllowOverline", typeof(AllowOverlineConfig)),
         System.Xml.Serialization.XmlArrayItem("AllowStacking", typeof(AllowStackingConfig)),
         System.Xml.Serialization.XmlArrayItem("AllowOverlap", typeof(AllowLabelsOverlapConfig)),
         System.Xml.Serialization.XmlArrayItem("FontReduction", typeof(FontReductionConfig)),
         System.Xml.Serialization.XmlArrayItem("PointPlacementPosition", typeof(PointPlacementPositionConfig)),
         System.Xml.Serialization.XmlArrayItem("LinePlacementPosition", typeof(LinePlacementPositionConfig)),         
         System.Xml.Serialization.XmlArrayItem("JoinLineFeatures", typeof(JoinLineFeaturesConfig)),
         System.Xml.Serialization.XmlArrayItem("Leadering", typeof(LeaderingConfig)),
         System.Xml.Serialization.XmlArrayItem("SpreadWords", typeof(WordSpacingConfig)),
         System.Xml.Serialization.XmlArrayItem("RepeatLabels", typeof(LabelSpacingConfig)),
         System.Xml.Serialization.XmlArrayItem("DividedHighways", typeof(DividedHighwaysConfig)),
         System.Xml.Serialization.XmlArrayItem("AllowOverhang", typeof(AllowOverhangConfig)),
         System.Xml.Serialization.XmlArrayItem("LinePositionProperties", typeof(LinePositionPropertiesConfig)),
         System.Xml.Serialization.XmlArrayItem("AreaPlacementPosition", typeof(AreaPlacementPositionConfig)),
         System.Xml.Serialization.XmlArrayItem("AreaPositionProperties", typeof(AreaPositionPropertiesConfig)),
         System.Xml.Serialization.XmlArrayItem("MultilineJustification", typeof(MultilineJustificationConfig))]
        [System.Xml.Serialization.XmlArray("PanelConfigs")]
        public RulePropertyConfig[] Configuration
        {
            get { return m_panelsConfiguration; }
            set { m_panelsConfiguration = value; }
        }

    }

    [Serializable]
    public abstract class RulePropertyConfig
    {
        /// <summary>
        /// Panels are shown unless the showPanel attribute turns them off.
        /// </summary>
        protected bool m_showPanel = true;
        private string m_glyphResource;

        [System.Xml.Serialization.XmlAttribute("showPanel")]
        public bool ShowPanel
        {
            get { return m_showPanel; }
            set { m_showPanel = value; }
        }

        [System.Xml.Serialization.XmlAttribute("glyphResource")]
        public string GlyphResource
        {
            get { return m_glyphResource; }
            set { m_glyphResource = value; }
        }

        /// <summary>
        /// Called once per shown panel on every LoadPanels run, so each call must return a new
        /// panel.
        /// </summary>
        public abstract RulePropertyPanel GetNewPanel();
    }

    /// <summary>
    /// Configures the panel for setting the properties for Font Reduction.
    /// </summary>
    [Serializable]
    public class FontReductionConfig : RulePropertyConfig
    {
        /// <summary>
        /// Without attributes the values are 1 minimum step, 10 maximum steps, 2 default steps and
        /// reduction allowed.
        /// </summary>
        private int m_minSteps = 1;
        private int m_maxSteps = 10;
        private int m_defaultSteps = 2;
        private bool m_defaultAllow = true;

        [System.Xml.Serialization.XmlAttribute("minSteps")]
        public int MinSteps
        {
            get { return m_minSteps; }
            set { m_minSteps = value; }
        }

        [System.Xml.Serialization.XmlAttribute("maxSteps")]
        public int MaxSteps
        {
            get { return m_maxSteps; }
            set { m_maxSteps = value; }
        }

        [System.Xml.Serialization.XmlAttribute("defaultSteps")]
        public int DefaultSteps
        {
            get { return m_defaultSteps; }
            set { m_defaultSteps = value; }
        }

        [System.Xml.Serialization.XmlAttribute("defaultAllow")]
        public bool DefaultAllow
        {
            get { return m_defaultAllow; }
            set { m_defaultAllow = value; }
        }

        /// <summary>
        /// Creates the font reduction panel that reads these limits through its MyConfig reference.
        /// </summary>
        public override RulePropertyPanel GetNewPanel()
        {
            return new FontReduction();
        }
    }

    /// <summary>
    /// Configures the panel for updating Point Placement Position properties.
    /// </summary>
    [Serializable]
    public class PointPlacementPositionConfig : RulePropertyConfig
    {
        /// <summary>
        /// Used as the default sequence when the attribute is absent; the value is kept as a
        /// string.
        /// </summary>
        private string m_defaultSequence = "2";
        /// <summary>
        /// False unless the showOffsetRange attribute sets it.
        /// </summary>
        private bool m_showOffsetRange;

        [System.Xml.Serialization.XmlAttribute("defaultSequence")]
        public String DefaultSequence
        {
            get { return m_defaultSequence; }
            set { m_defaultSequence = value; }
        }

        [System.Xml.Serialization.XmlAttribute("showOffsetRange")]
        public bool ShowOffsetRange
        {
            get { return m_showOffsetRange; }
            set { m_showOffsetRange = value; }
        }

        public override RulePropertyPanel GetNewPanel()
        {
            // Each call returns a new point placement panel.
            return new PointPlacementPosition();
        }
    }

    #endregion // Configuration
}
