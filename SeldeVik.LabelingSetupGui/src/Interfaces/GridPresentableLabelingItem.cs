/*
 * Gives the five GridPresentableItemType kinds one common shape for showing label-class settings
 * in a grid, each exposing its name, its item type and a set of read-write presented values.
 */
using System;

namespace SeldeVik.LabelingSetupGui.Interfaces
{
    /// <summary>
    /// ComVisible(false) keeps this interface and its enum out of COM, so only .NET code can use
    /// them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IGridPresentableLabelingItem
    {
        #region Grid-Presentation-Convenience Members
        /// <summary>
        /// Most presented values are nullable, which gives each one a state besides a concrete
        /// value; what null stands for is left to the implementing item.
        /// </summary>
        Nullable<bool>    IsObstaclePresentedValue            { get; set; }
        FeatureType       FeatureTypePresentedValue           { get; set; }
        string            LabelingRuleNamePresentedValue      { get; set; }
        Nullable<bool>    LabelingRuleSharedStatusPresentedValue { get; set; }
        Nullable<Int32>   PriorityPresentedValue              { get; set; }
        Nullable<bool>    ShouldLabelPresentedValue           { get; set; }
        ScaleRange        LabelInScaleRangePresentedValue     { get; set; }
        string            NamePresentedValue                  { get; }
        bool              TextExpressionDefined               { get; }
        /// <summary>
        /// SingularLabelClass hands back an ILabelClass and LabelStylePresentedValue an
        /// ILabelStyle, the same interfaces the COM model uses.
        /// </summary>
        ILabelClass       SingularLabelClass                  { get; }
        ILabelStyle       LabelStylePresentedValue            { get; set; }
        GridPresentableItemType Type                          { get; }
        string            Name                                { get; }

        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum GridPresentableItemType
    {
        /// <summary>
        /// These values are numbered explicitly, so reordering the members leaves each number
        /// unchanged.
        /// </summary>
        Bucket      = 0,
        Layer       = 1,
        FeatureClass= 2,
        LabelClass  = 3,
        FeatureCategory = 4
    }

}
