using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Allows you to specify additional information text
    /// that is displayed alongside the editor for a
    /// field or property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class AdditionalInformationAttribute : Attribute
    {
        //Holds the value of the Information property.
        private string memberInformation;

        //Holds the value of the Location property.
        private AdditionalInformationLocation memberLocation;

        //HOLDS the value of the Height property.
        private int memberHeight;

        //HOLDS the value of the Italic property.
        private bool memberItalic;

        //HOLDS the value of the TextColor property.
        private AdditionalInformationColor memberTextColor;

        /// <summary>
        /// Only the text is required. The defaults place plain, non-italic text in the system text
        /// color below the editor, at normal height.
        /// </summary>
        public AdditionalInformationAttribute(string information, 
            AdditionalInformationLocation location = AdditionalInformationLocation.Below, int height = 0, 
            bool italic = false, AdditionalInformationColor textColor = AdditionalInformationColor.SystemText)
        {
            this.Information = information;
            // No setter reads another, so the order of these assignments does not matter.
            this.Height = height;
            this.Location = location;
            this.Italic = italic;
            this.TextColor = textColor;
        }

        /// <summary>
        /// Gets or sets the information for the additional information attribute.
        /// </summary>
        public string Information
        {
            get
            {
                return this.memberInformation;
            }
            set
            {
                this.memberInformation = value;
            }
        }

        /// <summary>
        /// Gets or sets the location where the information will appear.
        /// </summary>
        public AdditionalInformationLocation Location
        {
            get
            {
                return this.memberLocation;
            }
            set
            {
                this.memberLocation = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the additional information.
        /// If 0, the normal height will be used.
        /// </summary>
        public int Height
        {
            get
            {
                return this.memberHeight;
            }
            // 0 means the normal height. Negative values are stored as given, with no check.
            set
            {
                this.memberHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not the font for the 
        /// additional information should be italic.
        /// </summary>
        public bool Italic
        {
            get
            {
                return this.memberItalic;
            }
            set
            {
                this.memberItalic = value;
            }
        }

        /// <summary>
        /// Gets or sets the text color for the additional information.
        /// </summary>
        public AdditionalInformationColor TextColor
        {
            get
            {
                return this.memberTextColor;
            }
            set
            {
                this.memberTextColor = value;
            }
        }

    }

    /// <summary>
    /// Specifies the color for the additional information
    /// text to appear in.
    /// </summary>
    public enum AdditionalInformationColor
    {
        /// <summary>
        /// SystemText is first, so it is both the enum's zero value and the constructor default.
        /// </summary>
        SystemText,
        Red,
        Blue,
        Green,
        Gray
    }

    /// <summary>
    /// Specifies the location where the additional information text
    /// will appear.
    /// </summary>
    public enum AdditionalInformationLocation
    {
        /// <summary>
        /// Below is first, so it is both the enum's zero value and the constructor default.
        /// </summary>
        Below,
        Right,
        /// <summary>
        /// Between the label and the editor, on a line of its own.
        /// </summary>
        AfterLabel
    }
}
