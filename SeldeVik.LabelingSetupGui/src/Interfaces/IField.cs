namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// A field of a layer; its name is offered to text and symbol expressions.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("7501026B-534D-440D-973A-897998FF034F")]
    public interface IField
    {
        string Name { get; set; }
    }

}
