/*
 * COM interface for area placement: where a label may sit relative to an area (inside, outside,
 * partly outside, along the boundary, at the dominant angle), plus the options shared with other
 * placement rules. It repeats those shared members instead of inheriting IPlacementRule, so they
 * sit on this interface's own vtable.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// InterfaceIsIUnknown binds COM callers by vtable order, so inserting or reordering members
    /// breaks callers built against the current layout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("A613030C-1489-43f7-9E7B-F5C4124E2BAC")]
    public interface IAreaPlacementRule
    {
        bool           PlaceInside { get; set; }
        bool           PlaceAtDominantAngle { get; set; }
        bool           PlacePartiallyOutside { get; set; }
        bool           PlaceOutside { get; set; }
        bool           PlaceAlongBoundary { get; set; }
        string         Name { get; set; }  
        string         Description { get; set; }
        FeatureType    FeatureType { get; set; }
        bool           Shared { get; set; }
        bool           OverlineAllowed { get; set; }
        IFeatureClassIdentifiers  OverlineFeatureClasses { get; set; }
        bool           ForceLabel { get; set; }
        int            NumberOfStackedLines { get; set; }
        int            NumberOfFontReductions { get; set; }
        bool           LeaderLabel { get; set; }
        double         LeaderWidth { get; set; }
        int            ArrowStyle { get; set; }

        /// <summary>
        /// Clone returns the base IPlacementRule view, not IAreaPlacementRule.
        /// </summary>
        IPlacementRule Clone();

        string         FileNameOfOrigin { get; set; }
        Justification  MultilineJustification { get; set; }
    }
}
