/*
 * A named bucket that holds its own layers and a nested IBuckets collection, so buckets form a
 * tree.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("C54C7E89-D685-431e-9E91-14422E297264")]
    public interface IBucket
    {
        string Name { get; set; }
        /// <summary>
        /// UserData is an opaque pointer-sized value that nothing in these interfaces interprets.
        /// </summary>
        IntPtr UserData { get; set; }
        ILayers Layers { get; }
        IBuckets Buckets { get; }
    }
}
