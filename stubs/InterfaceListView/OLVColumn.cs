// Stand-in for InterfaceListView (an ObjectListView-style list library, not served by NuGet): a
// column that reads its cell value from the row object, by a getter or by the named property.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace InterfaceListView
{
    public delegate object AspectGetterDelegate(object rowObject);
    public delegate string AspectToStringConverterDelegate(object value);
    public delegate object ImageGetterDelegate(object rowObject);
    public delegate void GroupFormatterDelegate(OLVGroup group, GroupingParameters parms);

    public class OLVColumn : ColumnHeader
    {
        bool mIsVisible = true;

        public OLVColumn()
        {
            MinimumWidth = -1;
            MaximumWidth = -1;
            Groupable = true;
            Sortable = true;
            IsEditable = true;
        }

        /// <summary>The name of the row object's property (or dotted path) that gives the cell value.</summary>
        public string AspectName { get; set; }

        /// <summary>Gives the cell value; when set it takes the place of AspectName.</summary>
        public AspectGetterDelegate AspectGetter { get; set; }

        /// <summary>Turns the cell value into the cell text; by default ToString().</summary>
        public AspectToStringConverterDelegate AspectToStringConverter { get; set; }

        /// <summary>Gives the cell image: an Image, an index or a key of the list's SmallImageList.</summary>
        public ImageGetterDelegate ImageGetter { get; set; }

        /// <summary>Called for each group when the list groups by this column.</summary>
        public GroupFormatterDelegate GroupFormatter { get; set; }

        public bool FillsFreeSpace { get; set; }
        public bool FillsFreeLastColumnSpace { get; set; }
        public float FreeSpaceProportion { get; set; }
        public int MinimumWidth { get; set; }
        public int MaximumWidth { get; set; }
        public HorizontalAlignment HeaderTextAlign { get; set; }
        public bool Groupable { get; set; }
        public bool Sortable { get; set; }
        public bool IsEditable { get; set; }
        public bool IsTileViewColumn { get; set; }

        /// <summary>A column whose minimum and maximum width are equal and set.</summary>
        public bool IsFixedWidth
        {
            get { return MinimumWidth != -1 && MaximumWidth != -1 && MinimumWidth >= MaximumWidth; }
        }

        /// <summary>Whether the column is shown; a hidden column stays in AllColumns.</summary>
        public bool IsVisible
        {
            get { return mIsVisible; }
            set { mIsVisible = value; }
        }

        internal object GetValue(object rowObject)
        {
            if (AspectGetter != null)
                return AspectGetter(rowObject);
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
                return null;
            object value = rowObject;
            foreach (string name in AspectName.Split('.'))
            {
                if (value == null)
                    return null;
                PropertyInfo property = value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                {
                    value = property.GetValue(value, null);
                    continue;
                }
                FieldInfo field = value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                {
                    value = field.GetValue(value);
                    continue;
                }
                MethodInfo method = value.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (method == null)
                    return null;
                value = method.Invoke(value, null);
            }
            return value;
        }

        internal string GetStringValue(object rowObject)
        {
            object value = GetValue(rowObject);
            if (AspectToStringConverter != null)
                return AspectToStringConverter(value) ?? string.Empty;
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>Writes an edited value back through the property named by AspectName.</summary>
        internal void PutValue(object rowObject, object newValue)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
                return;
            string[] names = AspectName.Split('.');
            object target = rowObject;
            for (int i = 0; i < names.Length - 1 && target != null; i++)
            {
                PropertyInfo step = target.GetType().GetProperty(names[i]);
                target = step != null ? step.GetValue(target, null) : null;
            }
            if (target == null)
                return;
            PropertyInfo property = target.GetType().GetProperty(names[names.Length - 1]);
            if (property == null || !property.CanWrite)
                return;
            if (newValue != null && !property.PropertyType.IsInstanceOfType(newValue))
                newValue = TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(newValue);
            property.SetValue(target, newValue, null);
        }

        internal object GetImage(object rowObject)
        {
            return ImageGetter != null ? ImageGetter(rowObject) : null;
        }
    }
}
