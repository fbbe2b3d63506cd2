/*
 * Opens the main labeling screen on a setup built by Setup (a bucket, three layers, five label
 * classes and four placement rules) and checks the grid's tree, what parent rows show for their
 * children, the confirmations it raises, its sub-dialogs, and what OK, Cancel and Serialize leave
 * in the setup. Grid input goes through the grid's protected handlers, called by reflection, or
 * through its editing combo, and each action is followed by Pump so that posted messages run. Any
 * code that shows a modal form runs inside Modal. Its On and Press steps act only when the top
 * form matches, and are otherwise retried by the next timer tick. The constructor writes a
 * temporary expression builder config, and Dispose deletes it after disposing every form of this
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;
using SeldeVik.LabelingSetupGui;
using SeldeVik.LabelingSetupGui.Interfaces;
using Xunit;

namespace Program.Tests.MainScreen
{
    // The main labeling screen (LabelingSetupDialog) as a host opens it through LabelingSetup.
    // Modal dialogs are driven by steps that a timer runs inside their message loops.
    public partial class LabelingSetupDialogTests : IDisposable
    {
        /// <summary>
        /// Normalized to exactly one trailing slash.
        /// </summary>
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// One temporary file per test instance; the constructor gives it a bare root element.
        /// </summary>
        readonly string m_builderConfig = Path.GetTempFileName();

        public LabelingSetupDialogTests()
        {
            File.WriteAllText(m_builderConfig, "<ExpressionBuilderConfig />");
        }

        // The forms of this thread (the screen and the dialogs it opened).
        static List<Form> Forms()
        {
            // ToList takes a copy, so callers can dispose forms while looping, since disposing
            // removes a form from OpenForms.
            return Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList();
        }

        public void Dispose()
        {
            foreach (Form f in Forms())
                f.Dispose();
            File.Delete(m_builderConfig);
        }

        // A bucket with a line layer of two feature classes, a point layer without feature classes
        // and a mixed layer whose paths have no type yet.
        LabelingSetup Setup(ILabelingSetup setup = null, string prefix = "", bool areaDefault = true)
        {
            // When the setup of a multi-map entry is passed in, the final as-cast may return null;
            // the tests that do this ignore the returned value.
            setup = setup ?? new LabelingSetup();
            setup.GuiConfigPath = Folder + "LabelingSetupGuiConfig.xml";
            setup.ExpressionBuilderConfigPath = m_builderConfig;
            setup.HelpFolderPath = Folder;
            setup.SymbolParserDllFolderPath = Folder;
            setup.DefaultSymbolFilePath = Folder + "symbols/sample.lsf";
            setup.TextExpressionValidator = new DummyExpressionValidator { MyResult = true };
            setup.SymbolExpressionValidator = new DummyExpressionValidator { MyResult = true };
            setup.FontSizeGranularity = 0.5;
            setup.GuiConfigVerificationPublicKey = "";
            ((IPointPlacementRule)setup.PlacementRules.Add("Point default", FeatureType.Point, false)).Positions = "2";
            ((ILinePlacementRule)setup.PlacementRules.Add("Line default", FeatureType.Line, false)).PlaceAbove = true;
            ((IAreaPlacementRule)setup.PlacementRules.Add("Area default", FeatureType.Area, false)).PlaceInside = true;
            ((ILinePlacementRule)setup.PlacementRules.Add("Road names", FeatureType.Line, false)).PlaceMiddle = true;
            setup.SetDefaultPlacementRuleName(FeatureType.Point, "Point default");
            setup.SetDefaultPlacementRuleName(FeatureType.Line, "Line default");
            // With areaDefault false, Area has no default rule, which is the case
            // RulesShowWithoutADefaultRuleForEachType covers.
            if (areaDefault)
                setup.SetDefaultPlacementRuleName(FeatureType.Area, "Area default");

            // The prefix keeps the rows of the two maps in the map selector test apart.
            ILayer roads = setup.Layers.Add(prefix + "Roads");
            roads.DefaultFeatureType = FeatureType.Line;
            IFeatureClass highways = roads.FeatureClasses.Add("Highways");
            // Only Highways is an obstacle, so Roads shows the mixed value -1 in the obstacle
            // column.
            highways.IsObstacle = true;
            LabelClass(highways, "Highway name", FeatureType.Line, "Road names", 2);
            LabelClass(roads.FeatureClasses.Add("Streets"), "Street name", FeatureType.Line, "Line default", 6);
            ((Layers)setup.Buckets.Add(prefix + "Transport").Layers).AddExisting(roads);
            ILayer towns = setup.Layers.Add(prefix + "Towns");
            towns.DefaultFeatureType = FeatureType.Point;
            LabelClass(towns.DefaultFeatureClass, "Town name", FeatureType.Point, "Point default", 1);
            ILayer places = setup.Layers.Add(prefix + "Places");
            LabelClass(places.FeatureClasses.Add("Buildings"), "Building name", FeatureType.Point, "Point default", 5);
            // A Mixed label class with no rule; ShouldLabel therefore ends up false.
            LabelClass(places.FeatureClasses.Add("Paths"), "Path name", FeatureType.Mixed, null, 7);
            return setup as LabelingSetup;
        }

        static void LabelClass(IFeatureClass featureClass, string name, FeatureType type, string rule, int priority)
        {
            ILabelClass labelClass = featureClass.LabelClasses.Add(name);
            labelClass.FeatureType = type;
            labelClass.LabelingRuleName = rule;
            labelClass.ShouldLabel = rule != null;
            labelClass.Priority = priority;
            labelClass.LabelStyle.TextExpression = "[NAME]";
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Unlike a first-match lookup, Single throws when no control or several controls share
            // the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        static TreeGridView Grid(Form f)
        {
            return Find<TreeGridView>(f, "tgvSetup");
        }

        static IEnumerable<TreeGridNode> All(IEnumerable<TreeGridNode> nodes)
        {
            // Flattens the tree depth-first, with each parent coming before its children.
            return nodes.SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        // The row of that name, shown (its parents expanded).
        static TreeGridNode Node(Form f, string name)
        {
            // Names have to be unique across the whole tree. The loop expands each parent while
            // its Level is above 0, so the returned row is visible.
            TreeGridNode node = All(Grid(f).Nodes).Single(n => (string)n.Cells[0].Value == name);
            for (TreeGridNode p = node.Parent; p.Level > 0; p = p.Parent)
                p.Expand();
            return node;
        }

        static object Value(Form f, string name, int column)
        {
            return Node(f, name).Cells[column].Value;
        }

        static void Pump()
        {
            // Several passes let messages posted by earlier handlers run as well.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        static LabelingSetupDialog Open(LabelingSetup setup)
        {
            // The setup's own dialog, shown modelessly so the test keeps control.
            LabelingSetupDialog dialog = setup.MyLabelingSetupDialog;
            dialog.Show();
            Pump();
            return dialog;
        }

        static void Invoke(object target, string method, params object[] args)
        {
            // The parameter types come from the runtime types of the arguments, so the arguments
            // cannot be null, and the overload has to match them exactly.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        // A click on a row's check box, as the grid reports it.
        static void Click(Form f, string name, int column)
        {
            // The arguments carry the column and the row's index, as the grid gives them for a
            // click on a check box cell.
            Invoke(Grid(f), "OnCellContentClick", new DataGridViewCellEventArgs(column, Node(f, name).RowIndex));
            Pump();
        }

        // Picks the item with the text in a row's combo cell and leaves the cell.
        static void Pick(Form f, string name, int column, string text)
        {
            TreeGridView grid = Grid(f);
            // Entering edit mode makes EditingControl the cell's combo. The item is chosen by its
            // displayed text, which has to be unique, and EndEdit commits it to the cell.
            grid.CurrentCell = Node(f, name).Cells[column];
            grid.BeginEdit(false);
            ComboBox combo = (ComboBox)grid.EditingControl;
            combo.SelectedIndex = Enumerable.Range(0, combo.Items.Count).Single(i => combo.GetItemText(combo.Items[i]) == text);
            grid.EndEdit();
            Pump();
        }

        static void Select(Form f, string name)
        {
            Grid(f).CurrentCell = Node(f, name).Cells[0];
            Pump();
        }

        static Form Top()
        {
            // The visible form opened last is taken as the one on top.
            return Forms().LastOrDefault(f => f.Visible);
        }

        // A step that acts on the top form once it is a T.
        static Func<bool> On<T>(Action<T> act) where T : Form
        {
            // Returning false tells Modal that the form is not up yet, so the same step is tried
            // again.
            return () =>
            {
                T f = Top() as T;
                if (f == null)
                    return false;
                act(f);
                return true;
            };
        }

        // A step that presses a button of the confirmation or message box on top.
        static Func<bool> Press(string text)
        {
            return () =>
            {
                Form f = Top();
                // The dialog types are matched by name.
                if (f == null || (f.GetType().Name != "WarningConfirmationForm" && f.GetType().Name != "MessageBoxForm"))
                    return false;
                // Mnemonic ampersands are stripped, so "&Yes" matches "Yes". If no button matches,
                // the click throws, and Modal reports that as a failed step.
                Button button = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
                button.PerformClick();
                return true;
            };
        }

        static IEnumerable<Control> All(Control c)
        {
            // Walks every nested control, depth-first.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        // Runs modal code while timers run the steps, in order, inside its message loops. A timer
        // does not tick again while its handler is inside a nested dialog, so each step first
        // arms a new timer for the steps after it.
        static void Modal(Action show, params Func<bool>[] steps)
        {
            // next is the index of the next step to run. waits counts failed attempts across all
            // steps together and is not reset per step.
            int next = 0, waits = 0;
            Exception failure = null;
            var timers = new List<Timer>();
            EventHandler tick = null;
            Action arm = () =>
            {
                var timer = new Timer { Interval = 50 };
                timer.Tick += tick;
                timers.Add(timer);
                timer.Start();
            };
            // Each timer stops on its first tick, so it runs at most once.
            tick = (sender, e) =>
            {
                ((Timer)sender).Stop();
                // Once every step has run or one has failed, further ticks do nothing.
                if (next >= steps.Length || failure != null)
                    return;
                int step = next++;
                // Armed before the step runs, so a step that opens a nested modal loop still
                // leaves a timer ticking inside it.
                arm();
                try
                {
                    if (!steps[step]())
                    {
                        // Moving next back makes the timer just armed retry this step.
                        next = step;
                        // At 50 ms a tick, 100 misses is about five seconds of waiting in total.
                        if (++waits > 100)
                            throw new TimeoutException("step " + step + " found no dialog to act on");
                    }
                }
                catch (Exception x)
                {
                    failure = x;
                    // Modal forms are closed newest first, so the nested loops unwind and show
                    // returns.
                    foreach (Form f in Forms().Where(f => f.Modal).Reverse())
                        f.Close();
                }
            };
            // The first timer exists before show starts the modal loop.
            arm();
            try
            {
                show();
                Pump();
            }
            finally
            {
                // Runs even when show throws, so no timer is left ticking into later tests.
                timers.ForEach(t => t.Dispose());
            }
            if (failure != null)
                throw new Exception("step failed", failure);
            // Checks that every step ran, not just that none failed.
            Assert.Equal(steps.Length, next);
        }

        static void Ok(Form f)
        {
            Find<Button>(f, "btnOK").PerformClick();
        }

        [Fact]
        public void ShowsTheSetupAsATree()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);

            // The top-level order checked is Transport, Towns, Places.
            Assert.Equal(new[] { "Transport", "Towns", "Places" }, Grid(f).Nodes.Select(n => n.Cells[0].Value));
            Assert.Equal(new[] { "Roads" }, Node(f, "Transport").Nodes.Select(n => n.Cells[0].Value));
            Assert.Equal(new[] { "Highways", "Streets" }, Node(f, "Roads").Nodes.Select(n => n.Cells[0].Value));
            // A layer without feature classes shows its default feature class's label classes.
            Assert.Same(setup.Layers.GetByIndex(1).DefaultFeatureClass.LabelClasses.GetByIndex(0), Node(f, "Towns").Nodes.Single().Tag);
            // A row's Tag holds the model object it shows.
            Assert.Same(setup.Layers.GetByIndex(0), Node(f, "Roads").Tag);
            Assert.False(Find<Panel>(f, "pnlMap").Visible);
        }

        [Fact]
        public void LayersOpenCollapsedAndExpand()
        {
            LabelingSetupDialog f = Open(Setup());
            int rows = Grid(f).Rows.Count;

            // Node also expands Transport, and Roads itself starts collapsed.
            Assert.False(Node(f, "Roads").IsExpanded);
            Node(f, "Roads").Expand();
            // Four more rows appear under Roads, and collapsing brings the count back to where it
            // started.
            Assert.Equal(rows + 4, Grid(f).Rows.Count);
            Node(f, "Roads").Collapse();
            Assert.Equal(rows, Grid(f).Rows.Count);
        }

        [Fact]
        public void ParentRowsShowWhatTheirChildrenShare()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);

            // The children's rules (Road names and Line default) differ, so the layer shows no
            // rule.
            Assert.Null(Value(f, "Roads", LabelingSetupDialog.CN_RULE));
            Assert.Equal(setup.PlacementRules.GetByName("Road names", false).Guid, Value(f, "Highways", LabelingSetupDialog.CN_RULE));
            // Both label classes are labeled, so Roads shows 1. Only Highways is an obstacle, so
            // the obstacle column shows -1.
            Assert.Equal(1, Value(f, "Roads", LabelingSetupDialog.CN_IS_LABELED));
            Assert.Equal(-1, Value(f, "Roads", LabelingSetupDialog.CN_IS_OBSTACLE));
            // A label class row has no obstacle value.
            Assert.Null(Value(f, "Highway name", LabelingSetupDialog.CN_IS_OBSTACLE));
            // Priorities 2 and 6 differ, so the bucket shows none.
            Assert.Null(Value(f, "Transport", LabelingSetupDialog.CN_PRIORITY));
        }

        [Fact]
        public void FeatureTypeChangesUnderAMixedLayer()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);

            // Towns is a Point layer, so its label class type is fixed. Path name sits under
            // Places, which has no type, so it can change.
            Assert.True(Node(f, "Town name").Cells[LabelingSetupDialog.CN_FEATURE_TYPE].ReadOnly);
            Pick(f, "Path name", LabelingSetupDialog.CN_FEATURE_TYPE, "Line");
            // Picking Line moves the row to the Line default rule.
            Assert.Equal(setup.PlacementRules.GetByName("Line default", false).Guid, Value(f, "Path name", LabelingSetupDialog.CN_RULE));
            Ok(f);

            ILayer places = setup.Layers.GetByIndex(2);
            Assert.Equal(FeatureType.Line, places.FeatureClasses.GetByIndex(1).LabelClasses.GetByIndex(0).FeatureType);
            // The layer shows Mixed, which OK does not write over its children's types.
            Assert.Equal(FeatureType.Point, places.FeatureClasses.GetByIndex(0).LabelClasses.GetByIndex(0).FeatureType);
        }

        [Fact]
        public void LabellingAndObstacleOfALayerGoToItsChildren()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);

            // Each change to a parent raises a confirmation, and "Yes" applies it to the children.
            Modal(() => Click(f, "Roads", LabelingSetupDialog.CN_IS_LABELED), Press("Yes"));
            Modal(() => Click(f, "Roads", LabelingSetupDialog.CN_IS_OBSTACLE), Press("Yes"));
            Assert.Equal(new object[] { 0, 0, 0, 0 }, new[] { "Highways", "Highway name", "Streets", "Street name" }
                .Select(n => Value(f, n, LabelingSetupDialog.CN_IS_LABELED)));
            // The obstacle cell went from mixed (-1) to on, so Streets turns on.
            Assert.Equal(1, Value(f, "Streets", LabelingSetupDialog.CN_IS_OBSTACLE));
            Ok(f);

            IFeatureClasses roads = setup.Layers.GetByIndex(0).FeatureClasses;
            Assert.False(roads.GetByIndex(0).LabelClasses.GetByIndex(0).ShouldLabel || roads.GetByIndex(1).LabelClasses.GetByIndex(0).ShouldLabel);
            Assert.True(roads.GetByIndex(0).IsObstacle && roads.GetByIndex(1).IsObstacle);
        }

        [Fact]
        public void RowsThatCannotBeLabelledStayOffAndTheUserIsTold()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);

            // "Yes" confirms the change. The following "OK" dismisses the message saying that Path
            // name, which is Mixed with no rule, stays unlabeled.
            Modal(() => Click(f, "Places", LabelingSetupDialog.CN_IS_LABELED), Press("Yes"), Press("OK"));
            // Building name is labeled and Path name is not, so Places stays mixed.
            Assert.Equal(new object[] { -1, 1, 0 }, new[] { "Places", "Building name", "Path name" }
                .Select(n => Value(f, n, LabelingSetupDialog.CN_IS_LABELED)));
            Ok(f);

            Assert.False(setup.Layers.GetByIndex(2).FeatureClasses.GetByIndex(1).LabelClasses.GetByIndex(0).ShouldLabel);
        }

        [Fact]
        public void AChildThatDiffersClearsItsParents()
        {
            LabelingSetupDialog f = Open(Setup());

            // Setting Streets as an obstacle makes both children obstacles, so the parents show 1.
            Click(f, "Streets", LabelingSetupDialog.CN_IS_OBSTACLE);
            Assert.Equal(1, Value(f, "Roads", LabelingSetupDialog.CN_IS_OBSTACLE));
            Assert.Equal(1, Value(f, "Transport", LabelingSetupDialog.CN_IS_OBSTACLE));
            // Clearing Highways leaves the two children different, so both parents show -1.
            Click(f, "Highways", LabelingSetupDialog.CN_IS_OBSTACLE);
            Assert.Equal(-1, Value(f, "Roads", LabelingSetupDialog.CN_IS_OBSTACLE));
            Assert.Equal(-1, Value(f, "Transport", LabelingSetupDialog.CN_IS_OBSTACLE));
        }

        [Fact]
        public void AnsweringNoRollsTheRowsBack()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);

            // Answering "No" leaves the parent and its children as they were.
            Modal(() => Click(f, "Roads", LabelingSetupDialog.CN_IS_LABELED), Press("No"));
            Assert.Equal(1, Value(f, "Roads", LabelingSetupDialog.CN_IS_LABELED));
            Assert.Equal(1, Value(f, "Street name", LabelingSetupDialog.CN_IS_LABELED));
            // This first pick raises no prompt, since it runs outside Modal.
            Pick(f, "Path name", LabelingSetupDialog.CN_FEATURE_TYPE, "Point");
            // "Cancel" on the type change restores both the type and the rule that came with it.
            Modal(() => Pick(f, "Path name", LabelingSetupDialog.CN_FEATURE_TYPE, "Line"), Press("Cancel"));
            Assert.Equal(FeatureType.Point, Value(f, "Path name", LabelingSetupDialog.CN_FEATURE_TYPE));
            Assert.Equal(setup.PlacementRules.GetByName("Point default", false).Guid, Value(f, "Path name", LabelingSetupDialog.CN_RULE));
        }

        [Fact]
        public void NoWithDoNotPromptAgainIsAskedAgain()
        {
            LabelingSetupDialog f = Open(Setup());
            try
            {
                Modal(() => Click(f, "Roads", LabelingSetupDialog.CN_IS_LABELED), On<WarningConfirmationForm>(w =>
                {
                    // Ticking "do not prompt again" while answering No has to leave the next click
                    // still prompting, otherwise Press("No") would find no form and time out.
                    Find<CheckBox>(w, "chbxStopPrompting").Checked = true;
                    Find<Button>(w, "btnConfirmWarningNo").PerformClick();
                }));
                Modal(() => Click(f, "Roads", LabelingSetupDialog.CN_IS_LABELED), Press("No"));
                Assert.Equal(1, Value(f, "Street name", LabelingSetupDialog.CN_IS_LABELED));
            }
            finally
            {
                // Removes the value that the checkbox may have stored under HKCU, so later tests
                // are prompted again.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\SeldeVik LabelManager", true))
                    if (key != null)
                        key.DeleteValue("SuppressInheritanceWarning", false);
            }
        }

        [Fact]
        public void ARuleNotFoundTurnsOnlyItsOwnCellRed()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);
            // The pick makes Street name reference a rule, and the next line renames it in the
            // model to a name that no rule has.
            Pick(f, "Street name", LabelingSetupDialog.CN_RULE, "Road names");
            setup.Layers.GetByIndex(0).FeatureClasses.GetByIndex(1).LabelClasses.GetByIndex(0).LabelingRuleName = "Gone";

            // The screen's rule column loads the row again, as when the screen opens.
            var handlers = (ILabelingTreeGridCellHandler[])typeof(LabelingSetupDialog).GetField("m_handlers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            handlers[LabelingSetupDialog.CN_RULE].LoadValue(Node(f, "Street name"));
            Assert.Equal(Color.Red, Node(f, "Street name").Cells[LabelingSetupDialog.CN_RULE].InheritedStyle.ForeColor);
            // Only the reloaded cell turns red; the other rows and the grid's default style do
            // not.
            Assert.NotEqual(Color.Red, Node(f, "Highway name").Cells[LabelingSetupDialog.CN_RULE].InheritedStyle.ForeColor);
            Assert.NotEqual(Color.Red, Grid(f).DefaultCellStyle.ForeColor);
        }

        [Fact]
        public void RulesShowWithoutADefaultRuleForEachType()
        {
            LabelingSetupDialog f = Open(Setup(areaDefault: false));
            // Even without a default rule for Area, an existing rule still shows by name.
            Assert.Equal("Road names", Node(f, "Highway name").Cells[LabelingSetupDialog.CN_RULE].FormattedValue);
        }

        [Fact]
        public void RuleAndPriorityArePicked()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);
            string roadNames = setup.PlacementRules.GetByName("Road names", false).Guid;

            Pick(f, "Street name", LabelingSetupDialog.CN_RULE, "Road names");
            // Priorities are listed as two-digit text.
            Pick(f, "Street name", LabelingSetupDialog.CN_PRIORITY, "02");
            // After both picks the two Roads children share a rule and a priority, so the layer
            // now shows them.
            Assert.Equal(roadNames, Value(f, "Roads", LabelingSetupDialog.CN_RULE));
            Assert.Equal(2, Value(f, "Roads", LabelingSetupDialog.CN_PRIORITY));
            Ok(f);

            ILabelClass street = setup.Layers.GetByIndex(0).FeatureClasses.GetByIndex(1).LabelClasses.GetByIndex(0);
            Assert.Equal("Road names", street.LabelingRuleName);
            Assert.Equal(2, street.Priority);
        }

        [Fact]
        public void AHeaderClickSortsWithinEachParent()
        {
            LabelingSetupDialog f = Open(Setup());
            TreeGridView grid = Grid(f);

            // Column index -1 is the header. The top-level rows come out sorted, while Roads stays
            // under Transport.
            Invoke(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(LabelingSetupDialog.CN_NAME, -1, 0, 0,
                new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal(new[] { "Places", "Towns", "Transport", "Roads" },
                grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void ASortedScreenReopensInTheOrderOfItsArrow()
        {
            LabelingSetup setup = Setup();
            object[] rows = null;
            // Three layers with no label classes, and so no priority.
            for (int i = 1; i <= 3; i++)
                setup.Layers.Add("Empty " + i);

            // The first opening sorts by priority and keeps it with OK; the second reads the order
            // and cancels.
            Modal(() => setup.Show(0), On<LabelingSetupDialog>(d =>
            {
                Invoke(Grid(d), "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(LabelingSetupDialog.CN_PRIORITY, -1, 0, 0,
                    new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                Ok(d);
            }));
            Modal(() => setup.Show(0), On<LabelingSetupDialog>(d =>
            {
                rows = Grid(d).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray();
                Find<Button>(d, "btnCancel").PerformClick();
            }));
            // The rows without a common priority keep their tree order.
            Assert.Equal(new[] { "Transport", "Roads", "Places", "Empty 1", "Empty 2", "Empty 3", "Towns" }, rows);
        }

        [Fact]
        public void RuleDialogCreatesAndEditsRules()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);
            var okEnabled = new List<bool>();
            Select(f, "Town name");

            Modal(() => Find<Button>(f, "btnRule").PerformClick(), On<RuleProperties>(r =>
            {
                // The names tried are an existing rule's name, an empty name and a new name. OK is
                // expected to be enabled only for the new one.
                foreach (string name in new[] { "Line default", "", "Town labels" })
                {
                    Find<TextBox>(r, "tbRuleName").Text = name;
                    okEnabled.Add(Find<Button>(r, "btnOK").Enabled);
                }
                Ok(r);
            }));
            // Lets the screen handle what the closing rule dialog posted before it is read.
            Pump();
            IPlacementRule created = setup.PlacementRules.GetByName("Town labels", false);
            Assert.Equal(new[] { false, false, true }, okEnabled);
            Assert.Equal(created.Guid, Value(f, "Town name", LabelingSetupDialog.CN_RULE));
            // Point default still exists, so the dialog added a new rule and did not rename the
            // one selected.
            Assert.NotNull(setup.PlacementRules.GetByName("Point default", false));

            // The row now uses Town labels, so the dialog edits that rule, and the count stays 4
            // plus the one created.
            Modal(() => Find<Button>(f, "btnRule").PerformClick(), On<RuleProperties>(r =>
            {
                Find<TextBox>(r, "tbRuleDescription").Text = "Towns";
                Ok(r);
            }));
            Assert.Equal("Towns", created.Description);
            Assert.Equal(5, setup.PlacementRules.Count);
        }

        [Fact]
        public void StyleDialogChangesFontSizeAndColour()
        {
            LabelingSetup setup = Setup();
            LabelingSetupDialog f = Open(setup);
            Select(f, "Town name");

            Modal(() => Find<Button>(f, "btnStyle").PerformClick(), On<StyleProperties>(s =>
            {
                Find<NumericUpDown>(s, "nudTextSize").Value = 12.5m;
                // Setting BackColor does what the colour dialog's OK would, and Red reads back as
                // 0xFF0000.
                Find<Button>(s, "btnColor").BackColor = Color.Red;
                Ok(s);
            }));
            IFontDef font = setup.Layers.GetByIndex(1).DefaultFeatureClass.LabelClasses.GetByIndex(0).LabelStyle.FontDef;
            Assert.Equal(12.5, font.Size);
            Assert.Equal(0xFF0000, font.Color);
        }

        [Fact]
        public void MapSelectorSwitchesToAnotherMap()
        {
            var multiMap = new MultiMapLabelingSetup();
            Setup(multiMap.MapCollection.Add("North").LabelingSetup, "North ");
            Setup(multiMap.MapCollection.Add("South").LabelingSetup, "South ");
            string shown = null;

            // Switching to map index 1 asks for confirmation. After "Yes" the screen shows the
            // South setup, whose first row is "South Transport".
            Modal(() => multiMap.Show(0),
                On<LabelingSetupDialog>(d => Find<ComboBox>(d, "cbxMaps").SelectedIndex = 1),
                Press("Yes"),
                On<LabelingSetupDialog>(d =>
                {
                    shown = (string)Grid(d).Nodes[0].Cells[0].Value;
                    Ok(d);
                }));
            Assert.Equal("South Transport", shown);
        }

        [Fact]
        public void OkGivesTheChangesToSerialize()
        {
            LabelingSetup setup = Setup();
            bool result = false;

            // Show returns true when the screen closes with OK.
            Modal(() => result = setup.Show(0), On<LabelingSetupDialog>(d =>
            {
                Pick(d, "Town name", LabelingSetupDialog.CN_PRIORITY, "03");
                Ok(d);
            }));
            // A copy deserialized from the serialized text shows that the change is in what gets
            // serialized.
            var copy = new LabelingSetup();
            copy.Deserialize(setup.Serialize());
            Assert.True(result);
            Assert.Equal(3, copy.Layers.GetByIndex(1).DefaultFeatureClass.LabelClasses.GetByIndex(0).Priority);
        }

        [Fact]
        public void CancelLeavesTheSetupAsItWas()
        {
            LabelingSetup setup = Setup();
            string before = setup.Serialize();
            bool result = true;

            // The steps toggle labeling and create a rule through the rule dialog, then cancel the
            // main screen.
            Modal(() => result = setup.Show(0),
                On<LabelingSetupDialog>(d =>
                {
                    Click(d, "Town name", LabelingSetupDialog.CN_IS_LABELED);
                    Select(d, "Town name");
                    Find<Button>(d, "btnRule").PerformClick();
                }),
                On<RuleProperties>(r =>
                {
                    Find<TextBox>(r, "tbRuleDescription").Text = "Towns";
                    Find<TextBox>(r, "tbRuleName").Text = "Town labels";
                    Ok(r);
                }),
                On<LabelingSetupDialog>(d => Find<Button>(d, "btnCancel").PerformClick()));
            Assert.False(result);
            // Both the serialized setup and the rule count match what they were before the screen
            // opened.
            Assert.Equal(before, setup.Serialize());
            Assert.Equal(4, setup.PlacementRules.Count);
        }

        [Fact]
        public void ConfigIsReadEachTimeTheScreenOpens()
        {
            LabelingSetup setup = Setup();
            var shown = new List<bool>();
            // One step used for both openings: it records the scale range column's visibility and
            // cancels.
            Func<bool> look = On<LabelingSetupDialog>(d =>
            {
                shown.Add(Grid(d).Columns[LabelingSetupDialog.CN_LABEL_IN_SCALE_RANGE].Visible);
                Find<Button>(d, "btnCancel").PerformClick();
            });

            Modal(() => setup.Show(0), look);
            // Changed between openings, and the second opening shows the column hidden.
            setup.MyLabelingSetupDialog.LabelingSetupConfig.MainScreenPropertiesConfig.ScaleRangePropertiesConfig.ShowControlGroup = false;
            Modal(() => setup.Show(0), look);
            Assert.Equal(new[] { true, false }, shown);
        }
    }
}
