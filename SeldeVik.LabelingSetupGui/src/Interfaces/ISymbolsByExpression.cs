namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// Symbols by expression are addressed by zero-based index; Add appends an empty entry.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("47A23609-6AFB-4667-9A6E-1479CAE53ECA")]
    public interface ISymbolsByExpression
    {
        int                 Count { get; }
        ISymbolByExpression GetByIndex(int index);
        ISymbolByExpression Add();
        void                RemoveAt(int index);
    }

}
