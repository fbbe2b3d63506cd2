/*
 * Exposes the panel's placement rule as an AreaPlacementRule by casting; a rule of another type
 * makes the getter throw InvalidCastException.
 */
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public class AreaRulePropertyPanel : RulePropertyPanel
    {
        protected AreaPlacementRule AreaRule
        {
            get
            {
                return (AreaPlacementRule)m_placementRule;
            }
        }
    }
}
