/*
 * Options common to placement rules: name, description, feature type, a shared flag, overline
 * settings, forced labeling, line stacking, font reductions, leader lines and multiline
 * justification.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("1829D107-5027-47c8-92FB-E8B36E51B87E")]
    public interface IPlacementRule
    {
        string         Name { get; set; }  
        string         Description { get; set; }
        
        /// <summary>
        /// ComVisible(false) hides Guid from COM, so only .NET code can read or set it;
        /// IPlacementRules.GetByGuid is hidden in the same way.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        string         Guid { get; set; }
        FeatureType    FeatureType { get; set; }
        /// <summary>
        /// Shared is part of the lookup key, because IPlacementRules.GetByName takes a name
        /// together with this flag.
        /// </summary>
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
        /// Clone returns a new IPlacementRule, which AddExisting can insert into a rules
        /// collection.
        /// </summary>
        IPlacementRule Clone();

        string         FileNameOfOrigin { get; set; }
        Justification  MultilineJustification { get; set; }
    }
}
