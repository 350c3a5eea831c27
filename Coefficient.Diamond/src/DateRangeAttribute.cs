using System;
using System.Windows.Forms;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Allows you to specify a range of DateTimes that can be 
    /// selected from the visual editor region of DiamondObjectEditor.
    /// This only works if you specify an editor with the DateTimePickerEditor.
    /// This is the default behavior for editing DateTimes though.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class DateRangeAttribute : Attribute
    {
        //Holds the value of the Format property.
        private DateTimePickerFormat memberFormat;

        //Holds the value of the CustomFormat property.
        string memberCustomFormat;

        //store the member values for minimum and maximum so we can handle 
        //"current" as the current date.
        private string memberMinimumString;
        private string memberMaximumString;

        /// <summary>
        /// Minimum and maximum are stored as strings and parsed only when read, so "current" means
        /// the time of each read, not the time the attribute was created.
        /// </summary>
        public DateRangeAttribute(string minimum, string maximum, 
            DateTimePickerFormat format = DateTimePickerFormat.Long, string customFormat = null)
        {
            this.memberMaximumString = maximum;
            this.memberMinimumString = minimum;
            this.CustomFormat = customFormat;
            this.Format = format;
        }

        public DateTimePickerFormat Format
        {
            get
            {
                return this.memberFormat;
            }
            set
            {
                this.memberFormat = value;
            }
        }

        public string CustomFormat
        {
            get
            {
                return this.memberCustomFormat;
            }
            set
            {
                this.memberCustomFormat = value;
            }
        }

        public DateTime Minimum 
        {
            get 
            {
                        DateTime minimum = DateTime.Now;

                        // Any casing of "current" gives DateTime.Now. Other text goes to
                        // DateTime.Parse, which throws FormatException if it cannot read it. A
                        // null string makes ToLower throw.
                        if (memberMinimumString.ToLower() != "current")
                        {
                            minimum = DateTime.Parse(memberMinimumString);
                        }

                        return minimum;
             }
        }

        public DateTime Maximum
        {
            get
            {
                DateTime maximum = DateTime.Now;

                // Same rule as Minimum. A "current" maximum returns a fresh DateTime.Now on every
                // read.
                if (memberMaximumString.ToLower() != "current")
                {
                    maximum = DateTime.Parse(memberMaximumString);
                }
                
                return maximum;
            }
        }

    }
}
