/*
 * Font settings for a label: the face name, a color held as an int, a size held as a double, and a
 * FontStyle flag set.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("E4A2B3E7-4999-4cb3-A3EB-63810EDDA7A2")]
    public interface IFontDef
    {
        string    Name  { get; set; }
        int       Color { get; set; }
        double    Size  { get; set; }
        FontStyle Style { get; set; }
        /// <summary>
        /// CopyFrom takes these settings from another IFontDef in one call.
        /// </summary>
        void      CopyFrom(IFontDef inputFontDef);
    }
}
