namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// Supplied by the host, which knows its own expression language: checks an expression
    /// against a layer's fields and gives the reason when it fails.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("5F464D42-23B6-46E5-8EB2-A05726DFD6D8")]
    public interface IExpressionValidator
    {
        bool   IsExpressionValid(string expression, IFields fields);
        string Reason { get; }
    }

}
