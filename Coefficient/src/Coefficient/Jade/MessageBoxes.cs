/*
 * Static helpers that show standard message boxes, prompt for a string and save an image through a
 * file dialog. Each text helper runs its text through String.Format only when arguments are given,
 * so a message with literal braces and no arguments is shown as it is instead of failing to
 * format. The RequestInput overloads fill in defaults and forward to RequestInput.Show, which
 * returns the entered text or null. RequestSaveImage maps the chosen file's extension to an image
 * format before saving.
 */
using System;
using System.Windows.Forms;
using Coefficient.Jade;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Coefficient.Jade
{
   public static class MessageBoxes
   {
      /// <summary>
      /// Returns true only for Yes. Yes is the default button, so pressing Enter answers Yes.
      /// </summary>
      public static bool AskYesNoQuestion(string title, string question, params object[] args)
      {
         if (args != null && args.Length > 0)
         {
            question = String.Format(question, args);
         }
         DialogResult result = MessageBox.Show(question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
         return result == DialogResult.Yes;
      }

      /// <summary>
      /// Same as AskYesNoQuestion except that No is the default button, so pressing Enter answers
      /// No.
      /// </summary>
      public static bool AskYesNoQuestionSafe(string title, string question, params object[] args)
      {
         if (args != null && args.Length > 0)
         {
            question = String.Format(question, args);
         }
         DialogResult result = MessageBox.Show(question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
         return result == DialogResult.Yes;
      }

      public static void FileSaveError(string error, params object[] args)
      {
         if (args != null && args.Length > 0)
         {
            error = String.Format(error, args);
         }
         MessageBox.Show(error, "Error saving file", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      public static void AlertExclamation(string title, string text, params object[] args)
      {
         if (args != null && args.Length > 0)
         {
            text = String.Format(text, args);
         }
         MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      public static void AlertExclamation(string text, params object[] args)
      {
         if (args != null && args.Length > 0)
         {
            text = String.Format(text, args);
         }
         MessageBox.Show(text, "A problem has occurred.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      public static void AlertError(string title, string text, params object[] args)
      {
         if (args != null && args.Length > 0)
         {
            text = String.Format(text, args);
         }
         MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      /// <summary>
      /// Extension method that shows only the exception's message, without its type or stack trace.
      /// </summary>
      public static void Alert(this Exception ex)
      {
         AlertException(ex, false);
      }

      /// <summary>
      /// Does nothing unless a debugger is attached to the process.
      /// </summary>
      public static void AlertIfDebuggerAttached (this Exception ex)
      {
         if (System.Diagnostics.Debugger.IsAttached)
         {
            AlertException(ex, false);
         }
      }

      /// <summary>
      /// With showFullDetail the box shows ex.ToString(), which adds the exception type, stack
      /// trace and inner exceptions; otherwise it shows only ex.Message.
      /// </summary>
      public static void AlertException(Exception ex, bool showFullDetail)
      {
         if (showFullDetail)
         {
            MessageBox.Show(String.Format("An error has occured:\r\n\r\n{0}", ex.ToString()), "An error has occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
         else
         {
            MessageBox.Show(String.Format("An error has occured:\r\n\r\n{0}", ex.Message), "An error has occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Takes only string arguments, unlike the object arguments of the other helpers.
      /// </summary>
      public static void AlertInformation(string title, string text, params string[] args)
      {
         if (args != null && args.Length > 0)
         {
            text = String.Format(text, args);
         }
         MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      public static void AlertInformation(string text, params string[] args)
      {
         if (args != null && args.Length > 0)
         {
            text = String.Format(text, args);
         }
         MessageBox.Show(text, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      public static void NotImplemented()
      {
         MessageBoxes.AlertInformation("Not Implemented", "This feature is not currently implemented. It will be implemented at a later date.");
      }

      /// <summary>
      /// Plain single-line prompt with no validator, so any text, even an empty string, is returned
      /// on OK. A null title and zero width keep the dialog's own caption and size.
      /// </summary>
      public static string RequestInput(string information)
      {
         return Coefficient.Jade.RequestInput.Show(information, null, false, false, 0, null, 0, null, false);
      }

      public static string RequestInput(string information, bool topMost)
      {
         return Coefficient.Jade.RequestInput.Show(information, null, false, false, 0, null, 0, null, topMost);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, false, false, 0, null, 0, null, false);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator, string initialValue)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, false, false, 0, null, 0, initialValue, false);
      }

      /// <summary>
      /// Multiline with word wrap on and the box grown by 60. When multiline is false the height is
      /// ignored.
      /// </summary>
      public static string RequestInput(string information, StringValidation.StringPolicy validator, bool multiline)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, multiline, true, 60, null, 0, null, false);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator, bool multiline, bool wordwrap)
      {
         // Without word wrap the box grows by 80 instead of 60: wordwrap false gives 60 + 20.
         int height = 60;
         if (!wordwrap)
            height += 20;
         return Coefficient.Jade.RequestInput.Show(information, validator, multiline, wordwrap, height, null, 0, null, false);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator, bool multiline, bool wordwrap, int height)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, multiline, wordwrap, height, null, 0, null, false);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator, bool multiline, bool wordwrap, int height, string title)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, multiline, wordwrap, height, title, 0, null, false);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator, bool multiline, bool wordwrap, int height, string title, int windowWidth)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, multiline, wordwrap, height, title, windowWidth, null, false);
      }

      public static string RequestInput(string information, StringValidation.StringPolicy validator, bool multiline, bool wordwrap, int height, string title, int windowWidth, string initialValue, bool topMost)
      {
         return Coefficient.Jade.RequestInput.Show(information, validator, multiline, wordwrap, height, title, windowWidth, initialValue, topMost);
      }

      /// <summary>
      /// Returns true only when the image was written. Cancelling the dialog, an unknown extension
      /// or a failed save all return false, the last two after showing a message box.
      /// </summary>
      public static bool RequestSaveImage(Image image)
      {
         using (SaveFileDialog sfd = new SaveFileDialog())
         {
            sfd.Title = "Select file to save as";
            sfd.Filter = "Portable Network Graphics (*.png)|*.png|Bitmap File (*.bmp)|*.bmp|JPEG File (*.jpg)|*.jpg;*.jpeg|Graphics Interchange Format (*.gif)|*.gif";
            sfd.AddExtension = true;
            sfd.DefaultExt = ".png";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
               // The extension is trimmed of its dot and lowercased, so "Photo.JPEG" gives "jpeg",
               // which maps to Jpeg. A name with no extension gives an empty string and therefore
               // no format.
               string ext = Path.GetExtension(sfd.FileName).Trim(new char[] {'.'}).ToLower();
               ImageFormat format = null;

               switch (ext)
               {
                  case "png":
                     format = ImageFormat.Png;
                     break;
                  case "bmp":
                     format = ImageFormat.Bmp;
                     break;
                  case "gif":
                     format = ImageFormat.Gif;
                     break;
                  case "jpg":
                  case "jpeg":
                     format = ImageFormat.Jpeg;
                     break;
               }

               if (format == null)
               {
                  AlertExclamation("Unknown File Format", "You have selected a file with an unknown extension. Please pick a file with extension, png, gif, jpg, or bmp.");
                  return false;
               }

               try
               {
                  // Exceptions from Save, such as a path that cannot be written, are reported and
                  // turned into a false result.
                  image.Save(sfd.FileName, format);
               }
               catch (Exception ex)
               {
                  AlertException(ex, false);
                  return false;
               }

               return true;
            }
         }

         return false;
      }
   }
}
