using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Specifies sorting options for the given object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class SortOptionsAttribute : Attribute
    {
        //Holds the value of the SortFieldsAlphabetically property.
        private bool memberSortFieldsAlphabetically = false;

        //Holds the value of the SortCategoriesAlphabetically property.
        private bool memberSortCategoriesAlphabetically = false;

        /// <summary>
        /// Both flags default to false. Unlike the dialog attributes, this one applies only to
        /// classes, not structs.
        /// </summary>
        public SortOptionsAttribute(bool sortFieldsAlphabetically = false,
            bool sortCategoriesAlphabetically = false)
        {
            // The setters are independent, so the assignment order has no effect.
            this.SortCategoriesAlphabetically = sortCategoriesAlphabetically;
            this.SortFieldsAlphabetically = sortFieldsAlphabetically;
        }

        /// <summary>
        /// Gets or sets whether the object editor should
        /// sort its field alphabetically.
        /// </summary>
        public bool SortFieldsAlphabetically
        {
            get
            {
                return this.memberSortFieldsAlphabetically;
            }
            set
            {
                this.memberSortFieldsAlphabetically = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the object editor should
        /// sort its categories alphabetically.
        /// </summary>
        public bool SortCategoriesAlphabetically
        {
            get
            {
                return this.memberSortCategoriesAlphabetically;
            }
            set
            {
                this.memberSortCategoriesAlphabetically = value;
            }
        }
    }
}
