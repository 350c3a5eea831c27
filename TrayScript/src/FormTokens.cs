/*
 * A dialog for editing the script replacement tokens held by Program.ScriptsFile. On load, the
 * editor control is given that token collection. Pressing OK in the footer saves the scripts file
 * and closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Coefficient.Onyx;

namespace TrayScript
{
	public class FormTokens : System.Windows.Forms.Form
	{
		#region Component Designer generated code
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Coefficient.Onyx.Header header1;
		private Coefficient.Diamond.Footer footer1;
		private Coefficient.Diamond.ObjectCollectionEditorControl tokens;
		private Coefficient.Onyx.FormPersist formPersist;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTokens));
			this.tokens = new Coefficient.Diamond.ObjectCollectionEditorControl();
			this.footer1 = new Coefficient.Diamond.Footer();
			this.header1 = new Coefficient.Onyx.Header();
			this.formPersist = new Coefficient.Onyx.FormPersist(this.components);
			this.SuspendLayout();
			// 
			// tokens
			// 
			this.tokens.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)) 
				| System.Windows.Forms.AnchorStyles.Top;
			this.tokens.ColumnSorting = Coefficient.Diamond.ColumnSortingOptions.NoSorting;
			this.tokens.Location = new System.Drawing.Point(12, 77);
			this.tokens.Name = "tokens";
			this.tokens.ProductFolder = "TrayScript";
			this.tokens.ProductXmlFile = "TokensList.xml";
			this.tokens.Size = new System.Drawing.Size(463, 224);
			this.tokens.TabIndex = 0;
			// 
			// footer1
			// 
			this.footer1.Angle = 0F;
			this.footer1.BackgroundImagePadding = new System.Drawing.Point(6, 6);
			this.footer1.BackgroundImageStyle = Coefficient.Diamond.GradientPanel.ImageStyle.PositionMiddleRight;
			this.footer1.BorderStyle = Coefficient.Diamond.BorderedPanel.BorderedPanelBorderStyle.None;
			this.footer1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.footer1.EndColor = System.Drawing.SystemColors.Control;
			this.footer1.Location = new System.Drawing.Point(0, 313);
			this.footer1.Name = "footer1";
			this.footer1.PixelBorderColor = System.Drawing.SystemColors.Control;
			this.footer1.ShowCancelButton = false;
			this.footer1.Size = new System.Drawing.Size(487, 34);
			this.footer1.StartColor = System.Drawing.SystemColors.Control;
			this.footer1.TabIndex = 1;
			this.footer1.Text = "footer1";
			this.footer1.OkClicked += new System.EventHandler(this.footer1_OkClicked);
			// 
			// header1
			// 
			this.header1.Description = "Use this form to edit the replacement tokens which are swapped out at runtime whe" +
				"never a script is run.";
			this.header1.Dock = System.Windows.Forms.DockStyle.Top;
			this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
			this.header1.Location = new System.Drawing.Point(0, 0);
			this.header1.Name = "header1";
			this.header1.Size = new System.Drawing.Size(487, 66);
			this.header1.TabIndex = 0;
			this.header1.Title = "Configure Replacement Tokens";
			// 
			// formPersist
			// 
			this.formPersist.AttachedForm = this;
			this.formPersist.AutoLoadSaveApplicationSettings = true;
			this.formPersist.ProductFolder = "TrayScript";
			this.formPersist.SaveFileName = "TokensForm.xml";
			// 
			// FormTokens
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(487, 347);
			this.Controls.Add(this.tokens);
			this.Controls.Add(this.footer1);
			this.Controls.Add(this.header1);
			this.MinimumSize = new System.Drawing.Size(503, 286);
			this.Name = "FormTokens";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Edit Tokens";
			this.Load += new System.EventHandler(this.FormTokens_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public FormTokens()
		{
			InitializeComponent();
			// Assigned after InitializeComponent so the shared application icon replaces whatever
			// the designer set.
			this.Icon = Program.ApplicationIcon;
		}

		private void FormTokens_Load(object sender, EventArgs e)
		{
			this.tokens.SelectedCollection = Program.ScriptsFile.Tokens;
			// With no accept button, pressing Enter is not turned into a button click.
			this.AcceptButton = null;
		}

		private void footer1_OkClicked(object sender, System.EventArgs e)
		{
			// Save writes the whole scripts file, not only the tokens.
			Program.ScriptsFile.Save();
			this.Close();
		}
	}
}
