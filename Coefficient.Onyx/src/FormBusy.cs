/*
 * A modal busy window with no control box. Once loaded, it runs a caller-supplied callback on a
 * new thread. The callback receives SetStatus, which updates the status label on the UI thread
 * through Invoke. When the callback returns or throws, the worker marshals Close to the UI thread,
 * and that ends the ShowDialog call made by BusyDialog. A failure is kept in Error as
 * ExceptionDispatchInfo, so it can be rethrown later with its original stack trace.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Threading;
#endregion

namespace Coefficient.Onyx
{
    internal class FormBusy : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Header header;
        private Label status;
        Action<Action<string>> callback;
        internal System.Runtime.ExceptionServices.ExceptionDispatchInfo Error;

        public FormBusy(string applicationName,string operationName,Action<Action<string>> callback)
        {
            this.callback = callback;
            // InitializeComponent must run first: it creates header and sets the description
            // template that is then rewritten with the application and operation names.
            InitializeComponent();
            this.Text = applicationName;
            this.header.Title = operationName;
            this.header.DescriptionBusy = this.header.DescriptionBusy.Modify(applicationName,operationName.ToLower());
        }

        #region Initialization
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBusy));
            this.header = new Header();
            this.status = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.header.Description = "{0} is currently busy {1}, please wait...";
            this.header.DescriptionBusy = "{0} is currently busy {1}, please wait...";
            this.header.Dock = System.Windows.Forms.DockStyle.Top;
            this.header.Image = ((System.Drawing.Image)(resources.GetObject("header.Image")));
            this.header.IsBusy = true;
            this.header.Location = new System.Drawing.Point(0, 0);
            this.header.Name = "header";
            this.header.Size = new System.Drawing.Size(343, 66);
            this.header.TabIndex = 0;
            this.header.Title = "[Operation]";

            this.status.AutoSize = true;
            this.status.Location = new System.Drawing.Point(8, 73);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(226, 13);
            this.status.TabIndex = 1;
            this.status.Text = "The application is currently busy, please wait...";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 94);
            this.ControlBox = false;
            this.Controls.Add(this.status);
            this.Controls.Add(this.header);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormBusy";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "[Application]";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Entry Points
        protected override void OnLoad(EventArgs e)
        {
 	        base.OnLoad(e);
            // The thread starts in OnLoad, after the window handle exists; without that handle,
            // Invoke in SetStatus and in the closing step would fail. A new Thread is a foreground
            // thread by default.
            Thread thread = new Thread(ThreadStart);
            thread.Start(callback);
        }
        #endregion
        #region Threading
        public void ThreadStart(object item)
        {
            Action<Action<string>> threadedCallback = (Action<Action<string>>)item;
            // A failure of the callback is kept for BusyDialog to throw on the caller's thread,
            // and the dialog closes as it does after success.
            try
            {
                threadedCallback.Invoke(SetStatus);
            }
            catch (Exception error)
            {
                Error = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error);
            }
            Invoke(new MethodInvoker(() => this.Close()));
        }
        public void SetStatus(string statusText)
        {
            // Invoke blocks the worker until the label has been updated on the UI thread.
            Invoke(new MethodInvoker(() => this.status.Text = statusText));
        }
        #endregion
    }
}
