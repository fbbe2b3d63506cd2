using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeVik.LabelingSetupGui.Properties;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// The Scale Range dialog of the main screen: the minimum and maximum scale of the selected
    /// row. A scale that the row's label classes do not share shows
    /// LabelingSetupDialog_ScaleRangeUndefined and, left so, stays as each label class has it;
    /// OK refuses any other text that is not a number.
    /// </summary>
    public class ScaleRangeDialog : Form
    {
        private TextBox tbMinScale;
        private TextBox tbMaxScale;
        private double? m_minScale;
        private double? m_maxScale;

        /// <param name="minScale">The minimum scale, null where it is undefined.</param>
        /// <param name="maxScale">The maximum scale, null where it is undefined.</param>
        public ScaleRangeDialog(double? minScale, double? maxScale)
        {
            this.Text = "Scale Range";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(270, 100);
            tbMinScale = AddScaleBox("tbMinScale", "Mi&nimum scale:", 12, minScale);
            tbMaxScale = AddScaleBox("tbMaxScale", "Ma&ximum scale:", 40, maxScale);
            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.SetBounds(104, 70, 75, 23);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(185, 70, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// The minimum scale entered, null where it stays undefined.
        /// </summary>
        public double? MinScale
        {
            get { return m_minScale; }
        }

        /// <summary>
        /// The maximum scale entered, null where it stays undefined.
        /// </summary>
        public double? MaxScale
        {
            get { return m_maxScale; }
        }

        private TextBox AddScaleBox(string name, string text, int top, double? scale)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(10, top + 3, 100, 17);
            TextBox box = new TextBox();
            box.Name = name;
            box.SetBounds(110, top, 150, 20);
            box.Text = scale.HasValue ? scale.Value.ToString() : Resources.LabelingSetupDialog_ScaleRangeUndefined;
            this.Controls.Add(label);
            this.Controls.Add(box);
            return box;
        }

        private static bool ParseScale(TextBox box, out double? scale)
        {
            scale = null;
            if (box.Text == Resources.LabelingSetupDialog_ScaleRangeUndefined)
            {
                return true;
            }
            double value;
            if (!Double.TryParse(box.Text, out value))
            {
                return false;
            }
            scale = value;
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ParseScale(tbMinScale, out m_minScale) || !ParseScale(tbMaxScale, out m_maxScale))
            {
                MessageBox.Show(this, Resources.ScaleRange_InvalidValue, Resources.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
