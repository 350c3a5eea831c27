/*
 * Attribute for a single field or property that records a method name and whether the combo box
 * for the value is editable. It only stores both values; the name is kept as text and is not
 * checked against any method here.
 */
using System;

namespace Coefficient.Diamond
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class DropDownAttribute : Attribute
    {
        #region | Constructors |

        /// <summary>
        /// Both arguments are required, so this attribute cannot be applied without a method name.
        /// </summary>
        public DropDownAttribute(String methodName, bool isComboBoxEditable)
        {
            this.memberIsComboBoxEditable = isComboBoxEditable;
            this.memberMethodName = methodName;
        }
        
        #endregion

        #region | Public Accessors for Attributes |

        public String MethodName
        {
            get
            {
                return this.memberMethodName;
            }
            set
            {
                this.memberMethodName = value;
            }
        }

        public bool IsComboBoxEditable
        {
            get
            {
                return this.memberIsComboBoxEditable;
            }
            set
            {
                this.memberIsComboBoxEditable = value;
            }
        }
        
        #endregion

        #region | Private Members used to pass values through to Attributes |

        String memberMethodName;
        bool memberIsComboBoxEditable;

        #endregion
    }
}
