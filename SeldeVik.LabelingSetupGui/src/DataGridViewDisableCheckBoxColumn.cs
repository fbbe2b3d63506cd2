using System.Windows.Forms;
using SeldeVik.Components.TreeGridView;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// Represents a DataGridViewColumn that contains DataGridViewCheckBoxCell cells.
    /// </summary>
    public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DataGridViewDisableCheckBoxColumn()
        {
            //// Use  our customized Cell for this Column
            CellTemplate = new DataGridViewDisableCheckBoxCell();
        }
    }
}
