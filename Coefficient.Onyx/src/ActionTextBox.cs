/*
 * Raises a Complete event when Enter is pressed in the text box, after normal KeyPress handling
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Coefficient.Onyx
{
    [DefaultEvent("Complete")]
    public class ActionTextBox : TextBox
    {
        [Description("This event fires when the user has entered text and hit enter.")]
        public event EventHandler Complete;
        protected void OnComplete()
        {
            // Kick the event if the user has wired it.
            if (Complete != null)
                Complete(this, EventArgs.Empty);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (e.KeyChar == (char)13)
            {
                // Marking Enter as handled keeps the text box from processing the key any further,
                // then Complete fires.
                e.Handled = true;
                OnComplete();
            }
        }
    }
}
