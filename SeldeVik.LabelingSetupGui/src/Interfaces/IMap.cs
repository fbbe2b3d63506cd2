namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// A map of a multi-map setup; each map has a labeling setup of its own.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("3D83D82A-2E77-46CF-8529-1DC121AD3D6E")]
    public interface IMap
    {
        string         Name          { get; set; }
        string         Description   { get; set; }
        ILabelingSetup LabelingSetup { get; }
    }

}
