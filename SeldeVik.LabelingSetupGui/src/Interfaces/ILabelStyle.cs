/*
 * Describes how label text looks: the text expression, the font, optional symbology and an
 * optional halo.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("7865FFDA-7E92-4147-A92D-546068CB56AC")]
    public interface ILabelStyle
    {                                         
        string             TextExpression { get; set; }
        IFontDef           FontDef        { get; set; }
        /// <summary>
        /// UseSymbology and UseHalo are switches kept separate from the Symbology, HaloSize and
        /// HaloColor values, so those values can stay set while their switch is off.
        /// </summary>
        bool               UseSymbology   { get; set; }
        ISymbology         Symbology      { get; set; }
        bool               UseHalo        { get; set; }
        double             HaloSize       { get; set; }
        int                HaloColor      { get; set; }
        /// <summary>
        /// CopyFrom takes the style's values from another ILabelStyle.
        /// </summary>
        void               CopyFrom(ILabelStyle inputStyle);
    }

}
