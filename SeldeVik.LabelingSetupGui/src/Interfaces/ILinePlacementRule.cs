/*
 * Line placement settings plus the options shared with other placement rules, declared as its own
 * COM interface rather than a derived one. Position across the line is set by the Above, Below,
 * VerticalSplit and Middle flags, position along the line by LabelAnchor, and spacing by the word
 * gap, instance gap, overhang and offsets.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("3A2F6C12-16E2-454d-9D20-838443589312")]
    public interface ILinePlacementRule
    {
        bool           PlaceAbove { get; set; }
        bool           PlaceBelow { get; set; }
        bool           PlaceVerticalSplit { get; set; }
        bool           PlaceMiddle { get; set; }
        bool           JoinFeatures { get; set; }
        double         SpaceBetweenWords { get; set; }
        /// <summary>
        /// Each of the two spacing distances is a double paired with an int unit hint, and this
        /// interface does not fix what the hint values mean.
        /// </summary>
        int            SpaceBetweenWordsUnitHint { get; set; }
        double         SpaceBetweenLabelInstances { get; set; }
        int            SpaceBetweenLabelInstancesUnitHint { get; set; }
        /// <summary>
        /// OverhangAmount has no unit hint of its own.
        /// </summary>
        double         OverhangAmount  { get; set; }
        bool           DividedRoads { get; set; }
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
        LineLabelAnchor LabelAnchor { get; set; }

        /// <summary>
        /// Clone returns the base IPlacementRule view, not ILinePlacementRule.
        /// </summary>
        IPlacementRule Clone();

        string         FileNameOfOrigin { get; set; }

        double         MinOffset { get; set; }
        double         MaxOffset { get; set; }
        /// <summary>
        /// MinOffset and MaxOffset share the single OffsetUnitHint.
        /// </summary>
        int            OffsetUnitHint { get; set; }

    }
    /// <summary>
    /// LineLabelAnchor values run 0 to 2 in declaration order, with FeatureStart first.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("9BEBEF47-F108-4dc0-B1B4-2D52C1533FC2")]
    public enum LineLabelAnchor
    {
        FeatureStart,
        FeatureCenter,
        FeatureEnd
    }
}
