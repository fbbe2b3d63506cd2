/*
 * A label class: whether and at what priority features are labeled, in which scale range, with
 * which style, and which placement rule it uses, referenced by name.
 */
namespace SeldeVik.LabelingSetupGui.Interfaces
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("3E6DF35D-E750-4239-9060-8F04191DC71B")]
    public interface ILabelClass
    {
        FeatureType FeatureType { get; set; }
        /// <summary>
        /// The rule is identified by LabelingRuleName together with the LabelingRuleShared flag,
        /// the same pair that IPlacementRules.GetByName takes.
        /// </summary>
        string LabelingRuleName { get; set; }
        bool LabelingRuleShared { get; set; }
        string Name { get; set; }
        int Priority { get; set; }
        bool ShouldLabel { get; set; }
        ScaleRange LabelInScaleRange { get; set; }
        ILabelStyle LabelStyle { get; set; }
    }
   
}
