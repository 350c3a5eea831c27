/*
 * Shows a modal dialog that asks for one string, single-line or multiline, and hands back what was
 * entered. Show configures a new dialog from its arguments, runs ShowDialog, and returns
 * EnteredValue on OK or null otherwise. The OK handler sets EnteredValue only after the optional
 * Validator accepts the text, and keeps the dialog open with a red error label while it does not.
 */
using System;
using System.Windows.Forms;
using Coefficient.Jade;

namespace Coefficient.Jade
{
   partial class RequestInput : Form
   {
      public StringValidation.StringPolicy Validator { get; set; }
      
      public string Information
      {
         get { return informationText.Text; }
         set { informationText.Text = value; }
      }

      public string EnteredValue { get; private set; }

      #region constructor

      public RequestInput()
      {
         InitializeComponent();
      }

      #endregion

      #region event handlers

      private void footer_OkClicked(object sender, EventArgs e)
      {
         //check if we have a validator
         if (Validator != null)
         {
            //test the entered string
            string message = Validator.ValidateWithMessage(valueBox.Text);
            // A null message means the text passed validation. The window grows by 15 only the
            // first time the label appears, so repeated failures do not keep enlarging it.
            if (message != null)
            {
               //show the label about what we are expecting to see here
               if (!validatorText.Visible)
                  this.Height += 15;
               validatorText.Text = "Error: " + message;
               validatorText.Visible = true;

               //do not finish input entering until it is correct
               return;
            }
         }

         //input is valid
         EnteredValue = valueBox.Text;
         this.DialogResult = DialogResult.OK;
         this.Close();
      }

      private void cancel_Click(object sender, EventArgs e)
      {
         this.DialogResult = DialogResult.Cancel;
         this.Close();
      }

      #endregion

      #region helpers
      private void RequestSingleLineInput_Load(object sender, EventArgs e)
      {
         valueBox.Focus();
         // Both are set so that typing goes straight into the value box when the dialog opens.
         this.ActiveControl = valueBox;
      }

      /// <summary>
      /// Grows the box and the window by the same adjustHeight and moves the validator label down
      /// with them, so the layout below the box stays in step. AcceptsReturn lets Enter add a line
      /// instead of triggering the OK button, which is the AcceptButton.
      /// </summary>
      public void MakeMultiline(bool wordWrap, int adjustHeight)
      {
         valueBox.Multiline = true;
         valueBox.ScrollBars = ScrollBars.Both;
         valueBox.WordWrap = wordWrap;
         valueBox.Height += adjustHeight;
         valueBox.AcceptsReturn = true;
         validatorText.Top += adjustHeight;
         this.Height += adjustHeight;
      }
      #endregion

      /// <summary>
      /// A title that StringExtensions.Available rejects keeps the designer caption. A windowWidth
      /// of zero or less keeps the designer width, and inputBoxHeight is used only when multiline
      /// is true. Returns null on Cancel or on any close other than a valid OK.
      /// </summary>
      public static string Show(string information, StringValidation.StringPolicy validator, bool multiline, bool wordwrap, int inputBoxHeight, string title, int windowWidth, string initialValue, bool topMost)
      {
         using (RequestInput win = new RequestInput())
         {
            win.Validator = validator;
            win.Information = information;
            win.valueBox.Text = initialValue;
            if (StringExtensions.Available(title))
            {
               win.Text = title;
            }

            if (windowWidth > 0)
            {
               win.Width = windowWidth;
            }

            if (multiline)
            {
               win.MakeMultiline(wordwrap, inputBoxHeight);
            }

            win.TopMost = topMost;

            if (win.ShowDialog() == DialogResult.OK)
            {
               return win.EnteredValue;
            }

            return null;
         }
      }
   }
}
