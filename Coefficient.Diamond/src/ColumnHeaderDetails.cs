using System;

namespace Coefficient.Diamond
{
    /// <summary>
    /// Holds per-column sort settings for a collection list. Marked serializable so instances can
    /// be stored or copied by serialization along with the column they describe.
    /// </summary>
    [Serializable]
    class ColumnHeaderDetails    
    {
        #region | Class Members |

        /// <summary>
        /// Sorting type of the column
        /// </summary>        
        SortDataType memberSortType;                

        #endregion

        #region | Properties |
          
        /// <summary>
        /// Sorting type of the column
        /// </summary>
        public SortDataType SortType
        {
            get
            {
                return memberSortType;
            }
            set 
            {
                memberSortType = value;
            }
        }

        #endregion

        /// <summary>
        /// The parameterless constructor leaves SortType at the enum's default value.
        /// </summary>
        public ColumnHeaderDetails()
        {

        }

    }
}
