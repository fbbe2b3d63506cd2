/*
 * Exposes the panel's placement rule as a PointPlacementRule by casting; a rule of another type
 * makes the getter throw InvalidCastException.
 */
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public class PointRulePropertyPanel : RulePropertyPanel
    {
        protected PointPlacementRule PointRule
        {
            get
            {
                return (PointPlacementRule)m_placementRule;
            }
        }
    }
}
