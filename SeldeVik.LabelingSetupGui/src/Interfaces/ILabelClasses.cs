/*
 * Index-based collection of a feature class's label classes, where Add creates a label class from
 * a name and returns it.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("F8FA2496-AFFA-40cc-876C-833680C34EC1")]
    public interface ILabelClasses
    {
        int         Count { get; }
        ILabelClass GetByIndex(int index);
        ILabelClass Add(string name);
        void        RemoveAt(int index);
    }

}
