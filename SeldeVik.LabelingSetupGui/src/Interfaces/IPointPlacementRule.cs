/*
 * Point placement settings alongside the options shared with other placement rules, declared as a
 * separate COM interface. Positions is a single string whose format this interface does not set.
 * Offsets are given by MinOffset and MaxOffset under one int unit hint.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("0DC8496F-79E8-47ee-A157-0168199C6006")]
    public interface IPointPlacementRule
    {
        string  Positions { get; set; }  
        string  Name { get; set; }  
        string  Description { get; set; }
        bool    Shared { get; set; }
        bool    OverlineAllowed { get; set; }
        IFeatureClassIdentifiers OverlineFeatureClasses { get; set; }
        bool    ForceLabel { get; set; }
        int     NumberOfStackedLines { get; set; }
        int     NumberOfFontReductions { get; set; }
        bool    LeaderLabel { get; set; }
        double  LeaderWidth { get; set; }
        int     ArrowStyle { get; set; }

        /// <summary>
        /// Clone returns the base IPlacementRule view, not IPointPlacementRule.
        /// </summary>
        IPlacementRule Clone();

        string  FileNameOfOrigin { get; set; }
        Justification MultilineJustification { get; set; }
        double MinOffset { get; set; }
        double MaxOffset { get; set; }
        int OffsetUnitHint { get; set; }

    }

}
