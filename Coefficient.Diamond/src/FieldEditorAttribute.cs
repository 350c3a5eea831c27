using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// This attribute is used to indicate how class/struct
    /// fields/properties should be displayed within the
    /// editor. This attribute will "plumb" in your own custom editor.
    /// Simply provide the type for your editor, and the editor will
    /// be displayed. Notice that the type to "plumb" in 
    /// *** MUST ** derive from FieldEditor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | 
        AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class FieldEditorAttribute : Attribute
    {
        //Holds the value of the FieldEditorType property.
        private Type memberFieldEditorType;

        public FieldEditorAttribute(Type fieldEditorType)
        {
            this.FieldEditorType = fieldEditorType;
        }

        public Type FieldEditorType
        {
            get
            {
                return this.memberFieldEditorType;
            }
            set
            {
                this.memberFieldEditorType = value;
            }
        }

        /// <summary>
        /// A new editor is created on every call through the type's public parameterless
        /// constructor. A type not derived from FieldEditor yields null through 'as'. A null type
        /// or a missing constructor makes CreateInstance throw.
        /// </summary>
        public FieldEditor GetEditor()
        {
            return Activator.CreateInstance(this.memberFieldEditorType) as FieldEditor;
        }
    }
}
