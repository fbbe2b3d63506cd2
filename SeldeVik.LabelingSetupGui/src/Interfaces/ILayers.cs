/*
 * Ordered collection of layers with no lookup by name; it is the only collection here with Move,
 * which shifts a layer from one index to another.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("7E365FDC-7E44-47fe-92F0-A78653FE3C7B")]
    public interface ILayers
    {
        ILayer  Add(string name);
        int     Count { get; }
        ILayer  GetByIndex(int index);
        void    RemoveAt(int index);
        void    Move(int fromIndex, int toIndex);
    }

}
