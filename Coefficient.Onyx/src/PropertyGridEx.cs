using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing.Design;

namespace Coefficient.Onyx
{
    /// <summary>
    /// Property Grid Widget
    /// </summary>
    public class PropertyGridEx : PropertyGrid
    {
        /// <summary>
        /// Holds the objects as the caller assigned them, never the wrappers, because
        /// OnSelectedObjectsChanged skips the assignment made inside UpdateControl. Stays null
        /// until the first selection change.
        /// </summary>
        ReadOnlyCollection<object> memberSelectedObjectsUnwrapped;
        bool memberIsReadOnly = false;

        /// <summary>
        /// Get the object sent through the SelectedObject property
        /// </summary>
        [Browsable(false)]
        public object UnwrappedSelectedObject
        {
            get 
            {
                // In read-only mode SelectedObject holds a wrapper, so the original is read from
                // the stored list instead. With several objects selected, only the first is
                // returned, and null when nothing is stored.
                if (this.memberIsReadOnly)
                {
                    if (this.memberSelectedObjectsUnwrapped != null && this.memberSelectedObjectsUnwrapped.Count > 0)
                    {
                        return this.memberSelectedObjectsUnwrapped[0];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return SelectedObject;
                }
            }
        }

        /// <summary>
        /// Gets the list of objects, pre-wrap, sent through the SelectedObjects property
        /// </summary>
        [Browsable(false)]
        public ReadOnlyCollection<object> SelectedObjectsUnwrapped
        {
            get { return memberSelectedObjectsUnwrapped; }
        }

        /// <summary>
        /// Whether or not the property grid is in read-only mode.
        /// </summary>
        [Description("Whether or not the property grid is in read only mode.")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool IsReadOnly
        {
            get
            {
                return memberIsReadOnly;
            }
            set
            {
                memberIsReadOnly = value;
                // Rewraps or unwraps the current selection at once. If nothing has been selected
                // yet, UpdateControl does nothing and the mode takes effect on the next selection
                // change.
                UpdateControl();
            }
        }

        /// <summary>
        /// True only while UpdateControl assigns SelectedObjects, so that its own assignment is not
        /// recorded as a new selection.
        /// </summary>
        bool ignoreChange = false;

        /// <summary>
        /// Fire the OnSelectedObjectsChanged event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            // Returning here keeps the originals in memberSelectedObjectsUnwrapped; without it
            // they would be replaced by the wrappers. The base method is also skipped, so
            // SelectedObjectsChanged is not raised for these internal swaps.
            if (ignoreChange)
            {
                return;
            }
            base.OnSelectedObjectsChanged(e);
            // Example: selecting objects A and B stores [A, B] here. In read-only mode
            // UpdateControl then shows two wrappers, while this list still holds A and B.
            memberSelectedObjectsUnwrapped = new ReadOnlyCollection<object>(SelectedObjects);
            UpdateControl();
        }

        /// <summary>
        /// Update this control
        /// </summary>
        void UpdateControl()
        {
            if (this.memberSelectedObjectsUnwrapped != null)
            {
                ignoreChange = true;
                if (this.memberIsReadOnly)
                {
                    List<object> wrappedObject = new List<object>();

                    // Each object gets its own wrapper so that multi-selection still shows the
                    // shared properties.
                    // The stored originals are wrapped, so setting IsReadOnly again adds no second layer.
                    foreach (object o in this.memberSelectedObjectsUnwrapped)
                    {
                        wrappedObject.Add(new ReadOnlyObjectWrapper(o));
                    }
                    SelectedObjects = wrappedObject.ToArray();
                }
                else
                {
                    if (this.memberSelectedObjectsUnwrapped != null)
                    {
                        // Copies the originals into a fresh array, replacing any wrappers shown
                        // earlier, so turning IsReadOnly off shows the objects as editable again.
                        List<object> unwrappedObject = new List<object>();
                        foreach (object o in this.memberSelectedObjectsUnwrapped)
                        {
                            unwrappedObject.Add(o);
                        }
                        SelectedObjects = unwrappedObject.ToArray();
                    }
                }
                ignoreChange = false;
            }
        }
    }

    #region RealOnlyObjectWrapper

    #region TypeConverterReadOnly
    /// <summary>
    /// Passes every call through to the converter it holds, except GetProperties. That method wraps
    /// each returned descriptor so that expandable nested properties are read only as well.
    /// </summary>
    class TypeConverterReadOnly : TypeConverter
    {
        TypeConverter converter;

        public TypeConverterReadOnly(TypeConverter converter)
        {
            this.converter = converter;
        }

        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc =
                converter.GetProperties(context, value, attributes);
            List<PropertyDescriptor> newPdc = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in pdc)
            {
                newPdc.Add(new PropertyDescriptorReadOnly(pd));
            }
            return new PropertyDescriptorCollection(newPdc.ToArray());
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return converter.GetCreateInstanceSupported(context);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return converter.GetPropertiesSupported(context);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return converter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return converter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return converter.GetStandardValuesSupported(context);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return converter.IsValid(context, value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return converter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return converter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                                           System.Globalization.CultureInfo culture, 
                                           object value)
        {
            return converter.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture,
                                         object value, Type destinationType)
        {
            return converter.ConvertTo(context, culture, value, destinationType);
        }

        public override object CreateInstance(ITypeDescriptorContext context,
                                              System.Collections.IDictionary propertyValues)
        {
            return converter.CreateInstance(context, propertyValues);
        }
    }
    #endregion TypeConverterReadOnly


    #region ReadOnlyObject
    /// <summary>
    /// Describes one property just as the given descriptor does, except that it reports itself read
    /// only, offers a plain editor and supplies a read-only converter for its sub-properties.
    /// </summary>
    class PropertyDescriptorReadOnly : PropertyDescriptor
    {
        UITypeEditor editor;
        TypeConverterReadOnly typeConverter;
        PropertyDescriptor propertyDescriptor;

        public PropertyDescriptorReadOnly(PropertyDescriptor propertyDescriptor)
            : base(propertyDescriptor)
        {
            // A base UITypeEditor has edit style None, so the grid shows no drop-down or dialog
            // button for this property.
            this.editor = new UITypeEditor();
            this.propertyDescriptor = propertyDescriptor;
            // Built once so that every read of Converter returns the same instance; sub-properties
            // of this value are wrapped through it.
            typeConverter = new TypeConverterReadOnly(propertyDescriptor.Converter);
        }

        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public override object GetEditor(Type editorBaseType)
        {
            return this.editor;
        }

        public override bool CanResetValue(object component)
        {
            return propertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return propertyDescriptor.ComponentType; }
        }

        public override TypeConverter Converter
        {
            get
            {
                return typeConverter;
            }
        }

        public override object GetValue(object component)
        {
            return propertyDescriptor.GetValue(component);
        }

        public override Type PropertyType
        {
            get { return propertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            propertyDescriptor.ResetValue(component);
        }

        /// <summary>
        /// Forwards to the original descriptor; the read-only state comes from IsReadOnly above,
        /// not from this method.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            propertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return propertyDescriptor.ShouldSerializeValue(component);
        }
    }

    /// <summary>
    /// Stands in for one selected object. The grid reads type information through these
    /// ICustomTypeDescriptor members, and most of them answer for the backing object through
    /// TypeDescriptor.
    /// </summary>
    class ReadOnlyObjectWrapper : ICustomTypeDescriptor
    {
        object backingObject;
        TypeConverterReadOnly typeConverter;

        public ReadOnlyObjectWrapper(object backingObject)
        {
            // The backing object's own converter is wrapped so that any properties it supplies are
            // read only too.
            TypeConverter tc = TypeDescriptor.GetConverter(backingObject);
            this.typeConverter = new TypeConverterReadOnly(tc);
            this.backingObject = backingObject;
        }

        /// <summary>
        /// Each descriptor found on the backing object is wrapped one for one. A class with three
        /// properties yields three PropertyDescriptorReadOnly entries.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc =
                  TypeDescriptor.GetProperties(backingObject, attributes);
            List<PropertyDescriptor> newPdc = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in pdc)
            {
                newPdc.Add(new PropertyDescriptorReadOnly(pd));
            }
            return new PropertyDescriptorCollection(newPdc.ToArray());
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this.backingObject);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this.backingObject);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this.backingObject);
        }

        public TypeConverter GetConverter()
        {
            return typeConverter;
        }

        /// <summary>
        /// Returns the backing object rather than the wrapper, because the wrapped descriptors
        /// belong to the backing object's type and must read their values from it.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor descriptor)
        {
            return this.backingObject;
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this.backingObject);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this.backingObject);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this.backingObject);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(
                this.backingObject, editorBaseType);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this.backingObject, attributes);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this.backingObject);
        }
    }
    #endregion RealOnlyObject

    #endregion RealOnlyObjectWrapper
}
