/*
 * Builds the modal window for the dialog's selected object, starting from the ObjectEditorDialog's
 * settings and replacing them with any EditorDialog attributes on the object's class. The
 * resulting values size and fill a header, an ObjectEditorControl and a footer. The editor control
 * holds edited values apart from the object. Only when the footer's OK passes ValidateValues does
 * ApplyValues write those values back, after which the form closes with DialogResult.OK. Order
 * matters: the editor's width is set before its SelectedObject so the layout uses that width, and
 * its RequiredHeight is read afterwards to size the form.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
	/// <summary>
	/// The window an ObjectEditorDialog shows: its header, an ObjectEditorControl for the selected
	/// object and its footer. The dialog's settings apply first, then the attributes of the selected
	/// object's class override those they set.
	/// </summary>
	internal class FormObjectEditor : Form
	{
		#region | Constructors |

		/// <summary>
		/// dialog.SelectedObject must not be null, since GetType is called on it straight away;
		/// every other setting may be left at its default and is filled in below.
		/// </summary>
		public FormObjectEditor(ObjectEditorDialog dialog)
		{
			object selectedObject = dialog.SelectedObject;
			Type type = selectedObject.GetType();
			var attributes = new AttributesHelperCollection(type.GetCustomAttributes(true));

			string title = dialog.Title;
			string headerTitle = dialog.HeaderTitle;
			string headerDescription = dialog.HeaderDescription;
			Image headerImage = dialog.HeaderImage;
			bool showHeader = dialog.ShowHeader;
			Color headerStartColor = dialog.HeaderStartColor, headerEndColor = dialog.HeaderEndColor;
			Color footerStartColor = dialog.FooterStartColor, footerEndColor = dialog.FooterEndColor;
			string okButtonText = dialog.OKButtonText;
			Icon icon = dialog.Icon;
			FormBorderStyle borderStyle = dialog.BorderStyle;
			// Zero or a negative width or height counts as not set: the checks below keep or
			// replace these values only when they are positive.
			int controlWidth = dialog.OverrideControlWidth, controlHeight = dialog.OverrideControlHeight;
			ObjectEditorDisplayOptions displayOptions = dialog.ObjectEditorDisplayOptions;
			int edgePadding = dialog.ObjectEditorEdgePadding, controlSpacing = dialog.ObjectEditorControlSpacing;

			var window = attributes.GetFirstAttribute<EditorDialogWindowAttribute>();
			if (window != null)
			{
				title = window.Title ?? title;
				// When the window attribute is present its BorderStyle always replaces the
				// dialog's, while a null Title keeps the dialog's title.
				borderStyle = window.BorderStyle;
			}

			var header = attributes.GetFirstAttribute<EditorDialogHeaderAttribute>();
			if (header != null)
			{
				// ShowHeader is taken from the attribute as it stands; null texts, an empty image
				// path and a color of 0 each keep the dialog's setting.
				showHeader = header.ShowHeader;
				headerTitle = header.HeaderTitle ?? headerTitle;
				headerDescription = header.HeaderDescription ?? headerDescription;
				headerImage = string.IsNullOrEmpty(header.HeaderImageNamespacePath) ? headerImage : type.Assembly.GetEmbeddedImage(header.HeaderImageNamespacePath);
				headerStartColor = header.HeaderStartColor != 0 ? Color.FromKnownColor(header.HeaderStartColor) : headerStartColor;
				headerEndColor = header.HeaderEndColor != 0 ? Color.FromKnownColor(header.HeaderEndColor) : headerEndColor;
			}

			var footer = attributes.GetFirstAttribute<EditorDialogFooterAttribute>();
			if (footer != null)
			{
				// The OK text is taken from the attribute with no fallback, unlike the two colors,
				// which stay as the dialog set them when they are 0.
				okButtonText = footer.OKButtonText;
				footerStartColor = footer.FooterStartColor != 0 ? Color.FromKnownColor(footer.FooterStartColor) : footerStartColor;
				footerEndColor = footer.FooterEndColor != 0 ? Color.FromKnownColor(footer.FooterEndColor) : footerEndColor;
			}

			var iconAttribute = attributes.GetFirstAttribute<EditorDialogIconAttribute>();
			if (iconAttribute != null && !string.IsNullOrEmpty(iconAttribute.IconNamespacePath))
			{
				icon = type.Assembly.GetEmbeddedIcon(iconAttribute.IconNamespacePath);
			}

			var objectEditor = attributes.GetFirstAttribute<EditorDialogObjectEditorAttribute>();
			if (objectEditor != null)
			{
				controlWidth = objectEditor.OverrideControlWidth > 0 ? objectEditor.OverrideControlWidth : controlWidth;
				controlHeight = objectEditor.OverrideControlHeight > 0 ? objectEditor.OverrideControlHeight : controlHeight;
				// Display options, padding and spacing are replaced whenever the attribute is
				// present, whatever their values.
				displayOptions = objectEditor.ObjectEditorDisplayOptions;
				edgePadding = objectEditor.ObjectEditorEdgePadding;
				controlSpacing = objectEditor.ObjectEditorControlSpacing;
			}

			var dialogWidth = attributes.GetFirstAttribute<EditorDialogWidthAttribute>();
			if (dialogWidth != null)
			{
				// The width attribute sizes the window's client area, so the editor gets that
				// width less the padding on both sides: Width 500 with edgePadding 10 gives 480.
				// This runs after the object editor attribute, so a padding set there is the one
				// subtracted.
				controlWidth = dialogWidth.Width - 2 * edgePadding;
			}
			if (controlWidth <= 0)
			{
				// Reached when no source gave a positive width, or when the padding took all of
				// it: Width 20 with edgePadding 10 gives 0.
				controlWidth = 400;
			}

			// {TypeName}, {Namespace} and {FullName} in a title name the edited type.
			title = (title ?? "{TypeName} Editor").Replace("{TypeName}", type.Name).Replace("{Namespace}", type.Namespace).Replace("{FullName}", type.FullName);

			this.SuspendLayout();
			this.Text = title;
			this.FormBorderStyle = borderStyle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.AutoScaleMode = AutoScaleMode.None;
			if (icon != null)
			{
				this.Icon = icon;
			}
			else
			{
				this.ShowIcon = false;
			}
			if (dialog.OverrideLocation.HasValue)
			{
				this.StartPosition = FormStartPosition.Manual;
				this.Location = dialog.OverrideLocation.Value;
			}
			else
			{
				this.StartPosition = FormStartPosition.CenterScreen;
			}

			this.header = new Header();
			// Without a header title the header repeats the window title, with its placeholders
			// already replaced.
			this.header.Title = headerTitle ?? title;
			this.header.Description = headerDescription;
			this.header.Image = headerImage;
			this.header.gradient.StartColor = headerStartColor;
			this.header.gradient.EndColor = headerEndColor;
			this.header.Visible = showHeader;

			this.footer = new Footer();
			this.footer.OKButtonText = okButtonText;
			this.footer.gradient.StartColor = footerStartColor;
			this.footer.gradient.EndColor = footerEndColor;
			this.footer.OkClicked += new EventHandler(footer_OkClicked);

			this.editor = new ObjectEditorControl();
			this.editor.ObjectEditorDisplayOptions = displayOptions;
			this.editor.ControlSpacing = controlSpacing;
			this.editor.Collection = dialog.Collection;
			this.editor.Width = controlWidth;
			// Width, display options and spacing are set first because setting SelectedObject
			// builds and lays out the editors at once; RequiredHeight is only valid after this
			// line.
			this.editor.SelectedObject = selectedObject;

			if (controlHeight <= 0)
			{
				// Taller objects scroll inside the editor rather than growing past the screen.
				controlHeight = Math.Min(this.editor.RequiredHeight, Screen.PrimaryScreen.WorkingArea.Height - 200);
			}

			int headerHeight = showHeader ? this.header.Height : 0;
			// The client size wraps the editor in padding and adds the header (when shown) and the
			// footer. With header 60, editor 300, padding 10 and footer 40 the height is 60 + 300
			// + 20 + 40 = 420.
			this.ClientSize = new Size(controlWidth + 2 * edgePadding, headerHeight + controlHeight + 2 * edgePadding + this.footer.Height);
			this.editor.SetBounds(edgePadding, headerHeight + edgePadding, controlWidth, controlHeight);
			this.editor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			this.Controls.Add(this.editor);
			this.Controls.Add(this.header);
			this.Controls.Add(this.footer);
			this.ResumeLayout(false);
			// The description wraps at the header's docked width.
			this.header.UpdateSizes();
		}

		#endregion

		#region | Public Methods |

		/// <summary>
		/// Reads an image embedded in the assembly; the part's blank image when no path is given.
		/// </summary>
		public static Image GetEmbeddedImage(Assembly assembly, string namespacePath)
		{
			if (string.IsNullOrEmpty(namespacePath))
			{
				return Properties.Resources.Blank;
			}
			return assembly.GetEmbeddedImage(namespacePath);
		}

		#endregion

		#region | Event Handlers |

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The Focus-marked editor is chosen only after the base handler has run and the window
			// is shown.
			this.editor.FocusEditor();
		}

		/// <summary>
		/// A refused value keeps the window open, with the refusal shown and its editor focused.
		/// </summary>
		void footer_OkClicked(object sender, EventArgs e)
		{
			Control refused;
			string message = this.editor.ValidateValues(out refused);
			if (message != null)
			{
				MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				if (refused != null)
				{
					refused.Focus();
				}
				return;
			}

			// Values reach the object only here, after validation passed; a window closed any
			// other way never calls ApplyValues.
			this.editor.ApplyValues();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region | Private Members |

		Header header;
		Footer footer;
		ObjectEditorControl editor;

		#endregion
	}
}
