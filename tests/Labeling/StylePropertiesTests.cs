/*
 * Drives the Style Properties dialog in-process on one LabelStyle and checks what OK writes back
 * into that style, or which validation errors appear. Open builds and shows the dialog and stores
 * it in m_dialog, so each test calls it before any other helper, and Dispose relies on it.
 * Controls are found by name and clicked through their protected OnClick. Sub-dialogs that run
 * modally are answered by WhenOpen, which has to be armed before the click that opens them,
 * because that click does not return until the sub-dialog closes. Error and Res read private
 * members by reflection, so expected messages follow the dialog's own resource text.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SeldeVik.Components;
using SeldeVik.LabelingSetupGui;
using SeldeVik.LabelingSetupGui.Interfaces;
using Xunit;
using FontStyle = SeldeVik.LabelingSetupGui.Interfaces.FontStyle;

namespace Program.Tests.Labeling
{
    // Alone: its modal sub-dialogs disable every other open form while they show.
    [CollectionDefinition("StyleProperties", DisableParallelization = true)]
    public class StylePropertiesCollection { }

    /// <summary>
    /// Style Properties driven in-process as the main screen opens it: fonts through the gdi32 stand-in,
    /// shields from the sample library through the parser stand-in, modal sub-dialogs answered by a timer.
    /// </summary>
    [Collection("StyleProperties")]
    public class StylePropertiesTests : IDisposable
    {
        /// <summary>
        /// TrimEnd then appending '/' leaves exactly one trailing slash, so "bin" and "bin/" both
        /// become "bin/".
        /// </summary>
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// The library that the shield tests expect to hold five symbols.
        /// </summary>
        static readonly string Sample = Folder + "symbols/sample.lsf";
        /// <summary>
        /// Flags for reaching protected and private instance members by reflection.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts from a fresh style
        /// whose text expression is NAME.
        /// </summary>
        private readonly LabelStyle m_style = new LabelStyle { TextExpression = "NAME" };
        /// <summary>
        /// Set only by Open; Dispose reads it.
        /// </summary>
        private StyleProperties m_dialog;

        // The dialog keeps its expression builder and symbol-expression dialog hidden, never disposed;
        // left alone they stay in Application.OpenForms for later tests.
        public void Dispose()
        {
            // The null-conditional operator skips a sub-form that the test never caused to be
            // created.
            foreach (string name in new[] { "m_expressionBuilder", "m_symbolExpressionDialog" })
                ((Form)typeof(StyleProperties).GetField(name, Hidden).GetValue(m_dialog))?.Dispose();
            m_dialog.Dispose();
        }

        /// <summary>
        /// The granularity becomes the text size spinner's Minimum, as
        /// FontSizeMustBeAMultipleOfTheGranularity shows.
        /// </summary>
        private StyleProperties Open(double granularity = 0.5)
        {
            // Set before the dialog reads the style, so the font combo starts on this family.
            m_style.FontDef.Name = "DejaVu Sans";
            Layer layer = new Layer();
            // The order NAME then CLASS is the order the text expression combo lists them in.
            layer.Fields.Add("NAME");
            layer.Fields.Add("CLASS");
            m_dialog = new StyleProperties(new StylePropertiesConfig())
            {
                LabelStyle = m_style, Layer = layer, FontSizeGranularity = granularity,
                DefaultSymbolFilePath = Sample, SymbolParserDllPath = Folder,
                TextExpressionValidator = new DummyExpressionValidator { MyResult = true },
                SymbolExpressionValidator = new DummyExpressionValidator { MyResult = true },
                ExpressionBuilderConfigFile = Folder + "ExpressionBuilderConfig.xml",
            };
            // Shown modelessly so the test thread keeps control; DoEvents then lets the load
            // handlers fill the controls before anything reads them.
            m_dialog.Show();
            Application.DoEvents();
            return m_dialog;
        }

        private static T Ctl<T>(Control form, string name) where T : Control
        {
            // Searches nested containers as well; if no control has the name, the [0] index
            // throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Click(Control form, string name)
        {
            // The protected OnClick works on any control type, including check boxes, where it
            // toggles the check; DoEvents then runs whatever messages the click posted.
            typeof(Control).GetMethod("OnClick", Hidden).Invoke(Ctl<Control>(form, name), new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private static string Error(Form form, string control)
        {
            // The ErrorProvider lives in a private field named errors on the form's own type;
            // GetError gives "" when the control has no error, which the tests compare against.
            return ((ErrorProvider)form.GetType().GetField("errors", Hidden).GetValue(form)).GetError(Ctl<Control>(form, control));
        }

        private static string Res(string name)
        {
            // The resource class and its properties are not public, so the expected texts are read
            // by reflection instead of being copied into the tests.
            return (string)typeof(StyleProperties).Assembly.GetType("SeldeVik.LabelingSetupGui.Properties.Resources")
                .GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
        }

        /// <summary>Answers the next modal form that matches, from a timer ticking in its message loop.</summary>
        private static void WhenOpen(Func<Form, bool> match, Action<Form> answer)
        {
            // This is a Windows Forms timer, so it ticks on the UI thread and also inside a modal
            // dialog's message loop; the interval is 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // OpenForms lists forms in the order they opened, so the last visible match is the
                // most recently opened one.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // Disposed before answering, so the timer cannot tick again while answer pumps
                    // messages or opens another loop.
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        [Fact]
        public void FontListHoldsInstalledFamiliesAndStylesFollowTheFamily()
        {
            // Every installed family has to appear in the font list.
            ComboBox fonts = Ctl<ComboBox>(Open(), "cbxFont"), styles = Ctl<ComboBox>(m_dialog, "cbxStyles");
            Assert.All(new InstalledFontCollection().Families, f => Assert.True(fonts.FindStringExact(f.Name) >= 0));
            Assert.Equal("DejaVu Sans", fonts.Text);
            fonts.SelectedIndex = fonts.FindStringExact("DejaVu Serif");
            // Sorted before the comparison because the order of the combo's items is not checked.
            Assert.Equal(new[] { "Bold", "Bold Italic", "Book", "Italic" }, styles.Items.Cast<object>().Select(o => o.ToString()).OrderBy(s => s));
            styles.SelectedIndex = styles.FindStringExact("Bold Italic");
            Click(m_dialog, "btnOK");

            Assert.Equal(DialogResult.OK, m_dialog.DialogResult);
            Assert.Equal("DejaVu Serif", m_style.FontDef.Name);
            // The style item "Bold Italic" becomes the two flags combined.
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, m_style.FontDef.Style);
        }

        [Fact]
        public void SizeColourAndHaloChange()
        {
            // 12.5 is 25 steps of the default granularity 0.5, so it passes validation.
            Ctl<NumericUpDown>(Open(), "nudTextSize").Value = 12.5m;
            Ctl<Button>(m_dialog, "btnColor").BackColor = Color.Blue;   // as the colour dialog's OK sets it
            // The click toggles halo on, which the UseHalo assertion below confirms.
            Click(m_dialog, "checkBoxHalo");
            Ctl<NumericUpDown>(m_dialog, "nudHaloSize").Value = 1.5m;
            Ctl<Button>(m_dialog, "btnHaloColor").BackColor = Color.Yellow;
            Click(m_dialog, "btnOK");

            // Colours come back as 0xRRGGBB integers: Blue gives 0x0000FF and Yellow gives
            // 0xFFFF00.
            Assert.Equal(new object[] { 12.5, 0x0000FF, true, 1.5, 0xFFFF00 },
                new object[] { m_style.FontDef.Size, m_style.FontDef.Color, m_style.UseHalo, m_style.HaloSize, m_style.HaloColor });
        }

        [Fact]
        public void TextExpressionFromFieldsAndExpressionBuilder()
        {
            ComboBox text = Ctl<ComboBox>(Open(), "cbxTextStringExpression");
            Assert.Equal(new object[] { "NAME", "CLASS" }, text.Items.Cast<object>());
            // Index 1 is CLASS, which becomes the expression that the builder starts from.
            text.SelectedIndex = 1;
            // Armed before the click at the button below, which blocks while the builder is open.
            WhenOpen(f => f is ExpressionBuilder, builder =>
            {
                TextBox expression = Ctl<TextBox>(builder, "tbExpression");
                // Puts the caret at the end so each insert appends: "CLASS", then "+", then field
                // 0, NAME, giving "CLASS + NAME".
                expression.SelectionStart = expression.Text.Length;
                ListBox commands = Ctl<ListBox>(builder, "lbCommands");
                commands.SelectedIndex = commands.FindStringExact("+");
                Click(builder, "btnInsertCommand");
                Ctl<ListBox>(builder, "lbFields").SelectedIndex = 0;
                Click(builder, "btnInsertField");
                Click(builder, "btnOK");
            });
            Click(m_dialog, "btnTextStringExpression");
            Click(m_dialog, "btnOK");

            Assert.Equal("CLASS + NAME", m_style.TextExpression);
        }

        [Fact]
        public void FixedShieldIsPickedFromTheSampleLibrary()
        {
            // Turning the shield on fills in the default symbol file, as the next assertion shows.
            Click(Open(), "cbLabelWithShield");
            Assert.Equal(Sample, Ctl<TextBox>(m_dialog, "tbSymbolFile").Text);
            SymbolPicker picker = Ctl<SymbolPicker>(m_dialog, "spSymbols");
            Assert.Equal(5, picker.SymbolsCount);
            // Symbol number 2 is list item 1, which the drawing call below paints.
            picker.SelectedSymbolNumber = 2;

            // the tile is drawn from the picker's own images (under Mono a tile item's ImageList is null)
            Bitmap tile = new Bitmap(80, 80);
            // Calls the protected OnDrawItem into an 80×80 bitmap in the selected state.
            using (Graphics g = Graphics.FromImage(tile))
                typeof(ListView).GetMethod("OnDrawItem", Hidden).Invoke(picker, new object[] {
                    new DrawListViewItemEventArgs(g, picker.Items[1], new Rectangle(0, 0, 80, 80), 1, ListViewItemStates.Selected) });
            // Pixel i is read at (i % 80, i / 80) over all 6400 pixels, and at least one has to
            // have B above 150 and R below 80.
            Assert.Contains(Enumerable.Range(0, 6400).Select(i => tile.GetPixel(i % 80, i / 80)), p => p.B > 150 && p.R < 80);
            Click(m_dialog, "btnOK");

            Assert.True(m_style.UseSymbology);
            Assert.Equal(SymbologyType.Fixed, m_style.Symbology.Type);
            // File name and number are joined with "#" so a single comparison checks both.
            Assert.Equal(Sample + "#2", m_style.Symbology.FixedDefinition.FileName + "#" + m_style.Symbology.FixedDefinition.SymbolNumber);
        }

        /// <summary>
        /// Has to be called before the click that opens the symbol expression dialog.
        /// </summary>
        private static void AnswerSymbolExpression(string expression, int symbol)
        {
            WhenOpen(f => f is SymbolExpression, f =>
            {
                Ctl<ComboBox>(f, "cbxExpression").Text = expression;
                Ctl<SymbolPicker>(f, "spSymbols").SelectedSymbolNumber = symbol;
                Click(f, "btnOK");
            });
        }

        [Fact]
        public void SymbolsByExpressionAreAddedEditedMovedAndRemoved()
        {
            // The starting rows are "CLASS = 1"#1 and "CLASS = 2"#2.
            m_style.UseSymbology = true;
            m_style.Symbology.Type = SymbologyType.ByExpression;
            foreach (int n in new[] { 1, 2 })
            {
                ISymbolByExpression s = m_style.Symbology.SymbolsByExpression.Add();
                s.Expression = "CLASS = " + n;
                s.Symbol.FileName = Sample;
                s.Symbol.SymbolNumber = n;
            }
            ListView rows = Ctl<ListView>(Open(), "lvExpressions");
            // With no row selected, Remove starts disabled.
            Assert.False(Ctl<Button>(m_dialog, "btnRemove").Enabled);

            // Add appends "NAME <> ''"#5, making three rows.
            AnswerSymbolExpression("NAME <> ''", 5);
            Click(m_dialog, "btnAdd");
            rows.Items[0].Selected = true;
            // Editing row 0 turns it into "CLASS = 3"#3.
            AnswerSymbolExpression("CLASS = 3", 3);
            Click(m_dialog, "btnEdit");
            rows.Items[2].Selected = true;
            // Up moves row 2 ("NAME <> ''") to index 1, so "CLASS = 2" is now at index 2.
            Click(m_dialog, "btnUp");
            // Selected again because row 2 now holds "CLASS = 2", which is the row to remove.
            rows.Items[2].Selected = true;
            // The remove confirmation is matched by type name and answered with its OK button.
            WhenOpen(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
            Click(m_dialog, "btnRemove");
            Click(m_dialog, "btnOK");

            Assert.Equal(SymbologyType.ByExpression, m_style.Symbology.Type);
            // What remains is the edited row and then the moved row.
            Assert.Equal(new[] { "CLASS = 3#3", "NAME <> ''#5" }, Enumerable.Range(0, m_style.Symbology.SymbolsByExpression.Count)
                .Select(i => m_style.Symbology.SymbolsByExpression.GetByIndex(i)).Select(s => s.Expression + "#" + s.Symbol.SymbolNumber));
        }

        [Fact]
        public void EditedRowThenCancelLeavesTheStyle()
        {
            m_style.UseSymbology = true;
            m_style.Symbology.Type = SymbologyType.ByExpression;
            ISymbolByExpression s = m_style.Symbology.SymbolsByExpression.Add();
            s.Expression = "CLASS = 1";
            s.Symbol.FileName = Sample;
            s.Symbol.SymbolNumber = 1;
            // The edit below is confirmed in the sub-dialog, but Cancel on the main dialog has to
            // leave the stored symbol number at 1.
            Ctl<ListView>(Open(), "lvExpressions").Items[0].Selected = true;
            AnswerSymbolExpression("CLASS = 3", 3);
            Click(m_dialog, "btnEdit");
            Click(m_dialog, "btnCancel");
            Assert.Equal(1, m_style.Symbology.SymbolsByExpression.GetByIndex(0).Symbol.SymbolNumber);
        }

        // A stored fixed shield size below the granularity is shown at the spinner's minimum.
        [Fact]
        public void FixedSizeOutOfRangeIsClamped()
        {
            m_style.Symbology.Sizing = SymbologySizing.Fixed;
            // 0 is below the spinner minimum of 0.5, which comes from the default granularity.
            m_style.Symbology.Size = 0;
            Assert.Equal(0.5m, Ctl<NumericUpDown>(Open(), "nudFixedSize").Value);
        }

        [Fact]
        public void MissingSymbolFileIsReported()
        {
            m_style.UseSymbology = true;
            // A library path that does not exist.
            m_style.Symbology.FixedDefinition.FileName = Folder + "symbols/none.lsf";
            Open();

            Assert.Equal(Res("SymbolFileNotFound"), Error(m_dialog, "tbSymbolFile"));
            Assert.Equal(0, Ctl<SymbolPicker>(m_dialog, "spSymbols").SymbolsCount);
            Assert.False(Ctl<Button>(m_dialog, "btnOK").Enabled);
            // Changing the path to a real library clears the error.
            Ctl<TextBox>(m_dialog, "tbSymbolFile").Text = Sample;
            Assert.Equal("", Error(m_dialog, "tbSymbolFile"));
        }

        // A symbol number beyond the library is reported on open, then replaced by "no symbol selected"
        // once the sizing radio button validates again; a file that is no library gets the parser's message.
        [Theory]
        [InlineData(null, 9, "spSymbols", "StyleProperties_NoSymbolSelected")]
        [InlineData("hello\n", 1, "rbtnFixed", "not a symbol library")]
        public void SymbolFileChecks(string content, int number, string control, string expected)
        {
            // The null case uses the sample library with symbol 9, beyond its five symbols;
            // otherwise a temporary file gets the text.
            string file = content == null ? Sample : Path.GetTempFileName();
            if (content != null)
                File.WriteAllText(file, content);
            m_style.UseSymbology = true;
            m_style.Symbology.FixedDefinition.FileName = file;
            m_style.Symbology.FixedDefinition.SymbolNumber = number;
            Open();
            // Deleted only after Open, because the dialog reads the file while opening.
            if (content != null)
                File.Delete(file);

            // A resource name is looked up with Res; the parser's message is matched as a literal
            // substring.
            Assert.Contains(content == null ? Res(expected) : expected, Error(m_dialog, control));
            Assert.False(Ctl<Button>(m_dialog, "btnOK").Enabled);
        }

        /// <summary>
        /// 12.5/0.5 = 25 is accepted, 12.3/0.5 = 24.6 is rejected, granularity 0 accepts any size,
        /// and 0.3/0.1 = 3 is accepted.
        /// </summary>
        [Theory]
        [InlineData(0.5, 12.5, true)]
        [InlineData(0.5, 12.3, false)]
        [InlineData(0.0, 12.3, true)]
        [InlineData(0.1, 0.3, true)]
        public void FontSizeMustBeAMultipleOfTheGranularity(double granularity, double size, bool accepted)
        {
            NumericUpDown sizeBox = Ctl<NumericUpDown>(Open(granularity), "nudTextSize");
            // For granularity 0.0 the minimum is 0.
            Assert.Equal((decimal)granularity, sizeBox.Minimum);
            sizeBox.Value = (decimal)size;

            // Only the rejecting case runs at granularity 0.5, and that value is appended to the
            // resource text.
            Assert.Equal(accepted ? "" : Res("StyleProperties_FontGranularityError") + "0.5", Error(m_dialog, "nudTextSize"));
            Assert.Equal(accepted, Ctl<Button>(m_dialog, "btnOK").Enabled);
        }
    }
}
