using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace SeldeVik.Common
{
    /// <summary>
    /// Base form of the dialogs: holds the dialog's help configuration and enables
    /// the OK button only while no control carries an error.
    /// </summary>
    public class MtForm : Form
    {
        /// <summary>
        /// Help provider of the dialog; created here, before a subclass's InitializeComponent uses it.
        /// </summary>
        protected HelpProvider helpProvider;

        /// <summary>
        /// The help configuration of this dialog
        /// </summary>
        protected DialogHelpConfig m_helpConfig;

        /// <summary>
        /// Creates a new form.
        /// </summary>
        public MtForm()
        {
            helpProvider = new HelpProvider();
        }

        /// <summary>
        /// Gets or sets the help configuration of this dialog
        /// </summary>
        public DialogHelpConfig HelpConfig
        {
            get { return m_helpConfig; }
            set { m_helpConfig = value; }
        }

        /// <summary>
        /// Common load work, called by the subclasses from their own Load handler:
        /// points the help provider at the dialog's help source.
        /// </summary>
        protected void MtForm_Load(object sender, EventArgs e)
        {
            if (m_helpConfig != null && !String.IsNullOrEmpty(m_helpConfig.HelpSourceUrl))
            {
                helpProvider.HelpNamespace = m_helpConfig.HelpSourceUrl;
                helpProvider.SetShowHelp(this, true);
            }
        }

        /// <summary>
        /// F1 opens the dialog's help source, as Help.ShowHelp does (Mono's HelpProvider opens no HelpNamespace).
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1 && m_helpConfig != null && !String.IsNullOrEmpty(m_helpConfig.HelpSourceUrl))
            {
                Help.ShowHelp(this, m_helpConfig.HelpSourceUrl);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Called when the validation state of a control of the dialog changed.
        /// </summary>
        /// <param name="sender">The control whose state changed, or null</param>
        /// <param name="e">Details, may be null</param>
        public virtual void ValidationChanged(object sender, ValidateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Enables the OK button only when no control of this form has an error set.
        /// </summary>
        /// <param name="okButton">The OK button</param>
        /// <param name="errors">The error provider holding the errors</param>
        protected void AdjustOkButtonInCaseOfErrors(Button okButton, ErrorProvider errors)
        {
            okButton.Enabled = !HasError(this, errors);
        }

        private static bool HasError(Control parent, ErrorProvider errors)
        {
            // Mono's ErrorProvider adds an icon window to a control's parent the first time
            // GetError meets the control, so there only the controls it already holds are asked.
            FieldInfo known = typeof(ErrorProvider).GetField("controls", BindingFlags.NonPublic | BindingFlags.Instance);
            if (known != null && parent is Form)
            {
                foreach (object c in ((IDictionary)known.GetValue(errors)).Keys)
                {
                    Control control = c as Control;
                    if (control != null && control.FindForm() == parent && !String.IsNullOrEmpty(errors.GetError(control)))
                    {
                        return true;
                    }
                }
                return false;
            }
            foreach (Control c in parent.Controls)
            {
                if (!String.IsNullOrEmpty(errors.GetError(c)) || HasError(c, errors))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
