namespace Coefficient.Onyx
{
    /// <summary>
    /// Simple combo box item with both text and value properties
    /// </summary>
    public class SimpleComboItem<T>
    {
        public SimpleComboItem(string text, T value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// combobox text of the item
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// value of the combobox item
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// default override for tostring
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A ComboBox with no DisplayMember shows this string for the item.
            return Text;
        }

        /// <summary>
        /// Returns the hash code of the item's text
        /// </summary>
        /// <returns>Returns the hash code of the item's text</returns>
        public override int GetHashCode()
        {
            // The hash depends only on Text, so items with equal text hash alike. A null Text
            // throws here.
            return this.Text.GetHashCode();
        }
    }
}
