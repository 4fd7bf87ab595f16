/*
 * Lets a PropertyGrid show properties defined at run time: each PropertySpec holds a property's
 * name, category, description, default and the names of its type, editor and converter.
 * GetProperties turns every spec into a PropertySpecDescriptor carrying the matching attributes.
 * When the grid reads or writes a value, the descriptor calls the bag's OnGetValue or OnSetValue,
 * which raise the GetValue and SetValue events. PropertyTable overrides those two methods to keep
 * the values in a table keyed by property name before the events are raised. Type, editor and
 * converter are kept as assembly-qualified names and turned back into types with Type.GetType when
 * descriptors are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace valneVex.External.Components.PropertyGrid.Flobbster
{
    /// <summary>
    /// One property shown by a PropertyBag: name, type, category, description, default value and
    /// optionally the editor and converter the grid uses, plus extra attributes.
    /// </summary>
    public class PropertySpec
    {
        /// <summary>
        /// Appended after the attributes built from the other fields in GetProperties; may stay
        /// null.
        /// </summary>
        private Attribute[] mAttributes;
        private string mCategory;
        private object mDefaultValue;
        private string mDescription;
        private string mEditorTypeName;
        private string mName;
        /// <summary>
        /// Assembly-qualified name, or null when no type was given; PropertyType then reports
        /// object.
        /// </summary>
        private string mTypeName;
        private string mConverterTypeName;

        /// <summary>
        /// Leaves description and default value null, so the grid shows no description and the
        /// property cannot be reset.
        /// </summary>
        public PropertySpec(string name, Type type, string category)
            : this(name, type, category, null, null)
        {
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue)
        {
            mName = name;
            mTypeName = type != null ? type.AssemblyQualifiedName : null;
            mCategory = category;
            mDescription = description;
            mDefaultValue = defaultValue;
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue,
                            Type editor, Type typeConverter)
            : this(name, type, category, description, defaultValue)
        {
            // A null editor or converter leaves its name null, and GetProperties then adds no
            // EditorAttribute or TypeConverterAttribute.
            mEditorTypeName = editor != null ? editor.AssemblyQualifiedName : null;
            mConverterTypeName = typeConverter != null ? typeConverter.AssemblyQualifiedName : null;
        }

        /// <summary>
        /// Added to the property's attributes (e.g. ReadOnlyAttribute); callers also carry their
        /// own data here.
        /// </summary>
        public Attribute[] Attributes
        {
            get { return mAttributes; }
            set { mAttributes = value; }
        }

        public string Category
        {
            get { return mCategory; }
            set { mCategory = value; }
        }

        public string ConverterTypeName
        {
            get { return mConverterTypeName; }
            set { mConverterTypeName = value; }
        }

        public object DefaultValue
        {
            get { return mDefaultValue; }
            set { mDefaultValue = value; }
        }

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public string EditorTypeName
        {
            get { return mEditorTypeName; }
            set { mEditorTypeName = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public string TypeName
        {
            get { return mTypeName; }
            set { mTypeName = value; }
        }
    }

    /// <summary>
    /// The property a value is asked for or given to, and the value.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        private PropertySpec mProperty;
        private object mValue;

        /// <summary>
        /// Value is writable so GetValue handlers can hand their result back through the same
        /// object.
        /// </summary>
        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            mProperty = property;
            mValue = value;
        }

        public PropertySpec Property
        {
            get { return mProperty; }
        }

        public object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
    }

    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

    /// <summary>
    /// An object for a PropertyGrid whose properties are not members of a class but a list of
    /// PropertySpecs. The grid reads and writes their values through the GetValue and SetValue
    /// events.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// The PropertySpecs of a bag.
        /// </summary>
        public class PropertySpecCollection : IEnumerable<PropertySpec>
        {
            /// <summary>
            /// Specs keep the order they were added in, and GetProperties builds descriptors in
            /// that order.
            /// </summary>
            private List<PropertySpec> mList = new List<PropertySpec>();

            public int Count { get { return mList.Count; } }
            public PropertySpec this[int index] { get { return mList[index]; } set { mList[index] = value; } }
            public void Add(PropertySpec spec) { mList.Add(spec); }
            public void Clear() { mList.Clear(); }
            /// <summary>
            /// PropertySpec does not override Equals, so Contains, IndexOf and Remove match by
            /// reference. Two specs with the same name are both kept, and each yields a descriptor.
            /// </summary>
            public bool Contains(PropertySpec spec) { return mList.Contains(spec); }
            public int IndexOf(PropertySpec spec) { return mList.IndexOf(spec); }
            public void Insert(int index, PropertySpec spec) { mList.Insert(index, spec); }
            public void Remove(PropertySpec spec) { mList.Remove(spec); }
            public void RemoveAt(int index) { mList.RemoveAt(index); }
            public IEnumerator<PropertySpec> GetEnumerator() { return mList.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return mList.GetEnumerator(); }
        }

        /// <summary>
        /// Describes a PropertySpec to the grid; values go through the bag's events.
        /// </summary>
        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyBag mBag;
            private PropertySpec mItem;

            public PropertySpecDescriptor(PropertySpec item, PropertyBag bag, string name, Attribute[] attrs)
                : base(name, attrs)
            {
                mBag = bag;
                mItem = item;
            }

            /// <summary>
            /// Reports the spec's type, not the bag's, because the descriptor never reads the
            /// component it is given.
            /// </summary>
            public override Type ComponentType { get { return mItem.GetType(); } }

            /// <summary>
            /// True only when the attributes include ReadOnlyAttribute(true), for example one
            /// passed in through PropertySpec.Attributes.
            /// </summary>
            public override bool IsReadOnly { get { return Attributes.Matches(ReadOnlyAttribute.Yes); } }

            public override Type PropertyType
            {
                get { return mItem.TypeName != null ? Type.GetType(mItem.TypeName) : typeof(object); }
            }

            public override bool CanResetValue(object component)
            {
                // Without a default there is nothing to reset to. Otherwise the current value is
                // fetched through the GetValue event and compared with the default.
                if (mItem.DefaultValue == null)
                    return false;
                return !GetValue(component).Equals(mItem.DefaultValue);
            }

            public override object GetValue(object component)
            {
                // The value starts as null, and handlers fill it in. With no handler attached, the
                // grid gets null.
                PropertySpecEventArgs e = new PropertySpecEventArgs(mItem, null);
                mBag.OnGetValue(e);
                return e.Value;
            }

            public override void ResetValue(object component)
            {
                // The reset goes through SetValue, so handlers and PropertyTable see the default
                // just like a user edit.
                SetValue(component, mItem.DefaultValue);
            }

            public override void SetValue(object component, object value)
            {
                mBag.OnSetValue(new PropertySpecEventArgs(mItem, value));
            }

            /// <summary>
            /// Examples: default null and value null gives false; default 5 and value 5 gives
            /// false; default 5 and value null gives true; default null and value 3 gives true,
            /// because 3.Equals(null) is false.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                object value = GetValue(component);
                if (mItem.DefaultValue == null && value == null)
                    return false;
                return value == null || !value.Equals(mItem.DefaultValue);
            }
        }

        private string mDefaultProperty;
        /// <summary>
        /// When set, it takes precedence over mDefaultProperty in DefaultProperty.
        /// </summary>
        private PropertySpec mDefaultPropertySpec;
        private PropertySpecCollection mProperties = new PropertySpecCollection();

        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        public PropertyBag()
        {
        }

        /// <summary>
        /// The name of the property the grid selects first.
        /// </summary>
        public string DefaultProperty
        {
            // With DefaultPropertySpec named "Size" and DefaultProperty set to "Color", the getter
            // returns "Size".
            get { return mDefaultPropertySpec != null ? mDefaultPropertySpec.Name : mDefaultProperty; }
            set { mDefaultProperty = value; }
        }

        public PropertySpec DefaultPropertySpec
        {
            get { return mDefaultPropertySpec; }
            set { mDefaultPropertySpec = value; }
        }

        public PropertySpecCollection Properties
        {
            get { return mProperties; }
        }

        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            // With no handler attached, the event args are left as they are, so a value placed
            // there earlier by PropertyTable still reaches the grid.
            if (GetValue != null)
                GetValue(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            if (SetValue != null)
                SetValue(this, e);
        }

        #region ICustomTypeDescriptor
        /// <summary>
        /// Passing true as noCustomTypeDesc makes TypeDescriptor use reflection on the class,
        /// instead of calling back into this ICustomTypeDescriptor and recursing.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        /// <summary>
        /// Descriptors are handed the bag as their component, but they ignore it and reach their
        /// own bag through mBag.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            // Builds a fresh descriptor set and returns the first whose name equals
            // DefaultProperty (ordinal, case-sensitive); returns null when none matches or no
            // default is set.
            foreach (PropertyDescriptor descriptor in GetProperties(null))
            {
                if (descriptor.Name == DefaultProperty)
                    return descriptor;
            }
            return null;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // Each call builds new descriptor objects, so descriptors from different calls are
            // separate instances.
            return GetProperties(new Attribute[0]);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return GetProperties(attributes);
        }

        /// <summary>
        /// One descriptor for each PropertySpec, with its category, description, editor and
        /// converter.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes argument is not used to filter anything: every spec yields one
            // descriptor, whatever filter is passed.
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            foreach (PropertySpec property in mProperties)
            {
                List<Attribute> attrs = new List<Attribute>();
                if (property.Category != null)
                    attrs.Add(new CategoryAttribute(property.Category));
                if (property.Description != null)
                    attrs.Add(new DescriptionAttribute(property.Description));
                if (property.EditorTypeName != null)
                    attrs.Add(new EditorAttribute(property.EditorTypeName, typeof(UITypeEditor)));
                // Callers also name a non-converter type here to mark a property; only a real
                // TypeConverter is given to the grid.
                Type converter = property.ConverterTypeName != null ? Type.GetType(property.ConverterTypeName) : null;
                // Type.GetType gives null when the name cannot be loaded, and then no converter
                // attribute is added.
                if (converter != null && typeof(TypeConverter).IsAssignableFrom(converter))
                    attrs.Add(new TypeConverterAttribute(converter));
                // The spec's own attributes come after the built ones, so something like
                // ReadOnlyAttribute.Yes passed here reaches IsReadOnly.
                if (property.Attributes != null)
                    attrs.AddRange(property.Attributes);

                // The spec's Name becomes the descriptor name, and GetDefaultProperty matches on
                // it.
                descriptors.Add(new PropertySpecDescriptor(property, this, property.Name, attrs.ToArray()));
            }
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }
        #endregion
    }

    /// <summary>
    /// A PropertyBag that keeps the values itself, by property name.
    /// </summary>
    public class PropertyTable : PropertyBag
    {
        /// <summary>
        /// Values are keyed by property name. A Hashtable returns null for a key it does not hold,
        /// so an unset property reads as null.
        /// </summary>
        private Hashtable mPropValues = new Hashtable();

        /// <summary>
        /// Writes through this indexer bypass OnSetValue, so SetValue handlers are not told about
        /// them.
        /// </summary>
        public object this[string key]
        {
            get { return mPropValues[key]; }
            set { mPropValues[key] = value; }
        }

        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            // The stored value goes into the args before the GetValue event runs, so a handler can
            // replace what the grid shows. Such a replacement is not written back into the table.
            e.Value = mPropValues[e.Property.Name];
            base.OnGetValue(e);
        }

        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            // The value is stored before SetValue handlers run, so a handler that changes e.Value
            // afterwards does not change what the table holds.
            mPropValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
