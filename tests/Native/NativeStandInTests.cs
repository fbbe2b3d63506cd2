/*
 * Tests the font style and symbol library calls of SeldeVik.Components against the sample library
 * in the symbols folder beside the test assembly. The same folder is given to SymbolPicker as its
 * parser path. Tests cover style flags, the list of symbols, glyph data, glyph drawing, and errors
 * for a missing or unreadable file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using SeldeVik.Components;
using Xunit;

namespace Program.Tests.Native
{
    // The font and symbol jobs of SeldeVik.Components under Mono, through the native stand-ins of stubs/native
    // (built and copied beside the test assembly with the sample symbol library).
    public class NativeStandInTests
    {
        /// <summary>
        /// TrimEnd followed by a slash leaves exactly one trailing slash, whether or not the base
        /// directory already ends in one.
        /// </summary>
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        static readonly string Sample = Folder + "symbols/sample.lsf";

        static SymbolPicker Picker(string file)
        {
            return new SymbolPicker { SymbolFileName = file, SymbolParserDllPath = Folder };
        }

        [Fact]
        public void StylesOfAFamilyCarryBoldAndItalic()
        {
            // The styles are keyed by style name, so a repeated name in a family would make
            // ToDictionary throw ArgumentException.
            var styles = new GdiFontHandlingApi().GetFontFamilyStyles("DejaVu Sans").ToDictionary(s => s.m_styleName);

            Assert.Equal(new[] { false, false }, new[] { styles["Book"].m_bold, styles["Book"].m_italic });
            Assert.Equal(new[] { true, false }, new[] { styles["Bold"].m_bold, styles["Bold"].m_italic });
            Assert.Equal(new[] { false, true }, new[] { styles["Oblique"].m_bold, styles["Oblique"].m_italic });
            Assert.Equal(new[] { true, true }, new[] { styles["Bold Oblique"].m_bold, styles["Bold Oblique"].m_italic });
        }

        [Fact]
        public void SymbolPickerShowsTheSampleLibrary()
        {
            var picker = Picker(Sample);
            picker.Bind();

            Assert.True(picker.LibraryFunctional);
            Assert.Equal(new[] { "Hospital", "Registered", "Paragraph", "Star", "Town" },
                picker.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void GlyphsComeWithTheirCharacterFontAndColour()
        {
            var symbols = PointSymbolParserApi.GetSymbolsFromFile(Sample, Folder);

            var hospital = symbols[0].glyphs;
            // The first symbol, Hospital, has two glyphs, and the second is coloured with RGB 220,
            // 0, 0.
            Assert.Equal(new byte[] { 0x4F, 0x2B }, hospital.Select(g => g.character));
            Assert.Equal(new byte[] { 220, 0, 0 }, new[] { hospital[1].color.color.rgbcolor.r, hospital[1].color.color.rgbcolor.g, hospital[1].color.color.rgbcolor.b });
            var registered = symbols[1].glyphs[0].color;
            Assert.Equal(PointSymbolParserApi.ColorModelType.CMYK, registered.colormodel);
            Assert.Equal(0.5f, registered.color.cmykcolor.m);
            Assert.Equal("DejaVu Sans Mono", symbols[3].glyphs[0].trueTypeFilename);
            // The fifth symbol, Town, refers to a bitmap file that exists on disk.
            Assert.True(File.Exists(symbols[4].bitmapFilename));
        }

        [Fact]
        public void CmykGlyphIsDrawnInItsColour()
        {
            // Index 2 is the third symbol, Paragraph, drawn at size 48.
            var image = (Bitmap)Picker(Sample).GetSingleGlyph(2, 48);

            // cmyk 1 0.5 0 0 is (0, 128, 255); a channel out of range gives the red error text instead
            var pixels = Enumerable.Range(0, 48 * 48).Select(i => image.GetPixel(i % 48, i / 48)).ToList();
            Assert.Contains(pixels, p => p.R == 0 && p.G == 128 && p.B == 255);
            // No strongly red pixel means the error text was not drawn.
            Assert.DoesNotContain(pixels, p => p.R > 200 && p.G < 60 && p.B < 60);
        }

        [Fact]
        public void MissingOrUnreadableSymbolFileIsReported()
        {
            Assert.Throws<FileNotFoundException>(() => Picker(Folder + "symbols/none.lsf").Bind());

            string notALibrary = Path.GetTempFileName();
            File.WriteAllText(notALibrary, "hello\n");
            // A file holding plain text is rejected with SymbolParseException, and the file is
            // deleted before the message is checked.
            var e = Assert.Throws<SymbolParseException>(() => Picker(notALibrary).Bind());
            File.Delete(notALibrary);
            Assert.Contains("not a symbol library", e.Message);
        }
    }
}
