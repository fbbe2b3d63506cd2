namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// Root object for a host with several maps: Show opens the first map's setup with the map list.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("BC6C0DE1-483E-4F9A-8DD0-441550180330")]
    public interface IMultiMapLabelingSetup
    {
        IMaps MapCollection { get; }
        bool  Show(int parentWindowHandle);
    }

}
