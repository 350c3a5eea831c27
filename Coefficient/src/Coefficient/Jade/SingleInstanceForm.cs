/*
 * A Windows Forms base form that lets outside code intercept its window messages and receive
 * command-line arguments delivered as an encoded string. WndProc offers each message to
 * MainFormWndProc subscribers first and skips default processing when one marks it used.
 * InternalHandleCommand decodes the string into an argument array and passes it to the overridable
 * NewCommandLineArguments.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace Coefficient.Jade
{
  public class SingleInstanceForm : System.Windows.Forms.Form,
    Coefficient.Jade.ISingleInstance
  {
    private System.ComponentModel.IContainer components;

    #region windows form designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Text = "SingleInstanceForm";
    }

    #endregion // windows form designer generated code

    public SingleInstanceForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    #region event members
    #region protected methods

    protected override void WndProc(ref Message m)
    {
      // With several subscribers, each is handed the same flag by reference, so any one setting it
      // true suppresses base.WndProc.
      bool used = false;
      if (MainFormWndProc != null)
      {
        MainFormWndProc(m, ref used);
      }

      if (!used)
      {
        base.WndProc(ref m);
      }
    }

    #endregion // protected methods

    #region ISingleInstance Members

    /// <summary>
    /// Empty here, so decoded arguments are dropped unless a derived form overrides this.
    /// </summary>
    public virtual void NewCommandLineArguments(string[] args)
    {
    }

    public event WindowProcedure MainFormWndProc;

    #endregion // ISingleInstance Members
    #endregion // event members

    #region internal methods

    public void InternalHandleCommand(string command)
    {
      string[] args = Serialize.DeserializeFromBinaryBase64<string[]>(command);
      NewCommandLineArguments(args);
    }

    #endregion // internal methods
  }
}
