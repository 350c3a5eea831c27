using System;
using System.Linq;
using System.Windows.Forms;

namespace TrayScript.Tests
{
    /// <summary>
    /// Answers a modal window from the test itself: a timer on the UI thread waits until a form of
    /// the given type is shown, then hands it to the answer once.
    /// </summary>
    public static class ModalDriver
    {
        public static IDisposable WhenShown(string typeName, Action<Form> answer)
        {
            return WhenShown<Form>(answer, typeName);
        }

        /// <summary>
        /// Disposing the result stops the wait, so a form that never showed is not answered later.
        /// </summary>
        public static IDisposable WhenShown<TForm>(Action<TForm> answer, string typeName = null) where TForm : Form
        {
            var timer = new Timer { Interval = 50 };
            DateTime giveUp = DateTime.Now.AddSeconds(20);
            timer.Tick += delegate
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form == null && DateTime.Now < giveUp)
                    return;
                timer.Stop();
                timer.Dispose();
                if (form != null)
                    answer(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The text of a message box as this Mono's MessageBox form holds it.
        /// </summary>
        public static string MessageText(Form messageBox)
        {
            return (string)messageBox.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(messageBox);
        }

        /// <summary>
        /// Ends a message box with the result, as its button does.
        /// </summary>
        public static void Answer(Form messageBox, DialogResult result)
        {
            messageBox.DialogResult = result;
        }

        /// <summary>
        /// Calls a control's protected event method, as Windows Forms does for user input.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Shows a form without waiting for it and lets it load and paint.
        /// </summary>
        public static T Shown<T>(T form) where T : Form
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }
    }
}
