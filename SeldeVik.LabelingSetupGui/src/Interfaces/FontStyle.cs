/*
 * Bit flags for font styling that combine with bitwise OR, so Bold | Underline is 5.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.Guid("5475F852-FCA4-4e71-B61E-4949A7B93F12")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [Flags]
    public enum FontStyle
    {
        /// <summary>
        /// Regular is 0, the empty set, so HasFlag(Regular) is true for every value and Regular has
        /// to be tested by equality.
        /// </summary>
        Regular    = 0,
        Bold       = 1,
        Italic     = 2,
        /// <summary>
        /// BoldItalic is the named combination Bold | Italic, value 3.
        /// </summary>
        BoldItalic = 3,
        Underline  = 4,
        StrikeOut  = 8
    }
}
