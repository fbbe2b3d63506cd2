/*
 * Collection of placement rules that can be looked up by name plus shared flag, by index, or, from
 * .NET only, by Guid.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("9D7BF400-F87A-45eb-AE24-B2F32CB6C632")]
    public interface IPlacementRules
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        IPlacementRule GetByGuid(string guid);
        IPlacementRule GetByName(string name, bool shared);
        int            Count { get; }
        IPlacementRule GetByIndex(int index);
        /// <summary>
        /// Add needs the feature type and the shared flag as well as the name, and it returns the
        /// new rule.
        /// </summary>
        IPlacementRule Add(string name, FeatureType featureType, bool shared);
        /// <summary>
        /// AddExisting inserts a rule built elsewhere, for example one returned by Clone.
        /// </summary>
        void           AddExisting(IPlacementRule placementRule);
        void           RemoveAt(int index);
    }
}
