/*
 * Collection of maps that can be reached by name or by index, shaped like IBuckets with Add,
 * AddExisting and RemoveAt.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("EDC52B9B-3723-45ef-9F5F-5A9D20AEE605")]
    public interface IMaps
    {
        IMap GetByName(string name);
        int    Count { get; }
        IMap GetByIndex(int index);
        /// <summary>
        /// Add returns the map it creates from the given name.
        /// </summary>
        IMap Add(string name);
        void   AddExisting(IMap map);
        void   RemoveAt(int index);
    }

}
