namespace Coefficient.Diamond
{
    /// <summary>
    /// Defines the interface for a class that formats a column entry into a string.
    /// </summary>
    public abstract class ColumnFormatter
    {
        /// <summary>
        /// Takes an object of the respective type the column is for and formats it into a string.
        /// </summary>
        /// <param name="value">The object to format into string.</param>
        /// <returns>Returns the formatted string of the object.</returns>
        public abstract string Format(object value);
    }
}
