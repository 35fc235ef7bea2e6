using System;
using System.Reflection;
using System.Windows.Forms;

namespace ComServers.Tests
{
    /// <summary>
    /// Runs a call that shows a modal message box, records the box's caption and message and
    /// closes it, as a user clicking OK would.
    /// </summary>
    internal static class MessageBoxCatcher
    {
        public static void Run(Action call, out string caption, out string message)
        {
            string shownCaption = null;
            string shownMessage = null;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Mono's message box form keeps its message in this private field.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            timer.Stop();
                            shownCaption = form.Text;
                            shownMessage = (string)text.GetValue(form);
                            form.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                call();
            }
            caption = shownCaption;
            message = shownMessage;
        }
    }
}
