using System;

namespace SeldeVik.Components
{
    /// <summary>
    /// Callback of gdi32's EnumFontFamiliesExW, as GdiFontHandlingApi uses it
    /// </summary>
    public delegate int EnumFontExDelegate(IntPtr lpelfe, IntPtr lpntme, int FontType, int lParam);
}
