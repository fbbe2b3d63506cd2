/*
 * A layer: its names, its fields, its feature classes, and defaults for feature type and feature
 * class.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("9311C9D0-5330-419c-93A2-9A31CD8F7DCE")]
    public interface ILayer
    {
        FeatureType     DefaultFeatureType { get; set; }
        IFeatureClass   DefaultFeatureClass{ get; set; }
        IFeatureClasses FeatureClasses     { get; }
        /// <summary>
        /// MixedFeatureType is a flag kept separate from DefaultFeatureType, even though
        /// FeatureType also has a Mixed value.
        /// </summary>
        bool            MixedFeatureType   { get; set; }
        IFields         Fields             { get; }
        string          Name               { get; set; }
        string          UniqueName         { get; set; }
    }

}
