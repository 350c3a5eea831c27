/*
 * Text box that keeps a history of entered lines and raises MessageEntered when Enter is pressed.
 * Up, Down, PageUp and PageDown move the cursor of a HistoryBuffer. The item at the cursor is
 * loaded into the box with the caret at its end, and the key is swallowed. Enter adds the text to
 * the buffer unless it equals the item at the cursor, raises the event and then clears the box.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Coefficient.Jade;

namespace Coefficient.Onyx
{
    // this is a buffered retaining text box that provides history and enter events transparent
    //      with a irc UI type history placement method.
    [DefaultEvent("MessageEntered")]
    public class HistoryTextBox : TextBox
    {
        // cluster of delegates responses
        [Description("This event fires when the enter key is pressed and a message is entered")]
        public event MessageEnteredEventHandler MessageEntered;
        /// <summary>
        /// Raises the event only when it has subscribers, and wraps the text in the event args.
        /// </summary>
        protected void OnMessageEntered(string text)
        {
            if (MessageEntered != null)
            {
                MessageEntered(this, new HistoryTextBoxMessageEnteredEventArgs(text));
            }
        }
        // generic handler
        public class HistoryTextBoxMessageEnteredEventArgs
            : EventArgs
        {
            // event for message entered
            private string
                memberText = string.Empty;

            public HistoryTextBoxMessageEnteredEventArgs(
                string text)
                : base()
            {
                memberText = text;
            }

            public string Text
            {
                get { return memberText; }
            }
        }
        public delegate void MessageEnteredEventHandler(object sender, HistoryTextBoxMessageEnteredEventArgs e);

        // this is the main history buffer here
        // the control inherits and uses a buffered system that comes from Jade
        private HistoryBuffer memberHistory = new HistoryBuffer();
        /// <summary>
        /// Exposes the same buffer the keys navigate, so callers can read it or fill it in advance.
        /// </summary>
        public HistoryBuffer History
        {
            get { return memberHistory; }
        }

        public HistoryTextBox()
        {

        }

        // handle key down
        protected override void OnKeyDown(KeyEventArgs e)
        {
            string history;
            // Only the four navigation keys are handled here; they never reach base.OnKeyDown, so
            // KeyDown subscribers do not see them.
            switch (e.KeyCode)
            {
                case Keys.Up: // history next
                    memberHistory.Up();
                    history = memberHistory.CurrentItem;
                    // When the buffer yields null, such as when it is empty, the box keeps its
                    // current text.
                    if (history != null)
                    {
                        Text = history;
                        SelectionStart = Text.Length;
                    }
                    // Suppressing the key press also marks the key handled, so the control does no
                    // caret movement of its own after the history text is loaded.
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Down: // history prev
                    memberHistory.Down();
                    history = memberHistory.CurrentItem;
                    if (history != null)
                    {
                        Text = history;
                        SelectionStart = Text.Length;
                    }
                    e.SuppressKeyPress = true;
                    break;
                case Keys.PageUp: // history first
                    memberHistory.MoveToStart();
                    history = memberHistory.CurrentItem;
                    if (history != null)
                    {
                        Text = history;
                        SelectionStart = Text.Length;
                    }
                    e.SuppressKeyPress = true;
                    break;
                case Keys.PageDown: // history last
                    memberHistory.MoveToEnd();
                    history = memberHistory.CurrentItem;
                    if (history != null)
                    {
                        Text = history;
                        SelectionStart = Text.Length;
                    }
                    e.SuppressKeyPress = true;
                    break;
                default:
                    // Every other key goes through the normal KeyDown handling and event.
                    base.OnKeyDown(e);
                    break;
            }
        }
        // handle key press
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base runs first, so KeyPress subscribers see Enter before it is marked handled
            // here.
            base.OnKeyPress(e);
            if (e.KeyChar == '\r')
            {
                // entered a message
                e.Handled = true;
                // Setting Handled keeps the carriage return out of the text.
                if (Text != string.Empty)
                {
                    // Example: with history [a, b], Up loads b, and Enter on the unchanged b adds
                    // no duplicate; the cursor moves to the end instead.
                    if (memberHistory.CurrentItem != this.Text)
                    {
                        memberHistory.Add(this.Text);
                    }
                    else
                    {
                        memberHistory.MoveToEnd();
                    }
                    // The event is raised before the box is cleared, so handlers can still read
                    // Text.
                    OnMessageEntered(this.Text);
                    this.Text = string.Empty;
                }
                else
                {
                    // An empty Enter still raises the event, with an empty string, and leaves the
                    // buffer alone.
                    OnMessageEntered(this.Text);
                }
            }
        }
    }
}
