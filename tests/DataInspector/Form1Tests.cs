/*
 * Drives Form1 end to end through its private fields, which Get reads by reflection, with a new
 * form and a new temporary folder for every test. Opening or saving goes through Run. Run puts the
 * path into the environment variable the prompt reads, clicks the menu item and joins the form's
 * worker thread. It then pumps the message queue so that every assertion sees the window after the
 * read. The other helpers read list rows, switch tabs and count the pixels drawn in the preview
 * panel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataInspector;
using Safe.FMEObjects;
using Xunit;

namespace Program.Tests.DataInspector
{
	// File > Exit calls Application.Exit, which closes every open form, and the prompts read process-wide
	// variables: so these tests run alone, after the others.
	[CollectionDefinition("Form1", DisableParallelization = true)]
	public class Form1Collection { }

	// Drives Form1 as a user does: the menus by PerformClick, the stand-in's prompts by FMEO_STANDIN_SOURCE/_DEST.
	[Collection("Form1")]
	public class Form1Tests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so no test sees another test's
		/// lists, selection or dataset.
		/// </summary>
		private readonly Form1 m_form = new Form1();
		/// <summary>
		/// The "N" format gives the Guid as 32 hex digits without hyphens, so the folder is unique
		/// to the test, and Dispose deletes it with everything written into it.
		/// </summary>
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "di-tests-" + Guid.NewGuid().ToString("N"));

		public Form1Tests()
		{
			Directory.CreateDirectory(m_dir);
			m_form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The variables are process-wide, so they are cleared here; otherwise a path set for
			// one test's prompt would be picked up by the next test's open or save.
			Environment.SetEnvironmentVariable("FMEO_STANDIN_SOURCE", null);
			Environment.SetEnvironmentVariable("FMEO_STANDIN_DEST", null);
			m_form.Dispose();
			Directory.Delete(m_dir, true);
		}

		private T Get<T>(string field)
		{
			// GetField returns null for a misspelt name, so the call then fails with
			// NullReferenceException; a wrong T fails the cast instead.
			return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_form);
		}

		private static string Sample
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				// Walks up one parent at a time until a folder holds
				// stubs/Safe.FMEObjects/sample.ftx. Without TrimEnd, a base folder ending in a
				// separator would first yield itself minus the separator, not its parent.
				while (!File.Exists(Path.Combine(dir, "stubs", "Safe.FMEObjects", "sample.ftx")))
					dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
				return Path.Combine(dir, "stubs", "Safe.FMEObjects", "sample.ftx");
			}
		}

		private string Write(string name, string text)
		{
			string path = Path.Combine(m_dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// The order matters. The variable must hold the path before the click, because the prompt
		/// reads it then. Join waits for the worker's read or write to end. DoEvents then lets the
		/// window handle the messages queued meanwhile.
		/// </summary>
		private void Run(string menuItem, string variable, string path)
		{
			Environment.SetEnvironmentVariable(variable, path);
			Get<MenuItem>(menuItem).PerformClick();
			Get<Thread>("m_workerThread").Join();
			Application.DoEvents();
		}

		private void Open(string path) { Run("openOption", "FMEO_STANDIN_SOURCE", path); }

		private string[][] Rows(string listView)
		{
			// Each row becomes a pair of its text and its second column; a row with a single
			// column would make SubItems[1] throw.
			return Get<ListView>(listView).Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray();
		}

		private void ShowTab(int index)
		{
			// As the tests use them, the tab indexes are 0 feature types, 1 geometry, 2 coordinate
			// systems, 3 format, 4 schemas and 5 attributes.
			Get<TabControl>("tabPanels").SelectedIndex = index;
			Application.DoEvents();
		}

		private int DrawnPixels()
		{
			Panel panel = Get<Panel>("previewPanel");
			using (Bitmap bmp = new Bitmap(panel.Width, panel.Height))
			{
				panel.DrawToBitmap(bmp, new Rectangle(0, 0, panel.Width, panel.Height));
				// The background colour is taken at the middle of the panel, 3 pixels from its
				// top. Pixels within 4 of an edge are skipped: on a 200 × 100 panel x runs from 4
				// to 195 and y from 4 to 95, so a blank preview counts 0.
				Color back = bmp.GetPixel(panel.Width / 2, 3);
				int drawn = 0;
				for (int x = 4; x < bmp.Width - 4; x++)
					for (int y = 4; y < bmp.Height - 4; y++)
						if (bmp.GetPixel(x, y) != back)
							drawn++;
				return drawn;
			}
		}

		/// <summary>
		/// Type b has two features: a line from (1, 2) to (5, -3), giving b a box of x 1 to 5 and y
		/// -3 to 2, and one with no geometry. Type a has one feature with only an attribute, and
		/// all three features are in LV95.
		/// </summary>
		private const string OneCoordSys =
			"FEATURE b\nCOORDSYS LV95\nGEOM LINE (1 2, 5 -3)\nEND\n" +
			"FEATURE b\nCOORDSYS LV95\nGEOM NULL ()\nEND\n" +
			"FEATURE a\nCOORDSYS LV95\nATTR x 1\nEND\n";

		[Fact]
		public void StartCreatesTheSessionAndEnablesOpenAndAbout()
		{
			Assert.NotNull(Get<IFMEOSession>("m_fmeSession"));
			Assert.True(Get<MenuItem>("openOption").Enabled);
			Assert.True(Get<MenuItem>("aboutOption").Enabled);
			Assert.False(Get<MenuItem>("saveAsOption").Enabled);
			Assert.False(Get<TabControl>("tabPanels").Enabled);
		}

		[Fact]
		public void OpenReadsTheSampleAndShowsTheTotals()
		{
			Open(Sample);
			// The status bar joins the two totals with a tab character.
			Assert.Equal("Total feature types: 6\tTotal features: 16", Get<StatusBar>("statusBar").Text);
			Assert.True(Get<TabControl>("tabPanels").Enabled);
			Assert.True(Get<MenuItem>("saveAsOption").Enabled);
		}

		[Fact]
		public void TabsShowTypesGeometryCoordSysFormatSchemasAndAttributes()
		{
			Open(Sample);
			Assert.Contains(new[] { "roads", "3" }, Rows("featureTypeView"));

			ShowTab(1);
			string[][] geometry = Rows("geometryTypeView");
			// Geometry types with a count of 0, such as Box, still get a row, which is how the
			// sample yields 26 rows.
			Assert.Equal(26, geometry.Length);
			Assert.Contains(new[] { "Line", "2" }, geometry);
			Assert.Contains(new[] { "Donut", "1" }, geometry);
			Assert.Contains(new[] { "Box", "0" }, geometry);

			ShowTab(2);
			ComboBox types = Get<ComboBox>("featureTypeDropBox");
			Assert.Equal(6, types.Items.Count);
			// Setting SelectedItem raises the selection change at once, so the coordinate system
			// list is already filled when Rows reads it.
			types.SelectedItem = "gps_stations";
			Assert.Contains(new[] { "NAME", "LL84" }, Rows("coordSysView"));
			Assert.Contains(new[] { "EPSG", "4326" }, Rows("coordSysView"));

			ShowTab(3);
			Assert.Contains(new[] { "FORMAT_NAME", "FEATTEXT" }, Rows("formatInfoView"));

			ShowTab(4);
			Get<ComboBox>("schemaFeatureDropBox").SelectedItem = "roads";
			// The actual rows are sorted into the expected order before comparing, so the order of
			// the schema's attributes doesn't matter; an unexpected name gets index -1, sorts
			// first and fails the comparison.
			Assert.Equal(new[] { new[] { "name", "char(40)" }, new[] { "lanes", "number(2,0)" }, new[] { "surface", "char(10)" } },
				Rows("schemaInfoView").OrderBy(r => Array.IndexOf(new[] { "name", "lanes", "surface" }, r[0])));

			ShowTab(5);
			Get<ComboBox>("featTypeAttrDropBox").SelectedItem = "gps_stations";
			string[][] attributes = Rows("attributesInfoView");
			Assert.Contains(new[] { "height_m", "number(7,2)" }, attributes);
			Assert.Contains(new[] { "note", "" }, attributes);	// not in the schema
		}

		[Fact]
		public void CoordSysTabOffersAllFeatureTypesForOneCoordinateSystem()
		{
			Open(Write("one-cs.ftx", OneCoordSys));
			ShowTab(2);
			ComboBox types = Get<ComboBox>("featureTypeDropBox");
			// With one coordinate system for all features, the drop-down holds exactly "a" and
			// "All Feature Types", in that order, with the latter chosen and the box disabled.
			Assert.Equal(new object[] { "a", "All Feature Types" }, types.Items.Cast<object>().ToArray());
			Assert.Equal("All Feature Types", types.SelectedItem);
			Assert.False(types.Enabled);
			Assert.Contains(new[] { "NAME", "LV95" }, Rows("coordSysView"));
		}

		[Fact]
		public void SelectingRowsDrawsTheirFeaturesInThePreview()
		{
			Open(Sample);
			Assert.Equal(0, DrawnPixels());
			ListView featureTypes = Get<ListView>("featureTypeView");
			featureTypes.Items.Cast<ListViewItem>().First(i => i.Text == "buildings").Selected = true;
			// The threshold only shows that something was drawn, not how much.
			Assert.True(DrawnPixels() > 100);

			featureTypes.SelectedItems.Clear();
			ShowTab(1);
			Assert.Equal(0, DrawnPixels());
			Get<ListView>("geometryTypeView").Items.Cast<ListViewItem>().First(i => i.Text == "Ellipse").Selected = true;
			Assert.True(DrawnPixels() > 50);
		}

		[Fact]
		public void ColumnClickSortsCountsAndASecondClickReverses()
		{
			Open(Sample);
			ShowTab(1);
			ListView view = Get<ListView>("geometryTypeView");
			// OnColumnClick is protected, so reflection calls it to raise ColumnClick as a header
			// click would; column 1 holds the counts, parsed as integers to check the order.
			MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
			Func<int[]> counts = () => view.Items.Cast<ListViewItem>().Select(i => int.Parse(i.SubItems[1].Text)).ToArray();

			// The first click on the count column sorts descending and the second one ascending.
			click.Invoke(view, new object[] { new ColumnClickEventArgs(1) });
			Assert.Equal(counts().OrderByDescending(c => c), counts());
			Assert.Equal(3, counts()[0]);	// Point
			click.Invoke(view, new object[] { new ColumnClickEventArgs(1) });
			Assert.Equal(counts().OrderBy(c => c), counts());
		}

		[Fact]
		public void SaveAsWritesADatasetThatOpensWithTheSameCounts()
		{
			Open(Sample);
			ShowTab(1);
			// The rows are captured in their displayed order, and the reopened copy must show the
			// same rows in the same order.
			string[][] geometry = Rows("geometryTypeView");
			ShowTab(0);
			string[][] types = Rows("featureTypeView");

			string copy = Path.Combine(m_dir, "copy.ftx");
			Run("saveAsOption", "FMEO_STANDIN_DEST", copy);
			Assert.Equal("Total features written: 16", Get<StatusBar>("statusBar").Text);

			Open(copy);
			Assert.Equal("Total feature types: 6\tTotal features: 16", Get<StatusBar>("statusBar").Text);
			Assert.Equal(types, Rows("featureTypeView"));
			ShowTab(1);
			Assert.Equal(geometry, Rows("geometryTypeView"));
		}

		[Fact]
		public void AboutShowsTheProgramNameAndExitDisposesTheWindow()
		{
			string caption = null;
			// The About box is modal, so PerformClick returns only once the box is closed. A
			// Windows Forms timer still ticks inside the box's message loop, so every 300 ms it
			// looks for a form other than the main one. When it finds one, it records the caption
			// and closes the box. Stopping the timer first keeps a later tick from acting again.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
			timer.Tick += (s, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != m_form);
				if (box != null)
				{
					timer.Stop();
					caption = box.Text;
					box.Close();
				}
			};
			timer.Start();
			Get<MenuItem>("aboutOption").PerformClick();
			timer.Dispose();
			Assert.Equal("About Dataset Analyzer Tool", caption);

			Get<MenuItem>("exitOption").PerformClick();
			Assert.True(m_form.IsDisposed);
		}

		/// <summary>
		/// Feature a reads cleanly; feature b's line then has a vertex with only one coordinate,
		/// "3", so the read fails part-way.
		/// </summary>
		private const string Malformed = "FEATURE a\nGEOM POINT (1 2)\nEND\nFEATURE b\nGEOM LINE (1 2, 3)\nEND\n";

		// Opens the dataset and closes the message box the read shows.
		private string[] OpenClosingTheBox(string path)
		{
			// The box is closed from a separate thread because Open blocks the test thread in Join
			// until the read ends. The closer polls every 100 ms for at most 100 rounds, about 10
			// seconds; if no box appears, shown stays null.
			string[] shown = null;
			Thread closer = new Thread(() =>
			{
				for (int i = 0; i < 100 && shown == null; i++)
				{
					Thread.Sleep(100);
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != m_form);
					if (box != null)
					{
						// the message box's texts, as Mono's message box form holds them
						shown = box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
							.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)).ToArray();
						// The box belongs to another thread, so Close is marshalled to it with
						// Invoke rather than called from the closer.
						box.Invoke((MethodInvoker)box.Close);
					}
				}
			});
			closer.Start();
			Open(path);
			closer.Join();
			return shown;
		}

		[Fact]
		public void MalformedDatasetReportsTheErrorAndEnablesOpenAgain()
		{
			string[] shown = OpenClosingTheBox(Write("bad.ftx", Malformed));

			Assert.Contains("Unable to read source dataset.", shown);
			Assert.True(Get<MenuItem>("openOption").Enabled);
			Assert.False(Get<MenuItem>("saveAsOption").Enabled);
			Assert.False(Get<TabControl>("tabPanels").Enabled);
			Assert.Equal(new[] { new[] { "a", "1" } }, Rows("featureTypeView"));	// what was read before the mistake
		}

		[Fact]
		public void MissingDatasetReportsTheErrorAndEnablesOpenAgain()
		{
			Assert.Contains("Unable to read source dataset.", OpenClosingTheBox(Path.Combine(m_dir, "missing.ftx")));
			Assert.True(Get<MenuItem>("openOption").Enabled);
			Assert.False(Get<MenuItem>("saveAsOption").Enabled);
			// After the failed read the cursor is back to default and the status bar is empty, and
			// a following open of the sample gives the usual totals.
			Assert.Equal(Cursors.Default, m_form.Cursor);
			Assert.Equal("", Get<StatusBar>("statusBar").Text);

			Open(Sample);
			Assert.Equal("Total feature types: 6\tTotal features: 16", Get<StatusBar>("statusBar").Text);
		}

		[Fact]
		public void TheFirstDatasetsRowsAreNeitherBrowsedNorDrawnWhileTheNextIsRead()
		{
			Open(Sample);
			Get<ListView>("featureTypeView").Items[0].Selected = true;
			string slow = Path.Combine(m_dir, "slow.ftx");	// a pipe: the read waits until the dataset comes
			// mkfifo makes a named pipe, and opening it for reading waits until a writer opens it,
			// which keeps the read in progress.
			System.Diagnostics.Process.Start("mkfifo", slow).WaitForExit();
			Environment.SetEnvironmentVariable("FMEO_STANDIN_SOURCE", slow);
			Get<MenuItem>("openOption").PerformClick();
			// Half a second lets the worker start and block on the pipe. Meanwhile the tabs are
			// off and the preview stays blank, although a row of the first dataset is selected.
			Thread.Sleep(500);
			Assert.False(Get<TabControl>("tabPanels").Enabled);
			Assert.Equal(0, DrawnPixels());

			System.Diagnostics.Process.Start("cp", "\"" + Sample + "\" \"" + slow + "\"").WaitForExit();	// by another process: Mono refuses a second handle of its own on the pipe
			Get<Thread>("m_workerThread").Join();
			Application.DoEvents();
			Assert.Equal("Total feature types: 6\tTotal features: 16", Get<StatusBar>("statusBar").Text);
		}

		[Fact]
		public void FeatureTypeNameIsTrimmedLikeTheSchemaName()
		{
			// The FEATURE line has a trailing space after roads. The type must be trimmed to
			// "roads" for the list, and again to match the schema that gives name its char(40).
			Open(Write("blank.ftx", "SCHEMA roads\nATTR name char(40)\nEND\nFEATURE roads \nATTR name Main\nEND\n"));
			Assert.Equal(new[] { new[] { "roads", "1" } }, Rows("featureTypeView"));
			ShowTab(5);
			Get<ComboBox>("featTypeAttrDropBox").SelectedItem = "roads";
			Assert.Equal(new[] { new[] { "name", "char(40)" } }, Rows("attributesInfoView"));
		}

		[Fact]
		public void BoundingBoxesGrowWithGeometryAndIgnoreFeaturesWithout()
		{
			Open(Write("boxes.ftx", OneCoordSys));
			IFMEORectangle b = (IFMEORectangle)Get<IDictionary>("m_featTypeToBoundingBoxDict")["b"];
			Assert.Equal(new[] { 1.0, 5.0, -3.0, 2.0 }, new[] { b.MinX, b.MaxX, b.MinY, b.MaxY });
			IFMEORectangle a = (IFMEORectangle)Get<IDictionary>("m_featTypeToBoundingBoxDict")["a"];
			// Type a never got a geometry, so its box keeps its starting values: MinX at
			// double.MaxValue and MaxX at double.MinValue, the most negative double.
			Assert.Equal(new[] { double.MaxValue, double.MinValue }, new[] { a.MinX, a.MaxX });

			// Only "a" selected: its box is still empty, so nothing is drawn; with "b" as well the union is b's box.
			ListView view = Get<ListView>("featureTypeView");
			view.Items[0].Selected = true;
			Assert.Equal(0, DrawnPixels());
			view.Items[1].Selected = true;
			Assert.True(DrawnPixels() > 100);
		}

		[Theory]
		[InlineData(0, 10, 0, 10, 0, 0, 10, 110)]		// y grows upwards, 10 pixel margin
		[InlineData(0, 10, 0, 10, 10, 10, 110, 10)]
		[InlineData(5, 5, 5, 5, 5, 5, 60, 60)]			// a single point is centred
		[InlineData(0, 0, 0, 20, 0, 10, 60, 60)]		// zero width is widened about the middle
		public void ViewPortMapsTheBoxOntoThePanel(double minX, double maxX, double minY, double maxY, double x, double y, int sx, int sy)
		{
			// A 120-pixel panel with a 10 pixel margin leaves 100 pixels. For the box 0 to 10 that
			// is 10 pixels per unit, so ground y 0 lands at 110. For the box 0–0 by 0–20 the scale
			// is 100 / 20 = 5, so y 10 gives 110 - 50 = 60.
			ViewPort viewPort = new ViewPort(new Rectangle(0, 0, 120, 120), FMEObjects.CreateSession().CreateRectangle(minX, maxX, minY, maxY));
			Assert.Equal(sx, viewPort.GroundToScreenX(x));
			Assert.Equal(sy, viewPort.GroundToScreenY(y));
		}

		[Theory]
		[InlineData(true, SortOrder.Ascending, "9", "10", -1)]
		[InlineData(false, SortOrder.Ascending, "9", "10", 1)]
		[InlineData(true, SortOrder.Descending, "9", "10", 1)]
		[InlineData(false, SortOrder.Descending, "b", "a", -1)]
		public void ComparerSortsCountsAsNumbersAndTextAsText(bool integer, SortOrder order, string x, string y, int sign)
		{
			// With integer set, column 1 is compared as numbers, so 9 comes before 10. As text,
			// "9" comes after "10" because '9' is greater than '1'. Descending flips the sign, so
			// "b" against "a" gives -1.
			ListViewItemComparer comparer = new ListViewItemComparer(1, order, integer);
			Assert.Equal(sign, Math.Sign(comparer.Compare(new ListViewItem(new[] { "", x }), new ListViewItem(new[] { "", y }))));
		}
	}
}
