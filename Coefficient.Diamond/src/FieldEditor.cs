/*
 * Defines the base for per-field editing controls and an abstract validator contract. Code in this
 * assembly fills the internal fields with the FieldInfo or PropertyInfo being edited, the owning
 * object and the current value. A derived editor reads these through read-only properties and
 * writes changes back through EditorValue, whose setter raises EditorValueChanged for listeners.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace Coefficient.Diamond
{
	public abstract class FieldValidator
	{
		public abstract string Validate(object propertyField, object selectedObject, object oldValue,
			object newValue, System.Collections.IList allCollectionItems);
	}

	[ToolboxItem(false)]
	public class FieldEditor : UserControl
	{
		public FieldEditor()
		{
			InitializeComponent();
		}

		public event EventHandler EditorValueChanged;
		protected void OnEditorValueChanged()
		{
			if (EditorValueChanged != null)
				EditorValueChanged(this, EventArgs.Empty);
		}

		internal object memberEditorPropertyField;
		public object EditorPropertyField
		{
			get { return memberEditorPropertyField; }
		}

		internal object memberEditorObject;
		public object EditorObject
		{
			get { return memberEditorObject; }
		}

		/// <summary>
		/// Every assignment through EditorValue raises EditorValueChanged, even when the new value
		/// equals the old one. Writing this field directly raises nothing.
		/// </summary>
		internal object memberEditorValue;
		[DefaultValue(null)]
		[Category("Behavior")]
		[Browsable(true)]
		[Description("The underlying editor value which was passed into this editor.")]
		public object EditorValue
		{
			get { return memberEditorValue; }
			set
			{
				memberEditorValue = value;
				OnEditorValueChanged();
			}
		}

		/// <summary>
		/// EditorPropertyField must hold a FieldInfo or a PropertyInfo. Any other value reaches the
		/// PropertyInfo branch as null and throws.
		/// </summary>
		public Type EditorFieldType
		{
			get
			{
				if (EditorPropertyField is FieldInfo)
					return (EditorPropertyField as FieldInfo).FieldType;
				return (EditorPropertyField as PropertyInfo).PropertyType;
			}
		}

		public virtual int RequestCustomHeight()
		{
			return 0;
		}

		/// <summary>
		///		 Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		private System.ComponentModel.IContainer components;
		#endregion
	}
}
