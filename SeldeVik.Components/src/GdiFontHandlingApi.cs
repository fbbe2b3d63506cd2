using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SeldeVik.Components
{
    /// <summary>
    /// Utility class for using GDI32's font API to enumerate font related information like Font Families and styles.
    /// </summary>
    /// <remarks>As .Net Framework doesnot provide a way to know Font Styles of a font, this class provides a means to get Font Styles of a font.</remarks>
    public class GdiFontHandlingApi
    {
        // Used to hold styles temporarily and avoid duplicates
        private Hashtable m_tempStyles;

        // Declare the GDI32 entry point
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        private static extern int EnumFontFamiliesExW(
        IntPtr hdc,
        IntPtr lpLogfont,
        EnumFontExDelegate lpEnumFontFamExProc,
        int lParam,
        int dwFlags);

        // Declare the Unicode LOGFONT structure, with charset set to anything.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class LOGFONT
        {
            /// <summary>
            /// Field order and sizes follow the native LOGFONT layout; reordering or resizing any
            /// field shifts everything after it.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int lfHeight;
            [MarshalAs(UnmanagedType.U4)]
            public int lfWidth;
            [MarshalAs(UnmanagedType.U4)]
            public int lfEscapement;
            [MarshalAs(UnmanagedType.U4)]
            public int lfOrientation;
            [MarshalAs(UnmanagedType.U4)]
            public FontWeight lfWeight;
            [MarshalAs(UnmanagedType.U1)]
            public bool lfItalic;
            [MarshalAs(UnmanagedType.U1)]
            public bool lfUnderline;
            [MarshalAs(UnmanagedType.U1)]
            public bool lfStrikeOut;
            [MarshalAs(UnmanagedType.U1)]
            public FontCharSet lfCharSet = FontCharSet.DEFAULT_CHARSET;
            [MarshalAs(UnmanagedType.U1)]
            public FontPrecision lfOutPrecision;
            [MarshalAs(UnmanagedType.U1)]
            public FontClipPrecision lfClipPrecision;
            [MarshalAs(UnmanagedType.U1)]
            public FontQuality lfQuality;
            [MarshalAs(UnmanagedType.U1)]
            public FontPitchAndFamily lfPitchAndFamily;
            /// <summary>
            /// The native face name buffer holds 32 characters, terminator included.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lfFaceName = string.Empty;
        }

        // Declare the Unicode ENUMLOGFONTEX structure
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class ENUMLOGFONTEX
        {
            // The LOGFONT structure that describes the type, 
            // height, width, and so forth,of the enumerated font.
            public LOGFONT elfLogFont;
            // A string that specifies the full name of the enumerated font.
            // Example: Times New Roman Bold Italic
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string elfFullName;
            // A string that specifies the style of the enumerated font.
            // Example: Bold Italic
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string elfStyle;
            // Reserved; do not use.
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string elfScript;
        }

        /// <summary>
        /// The FontPitchAndFamily values specify the pitch and family of the font. 
        /// The pitch specifies whether all characters in the string are fixed- width or variable-width.
        /// The family specifies, in a general way, the appearance of the font.
        /// Font selection under Windows NT 4.0 and later is guaranteed to match only the pitch and family of the font. 
        /// The other members of the LOGFONT structure can have any value, 
        /// and the pitch and family members must be combined with the Boolean OR operator for eg. (FF_SWISS | FIXED_PITCH).
        /// </summary>
        [FlagsAttribute()]
        public enum FontPitchAndFamily : byte
        {
            /// <summary>Font Family - Dont Care or Don't Know.</summary>
            FF_DONTCARE = 0,
            /// <summary>Font Family - Variable Width (Serif).Fonts with variable-width strokes, which are proportionally spaced, and which have serifs. New Century Schoolbook, Times New Roman, Palatino are examples.</summary>
            FF_ROMAN = (1 << 4),
            /// <summary>Font Family - Variable Width (Sans-Serif).Fonts with variable-width strokes, which are proportionally spaced, but do not have serifs. MS Sans Serif, Small Fonts and Arial are examples.</summary>
            FF_SWISS = (2 << 4),
            /// <summary>Font Family - Fixed Width (Serif or Sans-Serif).Fonts with constant stroke width(fixed-pitch), with or without serifs. Pica, Elite and Courier New are examples.</summary>
            FF_MODERN = (3 << 4),
            /// <summary>Font Family - Cursive. Cursive, connecting-stroke typefaces.</summary>
            FF_SCRIPT = (4 << 4),
            /// <summary>Font Family - Novelty. Applies to fonts that do not fall into one of the other Font Family Pitches.</summary>
            FF_DECORATIVE = (5 << 4),

            /// <summary>Default Pitch (used with OR operator).Fonts with the default font pitch.</summary>
            DEFAULT_PITCH = (0),
            /// <summary>Fixed Pitch.Fonts with fixed font pitch (constant stroke width), such as Courier New.</summary>
            FIXED_PITCH = (1),
            /// <summary>Variable Pitch.Fonts with variable font pitch (variable stroke width), such as Arial or Times New Roman.</summary>
            VARIABLE_PITCH = (2)
        }


        /// <summary>
        /// The lfCharSet member of the LOGFONT structure specifies the character set of the font. 
        /// There is no guarantee that a font with a specified character set exists. 
        /// For example, in an English-language system, if a font is created from a LOGFONT structure
        /// with the lfCharSet field set to SHIFTJIS_CHARSET, there is no guarantee that the font will exist on any system but a Japanese system.
        /// Under Windows NT 4.0 and later, if a certain character set does not exist, EnumFontFamiliesEx enumerates the fonts by pitch and family. 
        /// The other members of the LOGFONT structure can have any value, and the pitch and family members must be combined with the Boolean OR operator.
        /// </summary>
        public enum FontCharSet : byte
        {
           /// <summary>The ANSI character set.</summary>
            ANSI_CHARSET = 0,
            /// <summary>The default character set. The font mapper can substitute any font whose name matches that of the requested font, including a font in a nondefault character set. In this case, the substitute font must contain characters from the system's default character set. Otherwise, the system uses another matching font that contains the characters specified by "Compatibility Note".</summary>
            DEFAULT_CHARSET = 1,
            /// <summary>The font mapper can substitute a font in a different character set if the requested font is not available. For example, Arial is in the ANSI character set, so font mapper substitutes a font in a nondefault character set, such as Wingdings. This value is recommended in cases in which the font selection depends on the font mapper (for example, as in the EnumFonts and EnumFontFamilies functions) only for symbolic fonts, since nonsymbolic fonts must support the ANSI (Unicode) character set.</summary>
            SYMBOL_CHARSET = 2,
            /// <summary>The Shift-JIS character set</summary>
            SHIFTJIS_CHARSET = 128,
            /// <summary>The Hangul character set.</summary>
            HANGEUL_CHARSET = 129,
            /// <summary>Korean language edition of Windows.</summary>
            HANGUL_CHARSET = 129,
            /// <summary>The GB2312 character set.</summary>
            GB2312_CHARSET = 134,
            /// <summary>The Chinese Big Five character set.</summary>
            CHINESEBIG5_CHARSET = 136,
            /// <summary>The OEM character set.</summary>
            OEM_CHARSET = 255,
            /// <summary>The Johab character set.</summary>
            JOHAB_CHARSET = 130,
            /// <summary>The Hebrew character set.</summary>
            HEBREW_CHARSET = 177,
            /// <summary>The Arabic character set.</summary>
            ARABIC_CHARSET = 178,
            /// <summary>The Greek character set.</summary>
            GREEK_CHARSET = 161,
            /// <summary>The Turkish character set.</summary>
            TURKISH_CHARSET = 162,
            /// <summary>The Vietnamese character set.</summary>
            VIETNAMESE_CHARSET = 163,
            /// <summary>The Thai character set.</summary>
            THAI_CHARSET = 222,
            /// <summary>The Eastern European character set.</summary>
            EASTEUROPE_CHARSET = 238,
            /// <summary>The Russian character set.</summary>
            RUSSIAN_CHARSET = 204,
            /// <summary>The Mac character set.</summary>
            MAC_CHARSET = 77,
            /// <summary>The Baltic character set.</summary>
            BALTIC_CHARSET = 186 
        }

        /// <summary>
        /// Specifies how to clip characters that are partially outside the clipping region when text is output. 
        /// It can be one or more of the following values.
        /// </summary>
        public enum FontClipPrecision : byte
        {
            /// <summary>Use the default clipping behaviour.</summary>
            CLIP_DEFAULT_PRECIS = 0,
            /// <summary>Not used.</summary>
            CLIP_CHARACTER_PRECIS = 1,
            /// <summary>Not used.</summary>
            CLIP_STROKE_PRECIS = 2,
            /// <summary>The bit mask for the clip precision.</summary>
            CLIP_MASK = 0xF,
            /// <summary>Font rotation is dependent on the handedness of the device space in which the font is realized. Left-handed coordinate systems cause clockwise-rotating fonts, while right-handed coordinates cause counterclockwise-rotating fonts. When using a World Coordinate System (WCS), you can use the Set Graphics Mode (SetGraphicsMode) function to set the handedness with a negative eM11 element in the XFORM structure.</summary>
            CLIP_LH_ANGLES = (1 << 4),
            /// <summary>Not used.</summary>
            CLIP_TT_ALWAYS = (2 << 4),
            /// <summary>Turns off font association for the font. Under the Microsoft Layer for Unicode, this flag prevents the operation system from associating a complex script font with the corresponding language. Applications involving specialized rendering do not need to set this flag.</summary>
            CLIP_DFA_DISABLE = (4 << 4),
            /// <summary>If this bit is set in the nClipPrecision member of the EXTLOGFONT structure, the logfont refers to a fonts that are embedded.</summary>
            CLIP_EMBEDDED = (8 << 4)
        }

        /// <summary>
        /// Specifies how closely the output must match the requested font's height, width, character orientation, escapement, pitch, and font type.
        /// </summary>
        public enum FontPrecision : byte
        {
            /// <summary>Specifies the default font mapper behavior.</summary>
            OUT_DEFAULT_PRECIS = 0,
            /// <summary>Specifies the font mapper compatibility behavior that must be used when the font height is a negative value. When this behavior is selected, the font mapper always chooses a font whose height is less than or equal to the specified value. This behavior is supported for compatibility. New applications should use the OUT_TT_PRECIS behavior.</summary>
            OUT_STRING_PRECIS = 1,
            /// <summary>Not used..</summary>
            OUT_CHARACTER_PRECIS = 2,
            /// <summary>Not used..</summary>
            OUT_STROKE_PRECIS = 3,
            /// <summary>Specifies the TrueType font is preferred, if TrueType fonts are installed in the operating system and the name of the requested font matches the name of a TrueType font..</summary>
            OUT_TT_PRECIS = 4,
            /// <summary>Requests that the font mapper choose a device font when the system contains more than one font with a specified name. If the system has multiple fonts of the same name, one a device font and one not, this value causes the font mapper to choose the device font.</summary>
            OUT_DEVICE_PRECIS = 5,
            /// <summary>Requests that the font mapper choose a raster font when the system contains more than one font with a specified name. If the system contains multiple fonts with the same name, where one is a raster font, this value causes the font mapper to choose the raster font.</summary>
            OUT_RASTER_PRECIS = 6,
            /// <summary>Requests that the font mapper choose a TrueType font when the system contains multiple fonts with the same name. If the system has multiple fonts with the same name, a TrueType and a non-TrueType font, this value causes the font mapper to choose the TrueType font.</summary>
            OUT_TT_ONLY_PRECIS = 7,
            /// <summary>Specifies that if there are multiple fonts with the same name, only an outline font should be chosen.</summary>
            OUT_OUTLINE_PRECIS = 8,
            /// <summary>This value is not used..</summary>
            OUT_SCREEN_OUTLINE_PRECIS = 9,
            /// <summary>This value is not supported. It is mapped to OUT_DEVICE_PRECIS.</summary>
            OUT_PS_ONLY_PRECIS = 10
        }

        /// <summary>
        /// The FontQuality values specify how closely the logical font attributes must match the physical font attributes.
        /// </summary>
        public enum FontQuality : byte
        {
            /// <summary>Appearance of the font does not matter. Font quality is not important. Choose the best matching font from the font mapper using only the other criteria specified in the LOGFONT structure.</summary>
            DEFAULT_QUALITY = 0,
            /// <summary>Appearance of the font is less important than when the PROOF_QUALITY value is used. For GDI raster fonts, scaling is enabled, which means that more font sizes are available, but the quality may be lower. Bold, italic, underline, and strikeout fonts are synthesized if necessary.</summary>
            DRAFT_QUALITY = 1,
            /// <summary>Character quality of the font is more important than exact matching of the logical-font attributes.</summary>
            PROOF_QUALITY = 2,
            /// <summary>The font is never antialiased.</summary>
            NONANTIALIASED_QUALITY = 3,
            /// <summary>The font is antialiased, or smoothed, if the font supports it.</summary>
            ANTIALIASED_QUALITY = 4,
            /// <summary>If set, text is rendered (when possible) using ClearType antialiasing method. See Remarks for more information..</summary>
            CLEARTYPE_QUALITY = 5,
            /// <summary>If set, text is rendered (when possible) using ClearType antialiasing method. Unlike CLEARTYPE_QUALITY,text is always rendered and is always valign to the best visual match along the Y axis. See Remarks for more information.</summary>
            CLEARTYPE_NATURAL_QUALITY = 6
        }

        /// <summary>
        /// The lfWeight member of the LOGFONT structure specifies the weight of the font in the range 0 through 1000.
        /// 400(Normal) represent normal; 700(Bold) represents bold.
        /// If this value is zero, a default weight is used. The following values are defined for convenience.
        /// </summary>
        public enum FontWeight : int
        {
            /// <summary>Do not care.</summary>
            FW_DONTCARE = 0,
            /// <summary>Thin. Windows 2000/NT:  Not supported..</summary>
            FW_THIN = 100,
            /// <summary>Extra light (ultra light). Windows 2000/NT:  Not supported.</summary>
            FW_EXTRALIGHT = 200,
            /// <summary>Light. Windows 2000/NT:  Not supported. </summary>
            FW_LIGHT = 300,
            /// <summary>Normal.</summary>
            FW_NORMAL = 400,
            /// <summary>Medium. Windows 2000/NT:  Not supported.</summary>
            FW_MEDIUM = 500,
            /// <summary>Semibold (demibold). Windows 2000/NT:  Not supported.</summary>
            FW_SEMIBOLD = 600,
            /// <summary>Bold.</summary>
            FW_BOLD = 700,
            /// <summary>Extra bold (ultra bold). Windows 2000/NT:  Not supported</summary>
            FW_EXTRABOLD = 800,
            /// <summary>Heavy (black). Windows 2000/NT:  Not supported.</summary>
            FW_HEAVY = 900
        }

        /// <summary>
        /// Queries the GDI font mapper for fonts whose family and character set is specified.
        /// This function enumerates all fonts in all character sets. 
        /// It enumerates at most one font for each typeface/character set combination. 
        /// Increment the third paramter - EnumFontExDelegate callback function will send a copy of the LOGFONT structure and a handle to the font to your calback function.
        /// </summary>
        /// <param name="fontFamilyName">Font family name whose styles are to be queried.</param>
        public FontStyleHolder[] GetFontFamilyStyles(string fontFamilyName)
        {
            //Font family name specified
            m_tempStyles = new Hashtable(); //Used to hold Styles temporarily and avoid duplicates.

            // Initialize a LOGFONT structure, which defines the 
            // criteria that are used to select the fonts to be enumerated

            LOGFONT lf = new LOGFONT();

            // The face name is marshalled into a fixed 32-character buffer, so longer names are
            // cut short.
            lf.lfFaceName = fontFamilyName;  //Start looking with the Family

            // Uses the character set of the menu font, so styles are listed for the system's own
            // character set.
            using (Font menuFont = SystemInformation.MenuFont)
                lf.lfCharSet = (FontCharSet)menuFont.GdiCharSet;

            lf.lfPitchAndFamily = FontPitchAndFamily.DEFAULT_PITCH;

            // Allocate memory for the LOGFONT structure
            // within the unmanaged memory of the application.
            IntPtr pLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LOGFONT)));
            // Copies the managed object into the unmanaged block passed to GDI.
            Marshal.StructureToPtr(lf, pLogFont, true);

            // Declare an instance of the EnumFontFamExProc delegate
            EnumFontExDelegate callback = new EnumFontExDelegate(EnumFontExCallback);

            // The call returns only after every callback has run, so the table is complete by the
            // time it is read below. The callback delegate must stay referenced until then.
            Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
            IntPtr hdc = graphics.GetHdc();
            EnumFontFamiliesExW(
            hdc,
            pLogFont,
            callback,
            0, // Additional application-defined data. Not used for our purposes.
            0); // This parameter is reserved and must be set to 0.
            graphics.ReleaseHdc(hdc);
            graphics.Dispose();
            // free the memory from the heap - allocated using Marshal
            Marshal.FreeHGlobal(pLogFont);

            // Our temporary hashtable has the collection now
            // Let us wrap that to a simpler array of strings
            FontStyleHolder[] collection = new FontStyleHolder[m_tempStyles.Count];

            // Copies the table values into an array; the order follows the hashtable, not the
            // order the fonts were reported.
            int i = 0;
            //Attach Style Information
            foreach (FontStyleHolder st in m_tempStyles.Values)
            {
                collection[i] = st;
                i++;
            }

            return (collection);
        }

        public int EnumFontExCallback(
        IntPtr lpelfe, // Pointer to a buffer that contains an ENUMLOGFONTEX structure
        IntPtr lpntme, // Not used in TrueType fonts and plain old GDI fonts 0 also works
        int FontType, // The type of the font, for example, TRUETYPE_FONTTYPE
        int lParam) // Application-defined data 
        {
            // Populate local structure from what was sent in
            ENUMLOGFONTEX elf = new ENUMLOGFONTEX();
            // Copies the unmanaged ENUMLOGFONTEX into the managed object so its style name and
            // LOGFONT can be read.
            Marshal.PtrToStructure(lpelfe, elf);
            // The elfStyle is what we will get our Info from.
            // Try to Get hold of the value from the hashtable
            if (m_tempStyles[elf.elfStyle] != null)
            {
                // If Style exists don't update Entry in Hashtable
                // GDI seem to return Subsets first in some cases
                // Which means the more inclief faces e.g. Style=Regular BaseFace=Century Gothic
                // instead of Just Century Gothic will be left in the Hashtable without this check
                // Similarly a Complex Style Bold Italic will be left instead of just BOLD
                return 1;
            }

            // Here check out for Style, Bold Itlatic etc

            FontStyleHolder f = new FontStyleHolder(elf.elfStyle); // What style is this e.g: Bold Like

            // Any weight above normal, 400, counts as bold, so 500 and 600 also set the flag.
            if (elf.elfLogFont.lfWeight > FontWeight.FW_NORMAL)  //is it in BOLD Face
                f.m_bold = true;

            if (elf.elfLogFont.lfItalic) ///is it Italic face
                f.m_italic = true;

            if (elf.elfLogFont.lfUnderline) ///is it Underline face
                f.m_underline = true;

            // Keyed by style name, so each style is kept once, with the first report winning.
            m_tempStyles[elf.elfStyle] = f;

            // GDI continues the enumeration while the callback returns nonzero.
            return (1); // non zero to continue enumeration, 0 to stop enumeration
        }

        #region Helper Class

        /// <summary>
        /// Holds font style information - holds some additional information apart from just the base family name.
        /// </summary>
        public class FontStyleHolder
        {
            /// <summary>Style Name</summary>
            public string m_styleName;
            /// <summary>Whether has BOLD</summary>
            public bool m_bold;
            /// <summary>Whether has ITALIC</summary>
            public bool m_italic;
            /// <summary>Whether has UNDERLINE</summary>
            public bool m_underline;
            /// <summary>Default Constructor - All flags set to false</summary>
            public FontStyleHolder()
            {
                // Fields default to false in any case; this only states it.
                m_bold = false;
                m_italic = false;
                m_underline = false;
            }

            /// <summary>Contructor with Style Name</summary>
            public FontStyleHolder(string styleName)
            {
                // The flags keep their default of false; the caller sets them afterwards.
                m_styleName = styleName;
            }

            /// <summary>Holds style name - Or user can extract these information separately for BOLD or ITALIC etc.</summary>
            /// <returns>Family with Style combined.</returns>
            public override string ToString()
            {
                return (m_styleName);
            }

            /// <summary>Equality check with Style name - Convenient when used by IndexOf, Contains etc</summary>
            /// <returns>whether or not equal</returns>
            public override bool Equals(Object obj)
            {
                // Equality compares style names only, and an object passed in as null throws.
                return (ToString() == obj.ToString());
            }
        }

        #endregion
    }
}
