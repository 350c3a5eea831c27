/*
 * Turns an object's public members into a stack of labelled editors, keeps the edited values apart
 * from the object and writes them back on request. Setting SelectedObject runs the whole build.
 * AddItem and MapType turn members into items, GroupItems orders them into categories, and
 * CreateControls makes their controls. UpdateEnabledStates then enables them, and LayoutEditors
 * stacks them and records RequiredHeight. Every edit control's change event goes through
 * SetItemValue, which stores the value in the item, raises FieldChanged and reruns
 * UpdateEnabledStates. A host calls ValidateValues and then ApplyValues; memberGroupings and
 * memberEditorSettings hold the shared state and are emptied by ClearEditors before each build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Coefficient.Jade;
using Coefficient.Jade.StringValidation;

namespace Coefficient.Diamond
{
	/// <summary>
	/// Lays out a label and an editor for each property or field of the selected object, as the
	/// member's attributes describe. Edited values are held in the items until ApplyValues writes
	/// them back, so an edit that is not applied leaves the object as it was.
	/// </summary>
	[ToolboxItem(false)]
	public class ObjectEditorControl : UserControl
	{
		#region | Constructors |

		public ObjectEditorControl()
		{
			// Content taller than the control scrolls, so a host may give it less than
			// RequiredHeight.
			this.AutoScroll = true;
		}

		#endregion

		#region | Events |

		/// <summary>
		/// Raised each time an editor changes the value of its field or property.
		/// </summary>
		[Description("Fires when the value of a field or property is changed in its editor.")]
		public event EventHandler<ObjectEditorControlFieldChangedEventArgs> FieldChanged;
		protected void OnFieldChanged(ObjectEditorControlFieldChangedEventArgs e)
		{
			if (FieldChanged != null)
			{
				FieldChanged(this, e);
			}
		}

		#endregion

		#region | Public Properties |

		[DefaultValue(ObjectEditorDisplayOptions.Properties)]
		public ObjectEditorDisplayOptions ObjectEditorDisplayOptions
		{
			get { return memberObjectEditorDisplayOptions; }
			// Only BuildEditors reads this, so a change takes effect when SelectedObject is next
			// set.
			set { memberObjectEditorDisplayOptions = value; }
		}

		[DefaultValue(6)]
		public int ControlSpacing
		{
			get { return memberControlSpacing; }
			set { memberControlSpacing = value; }
		}

		/// <summary>
		/// The collection the selected object belongs to, handed to field validators.
		/// </summary>
		[Browsable(false)]
		public IList Collection
		{
			get { return memberCollection; }
			// Used only when ValidateValues runs, so it may be set at any time before that.
			set { memberCollection = value; }
		}

		/// <summary>
		/// Setting the object builds its editors at the control's present width.
		/// </summary>
		[Browsable(false)]
		public object SelectedObject
		{
			get { return memberSelectedObject; }
			set
			{
				memberSelectedObject = value;
				// Setting the same object again rebuilds everything and discards held edits;
				// setting null leaves the control empty.
				BuildEditors();
			}
		}

		/// <summary>
		/// The height the editors take without scrolling.
		/// </summary>
		[Browsable(false)]
		public int RequiredHeight
		{
			// Set by LayoutEditors; 0 after ClearEditors or when there is no object.
			get { return memberRequiredHeight; }
		}

		#endregion

		#region | Public Methods |

		/// <summary>
		/// Gives the focus to the editor of the member that carries the Focus attribute.
		/// </summary>
		public void FocusEditor()
		{
			// Items are visited in display order, so the first enabled Focus-marked item wins;
			// with none, focus is left where it is.
			foreach (ObjectEditorItem item in AllItems())
			{
				if (item.Focused && item.EditControl != null && item.EditControl.Enabled)
				{
					this.ActiveControl = item.EditControl;
					item.EditControl.Focus();
					return;
				}
			}
		}

		/// <summary>
		/// Checks every edited value against its LengthRange and FieldValidator. Returns the first
		/// refusal's message, or null when all values are valid; control is the refused editor.
		/// </summary>
		public string ValidateValues(out Control control)
		{
			// Items are checked in display order, so the message belongs to the topmost refused
			// member, and control already holds that item's editor when the loop returns.
			foreach (ObjectEditorItem item in AllItems())
			{
				control = item.EditControl;
				string message = null;

				// The length check applies only to plain strings, not to char or string[] members;
				// the field validator runs only when no length message came first.
				if (item.LengthRange != null && item.MappedType == ObjectEditorItemType.String && !item.IsChar && !item.IsStringArray)
				{
					message = new StringPolicy(new LengthBoundsValidator(item.LengthRange.Minimum, item.LengthRange.Maximum)).ValidateWithMessage(item.Value as string, item.DisplayName);
				}

				if (message == null && item.FieldValidator != null)
				{
					message = item.FieldValidator.Validate(item, memberSelectedObject, item.Value, memberCollection);
				}

				// An empty message counts as valid, just like null.
				if (!string.IsNullOrEmpty(message))
				{
					return message;
				}
			}

			control = null;
			return null;
		}

		/// <summary>
		/// Writes the edited values back to the selected object.
		/// </summary>
		public void ApplyValues()
		{
			ApplyValues(memberSelectedObject);
		}

		/// <summary>
		/// Every item is written, changed or not, so each setter runs once per call;
		/// UpdateEnabledStates uses this overload on a copy.
		/// </summary>
		private void ApplyValues(object target)
		{
			foreach (ObjectEditorItem item in AllItems())
			{
				if (item.IsProperty)
				{
					item.Property.SetValue(target, item.Value, null);
				}
				else
				{
					item.Field.SetValue(target, item.Value);
				}
			}
		}

		#endregion

		#region | Building the items |

		private IEnumerable<ObjectEditorItem> AllItems()
		{
			// Group order, then item order: this one sequence gives the tab order and the order of
			// validation, enabling and write-back.
			return memberGroupings.SelectMany(grouping => grouping.Items);
		}

		private void ClearEditors()
		{
			foreach (ObjectEditorGrouping grouping in memberGroupings)
			{
				grouping.Dispose();
			}
			memberGroupings.Clear();
			memberEditorSettings.Clear();
			this.Controls.Clear();
			// Zeroed so a cleared control does not report the previous object's height.
			memberRequiredHeight = 0;
		}

		private void BuildEditors()
		{
			// Layout is held off while many controls are added, then done once by
			// ResumeLayout(true) below.
			this.SuspendLayout();
			ClearEditors();

			if (memberSelectedObject != null)
			{
				Type type = memberSelectedObject.GetType();
				var classAttributes = new AttributesHelperCollection(type.GetCustomAttributes(true));
				var items = new List<ObjectEditorItem>();

				// Any option other than Fields adds properties, and any other than Properties adds
				// fields.
				if (memberObjectEditorDisplayOptions != ObjectEditorDisplayOptions.Fields)
				{
					foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
					{
						// A member must be readable for its original value and writable for
						// ApplyValues; indexers are skipped as they need arguments.
						if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
						{
							AddItem(items, new ObjectEditorItem { Property = property, Name = property.Name }, new AttributesHelperCollection(property));
						}
					}
				}

				if (memberObjectEditorDisplayOptions != ObjectEditorDisplayOptions.Properties)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						// Readonly fields are left out because ApplyValues writes every item back.
						if (!field.IsInitOnly)
						{
							AddItem(items, new ObjectEditorItem { Field = field, IsProperty = false, Name = field.Name }, new AttributesHelperCollection(field));
						}
					}
				}

				// Grouping comes before control creation so that tab indices follow the displayed
				// order.
				GroupItems(items, classAttributes);

				// Labels and editors share one counter: the first item's label gets 0 and its
				// editor 1, the next item's label 2. A boolean has no label and takes one number.
				int tabIndex = 0;
				foreach (ObjectEditorItem item in AllItems())
				{
					CreateControls(item, ref tabIndex);
				}

				// This must follow CreateControls, as it sets each EditControl's Enabled.
				UpdateEnabledStates();
				LayoutEditors();
			}

			this.ResumeLayout(true);
		}

		/// <summary>
		/// Reads the member's attributes into a new item; members that are hidden, or of a type no
		/// editor is known for, are left out.
		/// </summary>
		private void AddItem(List<ObjectEditorItem> items, ObjectEditorItem item, AttributesHelperCollection attributes)
		{
			var browsable = attributes.GetFirstAttribute<BrowsableAttribute>();
			if (browsable != null && !browsable.Browsable)
			{
				return;
			}

			Type type = item.GetVariableType();
			// A FieldEditor attribute on the member wins over one on the member's type.
			item.FieldEditor = attributes.GetFirstAttribute<FieldEditorAttribute>()
				?? new AttributesHelperCollection(type.GetCustomAttributes(true)).GetFirstAttribute<FieldEditorAttribute>();
			// Besides returning the kind, MapType sets IsFlags, IsChar and IsStringArray on the
			// item.
			item.MappedType = MapType(type, item, attributes);

			if (item.MappedType == ObjectEditorItemType.Unknown)
			{
				return;
			}

			// Only kept items get an entry, so the lookups in CreateEditor,
			// CreateNestedEditorButton and UpdateEnabledStates always find one.
			memberEditorSettings[item] = attributes;

			var displayText = attributes.GetFirstAttribute<DisplayTextAttribute>();
			// Without DisplayText the member name is passed through SpaceAtCapitals.
			item.DisplayName = displayText != null ? displayText.Text : item.Name.SpaceAtCapitals();
			var sortOrder = attributes.GetFirstAttribute<SortOrderAttribute>();
			item.SortOrder = sortOrder != null ? sortOrder.SortOrder : 0;
			var category = attributes.GetFirstAttribute<CategoryAttribute>();
			if (category != null)
			{
				item.Category = category.Category;
			}

			item.Focused = attributes.GetFirstAttribute<FocusAttribute>() != null;
			item.IsPassword = attributes.GetFirstAttribute<PasswordAttribute>() != null;
			item.Multiline = attributes.GetFirstAttribute<MultilineAttribute>();
			item.LengthRange = attributes.GetFirstAttribute<LengthRangeAttribute>();
			item.NumericRange = attributes.GetFirstAttribute<NumericRangeAttribute>();
			item.EditorWidth = attributes.GetFirstAttribute<EditorWidthAttribute>();
			item.DateRange = attributes.GetFirstAttribute<DateRangeAttribute>();
			item.AdditionalInformation = attributes.GetFirstAttribute<AdditionalInformationAttribute>();
			item.Accelerator = attributes.GetFirstAttribute<AcceleratorAttribute>();
			item.FieldValidator = attributes.GetFirstAttribute<FieldValidatorAttribute>();
			item.DropDown = attributes.GetFirstAttribute<DropDownAttribute>();

			var enabled = attributes.GetFirstAttribute<EditorEnabledAttribute>();
			if (enabled != null)
			{
				item.Enabled = enabled.Enabled;
			}

			// A NumericRange sets both bounds. Otherwise, for a byte, type.MaxValue is 255, so the
			// maximum becomes 255 unless item.MaxValue is already lower; MinValue keeps the item's
			// default.
			if (item.NumericRange != null)
			{
				item.MinValue = item.NumericRange.Minimum;
				item.MaxValue = item.NumericRange.Maximum;
			}
			else if (item.MappedType != ObjectEditorItemType.Decimal && item.MappedType != ObjectEditorItemType.Float && item.MappedType != ObjectEditorItemType.Double
				&& IsNumber(item.MappedType))
			{
				// Small integer types cannot take the default maximum of Int32.MaxValue.
				item.MaxValue = Math.Min(item.MaxValue, Convert.ToDecimal(type.GetField("MaxValue").GetValue(null)));
			}

			if (item.DropDown != null)
			{
				// The options method may be public or not, instance or static, and is called with
				// no arguments on the selected object. Each element it yields is turned into a
				// string once, at build time.
				MethodInfo method = memberSelectedObject.GetType().GetMethod(item.DropDown.MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
				foreach (object option in (IEnumerable)method.Invoke(method.IsStatic ? null : memberSelectedObject, null))
				{
					item.DropDownOptions.Add(Convert.ToString(option));
				}
			}

			// The original, before-edit and current values all start as the member's present
			// value; only Value changes while editing.
			item.OriginalValue = item.IsProperty ? item.Property.GetValue(memberSelectedObject, null) : item.Field.GetValue(memberSelectedObject);
			item.ValueBeforeEdit = item.OriginalValue;
			item.Value = item.OriginalValue;
			items.Add(item);
		}

		private static ObjectEditorItemType MapType(Type type, ObjectEditorItem item, AttributesHelperCollection attributes)
		{
			// Custom editors are checked first, so a string with FileDialog becomes Custom rather
			// than String. The DiamondObjectEditorSettings check comes last, so only types
			// matching nothing else get the nested-editor button.
			if (item.FieldEditor != null || BuiltInEditor(type, attributes) != null)
				return ObjectEditorItemType.Custom;
			if (type.IsEnum)
			{
				item.IsFlags = type.GetCustomAttributes(typeof(FlagsAttribute), false).Length > 0;
				return ObjectEditorItemType.Enumeration;
			}

			item.IsChar = type == typeof(char);
			item.IsStringArray = type == typeof(string[]);
			if (type == typeof(string) || item.IsChar || item.IsStringArray) return ObjectEditorItemType.String;
			if (type == typeof(byte)) return ObjectEditorItemType.Byte;
			if (type == typeof(sbyte)) return ObjectEditorItemType.SByte;
			if (type == typeof(short)) return ObjectEditorItemType.Short;
			if (type == typeof(ushort)) return ObjectEditorItemType.UShort;
			if (type == typeof(int)) return ObjectEditorItemType.Int;
			if (type == typeof(uint)) return ObjectEditorItemType.UInt;
			if (type == typeof(float)) return ObjectEditorItemType.Float;
			if (type == typeof(double)) return ObjectEditorItemType.Double;
			if (type == typeof(decimal)) return ObjectEditorItemType.Decimal;
			if (type == typeof(bool)) return ObjectEditorItemType.Boolean;
			if (type == typeof(DateTime)) return ObjectEditorItemType.DateTime;
			if (attributes.GetFirstAttribute<DiamondObjectEditorSettingsAttribute>() != null) return ObjectEditorItemType.Custom;
			return ObjectEditorItemType.Unknown;
		}

		private static bool IsNumber(ObjectEditorItemType type)
		{
			// This relies on the enum's order: every numeric kind must lie between Byte and
			// Decimal, and every other kind outside that span.
			return type >= ObjectEditorItemType.Byte && type <= ObjectEditorItemType.Decimal;
		}

		/// <summary>
		/// The part's own editor for a type, or for a string that names a file, a folder or an image.
		/// </summary>
		private static Type BuiltInEditor(Type type, AttributesHelperCollection attributes)
		{
			// Types are compared exactly, so a member typed as Bitmap does not match Image.
			if (type == typeof(Color)) return typeof(ColorEditor);
			if (type == typeof(Font)) return typeof(FontEditor);
			if (type == typeof(Image)) return typeof(ImageEditor);
			if (type == typeof(Point)) return typeof(PointEditor);
			if (type == typeof(Rectangle)) return typeof(RectangleEditor);
			if (type == typeof(string))
			{
				// For strings, FileDialog is checked before FolderDialog, and FolderDialog before
				// the preview size.
				if (attributes.GetFirstAttribute<FileDialogAttribute>() != null) return typeof(FileDialogEditor);
				if (attributes.GetFirstAttribute<FolderDialogAttribute>() != null) return typeof(FolderDialogEditor);
				if (attributes.GetFirstAttribute<ImageEditorPreviewSizeAttribute>() != null) return typeof(ImageEditor);
			}
			return null;
		}

		/// <summary>
		/// Puts the items into their categories, ordered by the class's CategoryOptions and
		/// SortOptions and the members' SortOrder.
		/// </summary>
		private void GroupItems(List<ObjectEditorItem> items, AttributesHelperCollection classAttributes)
		{
			// Without SortOptions a default instance is used. Category options are matched by
			// name, and the first match wins.
			var sortOptions = classAttributes.GetFirstAttribute<SortOptionsAttribute>() ?? new SortOptionsAttribute();
			var categoryOptions = classAttributes.GetAttributes<CategoryOptionsAttribute>();

			foreach (var category in items.GroupBy(item => item.Category))
			{
				var options = categoryOptions.FirstOrDefault(option => option.Category == category.Key);
				var grouping = new ObjectEditorGrouping
				{
					GroupName = category.Key,
					SortOrder = options != null ? options.SortOrder : 0,
					ShowGroupBox = options != null ? options.ShowGroupBox : category.Key != "default"
				};

				// OrderBy is stable, so members with the same sort order keep their declared order.
				grouping.Items.AddRange(sortOptions.SortFieldsAlphabetically
					? category.OrderBy(item => item.DisplayName, StringComparer.CurrentCultureIgnoreCase)
					: category.OrderBy(item => item.SortOrder));
				memberGroupings.Add(grouping);
			}

			// Categories with equal SortOrder keep the order in which GroupBy first met them,
			// which is the order their first members were collected.
			var ordered = sortOptions.SortCategoriesAlphabetically
				? memberGroupings.OrderBy(grouping => grouping.GroupName, StringComparer.CurrentCultureIgnoreCase).ToList()
				: memberGroupings.OrderBy(grouping => grouping.SortOrder).ToList();
			// ToList has already run the sort, so clearing the source list here does not empty
			// ordered.
			memberGroupings.Clear();
			memberGroupings.AddRange(ordered);
		}

		#endregion

		#region | Creating the editors |

		private void CreateControls(ObjectEditorItem item, ref int tabIndex)
		{
			string labelText = item.Accelerator != null ? item.Accelerator.ApplyAccelerator(item.DisplayName) : item.DisplayName;

			// A boolean gets no separate label because its check box carries the text.
			if (item.MappedType != ObjectEditorItemType.Boolean)
			{
				// UseMnemonic is on only with an accelerator, so an ampersand in a plain name
				// shows as written.
				item.LabelControl = new Label { Text = labelText, AutoSize = false, UseMnemonic = item.Accelerator != null, TabIndex = tabIndex++, Name = item.Name + "Label" };
			}

			item.EditControl = CreateEditor(item, labelText);
			item.EditControl.Name = item.Name;
			// Each label sits just before its editor in tab order, so a label's mnemonic moves
			// focus to that editor.
			item.EditControl.TabIndex = tabIndex++;

			if (item.AdditionalInformation != null)
			{
				var information = item.AdditionalInformation;
				item.AdditionalInformationControl = new Label
				{
					Text = information.Information,
					AutoSize = false,
					UseMnemonic = false,
					Name = item.Name + "Information",
					ForeColor = InformationColor(information.TextColor),
					Font = new Font(this.Font, information.Italic ? FontStyle.Italic : FontStyle.Regular)
				};
			}
		}

		/// <summary>
		/// Any value not listed falls back to the system's control text color.
		/// </summary>
		private static Color InformationColor(AdditionalInformationColor color)
		{
			switch (color)
			{
				case AdditionalInformationColor.Red: return Color.Red;
				case AdditionalInformationColor.Blue: return Color.Blue;
				case AdditionalInformationColor.Green: return Color.Green;
				case AdditionalInformationColor.Gray: return Color.Gray;
				default: return SystemColors.ControlText;
			}
		}

		private Control CreateEditor(ObjectEditorItem item, string labelText)
		{
			Type type = item.GetVariableType();

			if (item.MappedType == ObjectEditorItemType.Custom)
			{
				// A FieldEditor attribute takes priority. When neither it nor a built-in editor is
				// found, Custom came from DiamondObjectEditorSettings, so the member gets a
				// button.
				Type editorType = item.FieldEditor != null ? null : BuiltInEditor(type, memberEditorSettings[item]);
				if (item.FieldEditor == null && editorType == null)
				{
					return CreateNestedEditorButton(item);
				}

				FieldEditor editor = item.FieldEditor != null ? item.FieldEditor.GetEditor() : (FieldEditor)Activator.CreateInstance(editorType);
				// The editor is handed the member, the object and the held value directly; its
				// EditorValueChanged is routed back through SetItemValue.
				editor.memberEditorPropertyField = item.IsProperty ? (object)item.Property : item.Field;
				editor.memberEditorObject = memberSelectedObject;
				editor.memberEditorValue = item.Value;
				editor.EditorValueChanged += (sender, e) => SetItemValue(item, editor.EditorValue);
				return editor;
			}

			if (item.MappedType == ObjectEditorItemType.Boolean)
			{
				var check = new CheckBox { Text = labelText, UseMnemonic = item.Accelerator != null, Checked = (bool)item.Value };
				check.CheckedChanged += (sender, e) => SetItemValue(item, check.Checked);
				return check;
			}

			if (IsNumber(item.MappedType))
			{
				// Minimum and Maximum are set before Value so the clamp below uses them.
				var number = new NumericUpDown { Minimum = item.MinValue, Maximum = item.MaxValue };
				if (item.NumericRange != null)
				{
					number.DecimalPlaces = item.NumericRange.DecimalPlaces;
					number.Increment = item.NumericRange.Increment;
				}
				else if (item.MappedType == ObjectEditorItemType.Float || item.MappedType == ObjectEditorItemType.Double || item.MappedType == ObjectEditorItemType.Decimal)
				{
					// Floating types with no NumericRange show two decimal places.
					number.DecimalPlaces = 2;
				}
				// A value of 300 with bounds 0 to 255 shows 255. The handler is attached
				// afterwards, so this clamp raises no change and item.Value keeps the member's
				// value until the user edits.
				number.Value = Math.Max(item.MinValue, Math.Min(item.MaxValue, Convert.ToDecimal(item.Value)));
				// The decimal is converted back to the member's type, e.g. 3m becomes the int 3.
				number.ValueChanged += (sender, e) => SetItemValue(item, Convert.ChangeType(number.Value, type));
				return number;
			}

			if (item.MappedType == ObjectEditorItemType.Enumeration)
			{
				if (item.IsFlags)
				{
					var flags = new CheckedListBox { CheckOnClick = true, IntegralHeight = false };
					long value = Convert.ToInt64(item.Value);
					foreach (object member in Enum.GetValues(type))
					{
						// Members worth 0 get no box. A member is checked when all its bits are
						// set: value 5 checks members worth 1, 4 and 5.
						long bits = Convert.ToInt64(member);
						if (bits != 0)
						{
							flags.Items.Add(member, (value & bits) == bits);
						}
					}
					// ItemCheck fires before the check state changes, so the sum is taken later
					// through BeginInvoke, as the OR of every checked member.
					flags.ItemCheck += (sender, e) => flags.BeginInvoke((Action)(() =>
						SetItemValue(item, Enum.ToObject(type, flags.CheckedItems.Cast<object>().Aggregate(0L, (all, member) => all | Convert.ToInt64(member))))));
					return flags;
				}

				var list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
				list.Items.AddRange(Enum.GetNames(type));
				// A value with no single name, such as a combination, gives a null name and leaves
				// nothing selected.
				list.SelectedItem = Enum.GetName(type, item.Value);
				list.SelectedIndexChanged += (sender, e) => SetItemValue(item, Enum.Parse(type, (string)list.SelectedItem));
				return list;
			}

			if (item.MappedType == ObjectEditorItemType.DateTime)
			{
				var picker = new DateTimePicker();
				if (item.DateRange != null)
				{
					picker.MinDate = item.DateRange.Minimum;
					picker.MaxDate = item.DateRange.Maximum;
					picker.Format = item.DateRange.Format;
					picker.CustomFormat = item.DateRange.CustomFormat;
				}
				// The value is clamped into the picker's range before the handler is attached, as
				// with numbers.
				picker.Value = (DateTime)item.Value < picker.MinDate ? picker.MinDate : (DateTime)item.Value > picker.MaxDate ? picker.MaxDate : (DateTime)item.Value;
				picker.ValueChanged += (sender, e) => SetItemValue(item, picker.Value);
				return picker;
			}

			// Numbers, enums, dates and booleans returned above, so only string, char and string[]
			// members reach a drop-down.
			if (item.DropDown != null)
			{
				var combo = new ComboBox { DropDownStyle = item.DropDown.IsComboBoxEditable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
				combo.Items.AddRange(item.DropDownOptions.ToArray());
				combo.SelectedItem = Convert.ToString(item.Value);
				if (item.DropDown.IsComboBoxEditable)
				{
					combo.Text = Convert.ToString(item.Value);
				}
				// Both events store the same converted text, so picking from the list and typing
				// both update the item.
				combo.TextChanged += (sender, e) => SetItemValue(item, FromText(combo.Text, item));
				combo.SelectedIndexChanged += (sender, e) => SetItemValue(item, FromText(combo.Text, item));
				return combo;
			}

			var text = new TextBox();
			if (item.IsStringArray)
			{
				text.Multiline = true;
				text.ScrollBars = ScrollBars.Vertical;
				text.Height = 80;
				// One array element per line; a null array shows as empty.
				text.Lines = (string[])item.Value ?? new string[0];
			}
			else
			{
				text.Text = Convert.ToString(item.Value);
			}

			// The Multiline settings apply on top of the array settings, replacing their height
			// and scroll bars.
			if (item.Multiline != null)
			{
				text.Multiline = true;
				text.Height = item.Multiline.Height;
				text.AcceptsTab = item.Multiline.AcceptsTab;
				text.AcceptsReturn = item.Multiline.AcceptsReturn;
				text.WordWrap = item.Multiline.WordWrap;
				text.ScrollBars = item.Multiline.Scrollbars;
				if (item.Multiline.TypewriterText)
				{
					text.Font = new Font(FontFamily.GenericMonospace, this.Font.Size);
				}
			}

			if (item.IsPassword)
			{
				text.UseSystemPasswordChar = true;
			}
			if (item.IsChar)
			{
				// A char takes one character; FromText turns empty text into '\0'.
				text.MaxLength = 1;
			}
			else if (item.LengthRange != null)
			{
				text.MaxLength = item.LengthRange.Maximum;
			}

			text.TextChanged += (sender, e) => SetItemValue(item, item.IsStringArray ? text.Lines : FromText(text.Text, item));
			return text;
		}

		/// <summary>
		/// A member of another class or struct is edited in a dialog of its own.
		/// </summary>
		private Control CreateNestedEditorButton(ObjectEditorItem item)
		{
			// The attribute is always present here, since MapType only returns Custom without an
			// editor when it finds one.
			var settings = memberEditorSettings[item].GetFirstAttribute<DiamondObjectEditorSettingsAttribute>();
			var button = new Button { Text = settings.ButtonText, Width = settings.ButtonWidth };
			// Replacing EditorWidth makes LayoutItem give the button its own width.
			item.EditorWidth = new EditorWidthAttribute(settings.ButtonWidth);
			button.Click += (sender, e) =>
			{
				// A null value is replaced by a new instance from the type's parameterless
				// constructor. The nested object becomes the item's value only if the nested
				// dialog returns OK.
				object nested = item.Value ?? Activator.CreateInstance(item.GetVariableType());
				using (var dialog = new ObjectEditorDialog())
				{
					dialog.SelectedObject = nested;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						SetItemValue(item, nested);
					}
				}
			};
			return button;
		}

		private static object FromText(string text, ObjectEditorItem item)
		{
			if (item.IsChar)
			{
				return text.Length > 0 ? text[0] : '\0';
			}
			return item.GetVariableType() == typeof(string) ? text : Convert.ChangeType(text, item.GetVariableType());
		}

		private void SetItemValue(ObjectEditorItem item, object value)
		{
			// A change raised while this item's change is still being handled is dropped, which
			// stops FieldChanged handlers that touch the control from recursing.
			if (item.Editing)
			{
				return;
			}

			item.Editing = true;
			try
			{
				object oldValue = item.Value;
				item.Value = value;
				// Only the held value has changed; the object itself is written later by
				// ApplyValues.
				OnFieldChanged(new ObjectEditorControlFieldChangedEventArgs(item.IsProperty ? (object)item.Property : item.Field, memberSelectedObject, oldValue, value));
				UpdateEnabledStates();
			}
			finally
			{
				item.Editing = false;
			}
		}

		/// <summary>
		/// An EditorEnabled method on the object decides over the attribute's Enabled value, and is
		/// asked again after every change. It is asked on a copy of the object that holds the values
		/// being edited, so the object itself keeps its values until ApplyValues.
		/// </summary>
		private void UpdateEnabledStates()
		{
			object edited = null;
			foreach (ObjectEditorItem item in AllItems())
			{
				var enabled = memberEditorSettings[item].GetFirstAttribute<EditorEnabledAttribute>();
				if (enabled != null && !string.IsNullOrEmpty(enabled.MethodName))
				{
					if (edited == null)
					{
						// At most one shallow copy is made per pass, and only when some item names
						// a method; it receives all held values before any method runs.
						edited = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(memberSelectedObject, null);
						ApplyValues(edited);
					}
					// The method is found on the object's type, called with no arguments on the
					// copy, and its result is cast to bool.
					MethodInfo method = memberSelectedObject.GetType().GetMethod(enabled.MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					item.Enabled = (bool)method.Invoke(edited, null);
				}
				// Items without a method keep item.Enabled from the attribute or its default, and
				// this is set for every item.
				item.EditControl.Enabled = item.Enabled;
			}
		}

		#endregion

		#region | Layout |

		private void LayoutEditors()
		{
			// The width is read now, which is why a host sets Width before SelectedObject.
			int width = this.ClientSize.Width;
			int top = 0;

			foreach (ObjectEditorGrouping grouping in memberGroupings)
			{
				Control host = this;
				int left = 0;
				int innerWidth = width;
				int innerTop = top;

				if (grouping.ShowGroupBox)
				{
					grouping.GroupBoxControl = new GroupBox { Text = grouping.GroupName, Left = 0, Top = top, Width = width, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
					this.Controls.Add(grouping.GroupBoxControl);
					host = grouping.GroupBoxControl;
					// Items inside a box are inset 8 on the left and 16 in total: width 400 leaves
					// 384, starting 20 below the box's top.
					left = 8;
					innerWidth = width - 16;
					innerTop = 20;
				}

				foreach (ObjectEditorItem item in grouping.Items)
				{
					innerTop = LayoutItem(item, host, left, innerTop, innerWidth);
				}

				if (grouping.GroupBoxControl != null)
				{
					// innerTop already includes the last item's trailing spacing, and 4 more is
					// added for the box's lower edge.
					grouping.GroupBoxControl.Height = innerTop + 4;
					top += grouping.GroupBoxControl.Height + memberControlSpacing;
				}
				else
				{
					top = innerTop;
				}
			}

			// Each item adds trailing spacing, so the last one is taken off: one item ending at 30
			// leaves top at 36 with spacing 6, giving 30.
			memberRequiredHeight = Math.Max(0, top - memberControlSpacing);
		}

		private int LayoutItem(ObjectEditorItem item, Control host, int left, int top, int width)
		{
			var information = item.AdditionalInformation;
			Label informationLabel = item.AdditionalInformationControl;

			if (item.LabelControl != null)
			{
				// The label takes its preferred height, followed by a 2-pixel gap.
				item.LabelControl.SetBounds(left, top, width, item.LabelControl.PreferredHeight);
				host.Controls.Add(item.LabelControl);
				top += item.LabelControl.Height + 2;
			}

			if (informationLabel != null && information.Location == AdditionalInformationLocation.AfterLabel)
			{
				top = PlaceInformation(item, host, left, top, width) + 2;
			}

			int editorWidth = width;
			// An explicit EditorWidth wins, capped at the width available; otherwise information
			// on the right halves it, e.g. 384 gives 192.
			if (item.EditorWidth != null && item.EditorWidth.Width > 0)
			{
				editorWidth = Math.Min(item.EditorWidth.Width, width);
			}
			else if (informationLabel != null && information.Location == AdditionalInformationLocation.Right)
			{
				editorWidth = width / 2;
			}

			Control editor = item.EditControl;
			int height = editor.Height;
			// The height comes from the FieldEditor's request when that is positive. A checked
			// list gets 18 per entry plus 4, capped at 120: 3 entries give 58, 8 give 120. A check
			// box gets 20; any other editor keeps its own height.
			if (editor is FieldEditor && ((FieldEditor)editor).RequestCustomHeight() > 0)
			{
				height = ((FieldEditor)editor).RequestCustomHeight();
			}
			else if (editor is CheckedListBox)
			{
				height = Math.Min(120, ((CheckedListBox)editor).Items.Count * 18 + 4);
			}
			else if (editor is CheckBox)
			{
				height = 20;
			}

			editor.SetBounds(left, top, editorWidth, height);
			// Only full-width editors stretch with the control.
			if (editorWidth == width)
			{
				editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			}
			host.Controls.Add(editor);

			if (informationLabel != null && information.Location == AdditionalInformationLocation.Right)
			{
				// With left 0, an editor of 192 and spacing 6, the information starts at 198 and
				// gets the remaining 186 of 384.
				int informationLeft = left + editorWidth + memberControlSpacing;
				PlaceInformation(item, host, informationLeft, top, width - (informationLeft - left));
			}

			top += height;

			if (informationLabel != null && information.Location == AdditionalInformationLocation.Below)
			{
				top = PlaceInformation(item, host, left, top + 2, width);
			}

			// Every item ends with memberControlSpacing, which LayoutEditors takes off once at the
			// end.
			return top + memberControlSpacing;
		}

		/// <summary>
		/// Places the additional information at the given point; a Height of 0 means the label's
		/// own height. Returns the bottom edge.
		/// </summary>
		private static int PlaceInformation(ObjectEditorItem item, Control host, int left, int top, int width)
		{
			Label label = item.AdditionalInformationControl;
			int height = item.AdditionalInformation.Height > 0 ? item.AdditionalInformation.Height : label.PreferredHeight;
			label.SetBounds(left, top, width, height);
			host.Controls.Add(label);
			return top + height;
		}

		#endregion

		#region | Clean-up Code |

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes the groupings built for the last object along with the control.
				ClearEditors();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region | Private Members |

		ObjectEditorDisplayOptions memberObjectEditorDisplayOptions;
		int memberControlSpacing = 6;
		IList memberCollection;
		object memberSelectedObject;
		int memberRequiredHeight;
		List<ObjectEditorGrouping> memberGroupings = new List<ObjectEditorGrouping>();

		/// <summary>
		/// Each item's member attributes, read again where an editor needs more than the item holds.
		/// </summary>
		Dictionary<ObjectEditorItem, AttributesHelperCollection> memberEditorSettings = new Dictionary<ObjectEditorItem, AttributesHelperCollection>();

		#endregion
	}
}
