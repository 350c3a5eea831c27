/*
 * Builds a side panel from a gradient background that holds a bold title label, a 48x48 picture
 * and a note label, with a vertical separator on its right edge. Every public property forwards
 * straight to one of these child controls, so the bar keeps no state of its own. The anchors let
 * the gradient, note and title stretch with the bar. The picture is anchored to the top only, so
 * it stays horizontally centred: 41 + 48 + 40 = 129, the gradient's width. The separator starts at
 * y = -2 and is 491 pixels tall, so it reaches past both ends of the 487-pixel bar.
 */
#region Using Directives

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Coefficient.Onyx
{
	public class InformationSideBar : UserControl
	{
		#region Construction
		public InformationSideBar()
		{
			InitializeComponent();
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// The gradient colour and angle properties pass through to the GradientPanel, and their
		/// DefaultValue attributes match the values set in InitializeComponent.
		/// </summary>
		[Category( "Appearance" )]
		[Description( "The start color of the gradient in the control." )]
		[DefaultValue( typeof( KnownColor ), "White" )]
		public Color StartColor
		{
			get{ return gradient.StartColor; }
			set{ gradient.StartColor = value; }
		}

		[Category( "Appearance" )]
		[Description( "The end color of the gradient in the control." )]
		[DefaultValue( typeof( KnownColor ), "Control" )]
		public Color EndColor
		{
			get{ return gradient.EndColor; }
			set{ gradient.EndColor = value; }
		}

		[Category( "Appearance" )]
		[Description( "The angle to render the gradient at." )]
		[DefaultValue( 0F )]
		public float Angle
		{
			get{ return gradient.Angle; }
			set{ gradient.Angle = value; }
		}

		/// <summary>
		/// No DefaultValue is given here; the starting picture is loaded from the resource entry
		/// "image.Image".
		/// </summary>
		[Category( "Appearance" )]
		[Description( "The image in the panel, should be 48x48." )]
		public Image Image
		{
			get{ return image.Image; }
			set{ image.Image = value; }
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "The note to appear in the panel" )]
		[DefaultValue( "[Note]" )]
		public string Note
		{
			get{ return note.Text; }
			set{ note.Text = value; }
		}

		[Browsable( true )]
		[Category( "Appearance" )]
		[Description( "The title to appear in the panel" )]
		[DefaultValue( "[Title]" )]
		public string Title
		{
			get{ return title.Text; }
			set{ title.Text = value; }
		}
		#endregion
		#region Support Code
		// internal code
		internal System.Windows.Forms.Label note;
		internal System.Windows.Forms.PictureBox image;
		internal System.Windows.Forms.Label title;

		/// <summary>
		/// Parent of note, image and title, so those three children draw over the gradient with
		/// their transparent backgrounds.
		/// </summary>
		private GradientPanel gradient;
		private VerticalSeparator rightSeparator;

		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			// if control is being disposed
			if ( disposing )
			{
				// clean drawing objects
				if ( components != null )
				{
					components.Dispose();
				}
			}

			// call base class event
			base.Dispose( disposing );
		}
		#region Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationSideBar));
			this.gradient = new GradientPanel();
			this.note = new System.Windows.Forms.Label();
			this.image = new System.Windows.Forms.PictureBox();
			this.title = new System.Windows.Forms.Label();
			this.rightSeparator = new VerticalSeparator();
			this.gradient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
			this.SuspendLayout();
			// 
			// gradient
			// 
			this.gradient.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gradient.Angle = 0F;
			this.gradient.BorderStyle = BorderedPanel.BorderedPanelBorderStyle.None;
			this.gradient.Controls.Add(this.note);
			this.gradient.Controls.Add(this.image);
			this.gradient.Controls.Add(this.title);
			this.gradient.EndColor = System.Drawing.SystemColors.Control;
			this.gradient.Location = new System.Drawing.Point(0, 0);
			this.gradient.Name = "gradient";
			this.gradient.PixelBorderColor = System.Drawing.SystemColors.ControlDark;
			this.gradient.Size = new System.Drawing.Size(129, 487);
			this.gradient.StartColor = System.Drawing.Color.White;
			this.gradient.TabIndex = 0;
			// 
			// note
			// 
			this.note.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.note.BackColor = System.Drawing.Color.Transparent;
			this.note.ForeColor = System.Drawing.Color.DimGray;
			this.note.Location = new System.Drawing.Point(5, 96);
			this.note.Name = "note";
			this.note.Size = new System.Drawing.Size(119, 386);
			this.note.TabIndex = 14;
			this.note.Text = "[Note]";
			// 
			// image
			// 
			this.image.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.image.BackColor = System.Drawing.Color.Transparent;
			this.image.Image = ((System.Drawing.Image)(resources.GetObject("image.Image")));
			this.image.Location = new System.Drawing.Point(41, 35);
			this.image.Name = "image";
			this.image.Size = new System.Drawing.Size(48, 48);
			this.image.TabIndex = 13;
			this.image.TabStop = false;
			// 
			// title
			// 
			this.title.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.title.BackColor = System.Drawing.Color.Transparent;
			this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.title.ForeColor = System.Drawing.Color.SteelBlue;
			this.title.Location = new System.Drawing.Point(5, 5);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(119, 23);
			this.title.TabIndex = 12;
			this.title.Text = "[Title]";
			// 
			// rightSeparator
			// 
			this.rightSeparator.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.rightSeparator.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.rightSeparator.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.rightSeparator.Location = new System.Drawing.Point(130, -2);
			this.rightSeparator.Name = "rightSeparator";
			this.rightSeparator.Size = new System.Drawing.Size(2, 491);
			this.rightSeparator.TabIndex = 15;
			// 
			// InformationSideBar
			// 
			this.Controls.Add(this.rightSeparator);
			this.Controls.Add(this.gradient);
			this.Name = "InformationSideBar";
			this.Size = new System.Drawing.Size(132, 487);
			this.gradient.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
