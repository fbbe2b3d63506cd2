using System;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Interfaces;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// A check list of the linear feature classes whose lines labels may cross. The entries of
    /// the selected list start checked; OK writes the checked entries back into that same list,
    /// Cancel leaves it untouched.
    /// </summary>
    public partial class OverlineFeatureClassesDialog : Form
    {
        private IFeatureClassIdentifiers m_linearFeatureClasses;
        private IFeatureClassIdentifiers m_selectedFeatureClasses;

        public OverlineFeatureClassesDialog(IFeatureClassIdentifiers linearFeatureClasses, IFeatureClassIdentifiers selectedFeatureClasses)
        {
            InitializeComponent();
            m_linearFeatureClasses = linearFeatureClasses;
            m_selectedFeatureClasses = selectedFeatureClasses;
            for (int i = 0; i < m_linearFeatureClasses.Count; i++)
            {
                IFeatureClassIdentifier fcid = m_linearFeatureClasses.GetByIndex(i);
                string text = (fcid.FeatureClassName == null || fcid.FeatureClassName == "")
                    ? fcid.LayerName : fcid.LayerName + " / " + fcid.FeatureClassName;
                clbFeatureClasses.Items.Add(text, IsSelected(fcid));
            }
        }

        /// <summary>
        /// Layer and feature class names compare exactly, as FeatureClasses.GetByName does.
        /// </summary>
        private bool IsSelected(IFeatureClassIdentifier fcid)
        {
            for (int i = 0; i < m_selectedFeatureClasses.Count; i++)
            {
                IFeatureClassIdentifier selected = m_selectedFeatureClasses.GetByIndex(i);
                if (selected.LayerName == fcid.LayerName && selected.FeatureClassName == fcid.FeatureClassName)
                    return true;
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_selectedFeatureClasses.Clear();
            foreach (int index in clbFeatureClasses.CheckedIndices)
            {
                IFeatureClassIdentifier fcid = m_linearFeatureClasses.GetByIndex(index);
                m_selectedFeatureClasses.Add(fcid.LayerName, fcid.FeatureClassName);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
