using System;

namespace Coefficient.Onyx
{
    // the kind of data a column is sorted by
    public enum SortDataType
    {
        /// <summary>
        /// The numbers are set explicitly, so stored values keep their meaning if members are
        /// reordered.
        /// </summary>
        String = 0,
        DateTime = 1,
        Integer = 2,
        Double = 3,
    }
}
