/*
 * A scale range given by MinScale and MaxScale plus an int Applied value, with CopyFrom to take
 * the values from another range.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("CCB0BBB5-3B8B-489e-8B10-65B12E68FDCE")]
    public interface IScaleRange
    {
        double MinScale { get; set; }
        double MaxScale { get; set; }
        int    Applied  { get; set; }
        void   CopyFrom(IScaleRange inputScaleRange);
    }
}
