namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// Names a feature class by its layer name and its own name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("973E292F-67B1-496E-99B4-894145030B92")]
    public interface IFeatureClassIdentifier
    {
        string LayerName        { get; set; }
        string FeatureClassName { get; set; }
    }

}
