/*
 * Wraps the custom attributes of a property or field, or a supplied array, and filters them by
 * type. The constructor sets the Attributes array, and GetFirstAttribute builds on GetAttributes,
 * so both read that same array.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Coefficient.Diamond {

    internal class AttributesHelperCollection {

        public object[] Attributes;

        public AttributesHelperCollection(PropertyInfo property) {
            Attributes = property.GetCustomAttributes(true);
        }

        public AttributesHelperCollection(FieldInfo field) {
            Attributes = field.GetCustomAttributes(true);
        }

        public AttributesHelperCollection(object[] attributes) {
            Attributes = attributes;
        }

        public List<T> GetAttributes<T>() where T : Attribute {
            var theAttributes = new List<T>();
            // A null array, for example one passed to the array constructor or assigned to the
            // public field, yields an empty list instead of throwing.
            if (Attributes != null) {
                foreach (var attribute in Attributes) {
                    // The is test also matches subclasses of T, so asking for Attribute returns
                    // every attribute in the array.
                    if (attribute is T) {
                        theAttributes.Add((T)attribute);
                    }
                }
            }
            return theAttributes;
        }

        public T GetFirstAttribute<T>() where T : Attribute {
            var theAttributes = GetAttributes<T>();
            if (theAttributes.Count > 0) {
                return theAttributes[0];
            }
            // Null means no attribute matched, so callers must check the result before using it.
            return null;
        }
    }

}
