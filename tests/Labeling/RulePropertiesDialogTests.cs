/*
 * Drives the Rule Properties dialog in-process to create and edit point, line and area placement
 * rules. Before each test the constructor loads the GUI config from the test output folder into
 * the static RuleProperties.Config. Open builds a dialog for a new or existing rule, wires in a
 * default rule, two linear feature classes and a name validator backed by the model tests' setup,
 * then shows it. Helpers find panels by type and controls by name, set boxes, numbers and combo
 * items, and press OK. The tests then read the resulting rule, the name error shown, or whether OK
 * is enabled.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SeldeVik.LabelingSetupGui;
using SeldeVik.LabelingSetupGui.Interfaces;
using SeldeVik.LabelingSetupGui.RulePropertyPanels;
using Xunit;

namespace Program.Tests.Labeling
{
    /// <summary>
    /// The Rule Properties dialog driven in-process with the sample GUI config shipped with SeldeVik.LabelingSetupGui:
    /// create and edit a rule of each feature type through every configured panel.
    /// </summary>
    public class RulePropertiesDialogTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own setup with Towns,
        /// Roads and Lakes at indexes 0, 1 and 2.
        /// </summary>
        private readonly LabelingSetup m_setup = LabelingModelTests.BuildSetup();

        public RulePropertiesDialogTests()
        {
            using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LabelingSetupGuiConfig.xml")))
            {
                LabelingSetupConfig config = (LabelingSetupConfig)new XmlSerializer(typeof(LabelingSetupConfig)).Deserialize(reader);
                // A static setting, so it holds for every dialog; it is assigned again before each
                // test.
                RuleProperties.Config = config.RulePropertiesConfig;
            }
        }

        private RuleProperties Open(FeatureType featureType, IPlacementRule rule)
        {
            // A new rule starts with the given type and name; an existing rule is edited in place.
            RuleProperties dialog = rule == null ? RuleProperties.CreateDialog(featureType, "New rule") : RuleProperties.CreateDialog(rule);
            // Picks Towns, Roads or Lakes by the feature type's index; the Default button reloads
            // the panels from this rule.
            dialog.DefaultRule = m_setup.PlacementRules.GetByIndex((int)featureType);
            FeatureClassIdentifiers lines = new FeatureClassIdentifiers();
            // Highway becomes item 0 and Street item 1 in the overline check list, which the line
            // test relies on.
            lines.Add("Roads", "Highway");
            lines.Add("Roads", "Street");
            dialog.LinearFeatureClasses = lines;
            // Accepts a name when no rule of the same shared kind holds it, or when the holder has
            // the caller's Guid, so a rule keeps its own name. Otherwise it sets the error to Name
            // taken. Lookup ignores case, so "towns" collides with Towns.
            dialog.ValidateRuleName = (string name, string guid, bool shared, ref string error) =>
            {
                IPlacementRule other = m_setup.PlacementRules.GetByName(name, shared);
                if (other == null || other.Guid == guid)
                    return true;
                error = "Name taken";
                return false;
            };
            // Shown modelessly so the test keeps control; DoEvents lets pending messages run
            // before the test reads the controls.
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        private static T Panel<T>(Control root) where T : Control
        {
            // Searches nested controls depth-first, counts only an exact type match, and returns
            // the first one found, or null when there is none.
            foreach (Control c in root.Controls)
            {
                if (c.GetType() == typeof(T))
                    return (T)c;
                T found = Panel<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static Control Ctl(Control panel, string name)
        {
            // Searches all descendants, uses the first match, and throws when the name is missing.
            // Panels reuse names such as chbxSpreadWords and cbxUnits, so the panel passed in
            // scopes the search.
            return panel.Controls.Find(name, true)[0];
        }

        private static void Tick(Control panel, string name, bool value)
        {
            Control c = Ctl(panel, name);
            // Anything other than a check box is cast to a radio button, and any other control
            // type throws.
            if (c is CheckBox)
                ((CheckBox)c).Checked = value;
            else
                ((RadioButton)c).Checked = value;
        }

        private static void Num(Control panel, string name, decimal value)
        {
            ((NumericUpDown)Ctl(panel, name)).Value = value;
        }

        private static void Pick(Control panel, string name, int index)
        {
            ((ComboBox)Ctl(panel, name)).SelectedIndex = index;
        }

        private static void Ok(RuleProperties dialog)
        {
            ((Button)Ctl(dialog, "btnOK")).PerformClick();
            // Lets messages raised by the click be handled before the test reads the result.
            Application.DoEvents();
        }

        private static void SetCommonPanels(RuleProperties dialog)
        {
            // Each value set here is matched one for one in AssertCommonPanels. Arrow item 3
            // becomes ArrowStyle 3, allowing overlap becomes ForceLabel, and the step and line
            // counts are stored as entered.
            Leadering leadering = Panel<Leadering>(dialog);
            Tick(leadering, "cbAllowLeadering", true);
            Num(leadering, "nudLeaderWidth", 2.5m);
            Pick(leadering, "cbxArrowType", 3);
            Tick(Panel<AllowLabelsOverlap>(dialog), "cbAllowOverlap", true);
            Tick(Panel<FontReduction>(dialog), "cbxAllowFontReduction", true);
            Num(Panel<FontReduction>(dialog), "nudSteps", 4);
            Tick(Panel<AllowStacking>(dialog), "cbxAllowStacking", true);
            Num(Panel<AllowStacking>(dialog), "nudLines", 3);
        }

        private static void AssertCommonPanels(IPlacementRule rule)
        {
            Assert.True(rule.LeaderLabel);
            Assert.Equal(2.5, rule.LeaderWidth);
            Assert.Equal(3, rule.ArrowStyle);
            Assert.True(rule.ForceLabel);
            Assert.Equal(4, rule.NumberOfFontReductions);
            Assert.Equal(3, rule.NumberOfStackedLines);
        }

        [Fact]
        public void CreateAndEditPointRule()
        {
            RuleProperties dialog = Open(FeatureType.Point, null);
            // A new rule's OK button reads Create; an existing rule's reads OK.
            Assert.Equal("Create", Ctl(dialog, "btnOK").Text);
            // Clear All, then two clicks: positions are stored in click order, giving 4,1.
            PointPlacementPosition position = Panel<PointPlacementPosition>(dialog);
            ((Button)Ctl(position, "btnClearAll")).PerformClick();
            ((Button)Ctl(position, "btn_4")).PerformClick();
            ((Button)Ctl(position, "btn_1")).PerformClick();
            Pick(position, "cbxPointOffsetUnits", 1);
            // With offset units at item 1, the shown values are 2.54 times the stored ones: 0.254
            // is stored as 0.1 and 0.508 as 0.2. OffsetUnitHint keeps the chosen item.
            Num(position, "nudPointMinOffset", 0.254m);
            Num(position, "nudPointMaxOffset", 0.508m);
            Tick(Panel<MultilineJustification>(dialog), "rbtnRight", true);
            SetCommonPanels(dialog);
            Ok(dialog);

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            IPointPlacementRule rule = (IPointPlacementRule)dialog.PlacementRule;
            Assert.Equal("New rule", rule.Name);
            Assert.Equal("4,1", rule.Positions);
            Assert.Equal(1, rule.OffsetUnitHint);
            Assert.Equal(0.1, rule.MinOffset, 6);
            Assert.Equal(0.2, rule.MaxOffset, 6);
            Assert.Equal(Justification.Right, rule.MultilineJustification);
            AssertCommonPanels((IPlacementRule)rule);

            // Reopening the same rule edits it in place: the new justification lands on the rule,
            // and the untouched positions stay 4,1.
            RuleProperties edit = Open(FeatureType.Point, (IPlacementRule)rule);
            Assert.Equal("OK", Ctl(edit, "btnOK").Text);
            Assert.True(((RadioButton)Ctl(Panel<MultilineJustification>(edit), "rbtnRight")).Checked);
            Assert.Equal(4m, ((NumericUpDown)Ctl(Panel<FontReduction>(edit), "nudSteps")).Value);
            Tick(Panel<MultilineJustification>(edit), "rbtnFeature", true);
            Ok(edit);
            Assert.Equal(Justification.Feature, rule.MultilineJustification);
            Assert.Equal("4,1", rule.Positions);
        }

        [Fact]
        public void CreateAndEditLineRule()
        {
            RuleProperties dialog = Open(FeatureType.Line, null);
            LinePlacementPosition position = Panel<LinePlacementPosition>(dialog);
            // Offset placement using only the below and vertical-split sides.
            Tick(position, "rbtnOffset", true);
            Tick(position, "chbxAbove", false);
            Tick(position, "chbxBelow", true);
            Tick(position, "chbxVSplit", true);
            Tick(Panel<LinePositionProperties>(dialog), "rbtnEnd", true);
            Tick(Panel<JoinLineFeatures>(dialog), "rbtnJoin", true);
            Tick(Panel<DividedHighways>(dialog), "chbxDividedHighways", true);
            Tick(Panel<AllowOverhang>(dialog), "chbxAllowOverhang", true);
            Num(Panel<AllowOverhang>(dialog), "nudOverhang", 50);
            WordSpacing words = Panel<WordSpacing>(dialog);
            Tick(words, "chbxSpreadWords", true);
            // In the word spacing panel, item 1 stores the value as typed, so 0.5 stays 0.5. In
            // the label spacing panel, item 0 divides by 2.54, so 2.54 becomes 1.0.
            Pick(words, "cbxUnits", 1);
            Num(words, "nudSpacing", 0.5m);
            LabelSpacing repeat = Panel<LabelSpacing>(dialog);
            Tick(repeat, "chbxSpreadWords", true);
            Pick(repeat, "cbxUnits", 0);
            Num(repeat, "nudSpacing", 2.54m);
            SetCommonPanels(dialog);

            // "Select..." opens the check list modally; a timer ticks the second class and accepts.
            AllowOverline overline = Panel<AllowOverline>(dialog);
            Tick(overline, "cbAllowOverline", true);
            Tick(overline, "radioButtonOverlineSelected", true);
            // The timer is started before the Select click, which doesn't return while the modal
            // list is open. It stops itself before acting, so it can't fire again once the form is
            // found.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is OverlineFeatureClassesDialog)
                    {
                        timer.Stop();
                        ((CheckedListBox)Ctl(form, "clbFeatureClasses")).SetItemChecked(1, true);
                        ((Button)Ctl(form, "btnOK")).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            ((Button)Ctl(overline, "btnSelectFeatureClasses")).PerformClick();
            Ok(dialog);

            ILinePlacementRule rule = (ILinePlacementRule)dialog.PlacementRule;
            Assert.True(!rule.PlaceAbove && rule.PlaceBelow && rule.PlaceVerticalSplit && !rule.PlaceMiddle);
            Assert.Equal(LineLabelAnchor.FeatureEnd, rule.LabelAnchor);
            Assert.True(rule.JoinFeatures && rule.DividedRoads);
            Assert.Equal(50, rule.OverhangAmount);
            Assert.Equal(0.5, rule.SpaceBetweenWords, 6);
            Assert.Equal(1, rule.SpaceBetweenWordsUnitHint);
            Assert.Equal(1.0, rule.SpaceBetweenLabelInstances, 6);
            Assert.True(rule.OverlineAllowed);
            // Only Street is in the list, the second of the two linear classes passed in Open.
            Assert.Equal(1, rule.OverlineFeatureClasses.Count);
            Assert.Equal("Street", rule.OverlineFeatureClasses.GetByIndex(0).FeatureClassName);
            AssertCommonPanels((IPlacementRule)rule);

            RuleProperties edit = Open(FeatureType.Line, (IPlacementRule)rule);
            // The overline choice is shown again when the saved rule is reopened.
            Assert.True(((RadioButton)Ctl(Panel<AllowOverline>(edit), "radioButtonOverlineSelected")).Checked);
            Tick(Panel<LinePlacementPosition>(edit), "rbtnCenter", true);
            Ok(edit);
            Assert.True(rule.PlaceMiddle);
        }

        [Fact]
        public void CreateAndEditAreaRule()
        {
            RuleProperties dialog = Open(FeatureType.Area, null);
            // Both panels carry check boxes with these names, and both are set the same way.
            foreach (Control panel in new Control[] { Panel<AreaPlacementPosition>(dialog), Panel<AreaPositionProperties>(dialog) })
            {
                Tick(panel, "chbxOutside", true);
                Tick(panel, "chbxBeyondBoundary", false);
                Tick(panel, "chbxAlongBoundary", true);
            }
            Tick(Panel<AreaPlacementPosition>(dialog), "chbxHorizontal", false);
            Tick(Panel<AreaPlacementPosition>(dialog), "chbxDominantAngle", true);
            Tick(Panel<MultilineJustification>(dialog), "rbtnLeft", true);
            SetCommonPanels(dialog);
            Ok(dialog);

            IAreaPlacementRule rule = (IAreaPlacementRule)dialog.PlacementRule;
            Assert.True(!rule.PlaceInside && rule.PlaceAtDominantAngle && rule.PlaceOutside && !rule.PlacePartiallyOutside && rule.PlaceAlongBoundary);
            Assert.Equal(Justification.Left, rule.MultilineJustification);
            AssertCommonPanels((IPlacementRule)rule);

            RuleProperties edit = Open(FeatureType.Area, (IPlacementRule)rule);
            ((TextBox)Ctl(edit, "tbRuleName")).Text = "Big lakes";
            Assert.Equal("Create", Ctl(edit, "btnOK").Text);
            Ok(edit);
            Assert.Equal("Big lakes", rule.Name);
        }

        [Fact]
        public void DefaultReloadsPanelsFromDefaultRule()
        {
            RuleProperties dialog = Open(FeatureType.Area, null);
            Tick(Panel<Leadering>(dialog), "cbAllowLeadering", true);
            // The answer is arranged before the Default click. Afterwards the dialog stays open,
            // and OK stores the Lakes rule's LeaderLabel, false, over the ticked box.
            Program.Tests.Components.Ui.AnswerMessageBox("OK");
            ((Button)Ctl(dialog, "btnDefault")).PerformClick();
            Assert.True(dialog.Visible);
            Ok(dialog);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.False(dialog.PlacementRule.LeaderLabel);
        }

        [Fact]
        public void TypedMaxLinesIsStored()
        {
            RuleProperties dialog = Open(FeatureType.Point, null);
            Tick(Panel<AllowStacking>(dialog), "cbxAllowStacking", true);
            // Sets the text rather than Value, checking that typed text reaches the rule on OK.
            Ctl(Panel<AllowStacking>(dialog), "nudLines").Text = "2";
            Ok(dialog);
            Assert.Equal(2, dialog.PlacementRule.NumberOfStackedLines);
        }

        // The name is found taken only on OK, where the validator is asked with the rule's own Guid.
        [Fact]
        public void CancelAfterAFailedOkLeavesTheRule()
        {
            // A fresh rule named Towns has its own Guid, so the validator finds the setup's Towns
            // under a different Guid and refuses the name.
            IPlacementRule rule = PlacementRule.GetNewPlacementRule(FeatureType.Point);
            rule.Name = "Towns";
            rule.Description = "old";
            RuleProperties dialog = Open(FeatureType.Point, rule);
            Ctl(dialog, "tbRuleDescription").Text = "new";
            Tick(Panel<Leadering>(dialog), "cbAllowLeadering", true);
            Program.Tests.Components.Ui.AnswerMessageBox("OK");
            Ok(dialog);
            // The failed OK leaves the dialog open with the error on the name box.
            Assert.Equal("Name taken", NameError(dialog));
            ((Button)Ctl(dialog, "btnCancel")).PerformClick();
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            // Cancel after the refusal keeps the rule as it was: neither the description nor
            // leadering was written to it.
            Assert.Equal("old", rule.Description);
            Assert.False(rule.LeaderLabel);
        }

        private static string NameError(RuleProperties dialog)
        {
            // Reads the dialog's private errors field by reflection; GetError returns an empty
            // string when the control has no error.
            ErrorProvider errors = (ErrorProvider)typeof(RuleProperties).GetField("errors", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
            return errors.GetError(Ctl(dialog, "tbRuleName"));
        }

        [Theory]
        [InlineData("", "The rule name cannot be empty.")]
        [InlineData("Main!roads", "A rule name may contain only letters, digits, spaces, hyphens and underscores.")]
        [InlineData("towns", "Name taken")]
        [InlineData("Main roads_2-b", "")]
        public void RuleNameIsChecked(string name, string error)
        {
            RuleProperties dialog = Open(FeatureType.Point, null);
            ((TextBox)Ctl(dialog, "tbRuleName")).Text = name;
            // Typed names are checked at once, without OK. "towns" is taken by Towns, since name
            // lookup ignores case.
            Assert.Equal(error, NameError(dialog));
            // OK is enabled only when the name has no error.
            Assert.Equal(error == "", Ctl(dialog, "btnOK").Enabled);
            dialog.Close();
        }

        [Theory]
        [InlineData(FeatureType.Point, "no position")]
        [InlineData(FeatureType.Point, "offsets reversed")]
        [InlineData(FeatureType.Line, "no offset side")]
        [InlineData(FeatureType.Area, "no area position")]
        [InlineData(FeatureType.Area, "no area position, leader lines")]
        public void PanelValidationGatesOk(FeatureType featureType, string change)
        {
            RuleProperties dialog = Open(featureType, null);
            // Only the leader-lines case expects OK to be enabled.
            bool valid = false;
            switch (change)
            {
                case "no position":
                    ((Button)Ctl(Panel<PointPlacementPosition>(dialog), "btnClearAll")).PerformClick();
                    break;
                case "offsets reversed":
                    // 0.01 is expected to fall below the minimum offset.
                    Num(Panel<PointPlacementPosition>(dialog), "nudPointMaxOffset", 0.01m);
                    break;
                case "no offset side":
                    Tick(Panel<LinePlacementPosition>(dialog), "rbtnOffset", true);
                    foreach (string box in new[] { "chbxAbove", "chbxBelow", "chbxVSplit" })
                        Tick(Panel<LinePlacementPosition>(dialog), box, false);
                    break;
                default:
                    // With every area position cleared, the leadering box decides whether OK is
                    // enabled.
                    foreach (string box in new[] { "chbxHorizontal", "chbxDominantAngle", "chbxOutside", "chbxBeyondBoundary", "chbxAlongBoundary" })
                        Tick(Panel<AreaPlacementPosition>(dialog), box, false);
                    valid = change.EndsWith("leader lines");
                    Tick(Panel<Leadering>(dialog), "cbAllowLeadering", valid);
                    Tick(Panel<AreaPlacementPosition>(dialog), "chbxOutside", false);
                    break;
            }
            Assert.Equal(valid, Ctl(dialog, "btnOK").Enabled);
            dialog.Close();
        }
    }
}
