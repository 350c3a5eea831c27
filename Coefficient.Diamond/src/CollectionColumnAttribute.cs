using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Specifies custom information for a given column
    /// within the column selection dialog that appears when
    /// viewing collections of objects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class CollectionColumnAttribute : Attribute
    {
        //Holds the value of the Name property.
        private string memberName;

        //The default width.
        private int memberWidth = 150;

        //Holds the value of the SortOrder property.
        private int memberSortOrder;

        //Holds the value of the SortDataType.
        private SortDataType memberSortDataType = SortDataType.String;

        /// <summary>
        /// The defaults are width 150, sort order 0, a null name and the String sort type.
        /// </summary>
        public CollectionColumnAttribute() { }

        /// <summary>
        /// SortDataType stays String with this constructor.
        /// </summary>
        public CollectionColumnAttribute(int width, int sortOrder, string name)
        {
            this.Name = name;
            this.Width = width;
            this.SortOrder = sortOrder;
        }

        public CollectionColumnAttribute(int width, int sortOrder, string name, SortDataType sortDataType)
        {
            this.Name = name;
            this.Width = width;
            this.SortDataType = sortDataType;
            this.SortOrder = sortOrder;
        }

        /// <summary>
        /// Name is left null, and SortDataType stays String.
        /// </summary>
        public CollectionColumnAttribute(int width, int sortOrder)
        {
            this.Width = width;
            this.SortOrder = sortOrder;
        }

        /// <summary>
        /// Gets or sets the name that should appear in the attribute dialog.
        /// </summary>
        public string Name
        {
            get
            {
                return this.memberName;
            }
            set
            {
                this.memberName = value;
            }
        }

        /// <summary>
        /// Gets or sets the width to use for the given column.
        /// </summary>
        public int Width
        {
            get
            {
                return this.memberWidth;
            }
            set
            {
                this.memberWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the sort order associated with the column.
        /// </summary>
        public int SortOrder
        {
            get
            {
                return this.memberSortOrder;
            }
            set
            {
                this.memberSortOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets how the column should be sorted when and if the
        /// collection sorting mode is ColumnSortingOptions.SortBySortDataType.
        /// </summary>
        public SortDataType SortDataType
        {
            get
            {
                return this.memberSortDataType;
            }
            set
            {
                this.memberSortDataType = value;
            }
        }
    }

    /// <summary>
    /// Indicates how the collection should be sorted.
    /// </summary>
    public enum ColumnSortingOptions
    {
        /// <summary>
        /// SortBySortDataType is first, so it is the enum's zero value.
        /// </summary>
        SortBySortDataType,
        NoSorting,
        ManualSorting
    }

    /// <summary>
    /// Indicates a sorting method for the binding type
    /// column associated with a collection of items.
    /// </summary>
    public enum SortDataType
    {
        /// <summary>
        /// String is the enum's zero value and also the attribute's field initializer.
        /// </summary>
        String,
        DateTime,
        Integer, 
        Double
    }
}
