/*
 * Describes one column of item values, read from each item by reflection on a property or field,
 * or from the item's own ToString; GetValue and GetVariableType choose the member by checking
 * IsToString and IsProperty.
 */
using System.Reflection;

namespace Coefficient.Diamond
{
    class CollectionColumnItem
    {
        public string DisplayName;
        public bool IsProperty = true;
        public int SortOrder;
        public int Width;
        public bool IsToString;

        public SortDataType SortDataType;

        public PropertyInfo Property;
        public FieldInfo Field;
        public ColumnFormatterAttribute Formatter;

        public System.Type GetVariableType()
        {
            if (IsProperty)
            {
                return Property.PropertyType;
            }
            else
            {
                return Field.FieldType;
            }
        }

        public object GetValue(object item)
        {
            // IsToString is checked before IsProperty, so when it is set neither Property nor
            // Field is read.
            if (IsToString)
            {
                return item.ToString();
            }
            else if (IsProperty)
            {
                return Property.GetValue(item, null);
            }
            else
            {
                return Field.GetValue(item);
            }
        }
    }
}
