using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace landaRex
{
    /// <summary>
    /// This class contains function that reliase memory held by specific
    /// controls
    /// </summary>
    public class MemoryManagementUtil
    {
        /// <summary>
        /// SystemEvents holds its subscribers, so a subscribed control stays reachable after its
        /// form closes. Removal works because a delegate for the same method on the same instance
        /// compares equal to the one that was added.
        /// </summary>
        public static void DisposeNumericUpDown(NumericUpDown numUpDown)
        {
            if (numUpDown == null)
                return;

            //The control stays subscribed to system preference changes
            //(sizes, font etc settings), which keeps it in memory.
            SystemEvents.UserPreferenceChanged -= (UserPreferenceChangedEventHandler)Delegate.CreateDelegate(typeof(UserPreferenceChangedEventHandler), numUpDown, "UserPreferenceChanged");
        }

        /// <summary>
        /// This function copies instances, also those with circular references in them
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T obj)
        {
            if (obj == null)
                throw new ArgumentNullException("Object cannot be null");

            // The dictionary maps each original reference to its copy, so shared and circular
            // references come back as one shared copy.
            return (T)Process(obj, new Dictionary<object, object>());
        }

        static object Process(object obj, Dictionary<object, object> circular)
        {
            if (obj == null)
                return null;

            Type type = obj.GetType();

            // Value types, strings and delegates are returned unchanged, so reference fields inside
            // a struct, and the targets of event handlers, stay shared with the source.
            if (type.IsValueType || type == typeof(string) || obj is Delegate)
            {
                return obj;
            }
            else if (type.IsArray)
            {

                if (circular.ContainsKey(obj))
                    return circular[obj];

                var array = obj as Array;
                var copied = (Array)array.Clone();
                // The copy is registered before its elements are filled. An element pointing back
                // at this array then resolves to the copy instead of recursing without end.
                circular[obj] = copied;

                for (int i = 0; i < array.Length; i++)
                {
                    var value = array.GetValue(ArrayIndices(array, i));
                    object v = null;

                    if (value != null && circular.ContainsKey(value))
                    {
                        v = circular[value];
                    }
                    else
                    {
                        v = Process(value, circular);
                    }

                    copied.SetValue(v, ArrayIndices(array, i));
                }
                return Convert.ChangeType(copied, obj.GetType());
            }
            else if (type.IsClass)
            {

                if (circular.ContainsKey(obj))
                    return circular[obj];

                // A class without a public parameterless constructor is made without running one.
                object toret = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : FormatterServices.GetUninitializedObject(type);
                circular[obj] = toret;

                // Private fields declared in base classes are not returned by this lookup.
                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                foreach (FieldInfo field in fields)
                {
                    var value = field.GetValue(obj);

                    // Null fields keep whatever value the constructor, if one ran, assigned.
                    if (value != null)
                    {
                        object v = circular.ContainsKey(value) ? circular[value] : Process(value, circular);
                        field.SetValue(toret, v);
                    }
                }
                return toret;
            }
            else
            {
                // Pointers and any other non-class, non-value types are rejected.
                throw new ArgumentException("Unknown type");
            }
        }

        private static int[] ArrayIndices(Array array, int flat)
        {
            var indices = new int[array.Rank];
            for (int d = array.Rank - 1; d >= 0; d--)
            {
                int length = array.GetLength(d);
                indices[d] = flat % length + array.GetLowerBound(d);
                flat /= length;
            }
            return indices;
        }
    }
}
