using System;

namespace Coefficient.Diamond
{

    /// <summary>
    /// Attribute that specifies a ColumnFormatter to be used instead of calling ToString() via format.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ColumnFormatterAttribute : Attribute
    {
        private Type memberColumnFormatterType;
        private ColumnFormatter formatter;

        /// <summary>
        /// Defines and initializes a new instance of the ColumnFormatAttribute class.
        /// </summary>
        /// <param name="columnFormatterType">Any type that can be casted to ColumnFormatter and has a default, non-arguments constructor.</param>
        public ColumnFormatterAttribute(Type columnFormatterType)
        {
            ColumnFormatterType = columnFormatterType;
        }

        /// <summary>
        /// Gets or sets any type that can be casted to ColumnFormatter and has a default, non-arguments constructor.
        /// </summary>
        public Type ColumnFormatterType
        {
            get { return memberColumnFormatterType; }
            set { memberColumnFormatterType = value; }
        }

        /// <summary>
        /// Invokes the ColumnFormatter that was specified.
        /// </summary>
        /// <param name="item">The item that was specified.</param>
        /// <returns></returns>
        public string Format(object item)
        {
            // The formatter is created lazily on first use and then reused for every later call on
            // this attribute instance.
            if (formatter == null)
                formatter = Activator.CreateInstance(memberColumnFormatterType) as ColumnFormatter;

            return formatter.Format(item);
        }
    }
}
