using System;

namespace Coefficient.Onyx
{
    // state flags of a list box item
    [Flags]
    public enum ListBoxExItemFlags
    {
        /// <summary>
        /// Values are powers of two so states can combine, e.g. Selected | Focused = 3.
        /// </summary>
        None = 0,
        Selected = 1,
        Focused = 2,
        Disabled = 4,
        MouseOver = 8,
    }
}
