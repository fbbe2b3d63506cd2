using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// <para>
    /// This form creates a warning confirmation modal dialog box.
    /// This box contains two buttons - Yes and No, and a check box
    /// to store registry boolean value "Do not prompt again when it is checked".
    /// </para>
    /// </summary>
    public partial class WarningConfirmationForm : Form
    {
        // This is a subkey in SeldeVik LabelManager key to store user preference
        private string m_registrySubKey;

        /// <summary>
        /// The subkey names the value under HKEY_CURRENT_USER\Software\SeldeVik LabelManager that
        /// records the choice not to be prompted again.
        /// </summary>
        public WarningConfirmationForm(string message, string caption, string registrySubKey)
        {
            InitializeComponent();
            // The question is always appended to the caller's message, so callers pass only the
            // warning text.
            this.tbWarningMessage.Text = message + " Do you want to continue?";
            this.Text = caption;
            m_registrySubKey = registrySubKey;
        }

        private void btnConfirmWarningYes_Click(object sender, EventArgs e)
        {
            // The choice is written only when the box is checked. An unchecked box leaves any
            // earlier stored value unchanged.
            if (this.chbxStopPrompting.Checked == true)
            {
                try
                {
                    // CreateSubKey opens the key if it already exists, so the first user to choose
                    // suppression creates it.
                    RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SeldeVik LabelManager");
                    if (key != null)
                    {
                        // The value is stored as 1, a DWORD. SuppressableWarningConfirmation
                        // treats any nonzero int as suppressed.
                        key.SetValue(m_registrySubKey, 1);
                        key.Close();
                    }
                    else
                    {
                        // A registry failure is only traced. The dialog still closes with the
                        // answer the user chose.
                        Trace.WriteLine("Registry key not created:");
                        Trace.WriteLine("     User Name: " + WindowsIdentity.GetCurrent().Name);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception on Registry.CurrentUser.CreateSubKey:");
                    Trace.WriteLine("     " + ex.Message);
                    Trace.WriteLine("     User Name: " + WindowsIdentity.GetCurrent().Name);
                }
            }
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnConfirmWarningNo_Click(object sender, EventArgs e)
        {
            // A No is not remembered: with the box checked the value is stored as 0, so later
            // prompts for this subkey still ask.
            if (this.chbxStopPrompting.Checked == true)
            {
                try
                {
                    RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SeldeVik LabelManager");
                    if (key != null)
                    {
                        key.SetValue(m_registrySubKey, 0);
                        key.Close();
                    }
                    else
                    {
                        Trace.WriteLine("Registry key not created:");
                        Trace.WriteLine("     User Name: " + WindowsIdentity.GetCurrent().Name);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception on Registry.CurrentUser.CreateSubKey:");
                    Trace.WriteLine("     " + ex.Message);
                    Trace.WriteLine("     User Name: " + WindowsIdentity.GetCurrent().Name);
                }
            }
            // The button's designer DialogResult already gives No. It is set again here before the
            // explicit Close.
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void WarningConfirmationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form disposes itself once it has closed, so the owner creates a new form for
            // every prompt.
            this.Dispose();
        }
    }
}
