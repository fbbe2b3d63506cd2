/*
 * Collection of buckets that can be reached by name or by index.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("61DC7E2B-3304-4157-B4E2-6938F56B8A66")]
    public interface IBuckets
    {
        IBucket GetByName(string name);
        int     Count { get; }
        IBucket GetByIndex(int index);
        /// <summary>
        /// Add creates a bucket from a name and returns it, whereas AddExisting inserts a bucket
        /// the caller has already built.
        /// </summary>
        IBucket Add(string name);
        void    AddExisting(IBucket bucket);
        void    RemoveAt(int index);
    }

}
