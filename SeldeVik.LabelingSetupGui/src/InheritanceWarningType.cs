/*
 * Lists the inheritance warning kinds, with None as the int zero default.
 */
namespace SeldeVik.LabelingSetupGui
{
	public enum InheritanceWarningType : int
	{
		None = 0,
		ChildFeatureClasses,
		ChildLabelClasses
	}
}
