using System;
using System.Windows.Forms;

namespace Program.Tests.Components
{
    /// <summary>
    /// The Windows Forms tests run alone: Mono's Windows Forms is not safe on several threads at once.
    /// </summary>
    [Xunit.CollectionDefinition("Components", DisableParallelization = true)]
    public class ComponentsCollection
    {
    }

    /// <summary>
    /// Drives modal dialogs from a timer, as a person would while the dialog waits.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Runs act once on the first shown form whose type is T (or whose type name is typeName).
        /// </summary>
        public static void When<T>(Action<T> act, string typeName = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && (typeName == null ? f is T : f.GetType().Name == typeName))
                    {
                        timer.Stop();
                        timer.Dispose();
                        act((T)f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box by clicking the button with the given text; hands its caption to the callback.
        /// </summary>
        public static void AnswerMessageBox(string button, Action<string> message = null)
        {
            When<Form>(box =>
            {
                foreach (Control c in box.Controls)
                {
                    if (c is Button && c.Text.Replace("&", "") == button)
                    {
                        if (message != null)
                            message(box.Text);
                        ((Button)c).PerformClick();
                        return;
                    }
                }
                throw new InvalidOperationException("no button " + button);
            }, "MessageBoxForm");
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
