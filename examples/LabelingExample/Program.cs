/*
 * The form holds two setups for its whole life: a LabelingSetup and a MultiMapLabelingSetup whose
 * maps, North and South, each carry their own LabelingSetup. The constructor fills all three
 * through Fill before any button is pressed. It passes a name prefix so that each map's layers and
 * bucket get distinct names such as "North Roads". Fill first sets host paths and options, then
 * creates the placement rules. Only after that does it add the layers and label classes that refer
 * to those rules by name, through AddLayer and AddLabelClass. Each click shows the same filled
 * objects again, with the form's handle as owner.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace LabelingExample
{
    /// <summary>
    /// The host's part of the labeling setup: it creates a LabelingSetup and a
    /// MultiMapLabelingSetup with two maps, fills them with rules, layers, feature classes and
    /// label classes, points them at the sample files beside the program, shows them with its
    /// own window as owner and, after OK, prints what Serialize returns.
    /// </summary>
    public class HostForm : Form
    {
        private readonly LabelingSetup m_setup = new LabelingSetup();
        private readonly MultiMapLabelingSetup m_multiMapSetup = new MultiMapLabelingSetup();

        public HostForm()
        {
            Text = "Labeling example host";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 90);
            Button btnSetup = new Button { Name = "btnSetup", Text = "Labeling setup...", Location = new Point(12, 12), Size = new Size(276, 28) };
            btnSetup.Click += btnSetup_Click;
            Button btnMultiMap = new Button { Name = "btnMultiMap", Text = "Multi-map labeling setup...", Location = new Point(12, 50), Size = new Size(276, 28) };
            btnMultiMap.Click += btnMultiMap_Click;
            Controls.Add(btnSetup);
            Controls.Add(btnMultiMap);

            Fill(m_setup, "");
            // The map returned by Add keeps the LabelingSetup that Fill fills in place.
            Fill(m_multiMapSetup.MapCollection.Add("North").LabelingSetup, "North ");
            Fill(m_multiMapSetup.MapCollection.Add("South").LabelingSetup, "South ");
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            // The true branch serializes and prints the setup, while false is reported as
            // cancelled.
            if (m_setup.Show(Handle.ToInt32()))
            {
                Console.WriteLine("LabelingSetup: " + m_setup.Serialize());
            }
            else
            {
                Console.WriteLine("LabelingSetup: cancelled");
            }
        }

        private void btnMultiMap_Click(object sender, EventArgs e)
        {
            m_multiMapSetup.Show(Handle.ToInt32());
            // MultiMapLabelingSetup.Show returns true either way; the first map's screen tells.
            LabelingSetup first = (LabelingSetup)m_multiMapSetup.MapCollection.GetByIndex(0).LabelingSetup;
            if (first.MyLabelingSetupDialog.DialogResult != DialogResult.OK)
            {
                Console.WriteLine("MultiMapLabelingSetup: cancelled");
                return;
            }
            // After OK every map is printed, in the order the maps were added.
            for (int i = 0; i < m_multiMapSetup.MapCollection.Count; i++)
            {
                IMap map = m_multiMapSetup.MapCollection.GetByIndex(i);
                Console.WriteLine("Map " + map.Name + ": " + map.LabelingSetup.Serialize());
            }
        }

        /// <summary>
        /// Fills a setup: the host's files and validators, rules of each feature type with the
        /// defaults, a bucket with two line layers, a point layer, an area layer and a layer of
        /// mixed feature type.
        /// </summary>
        private static void Fill(ILabelingSetup setup, string prefix)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            setup.GuiConfigPath = Path.Combine(folder, "LabelingSetupGuiConfig.xml");
            setup.ExpressionBuilderConfigPath = Path.Combine(folder, "ExpressionBuilderConfig.xml");
            // The help folder path gets a trailing separator, as the parser folder below does.
            setup.HelpFolderPath = Path.Combine(folder, "help") + Path.DirectorySeparatorChar;
            setup.DefaultSymbolFilePath = Path.Combine(folder, "symbols", "sample.lsf");
            // The parser library's name is appended to this folder as it is.
            setup.SymbolParserDllFolderPath = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
            setup.TextExpressionValidator = new DummyExpressionValidator { MyResult = true };
            setup.SymbolExpressionValidator = new DummyExpressionValidator { MyResult = true };
            setup.FontSizeGranularity = 0.5;
            setup.GuiConfigVerificationPublicKey = "";

            // Each cast names the rule interface matching the FeatureType passed to Add. The
            // defaults below are set by name only after all three rules exist.
            IPointPlacementRule point = (IPointPlacementRule)setup.PlacementRules.Add("Point default", FeatureType.Point, false);
            point.Positions = "2,0,4";
            ILinePlacementRule line = (ILinePlacementRule)setup.PlacementRules.Add("Line default", FeatureType.Line, false);
            line.PlaceAbove = true;
            line.LabelAnchor = LineLabelAnchor.FeatureCenter;
            IAreaPlacementRule area = (IAreaPlacementRule)setup.PlacementRules.Add("Area default", FeatureType.Area, false);
            area.PlaceInside = true;
            setup.SetDefaultPlacementRuleName(FeatureType.Point, "Point default");
            setup.SetDefaultPlacementRuleName(FeatureType.Line, "Line default");
            setup.SetDefaultPlacementRuleName(FeatureType.Area, "Area default");
            // These named rules, together with Point default and Line default, are the ones label
            // classes pick through LabelingRuleName.
            IPointPlacementRule towns = (IPointPlacementRule)setup.PlacementRules.Add("Town names", FeatureType.Point, false);
            towns.Positions = "2";
            towns.Description = "Town names top right of the point";
            ILinePlacementRule roads = (ILinePlacementRule)setup.PlacementRules.Add("Road names", FeatureType.Line, false);
            roads.PlaceMiddle = true;
            roads.Description = "Road names along the centre line";
            IAreaPlacementRule lakes = (IAreaPlacementRule)setup.PlacementRules.Add("Lake names", FeatureType.Area, false);
            lakes.PlaceInside = true;
            lakes.PlaceAtDominantAngle = true;

            ILayer roadLayer = AddLayer(setup, prefix + "Roads", FeatureType.Line);
            IFeatureClass highways = roadLayer.FeatureClasses.Add("Highways");
            // Highways carries two label classes on the same rule with different priorities;
            // across a setup, priorities 1 to 9 are each used once.
            AddLabelClass(highways, "Highway number", FeatureType.Line, "Road names", "NUMBER", 2);
            AddLabelClass(highways, "Highway name", FeatureType.Line, "Road names", "NAME", 3);
            highways.IsObstacle = true;
            AddLabelClass(roadLayer.FeatureClasses.Add("Streets"), "Street name", FeatureType.Line, "Line default", "NAME", 6);
            ILayer railLayer = AddLayer(setup, prefix + "Railways", FeatureType.Line);
            // Railways, Towns and Lakes put their label classes on DefaultFeatureClass instead of
            // adding a feature class.
            AddLabelClass(railLayer.DefaultFeatureClass, "Line name", FeatureType.Line, "Line default", "NAME", 8);
            // The host's bucket groups the two line layers of the setup.
            IBucket transport = setup.Buckets.Add(prefix + "Transport");
            ((Layers)transport.Layers).AddExisting(roadLayer);
            ((Layers)transport.Layers).AddExisting(railLayer);

            ILayer townLayer = AddLayer(setup, prefix + "Towns", FeatureType.Point);
            AddLabelClass(townLayer.DefaultFeatureClass, "Town name", FeatureType.Point, "Town names", "NAME", 1);
            AddLabelClass(townLayer.DefaultFeatureClass, "Population", FeatureType.Point, "Point default", "POPULATION", 9);
            ILayer lakeLayer = AddLayer(setup, prefix + "Lakes", FeatureType.Area);
            AddLabelClass(lakeLayer.DefaultFeatureClass, "Lake name", FeatureType.Area, "Lake names", "NAME", 4);

            // A layer of mixed feature type: the user sets the type of each label class.
            ILayer poiLayer = AddLayer(setup, prefix + "Points of interest", FeatureType.Mixed);
            // AddLayer has already set the default type to Mixed. MixedFeatureType is also set, so
            // each label class below carries its own type.
            poiLayer.MixedFeatureType = true;
            AddLabelClass(poiLayer.FeatureClasses.Add("Buildings"), "Building name", FeatureType.Point, "Point default", "NAME", 5);
            // The null rule leaves Path name without a placement rule, and AddLabelClass turns
            // ShouldLabel off for it.
            AddLabelClass(poiLayer.FeatureClasses.Add("Paths"), "Path name", FeatureType.Mixed, null, "NAME", 7);
        }

        /// <summary>
        /// Every layer gets the same three fields, NAME, NUMBER and POPULATION, so any field a
        /// label class names exists on its layer.
        /// </summary>
        private static ILayer AddLayer(ILabelingSetup setup, string name, FeatureType featureType)
        {
            ILayer layer = setup.Layers.Add(name);
            layer.DefaultFeatureType = featureType;
            layer.Fields.Add("NAME");
            layer.Fields.Add("NUMBER");
            layer.Fields.Add("POPULATION");
            return layer;
        }

        private static void AddLabelClass(IFeatureClass featureClass, string name, FeatureType featureType, string ruleName, string field, int priority)
        {
            ILabelClass labelClass = featureClass.LabelClasses.Add(name);
            labelClass.FeatureType = featureType;
            labelClass.LabelingRuleName = ruleName;
            // A label class is switched on only when it has a rule name: "Street name" with Line
            // default is labeled, "Path name" with null is not.
            labelClass.ShouldLabel = ruleName != null;
            labelClass.Priority = priority;
            // The field name is wrapped in brackets to form the text expression, so NAME becomes
            // "[NAME]".
            labelClass.LabelStyle.TextExpression = "[" + field + "]";
            labelClass.LabelStyle.FontDef.Name = "DejaVu Sans";
            labelClass.LabelStyle.FontDef.Size = 8;
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
        }
    }
}
