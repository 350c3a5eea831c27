using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Allows you to customize fields which are of the type Coefficient.Diamond.Diamond_ObjectEditor
    /// or any class/struct that derived from Coefficient.Diamond.Diamond_ObjectEditor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class DiamondObjectEditorSettingsAttribute : Attribute
    {
        //The member value for ButtonText.
        private string memberButtonText = "Edit Properties...";

        //The member value for ButtonWidth
        private int memberButtonWidth = 124;

        /// <summary>
        /// The defaults are kept: the text "Edit Properties..." and a width of 124.
        /// </summary>
        public DiamondObjectEditorSettingsAttribute() { }

        /// <summary>
        /// Both values are stored unchecked, so a null text or a non-positive width is passed on as
        /// given.
        /// </summary>
        public DiamondObjectEditorSettingsAttribute(string buttonText, int buttonWidth)
        {
            this.ButtonText = buttonText;
            this.ButtonWidth = buttonWidth;
        }

        /// <summary>
        /// Gets or sets the button text associated with the editor.
        /// </summary>
        public string ButtonText
        {
            get
            {
                return this.memberButtonText;
            }
            set
            {
                this.memberButtonText = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the button associated with the editor.
        /// </summary>
        public int ButtonWidth
        {
            get
            {
                return this.memberButtonWidth;
            }
            set
            {
                this.memberButtonWidth = value;
            }
        }
    }
}
