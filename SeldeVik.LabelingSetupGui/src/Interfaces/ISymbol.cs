namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// A symbol is the symbol number within a symbol file.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("CF251925-49BB-4103-BC9A-96ADC2C09E5C")]
    public interface ISymbol
    {
        string FileName     { get; set; }
        int    SymbolNumber { get; set; }
        void   CopyFrom(ISymbol inputSymbol);
    }

}
