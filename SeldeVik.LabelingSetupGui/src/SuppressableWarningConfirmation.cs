using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;

namespace SeldeVik.LabelingSetupGui
{
    /// <summary>
    /// This is a warning confirmation modal dialog box.
    /// It offers a checkbox "Do not prompt again" to store
    /// a registry value to indicate user selection. This registry
    /// value will be checked the first time for each time
    /// a particular warning is prompted by the calling
    /// application.
    /// </summary>
    /// 
    class SuppressableWarningConfirmation
    {
        // This dialog box form
        private WarningConfirmationForm m_confirmForm;
        // A parameter to store the warning message
        private string m_message;
        // A parameter to store the caption of the confirmation dialog box
        private string m_caption;  
        // This is a subkey in SeldeVik LabelManager key to store user preference
        private string m_registrySubKey;
        // When the user checks "Do not prompt again..." in the warning 
        // confirmation dialog box, this value becomes true.
        private bool m_suppressed;

        /// <summary>
        /// The constructor for the SuppressibleWarningConfirmation class.
        /// It needs the parameters to set up a warning confirmation dialog box.
        /// </summary>
        /// <param name="message">The warning message to be displayed in the dialog box.</param>
        /// <param name="caption">The caption of the confirmation dialog box.</param>
        /// <param name="registrySubKey">The subkey of "HKEY_CURRENT_USER\Software\SeldeVik LabelManager" 
        /// to store user preference.</param>
        public SuppressableWarningConfirmation(string message, string caption, string registrySubKey)
        {
            // The value stays null if the key is missing or the registry read throws, and in that
            // case the prompt is shown.
            object subKeyValue = null;
            try
            {
                // Check the registry whether user suppress confirmation box for affirmative(yes) response of this warning.
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\SeldeVik LabelManager");
                if (key != null)
                {
                     // The default of 0 means "not suppressed" when the value is absent.
                     subKeyValue = key.GetValue(registrySubKey, 0);
                }
                else
                {
                    Trace.WriteLine("Registry key not opened:");
                    Trace.WriteLine("     User Name: " + WindowsIdentity.GetCurrent().Name);
                }
                // When SubKeyValue is not 0, it means the checkbox is checked before.
                if (key != null && subKeyValue != null && (int)subKeyValue != 0)
                {
                    // When suppressed, message, caption and subkey are not kept, because
                    // ShowDialog never builds the form in that case.
                    m_suppressed = true;
                }
                else
                {
                    m_message = message;
                    m_caption = caption;
                    m_registrySubKey = registrySubKey;
                }
                // The key is closed here only on the success path. An exception raised before this
                // point skips the close.
                if (key != null)
                {
                    key.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure during the read is traced and leaves m_suppressed false; the prompt
                // still gets its message, caption and subkey.
                m_message = message;
                m_caption = caption;
                m_registrySubKey = registrySubKey;
                Trace.WriteLine("Exception on Registry.CurrentUser.OpenSubKey:");
                Trace.WriteLine("     " + ex.Message);
                Trace.WriteLine("     User Name: " + WindowsIdentity.GetCurrent().Name);
            }
        }

        /// <summary>
        /// This method returns a DialogResult to the caller as follows:
        /// If the prompt was suppressed before, returns Yes without showing the dialog box
        /// If "Yes" is clicked in the confirmation dialog box, returns Yes
        /// If "No" is clicked in the confirmation dialog box, returns No
        /// </summary>
        /// <returns>The user's response to the warning.</returns>
        public DialogResult ShowDialog()
        {
            // Suppression is read once, in the constructor. A choice saved during a ShowDialog
            // call does not affect this instance, only instances constructed afterwards.
            if (m_suppressed == true)
            {
                return DialogResult.Yes;
            }
            else
            {
                // A new form is created for every call, because the previous one disposes itself
                // when it closes.
                m_confirmForm = new WarningConfirmationForm(m_message, m_caption, m_registrySubKey);
                // The dialog is modal. Because ControlBox is false, the result is effectively Yes
                // or No, and Escape maps to No through CancelButton.
                return m_confirmForm.ShowDialog();
            }
        }
        
    }
}
