/*
 * Signature for checking a proposed rule name, with an error string passed back by reference.
 */
namespace SeldeVik.LabelingSetupGui
{
	public delegate bool ValidateRuleNameHandler(string newRuleName, string guid, bool shared, ref string error);
}
