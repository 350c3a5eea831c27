using System;
using System.Drawing;
using System.ComponentModel;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Specifies that a gradient should be painted
    /// on the editor dialog footer which is used
    /// to hold the OK and Cancel buttons.
    /// Applying this attribute allows you to specify
    /// the Ok and Cancel buttons OR
    /// the Ok and Cancel buttons with custom gradient painting.
    /// This attribute can be applied to a class or struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class EditorDialogFooterAttribute : Attribute
    {
        //Holds the value of the FooterStartColor property.
        private KnownColor memberFooterStartColor;

        //Holds the value of the FooterEndColor property.
        private KnownColor memberFooterEndColor;

        //Holds the value of the OKButtonText property.
        private string memberOKButtonText = "OK";

        /// <summary>
        /// Only the button text is set here. FooterStartColor and FooterEndColor keep the enum's
        /// default value of zero.
        /// </summary>
        public EditorDialogFooterAttribute(string okButtonText)
        {
            this.OKButtonText = okButtonText;   
        }

        /// <summary>
        /// The colors are KnownColor rather than Color because attribute arguments must be
        /// constants, and Color cannot be one.
        /// </summary>
        public EditorDialogFooterAttribute(string okButtonText, KnownColor footerStartColor, 
            KnownColor footerEndColor)
        {
            this.OKButtonText = okButtonText;
            this.FooterEndColor = footerEndColor;
            this.FooterStartColor = footerStartColor;
        }

        /// <summary>
        /// Gets or sets the text to appear in the 'ok' button.
        /// </summary>
        [Description("The text to appear in the 'ok' button")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("OK")]     
        public string OKButtonText
        {
            get
            {
                return this.memberOKButtonText;
            }
            set
            {
                // There is no null check, so null replaces the "OK" default that the field
                // initializer and DefaultValue give.
                this.memberOKButtonText = value;   
            }
        }

        /// <summary>
        /// Gets or sets the start color for the 
        /// footer gradient.
        /// </summary>
        public KnownColor FooterStartColor
        {
            get
            {
                return this.memberFooterStartColor;
            }
            set
            {
                this.memberFooterStartColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the end color for the
        /// footer gradient.
        /// </summary>
        public KnownColor FooterEndColor
        {
            get
            {
                return this.memberFooterEndColor;
            }
            set
            {
                this.memberFooterEndColor = value;
            }
        }
    }
}
