/*
 * Exposes the panel's placement rule as a LinePlacementRule by casting; a rule of another type
 * makes the getter throw InvalidCastException.
 */
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui.RulePropertyPanels
{
    public class LineRulePropertyPanel : RulePropertyPanel
    {
        protected LinePlacementRule LineRule
        {
            get
            {
                return (LinePlacementRule)m_placementRule;
            }
        }
    }
}
