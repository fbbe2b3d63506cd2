/*
 * Index-based collection of fields; unlike the bucket and feature class collections, it has no
 * lookup by name and no AddExisting.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("67BDBCDB-BBA6-4e4a-AD4B-4A5731C28E13")]
    public interface IFields
    {
        int    Count { get; }
        IField GetByIndex(int index);
        IField Add(string name);
        void   RemoveAt(int index);
    }

}
