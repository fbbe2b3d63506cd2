/*
 * A feature class within a layer: its name, its default geometry type, an obstacle flag and the
 * label classes attached to it.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("F8A8BB18-1D65-4185-ABE2-52FC9964FC29")]
    public interface IFeatureClass
    {
        bool IsObstacle { get; set; }
        string Name { get; set; }
        /// <summary>
        /// LabelClasses is get-only, so its contents change through the returned collection's Add
        /// and RemoveAt rather than by replacing it.
        /// </summary>
        ILabelClasses LabelClasses { get; }
        FeatureType DefaultFeatureType { get; set; }
    }
}
