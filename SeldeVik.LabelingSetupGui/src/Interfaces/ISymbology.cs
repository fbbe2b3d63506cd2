/*
 * Label symbology: Type takes the SymbologyType values Fixed and ByExpression, which match the
 * FixedDefinition and SymbolsByExpression members, and Sizing, either Fixed or ScaleToText, goes
 * with Size.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("93711AE4-617E-44c7-B068-5F0027BCEE8C")]
    public interface ISymbology
    {
        SymbologyType    Type { get; set; }
        ISymbol          FixedDefinition { get; set; }
        ISymbolsByExpression SymbolsByExpression { get; set; }
        SymbologySizing  Sizing { get; set; }
        double           Size { get; set; }
        void             CopyFrom(ISymbology inputSymbology);
    }

}
