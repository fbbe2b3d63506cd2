/*
 * Collection of feature classes that can be reached by name or by index, with the same Add,
 * AddExisting and RemoveAt shape as IBuckets.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("5FDF96A2-6464-4a96-A3D6-85B5BF9F3295")]
    public interface IFeatureClasses
    {
        IFeatureClass GetByName(string name);
        int           Count { get; }
        IFeatureClass GetByIndex(int index);
        /// <summary>
        /// Add builds a feature class from a name and returns it, while AddExisting inserts an
        /// instance that already exists.
        /// </summary>
        IFeatureClass Add(string name);
        void          AddExisting(IFeatureClass featureClass);
        void          RemoveAt(int index);
    }

}
