using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Allows you to specify a character which will
    /// have the accelerator property set and therefore 
    /// become the mnemonic for the label displayed in the 
    /// editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class AcceleratorAttribute : Attribute
    {
        //Holds the value of the Accelerator property.
        private char memberAccelerator;

        public AcceleratorAttribute(char accelerator)
        {
            this.Accelerator = accelerator;
        }

        public char Accelerator
        {
            get
            {
                return this.memberAccelerator;
            }
            set
            {
                this.memberAccelerator = value;
            }
        }

        /// <summary>
        /// '&amp;' is inserted before the first case-insensitive match. For example, "Name" with
        /// 'A' gives "N&amp;ame". Blank labels, '\0' and labels without the character come back
        /// unchanged.
        /// </summary>
        public string ApplyAccelerator(string label)
        {
            if (string.IsNullOrWhiteSpace(label) || this.memberAccelerator == '\0')
            {
                return label;
            }

            // The lowercased copy is only used for searching. The index found there is applied to
            // the original label, so its casing is kept.
            string lowerCaseLabel = label.ToLower();
            char lowerCaseAccelerator = this.memberAccelerator.ToString().ToLower()[0];

            int accelIndex = lowerCaseLabel.IndexOf(lowerCaseAccelerator);

            if (accelIndex > -1)
            {
                string frontPart = label.Substring(0, accelIndex);
                string lastPart = label.Substring(accelIndex);

                return frontPart + '&' + lastPart;
            }
            else
            {
                return label;
            }


        }
    }
}
