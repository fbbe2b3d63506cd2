/*
 * Exercises the labeling setup model the way a host uses it. BuildSetup fills a setup through the
 * public interfaces with placement rules, layers, feature and label classes, symbology and a
 * bucket. The tests look items up by name and Guid, add, remove and reorder them, and send the
 * setup through Serialize and Deserialize into a second, empty setup. Other tests cover default
 * rule names kept per feature type, clone independence, FME home-relative symbol paths, and the
 * error codes carried by the exception thrown when saving or loading fails.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using SeldeVik.LabelingSetupGui.Interfaces;
using Xunit;

namespace Program.Tests.Labeling
{
    /// <summary>
    /// The model as a host drives it: build a setup through the interfaces, find, move, save, load.
    /// </summary>
    public class LabelingModelTests
    {
        /// <summary>
        /// The dialog tests also use this setup and pick the default rule by casting a feature type
        /// to an index, so the rules are added in Point, Line, Area order. The false argument makes
        /// each rule non-shared.
        /// </summary>
        internal static LabelingSetup BuildSetup()
        {
            LabelingSetup setup = new LabelingSetup();
            IPointPlacementRule towns = (IPointPlacementRule)setup.PlacementRules.Add("Towns", FeatureType.Point, false);
            towns.Positions = "2,0,4";
            towns.MaxOffset = 0.25;
            towns.MultilineJustification = Justification.Center;
            ILinePlacementRule roads = (ILinePlacementRule)setup.PlacementRules.Add("Roads", FeatureType.Line, false);
            roads.PlaceAbove = true;
            roads.OverhangAmount = 35;
            roads.LabelAnchor = LineLabelAnchor.FeatureStart;
            roads.OverlineAllowed = true;
            // Rivers/Creek is the one overline class that the clone test expects the original to
            // keep.
            roads.OverlineFeatureClasses.Add("Rivers", "Creek");
            IAreaPlacementRule lakes = (IAreaPlacementRule)setup.PlacementRules.Add("Lakes", FeatureType.Area, false);
            lakes.PlaceInside = true;
            lakes.PlaceAlongBoundary = true;

            ILayer layer = setup.Layers.Add("Roads");
            layer.Fields.Add("NAME");
            layer.Fields.Add("CLASS");
            layer.DefaultFeatureType = FeatureType.Line;
            layer.DefaultFeatureClass.Name = "Road";
            IFeatureClass highway = layer.FeatureClasses.Add("Highway");
            highway.IsObstacle = true;
            ILabelClass numbers = highway.LabelClasses.Add("Numbers");
            numbers.FeatureType = FeatureType.Line;
            numbers.LabelingRuleName = "Roads";
            numbers.Priority = 3;
            numbers.ShouldLabel = true;
            numbers.LabelInScaleRange.MinScale = 1000;
            numbers.LabelStyle.TextExpression = "NAME";
            numbers.LabelStyle.FontDef.Size = 9;
            numbers.LabelStyle.FontDef.Style = FontStyle.Bold | FontStyle.Italic;
            numbers.LabelStyle.UseHalo = true;
            numbers.LabelStyle.HaloSize = 0.5;
            numbers.LabelStyle.UseSymbology = true;
            numbers.LabelStyle.Symbology.Type = SymbologyType.ByExpression;
            ISymbolByExpression shield = numbers.LabelStyle.Symbology.SymbolsByExpression.Add();
            shield.Expression = "CLASS = 1";
            // This path lies under C:\FME, so SerializeForFME writes it relative to that home
            // folder; the D: path of the Cities symbol stays as it is.
            shield.Symbol.FileName = @"C:\FME\sym\shields.lsf";
            shield.Symbol.SymbolNumber = 4;
            shield.TextColor = 255;

            ILabelClass cities = setup.Layers.Add("Cities").DefaultFeatureClass.LabelClasses.Add("Cities");
            cities.FeatureType = FeatureType.Point;
            cities.LabelStyle.UseSymbology = true;
            cities.LabelStyle.Symbology.FixedDefinition.FileName = @"D:\other\b.lsf";
            cities.LabelStyle.Symbology.FixedDefinition.SymbolNumber = 2;
            cities.LabelStyle.Symbology.Size = 8;
            // A bucket holding only a layer, read back through Buckets.GetByName in the model
            // test.
            setup.Buckets.Add("Transport").Layers.Add("Rail");
            return setup;
        }

        [Fact]
        public void HostBuildsFindsAddsRemovesAndMoves()
        {
            LabelingSetup setup = BuildSetup();
            Assert.Equal(3, setup.PlacementRules.Count);
            // Name lookup ignores case ("roads" finds Roads) but keeps shared and non-shared rules
            // apart, so asking for a shared Roads gives null.
            Assert.Equal(FeatureType.Line, setup.PlacementRules.GetByName("roads", false).FeatureType);
            Assert.Null(setup.PlacementRules.GetByName("Roads", true));
            // A shared rule may take a name already used by a non-shared one. It is appended at
            // index 3, and its Guid is still matched in lower case.
            IPlacementRule shared = setup.PlacementRules.Add("Roads", FeatureType.Line, true);
            Assert.True(shared.Shared);
            Assert.Same(shared, setup.PlacementRules.GetByName("ROADS", true));
            Assert.Same(shared, setup.PlacementRules.GetByGuid(shared.Guid.ToLower()));
            setup.PlacementRules.RemoveAt(3);
            Assert.Equal(3, setup.PlacementRules.Count);

            Assert.Equal("Highway", setup.Layers.GetByIndex(0).FeatureClasses.GetByName("Highway").Name);
            Assert.Equal("Rail", setup.Buckets.GetByName("Transport").Layers.GetByIndex(0).Name);
            setup.Layers.Add("Rivers");
            // Move takes the item out at the first index and puts it at the second:
            // Roads,Cities,Rivers becomes Rivers,Roads,Cities, and Move(0, 2) undoes it.
            setup.Layers.Move(2, 0);
            Assert.Equal("Rivers,Roads,Cities", Names(setup.Layers));
            setup.Layers.Move(0, 2);
            Assert.Equal("Roads,Cities,Rivers", Names(setup.Layers));
            setup.Layers.RemoveAt(1);
            Assert.Equal("Roads,Rivers", Names(setup.Layers));
        }

        /// <summary>
        /// Joins the layer names in index order with commas, the form the order asserts compare
        /// against.
        /// </summary>
        private static string Names(ILayers layers)
        {
            string[] names = new string[layers.Count];
            for (int i = 0; i < layers.Count; i++)
                names[i] = layers.GetByIndex(i).Name;
            return string.Join(",", names);
        }

        [Fact]
        public void DefaultRuleNamesAreKeptPerFeatureType()
        {
            LabelingSetup setup = BuildSetup();
            setup.SetDefaultPlacementRuleName(FeatureType.Point, "Towns");
            setup.SetDefaultPlacementRuleName(FeatureType.Line, "Roads");
            // Names come back upper-cased. A type never set gives null, and the upper-cased name
            // still finds its rule because lookup ignores case.
            Assert.Equal("TOWNS", setup.GetDefaultPlacementRuleName(FeatureType.Point));
            Assert.Equal("ROADS", setup.GetDefaultPlacementRuleName(FeatureType.Line));
            Assert.Null(setup.GetDefaultPlacementRuleName(FeatureType.Area));
            Assert.NotNull(setup.PlacementRules.GetByName(setup.GetDefaultPlacementRuleName(FeatureType.Point), false));
        }

        [Fact]
        public void SerializeThenDeserializeIntoNewSetup()
        {
            string saved = BuildSetup().Serialize();
            LabelingSetup loaded = new LabelingSetup();
            // Loaded into a fresh setup, so everything asserted below must have come through the
            // saved string; PlaceOutside was never set and reads back false.
            loaded.Deserialize(saved);

            Assert.Equal("Roads,Cities", Names(loaded.Layers));
            ILayer layer = loaded.Layers.GetByIndex(0);
            Assert.Equal("CLASS", layer.Fields.GetByIndex(1).Name);
            Assert.Equal(FeatureType.Line, layer.DefaultFeatureType);
            Assert.Equal("Road", layer.DefaultFeatureClass.Name);
            Assert.True(layer.FeatureClasses.GetByName("Highway").IsObstacle);
            ILabelClass numbers = layer.FeatureClasses.GetByIndex(0).LabelClasses.GetByIndex(0);
            Assert.Equal("Numbers", numbers.Name);
            Assert.Equal("Roads", numbers.LabelingRuleName);
            Assert.Equal(3, numbers.Priority);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, numbers.LabelStyle.FontDef.Style);
            Assert.Equal(9, numbers.LabelStyle.FontDef.Size);
            Assert.True(numbers.LabelStyle.UseHalo);
            ISymbolByExpression shield = numbers.LabelStyle.Symbology.SymbolsByExpression.GetByIndex(0);
            Assert.Equal("CLASS = 1", shield.Expression);
            Assert.Equal(4, shield.Symbol.SymbolNumber);
            Assert.Equal(255, shield.TextColor);
            ISymbol fixedSymbol = loaded.Layers.GetByIndex(1).DefaultFeatureClass.LabelClasses.GetByIndex(0).LabelStyle.Symbology.FixedDefinition;
            Assert.Equal(@"D:\other\b.lsf", fixedSymbol.FileName);
            Assert.Equal(2, fixedSymbol.SymbolNumber);

            Assert.Equal("2,0,4", ((IPointPlacementRule)loaded.PlacementRules.GetByName("Towns", false)).Positions);
            Assert.Equal(Justification.Center, loaded.PlacementRules.GetByName("Towns", false).MultilineJustification);
            ILinePlacementRule roads = (ILinePlacementRule)loaded.PlacementRules.GetByName("Roads", false);
            Assert.True(roads.PlaceAbove);
            Assert.Equal(35, roads.OverhangAmount);
            Assert.Equal(LineLabelAnchor.FeatureStart, roads.LabelAnchor);
            Assert.Equal("Creek", roads.OverlineFeatureClasses.GetByIndex(0).FeatureClassName);
            IAreaPlacementRule lakes = (IAreaPlacementRule)loaded.PlacementRules.GetByName("Lakes", false);
            Assert.True(lakes.PlaceInside && lakes.PlaceAlongBoundary && !lakes.PlaceOutside);
        }

        [Fact]
        public void AHaloSwitchedOffStaysOffAfterLoading()
        {
            LabelingSetup setup = BuildSetup();
            // BuildSetup turns the halo on; this checks that a false value, not just true,
            // survives the round trip.
            setup.Layers.GetByIndex(0).FeatureClasses.GetByIndex(0).LabelClasses.GetByIndex(0).LabelStyle.UseHalo = false;
            LabelingSetup loaded = new LabelingSetup();
            loaded.Deserialize(setup.Serialize());
            Assert.False(loaded.Layers.GetByIndex(0).FeatureClasses.GetByIndex(0).LabelClasses.GetByIndex(0).LabelStyle.UseHalo);
        }

        [Fact]
        public void ACloneHasOverlineFeatureClassesOfItsOwn()
        {
            IPlacementRule roads = BuildSetup().PlacementRules.GetByName("Roads", false);
            IPlacementRule copy = roads.Clone();
            // The copy's list is its own. Adding to it leaves the original at one entry, and
            // setting it to null leaves the copy with an empty list while the original keeps
            // Creek.
            copy.OverlineFeatureClasses.Add("Roads", "Highway");
            Assert.Equal(1, roads.OverlineFeatureClasses.Count);
            copy.OverlineFeatureClasses = null;
            Assert.Equal("Creek", roads.OverlineFeatureClasses.GetByIndex(0).FeatureClassName);
            Assert.Equal(0, copy.OverlineFeatureClasses.Count);
        }

        [Fact]
        public void ABucketWithoutLabelClassesHasNoSingularLabelClass()
        {
            Bucket bucket = (Bucket)new LabelingSetup().Buckets.Add("Empty");
            // Null both with no layers and with a layer that has no label classes.
            Assert.Null(bucket.SingularLabelClass);
            bucket.Layers.Add("Rail");
            Assert.Null(bucket.SingularLabelClass);
        }

        [Fact]
        public void FmeSymbolPathsUnderTheHomeFolderAreStoredRelative()
        {
            // SerializeForFME replaces the prefix C:\FME with $(FME_HOME). Plain Deserialize keeps
            // that token, while DeserializeForFME puts the given home in its place with no doubled
            // separator despite the trailing backslash.
            string saved = BuildSetup().SerializeForFME(@"C:\FME");

            LabelingSetup plain = new LabelingSetup();
            plain.Deserialize(saved);
            Assert.Equal(@"$(FME_HOME)\sym\shields.lsf", Shield(plain).FileName);

            LabelingSetup moved = new LabelingSetup();
            moved.DeserializeForFME(saved, @"E:\Apps\FME\");
            Assert.Equal(@"E:\Apps\FME\sym\shields.lsf", Shield(moved).FileName);
            Assert.Equal(@"D:\other\b.lsf", moved.Layers.GetByIndex(1).DefaultFeatureClass.LabelClasses.GetByIndex(0).LabelStyle.Symbology.FixedDefinition.FileName);
        }

        private static ISymbol Shield(LabelingSetup setup)
        {
            return setup.Layers.GetByIndex(0).FeatureClasses.GetByIndex(0).LabelClasses.GetByIndex(0).LabelStyle.Symbology.SymbolsByExpression.GetByIndex(0).Symbol;
        }

        [Fact]
        public void BadStringToDeserializeGivesConfigurationSerializerException()
        {
            Exception e = Assert.ThrowsAny<Exception>(() => new LabelingSetup().Deserialize("this is no saved setup"));
            // Matched by type name, since the exception type can't be named here.
            Assert.Equal("ConfigurationSerializerException", e.GetType().Name);
        }

        // The error code is read by reflection: the exception type is nested in an internal class.
        private static string ErrorCode(Action action)
        {
            Exception e = Assert.ThrowsAny<Exception>(action);
            Assert.Equal("ConfigurationSerializerException", e.GetType().Name);
            // GetErrorCode is called without arguments and its result is compared as text, such as
            // ErrorCode_Decompression.
            return e.GetType().GetMethod("GetErrorCode").Invoke(e, null).ToString();
        }

        /// <summary>
        /// Packs XML as UTF-16 bytes, then gzip, then Base64; the XML cases below are expected to
        /// get past decompression and fail at deserialization.
        /// </summary>
        private static string Compress(string xml)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
            {
                byte[] bytes = Encoding.Unicode.GetBytes(xml);
                zip.Write(bytes, 0, bytes.Length);
            }
            // ToArray comes after the using block because disposing the GZipStream writes the last
            // compressed data; MemoryStream.ToArray still works once the stream is closed.
            return Convert.ToBase64String(ms.ToArray());
        }

        [Theory]
        [InlineData("AAECAwQFBgc=", "ErrorCode_Decompression")]
        [InlineData("<LabelingConfiguration><LayerDefinitions><LayerDefinition><Name>A</Name><DefaultFeatureType>Bogus</DefaultFeatureType></LayerDefinition></LayerDefinitions></LabelingConfiguration>", "ErrorCode_Deserialization")]
        [InlineData("<LabelingConfiguration><PlacementRules><PointRules><PointRule><Name>P</Name></PointRule></PointRules></PlacementRules></LabelingConfiguration>", "ErrorCode_Deserialization")]
        public void DeserializeErrorCodes(string text, string code)
        {
            // Only inputs starting with '<' are packed. The first case goes in as given and must
            // fail at decompression; the others, an unknown feature type name and a point rule
            // with only a name, must fail at deserialization.
            string input = text.StartsWith("<") ? Compress(text) : text;
            Assert.Equal(code, ErrorCode(() => new LabelingSetup().Deserialize(input)));
        }

        [Fact]
        public void SerializeErrorCodes()
        {
            LabelingSetup bareRule = new LabelingSetup();
            // A bare PlacementRule added directly, not through Add, is expected to fail at
            // serialization.
            bareRule.PlacementRules.AddExisting(new PlacementRule());
            Assert.Equal("ErrorCode_Serialization", ErrorCode(() => bareRule.Serialize()));

            LabelingSetup badName = new LabelingSetup();
            // A layer name holding an unpaired high surrogate gets through serialization and is
            // expected to fail at the compression step.
            badName.Layers.Add("Roads\uD800");
            Assert.Equal("ErrorCode_Compression", ErrorCode(() => badName.Serialize()));
        }
    }
}
