using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// This class enumerates over all the font families for a certain printer.
    /// </summary>
    class FontFamilyEnumerator
    {
        // This class holds the font names
        [StructLayout(LayoutKind.Sequential)]
        public class LOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string lfFaceName = string.Empty;
        }

        // This structure is needed to retrieve the font
        // information from the font enumerator
        public struct ENUMLOGFONTEX
        {
            public LOGFONT elfLogFont;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfFullName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfStyle;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfScript;
        }

        // The callback function
        public delegate int EnumFontExDelegate(ref ENUMLOGFONTEX lpelfe, IntPtr lpntme, int FontType, IntPtr lParam);

        // The API function
        [DllImport("gdi32.dll")]
        static extern int EnumFontFamiliesEx(IntPtr hdc, [In] IntPtr lpLogfont, EnumFontExDelegate lpEnumFontFamExProc,
            IntPtr lParam, uint dwFlags);
        #region Private Members    //**************************************************************

        /// <summary>
        /// The value 32 matches the fixed face-name length that GDI uses. The ByValTStr fields
        /// depend on it to get the right structure layout.
        /// </summary>
        private const int LF_FACESIZE = 32;
        private const byte DEFAULT_CHARSET = 1;
        private const int TRUETYPE_FONTTYPE = 0x0004;
        private const int DEVICE_FONTTYPE = 0x0002;

        /// <summary>
        /// The callback fills this field while EnumerateAllFontFamilies runs.
        /// </summary>
        public static List<string> m_fontFamilyNames = new List<string>();

        #endregion Private Members    //**************************************************************

        #region Constructors   //--------------------------------------------------------------------

        // A private constructor to prevent creating instances of this class
        private FontFamilyEnumerator()
        {
        }
        #endregion Constructors   //---------------------------------------------------------------------

        #region Public Members    //*****************************************************************

        /// <summary>
        /// This method returns all the font families for a certain printer.
        /// </summary>
        /// <param name="hDC">This handle to a device context.</param>
        /// <returns>A list of all font families for the printer in question.</returns>
        public static List<string> EnumerateAllFontFamilies(IntPtr hDC)
        {
            // The list is static and shared, so the list returned here is the same instance on
            // every call, and each call clears and refills it.
            m_fontFamilyNames.Clear();

            // Populate the LOGFONT structure for the font enumeration
            LOGFONT logFont = CreateLogFont();

            // Allocate a new LOGFONT and copy data into it
            IntPtr pLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
            // The block was just allocated, so there is no earlier structure to release.
            Marshal.StructureToPtr(logFont, pLogFont, true);

            // Pass the delegate as callback to the Font Enumerator API
            EnumFontExDelegate fontFamilyEnumDelegate = new EnumFontExDelegate(EnumFontFamExProc);
            // Passing a flags value of 0 is required. The call is synchronous, so the local
            // delegate only has to stay alive until the call returns.
            EnumFontFamiliesEx(hDC, pLogFont, fontFamilyEnumDelegate, IntPtr.Zero, 0);

            // Dispose any allocated resources
            Marshal.FreeHGlobal(pLogFont);

            // The list holds only TrueType and device fonts that the callback accepted. A family
            // can appear once for each character set it supports.
            return m_fontFamilyNames;
        }

        /// <summary>
        /// This method creates a LOGFONT structure with some default values
        /// </summary>   
        /// <returns>A LOGFONT structure.</returns>
        public static LOGFONT CreateLogFont()
        {
            // The fields are set explicitly so that the enumeration filter can be read from this
            // method.
            LOGFONT logFont = new LOGFONT();
            logFont.lfHeight = 0;
            logFont.lfWidth = 0;
            logFont.lfEscapement = 0;
            logFont.lfOrientation = 0;
            logFont.lfWeight = 0;
            logFont.lfItalic = 0;
            logFont.lfUnderline = 0;
            logFont.lfStrikeOut = 0;
            // This value is passed to EnumFontFamiliesEx as the character-set filter.
            logFont.lfCharSet = DEFAULT_CHARSET;
            logFont.lfOutPrecision = 0;
            logFont.lfClipPrecision = 0;
            logFont.lfQuality = 0;
            logFont.lfPitchAndFamily = 0;
            // A null face name marshals as an empty string, which makes EnumFontFamiliesEx list
            // every family instead of the faces of a single family.
            logFont.lfFaceName = null;
            return logFont;
        }

        /// <summary>
        /// This is the call back function that is used when trying to retrieve all font families.
        /// </summary>
        /// <param name="lpelfe">Font enumeration info.</param>
        /// <param name="lpntme">NEWTEXTMETRICEX structure.</param>
        /// <param name="FontType">FontType</param>
        /// <param name="lParam">IntPtr to wparam in data.</param>
        /// <returns>1 to continue or 0 to stop enumeration.</returns>
        public static int EnumFontFamExProc(ref ENUMLOGFONTEX lpelfe, IntPtr lpntme, int FontType, IntPtr lParam)
        {
            // Raster and other font types are skipped. Only an exact TrueType or device type value
            // is kept.
            if (FontType == TRUETYPE_FONTTYPE || FontType == DEVICE_FONTTYPE)
            {
                m_fontFamilyNames.Add(lpelfe.elfLogFont.lfFaceName);
            }
            // Returning nonzero keeps the enumeration running until every font has been reported.
            return 1;
        }
        // End of Public Members    //*************************************************************

        #endregion   //

    }
}
