/*
 * Holds the state of one editable property or field: its reflection handle, display and range
 * settings, attribute instances, the value at each stage of editing, and the WinForms controls
 * built for it. GetVariableType resolves the member's type through whichever handle IsProperty
 * selects. Disposal runs the CleanUp callback on the edit control, then disposes that control and
 * both labels.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Coefficient.Diamond {

    internal class ObjectEditorItem : IDisposable {

        // basic
        public PropertyInfo Property;
        public FieldInfo Field;
        /// <summary>
        /// Defaults to true, so an item built for a field must set this to false, or
        /// GetVariableType reads the Property handle, which is null by default.
        /// </summary>
        public bool IsProperty = true;
        public string Name;
        public string DisplayName;
        public bool IsPassword;
        public decimal MinValue;
        /// <summary>
        /// With MinValue defaulting to zero, a numeric item given no other limits spans 0 to
        /// 2147483647.
        /// </summary>
        public decimal MaxValue = Int32.MaxValue;
        public bool Enabled = true;
        public ObjectEditorItemType MappedType;
        public string Category = "default";
        public int SortOrder;
        public List<string> DropDownOptions = new List<string>();
        public bool IsFlags;
        public bool IsChar;
        public bool IsStringArray;
        public bool Focused;

        // attributes
        public MultilineAttribute Multiline;
        public LengthRangeAttribute LengthRange;
        public NumericRangeAttribute NumericRange;
        public EditorWidthAttribute EditorWidth;
        public DateRangeAttribute DateRange;
        public AdditionalInformationAttribute AdditionalInformation;
        public Label AdditionalInformationControl;

        public FieldEditorAttribute FieldEditor;
        public AcceleratorAttribute Accelerator;
        public FieldValidatorAttribute FieldValidator;
        public DropDownAttribute DropDown;

        // values
        public object Value;
        public object ValueBeforeEdit;
        public object OriginalValue;
        public bool Editing;

        // controls
        public Control EditControl;
        public Label LabelControl;
        public Action<Control> CleanUp;

        public Type GetVariableType() {
            if (IsProperty) {
                return Property.PropertyType;
            } 
            return Field.FieldType;
        }

        protected virtual void Dispose(bool disposing) {
            // The finalizer leaves the controls alone: they belong to the UI thread and may still
            // be in use.
            if (!disposing) {
                return;
            }
            // CleanUp receives the control before it is disposed, so it can still act on it. The
            // callback is skipped when there is no edit control.
            if (CleanUp != null && EditControl != null) {
                CleanUp(EditControl);
            }
            if (EditControl != null) {
                EditControl.Dispose();
                // Clearing each reference makes a repeated Dispose call skip that control.
                EditControl = null;
            }
            if (LabelControl != null) {
                LabelControl.Dispose();
                LabelControl = null;
            }
            if (AdditionalInformationControl != null) {
                AdditionalInformationControl.Dispose();
                AdditionalInformationControl = null;
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ObjectEditorItem() {
            Dispose(false);
        }

    }

}
