/*
 * List of feature classes, each identified by a layer name plus a feature class name, held by
 * placement rules as OverlineFeatureClasses.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("0DE6736A-A964-4545-BE79-ABBECE7FA763")]
    public interface IFeatureClassIdentifiers
    {
        /// <summary>
        /// Add takes both names and returns the new entry.
        /// </summary>
        IFeatureClassIdentifier Add(string layerName, string featureClassName);
        int Count { get; }
        IFeatureClassIdentifier GetByIndex(int index);
        void RemoveAt(int index);
        void Clear();
        /// <summary>
        /// CopyFrom fills this list from another IFeatureClassIdentifiers, the same way IFontDef
        /// and ILabelStyle copy from their own kind.
        /// </summary>
        void CopyFrom(IFeatureClassIdentifiers inputFeatureClassIdentifiers);
    }

}
