/*
 * Attribute naming a FieldValidator type for one field or property, and running a fresh instance
 * of that type against an edit.
 */
using System;
using System.Reflection;

namespace Coefficient.Diamond
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class FieldValidatorAttribute : Attribute
    {
        #region | Constructors |
        public FieldValidatorAttribute(Type fieldValidatorType)
        {
            this.FieldValidatorType = fieldValidatorType;
        }
        #endregion

        #region | Public Accessors for Attributes |

        public Type FieldValidatorType
        {
            get
            {
                return this.memberFieldValidatorType;
            }
            set
            {
                this.memberFieldValidatorType = value;
            }
        }

        #endregion

        #region | Private Members used to pass values through to Attributes |

        Type memberFieldValidatorType;

        #endregion

        /// <summary>
        /// Creates a new instance on every call through the type's parameterless constructor; the
        /// as cast gives null when the type does not derive from FieldValidator.
        /// </summary>
        public FieldValidator GetValidator()
        {
            return Activator.CreateInstance(memberFieldValidatorType) as FieldValidator;
        }

        /// <summary>
        /// Passes the property or the field as MemberInfo according to item.IsProperty, together
        /// with the value before the edit and the requested value. Returns null when GetValidator
        /// yields no validator, otherwise whatever string the validator returns.
        /// </summary>
        internal String Validate(ObjectEditorItem item, object selectedObject, object requestedValue, System.Collections.IList allCollectionItems)
        {
            FieldValidator fieldValidator = GetValidator();
            if (fieldValidator != null)
            {
                return fieldValidator.Validate(item.IsProperty ? (MemberInfo)item.Property : (MemberInfo)item.Field, selectedObject, item.ValueBeforeEdit, requestedValue, allCollectionItems);
            }
            return null;
        }

    }
}
