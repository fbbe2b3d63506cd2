/*
 * Builds a small fixed-size prompt in code with a label, a text box prefilled with the given name,
 * and OK and Cancel buttons that close the form with their own DialogResult; the caller reads
 * LabelClassName once the form has closed with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// The prompt of the main screen for the name of a label class to add or rename.
    /// </summary>
    public class LabelClassNameDialog : Form
    {
        /// <summary>
        /// Kept as a field so that LabelClassName can read the text after the form has closed.
        /// </summary>
        private TextBox tbName;

        public LabelClassNameDialog(string title, string name)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(270, 72);
            Label label = new Label();
            // The ampersand makes N the label's access key.
            label.Text = "&Name:";
            label.SetBounds(10, 15, 50, 17);
            tbName = new TextBox();
            tbName.Name = "tbName";
            tbName.SetBounds(60, 12, 200, 20);
            tbName.Text = name;
            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.SetBounds(104, 42, 75, 23);
            // Setting DialogResult on the button closes the form with that result when it is
            // clicked, so no Click handler is needed.
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(185, 42, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(label);
            this.Controls.Add(tbName);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            // Enter presses OK and Escape presses Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// The name entered.
        /// </summary>
        public string LabelClassName
        {
            // The text is returned as typed, with no trimming or check, so an empty name comes
            // back as an empty string.
            get { return tbName.Text; }
        }
    }
}
