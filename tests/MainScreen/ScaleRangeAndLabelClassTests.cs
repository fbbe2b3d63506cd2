/*
 * Tests the main labeling setup dialog's Scale Range button, its label class add, rename and
 * delete buttons, and the config flags that hide those groups. Each test builds a setup, opens the
 * dialog, selects a grid row by name and presses a button. Modal runs that press together with
 * steps that answer the dialogs it opens, such as filling a text box or noting a message box.
 * Results are checked on the model objects and on the grid rows. Note fills a list that the test
 * asserts against once the steps have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui;
using SeldeVik.LabelingSetupGui.Interfaces;
using Xunit;

namespace Program.Tests.MainScreen
{
    // The Scale Range button and the label class group (add, delete, rename) of the main screen,
    // with the helpers of the main screen tests.
    public partial class LabelingSetupDialogTests
    {
        // A step that notes the text of the message box on top and presses its OK.
        static Func<bool> Note(List<string> said)
        {
            // The step returns false and changes nothing when the top form is missing or is not a
            // MessageBoxForm, so it reports that it did not apply.
            return () =>
            {
                Form f = Top();
                if (f == null || f.GetType().Name != "MessageBoxForm")
                    return false;
                // The text is read from the non-public msgbox_text field by reflection; if that
                // field were absent, GetField would return null and GetValue would throw.
                said.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                // First throws InvalidOperationException when the box has no button whose text is
                // OK.
                All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                return true;
            };
        }

        /// <summary>
        /// Builds a step for a dialog of type T that puts text into the named text box and then
        /// confirms the dialog through Ok.
        /// </summary>
        static Func<bool> Type<T>(string box, string text) where T : Form
        {
            return On<T>(d =>
            {
                Find<TextBox>(d, box).Text = text;
                Ok(d);
            });
        }

        /// <summary>
        /// The click is deferred, so it can be passed to Modal as the opening action or run at once
        /// with a trailing ().
        /// </summary>
        static Action Press(Form f, string button)
        {
            return () => Find<Button>(f, button).PerformClick();
        }

        [Fact]
        public void ScaleRangeReachesTheLabelClasses()
        {
            LabelingSetup setup = Setup();
            IFeatureClasses roads = setup.Layers.GetByIndex(0).FeatureClasses;
            ILabelClass highwayName = roads.GetByIndex(0).LabelClasses.GetByIndex(0);
            // Only the first label class gets a minimum of 1000 with Applied set to 1, while the
            // second keeps its defaults, so the test can tell which values the dialog changes.
            highwayName.LabelInScaleRange.MinScale = 1000;
            highwayName.LabelInScaleRange.Applied = 1;
            var shown = new List<string>();
            LabelingSetupDialog f = Open(setup);
            // Roads is a row above both label classes, so the range entered in the dialog reaches
            // both of them.
            Select(f, "Roads");

            Modal(Press(f, "btnScaleRange"), On<ScaleRangeDialog>(d =>
            {
                shown.Add(Find<TextBox>(d, "tbMinScale").Text);
                shown.Add(Find<TextBox>(d, "tbMaxScale").Text);
                Find<TextBox>(d, "tbMaxScale").Text = "50000";
                Ok(d);
            }));
            ScaleRange highway = highwayName.LabelInScaleRange;
            ScaleRange street = roads.GetByIndex(1).LabelClasses.GetByIndex(0).LabelInScaleRange;
            // The dialog opened on the first label class's stored range, with its minimum shown as
            // undefined.
            Assert.Equal(new[] { "undefined", "10000000000" }, shown);
            // Only the maximum changes: the minima stay 1000 and 0 and both maxima become 50000.
            Assert.Equal(new[] { 1000.0, 50000, 0, 50000 }, new[] { highway, street }.SelectMany(r => new[] { r.MinScale, r.MaxScale }));
            Assert.Equal(new[] { 1, 0 }, new[] { highway.Applied, street.Applied });
            // The scale cell tooltip shows minimum and maximum with two decimals, for example 0
            // and 50000 give 0.00-50000.00.
            Assert.Equal("0.00-50000.00", Node(f, "Street name").Cells[LabelingSetupDialog.CN_LABEL_IN_SCALE_RANGE].ToolTipText);
        }

        [Fact]
        public void LabelClassesAreAddedRenamedAndDeleted()
        {
            LabelingSetup setup = Setup();
            IFeatureClasses roads = setup.Layers.GetByIndex(0).FeatureClasses;
            ILabelClass town = setup.Layers.GetByIndex(1).DefaultFeatureClass.LabelClasses.GetByIndex(0);
            LabelingSetupDialog f = Open(setup);

            Select(f, "Streets");
            // A label class added under the Streets feature class becomes the grid's current row.
            Modal(Press(f, "btnAddLabelClass"), Type<LabelClassNameDialog>("tbName", "Street number"));
            Assert.Same(Node(f, "Street number"), Grid(f).CurrentRow);
            Select(f, "Town name");
            Modal(Press(f, "btnRenameLabelClass"), Type<LabelClassNameDialog>("tbName", "Town label"));
            Select(f, "Highway name");
            // Delete opens no dialog here, so Modal gets only the click.
            Modal(Press(f, "btnDeleteLabelClass"));

            ILabelClasses streets = roads.GetByIndex(1).LabelClasses;
            Assert.Equal(new[] { "Street name", "Street number" }, Enumerable.Range(0, streets.Count).Select(i => streets.GetByIndex(i).Name));
            // The new class takes Line as its feature type, the same as the Streets feature class
            // it was added to.
            Assert.Equal(FeatureType.Line, streets.GetByIndex(1).FeatureType);
            Assert.Equal("Town label", town.Name);
            Assert.Equal("Town label", Value(f, "Town label", LabelingSetupDialog.CN_NAME));
            // Deleting the only class of the first feature class leaves that class list empty and
            // its Highways node without children.
            Assert.Equal(0, roads.GetByIndex(0).LabelClasses.Count);
            Assert.Empty(Node(f, "Highways").Nodes);
        }

        [Fact]
        public void RenameLeavesTheParentRowsNames()
        {
            LabelingSetupDialog f = Open(Setup());

            // The node is taken before the rename so that the same object's ancestors can be
            // checked afterwards.
            TreeGridNode node = Node(f, "Highway name");
            Select(f, "Highway name");
            Modal(Press(f, "btnRenameLabelClass"), Type<LabelClassNameDialog>("tbName", "Highway title"));

            Assert.Equal(new[] { "Highways", "Roads", "Transport" }, new[] { node.Parent, node.Parent.Parent, node.Parent.Parent.Parent }
                .Select(n => n.Cells[LabelingSetupDialog.CN_NAME].Value));
        }

        [Fact]
        public void CancelUndoesScaleRangeAndLabelClassEdits()
        {
            LabelingSetup setup = Setup();
            // The serialized text before any edit is the baseline that Cancel must restore.
            string before = setup.Serialize();

            // Show(0) opens the dialog, and the steps answer each form in order: a scale range
            // edit, an add, a rename and a delete, then Cancel.
            Modal(() => setup.Show(0),
                On<LabelingSetupDialog>(d => { Select(d, "Highway name"); Press(d, "btnScaleRange")(); }),
                Type<ScaleRangeDialog>("tbMinScale", "500"),
                On<LabelingSetupDialog>(d => { Select(d, "Streets"); Press(d, "btnAddLabelClass")(); }),
                Type<LabelClassNameDialog>("tbName", "Street number"),
                On<LabelingSetupDialog>(d => { Select(d, "Town name"); Press(d, "btnRenameLabelClass")(); }),
                Type<LabelClassNameDialog>("tbName", "Town label"),
                On<LabelingSetupDialog>(d =>
                {
                    Select(d, "Highway name");
                    Press(d, "btnDeleteLabelClass")();
                    Press(d, "btnCancel")();
                }));
            Assert.Equal(before, setup.Serialize());
            // A minimum of 0 shows that the 500 typed into the scale range dialog was not kept.
            Assert.Equal(0, setup.Layers.GetByIndex(0).FeatureClasses.GetByIndex(0).LabelClasses.GetByIndex(0).LabelInScaleRange.MinScale);
        }

        [Fact]
        public void LabelClassAndScaleRangeRefuseOtherCases()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);
            var said = new List<string>();

            Select(f, "Roads");
            Modal(Press(f, "btnAddLabelClass"), Note(said));
            Select(f, "Transport");
            Modal(Press(f, "btnAddLabelClass"), Note(said));
            Modal(Press(f, "btnDeleteLabelClass"), Note(said));
            Modal(Press(f, "btnRenameLabelClass"), Note(said));
            Select(f, "Highways");
            // Highway name already exists under Highways, so the name dialog is confirmed and then
            // the duplicate message is noted.
            Modal(Press(f, "btnAddLabelClass"), Type<LabelClassNameDialog>("tbName", "Highway name"), Note(said));
            Select(f, "Highway name");
            // After the message about the invalid number the scale range dialog is still open, so
            // the last step cancels it.
            Modal(Press(f, "btnScaleRange"), Type<ScaleRangeDialog>("tbMinScale", "small"), Note(said),
                On<ScaleRangeDialog>(d => Press(d, "btnCancel")()));

            // The six messages match, in order, the six Note steps above.
            Assert.Equal(new[]
            {
                "Select one layer or feature class to add a label class to.",
                "Label classes can only be added to a layer or a feature class.",
                "The selected row is not a label class.",
                "The selected row is not a label class.",
                "A label class with this name already exists.",
                "The scale is not a valid number.",
            }, said);
            // The refused duplicate leaves the first feature class with its single label class.
            Assert.Equal(1, setup.Layers.GetByIndex(0).FeatureClasses.GetByIndex(0).LabelClasses.Count);
        }

        [Fact]
        public void ScaleRangeAndLabelClassGroupsHideWithTheirConfig()
        {
            LabelingSetup setup = Setup();
            MainScreenPropertiesConfig config = setup.MyLabelingSetupDialog.LabelingSetupConfig.MainScreenPropertiesConfig;
            // Both flags are set before the dialog is opened, and the checks below read the
            // controls of the opened dialog.
            config.ScaleRangePropertiesConfig.ShowControlGroup = false;
            config.MultipleLabelClassPropertiesConfig.ShowControlGroup = false;
            LabelingSetupDialog f = Open(setup);

            Assert.False(Find<Button>(f, "btnScaleRange").Visible);
            Assert.False(Find<Panel>(f, "pnlLabelClasses").Visible);
        }
    }
}
