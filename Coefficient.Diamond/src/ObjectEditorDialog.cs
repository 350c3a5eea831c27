/*
 * Designer component that holds the settings for an object editor window and creates a
 * FormObjectEditor around itself when shown. These settings cover header and footer appearance,
 * sizing, spacing, button text, the object to edit and a list of available items. ShowDialog runs
 * the form modally and disposes it on return, handing back its result directly. Show opens it
 * modelessly; when that form closes, the handler stores its DialogResult, raises Closed and then
 * disposes the form. The properties are plain stored values with designer metadata, and the form
 * is given this component to read them from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

namespace Coefficient.Diamond
{
	[ToolboxBitmap( typeof(ObjectEditorControl), "Coefficient.Diamond.Images.Diamond.bmp" )]
	public class ObjectEditorDialog : Component
	{
		#region | Constructors |

		/// <summary>
		/// Not added to any container, so nothing disposes this component automatically.
		/// </summary>
		public ObjectEditorDialog()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Registering with the container lets the owning form's designer-generated components
		/// dispose this component along with them.
		/// </summary>
		public ObjectEditorDialog(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		#endregion

		#region | Events |

		[Description("This event fires when the dialog is closed when Show() is used. You can then use DialogResult to read the state of the dialog.")]
		public event EventHandler Closed;
		/// <summary>
		/// Raises Closed only when there are subscribers; called only from the Show path, after
		/// DialogResult has been stored.
		/// </summary>
		protected void OnClosed()
		{
			if(Closed != null)
			{
				Closed(this, EventArgs.Empty);
			}
		}

		#endregion

                #region | Public Properties |

		[Category("Appearance"), 
		Description("The title of the form."),
		Browsable(true),
                DefaultValue(null)]
		public String Title
		{
			get
			{
				return memberTitle;
			}
			set
			{
				memberTitle = value;
			}
		}
		
		[Category("Appearance"),
		Description("The title of the header (if not set the Title will be used)"),
		Browsable(true),
		DefaultValue(null)]
		public String HeaderTitle
		{
			get
			{
				return memberHeaderTitle;
			}
			set
			{
				memberHeaderTitle = value;
			}
		}

		[Category("Appearance"),
		Description("A description to use in the header"),
		Browsable(true),
		DefaultValue(null)]
		public String HeaderDescription
		{
			get
			{
			    return memberHeaderDescription;
			}
			set
			{
			    memberHeaderDescription = value;        
			}
		}
		
		[Category("Appearance"),
		Description("The image for the header bar. This should be 48x48 pixels."),
		Browsable(true),
		DefaultValue(null)]
		public Image HeaderImage
		{
			get
			{
				return memberHeaderImage;
			}
			set
			{
				memberHeaderImage = value;
			}
		}

		[Category("Appearance"),
		Description("Whether or not to show the header."),
		Browsable(true),
		DefaultValue(true)]
		public bool ShowHeader
		{
			get
			{
				return memberShowHeader;
			}
			set
			{
				memberShowHeader = value;        
			}
		}

		[Category("Appearance"),
		Description("The icon used for the form."),
		Browsable(true),
		DefaultValue(null)]
		public Icon Icon
		{
			get
			{
				return memberIcon;
			}
			set
			{
                memberIcon = value;
			}
		}
		
		[Category("Appearance"),
		Description("The style of border to use on the form."),
		Browsable(true),
		DefaultValue(FormBorderStyle.FixedSingle)]
		public FormBorderStyle BorderStyle
		{
            get
            {
                return memberBorderStyle;
            }
            set
            {
                memberBorderStyle = value;
            }
		}

		[Category("Appearance"),
		Description("The location of the form if not centered on screen."),
		Browsable(true),
		DefaultValue(null)]
		public Point? OverrideLocation
		{
			get
			{
				return memberOverrideLocation;
			}
			set
			{
                memberOverrideLocation = value;                
			}
		}
		
		[Category("Appearance"),
		Description("The client size width of the central ObjectEditorControl control if overridden to provide a specifically sized window."),
		Browsable(true),
		DefaultValue(0)]
		public int OverrideControlWidth
		{
			get
			{
				return memberOverrideControlWidth;
			}
			set
			{
				memberOverrideControlWidth = value;
			}
		}
		
		[Category("Appearance"),
		Description("The client size height of the central ObjectEditorControl control if overridden to provide a specifically sized window."),
		Browsable(true),
		DefaultValue(0)]
		public int OverrideControlHeight
		{
			get
			{
				return memberOverrideControlHeight;
			}
			set
			{
				memberOverrideControlHeight = value;
			}
		}
		
		[Category("Appearance"),
		Description("The display options to use when rendering the object."),
		Browsable(true),
		DefaultValue(ObjectEditorDisplayOptions.Properties)]
		public ObjectEditorDisplayOptions ObjectEditorDisplayOptions
		{
			get
			{
				return memberObjectEditorDisplayOptions;
			}
			set
			{
				memberObjectEditorDisplayOptions = value;        
			}
		}
		
		[Category("Behavior"),
		Description("The selected object that will appear in the dialog"),
		Browsable(true),
		DefaultValue(null)]
		public object SelectedObject
		{
			get
			{
				return this.memberSelectedObject;
			}
			set
			{
				this.memberSelectedObject = value;
			}
		}
		
		[Category("Appearance"),
		Description("The padding to apply around the edge of the object editor."),
		Browsable(true),
		DefaultValue(8)]
		public int ObjectEditorEdgePadding
		{
			get
			{
				return memberObjectEditorEdgePadding;
			}
			set
			{
				memberObjectEditorEdgePadding = value;
			}
		}

		[Category("Appearance"),
		Description("The text to appear in the 'ok' button"),
		Browsable(true),
		DefaultValue("OK")]
		public String OKButtonText
		{
			get
			{
				return memberOKButtonText;
			}
			set
			{
				memberOKButtonText = value;
			}
		}
		
		[Category("Appearance"),
		Description("Spacing between controls on the object editor."),
		Browsable(true),
		DefaultValue(6)]
		public int ObjectEditorControlSpacing
		{
			get
			{
				return memberObjectEditorControlSpacing;
			}
			set
			{
				memberObjectEditorControlSpacing = value;
			}
		}
		
		/// <summary>
		/// Hidden from the designer's property grid, so it is set in code only.
		/// </summary>
		[Category("Behavior"),
		Description("Gets or sets the collection of items which are available"),
		Browsable(false),
		DefaultValue(null)]
		public IList Collection
		{
			get
			{
				return memberCollection;
			}
			set
			{
				memberCollection = value;
			}
		}

		[Category("Appearance"),
		Description("Gets or sets the header's starting gradient color."),
		Browsable(true),
		DefaultValue(KnownColor.White)]
		public System.Drawing.Color HeaderStartColor
		{
			get
			{
				return memberHeaderStartColor;
			}
			set
			{
				memberHeaderStartColor = value;
			}
		}		
		
		[Category("Appearance"),
		Description("The ending color of the gradient in the header."),
		Browsable(true),
		DefaultValue(KnownColor.ControlLight)]
		public System.Drawing.Color HeaderEndColor
		{
			get
			{
				return memberHeaderEndColor;
			}
			set
			{
				memberHeaderEndColor = value;
			}
		}
		
		[Category("Appearance"),
		Description("The start color of the gradient for the footer."),
		Browsable(true),
		DefaultValue(KnownColor.White)]
		public System.Drawing.Color FooterStartColor
		{
			get
			{
				return memberFooterStartColor;
			}
			set
			{
				memberFooterStartColor = value;
			}
		}
		
		[Category("Appearance"),
		Description("The end color of the gradient for the footer."),
		Browsable(true),
		DefaultValue(KnownColor.ControlLight)]
		public System.Drawing.Color FooterEndColor
		{
			get
			{
                return memberFooterEndColor;
			}
			set
			{
                memberFooterEndColor = value;
			}
		}
		
		/// <summary>
		/// Read-only and updated only when a form opened by Show closes; ShowDialog returns its
		/// result without storing it here, so after ShowDialog this keeps any earlier value.
		/// </summary>
		[Browsable(false)]
		public System.Windows.Forms.DialogResult DialogResult
		{
			get
			{
				return memberDialogResult;
			}
		}
		
		public System.Windows.Forms.DialogResult ShowDialog()
		{
            // The form is disposed as soon as the modal call returns, so nothing of it outlives
            // ShowDialog.
            using (FormObjectEditor frmObjectEditor = new FormObjectEditor(this))
            {
                return frmObjectEditor.ShowDialog();
            }
		}
		
		public void Show()
		{
            // Show returns at once, so disposal is left to editor_FormClosed rather than a using
            // block; each call opens a separate form.
            FormObjectEditor frmObjectEditor = new FormObjectEditor(this);
            frmObjectEditor.FormClosed += new FormClosedEventHandler(editor_FormClosed);
            frmObjectEditor.Show();
		}
		
		/// <summary>
		/// Runs only for forms opened by Show, since only that path subscribes it.
		/// </summary>
		void editor_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The result is read before the form is disposed, and stored before Closed is raised
			// so that handlers can read it from DialogResult.
			memberDialogResult = ( sender as FormObjectEditor ).DialogResult;
			( sender as FormObjectEditor ).FormClosed -= editor_FormClosed;
			// Disposal comes last, after subscribers have been notified.
			OnClosed(); 
			( sender as FormObjectEditor ).Dispose();
		}
		#endregion

		#region | Private Members used to pass values through to Attributes |
		
		String memberTitle;
		String memberHeaderTitle;
		String memberHeaderDescription;
		Image  memberHeaderImage;
		Icon   memberIcon;
		bool   memberShowHeader = true;
		/// <summary>
		/// FixedSingle matches the DefaultValue on BorderStyle, so the designer does not serialise
		/// an unchanged border.
		/// </summary>
		FormBorderStyle memberBorderStyle = FormBorderStyle.FixedSingle;
		Point? memberOverrideLocation;
		int memberOverrideControlWidth;
		int memberOverrideControlHeight;
		ObjectEditorDisplayOptions memberObjectEditorDisplayOptions;
		/// <summary>
		/// These colours back the header and footer gradients; the start colours default to white
		/// and the end colours to the system ControlLight colour.
		/// </summary>
		Color memberHeaderStartColor = System.Drawing.Color.White;
		Color memberHeaderEndColor = System.Drawing.SystemColors.ControlLight;
		Color memberFooterStartColor = System.Drawing.Color.White;
		Color memberFooterEndColor = System.Drawing.SystemColors.ControlLight;

		/// <summary>
		/// Padding 8, spacing 6 and "OK" match the DefaultValue attributes on their properties.
		/// </summary>
		int memberObjectEditorEdgePadding = 8;
		int memberObjectEditorControlSpacing = 6;
		String memberOKButtonText = "OK";

		/// <summary>
		/// Starts as DialogResult.None, the enum's zero value, until a modeless form closes.
		/// </summary>
		System.Windows.Forms.DialogResult memberDialogResult;

		object memberSelectedObject;
		System.Collections.IList memberCollection;
		
		#endregion

		#region | Clean-up Code |

		System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the components container made in InitializeComponent, then the base component;
		/// the header image and icon are not disposed here.
		/// </summary>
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
			components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
