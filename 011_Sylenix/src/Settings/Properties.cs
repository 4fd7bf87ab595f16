using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// What the property grids need of an object with named values.
    /// </summary>
    public interface IProperties
    {
        event FieldChangedHandler FieldChanged;
        event PropertyInfoChangedHandler PropertyInfoChanged;

        string[] GetProperties();
        PropertyInfo GetInfo(string name);
        object GetValue(string name);
        bool SetValue(string name, object value);
    }

    /// <summary>
    /// A bag of named values, each described by a PropertyInfo. Names are compared without case;
    /// events and GetProperties give the names as they were defined. A value set for an unknown
    /// name adds it. Changes made after StartTransaction are undone by RollbackTransaction and
    /// kept by CommitTransaction; a rollback or commit with no open transaction does nothing.
    /// A bag is a domain object: a change made while an UndoManager transaction is open is
    /// recorded there.
    /// </summary>
    public class Properties : DomainObject, IProperties
    {
        private List<string> mNames = new List<string>();
        private Dictionary<string, PropertyInfo> mInfos = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, object> mValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        // One entry per open transaction: the values the names had before their first change.
        private List<Dictionary<string, object>> mTransactions = new List<Dictionary<string, object>>();

        public event PropertyInfoChangedHandler PropertyInfoChanged;

        public Properties()
        {
        }

        /// <summary>
        /// Defines a property with its default value; a second definition of a name replaces the
        /// description and keeps the value.
        /// </summary>
        internal void AddProperty(PropertyInfo info)
        {
            if (!mInfos.ContainsKey(info.Name))
            {
                mNames.Add(info.Name);
                mValues[info.Name] = info.DefaultValue;
            }
            mInfos[info.Name] = info;
        }

        /// <summary>
        /// Drops every property with its value (for bags whose set of properties is replaced
        /// whole, e.g. a milling strategy taking over another one's parameters).
        /// </summary>
        internal void RemoveAllProperties()
        {
            mNames.Clear();
            mInfos.Clear();
            mValues.Clear();
            mTransactions.Clear();
        }

        public virtual string[] GetProperties()
        {
            return mNames.ToArray();
        }

        public virtual PropertyInfo GetInfo(string name)
        {
            PropertyInfo info;
            return (name != null && mInfos.TryGetValue(name, out info)) ? info : null;
        }

        /// <summary>
        /// The value of the name, or null for an unknown name.
        /// </summary>
        public virtual object GetValue(string name)
        {
            object value;
            return (name != null && mValues.TryGetValue(name, out value)) ? value : null;
        }

        /// <summary>
        /// A value of another type is converted to the type of the property's default value (a
        /// string is read with the current culture, then with the invariant one). Answers whether
        /// the value was taken: one that cannot be converted is refused.
        /// </summary>
        public virtual bool SetValue(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("A property needs a name.");
            PropertyInfo info = GetInfo(name);
            if (info == null)
            {
                info = new PropertyInfo(name, TypeName(value), null, null, null);
                AddProperty(info);
            }
            name = info.Name;
            object newValue;
            try
            {
                newValue = ConvertValue(value, info.DefaultValue != null ? info.DefaultValue.GetType() : null, name);
            }
            catch (ArgumentException)
            {
                return false;
            }
            object oldValue = mValues[name];
            if (Equals(oldValue, newValue))
                return true;
            if (mTransactions.Count > 0 && !mTransactions[mTransactions.Count - 1].ContainsKey(name))
                mTransactions[mTransactions.Count - 1][name] = oldValue;
            setStored(name, newValue);
            UndoManager.Record(() => setStored(name, oldValue), () => setStored(name, newValue));
            return true;
        }

        private void setStored(string name, object value)
        {
            mValues[name] = value;
            raise_FieldChanged(this, name);
        }

        /// <summary>
        /// The text lists show for the bag: its "name" value, or the kind of bag when it has
        /// none.
        /// </summary>
        public virtual string ObjectDisplayName
        {
            get
            {
                object name = GetValue("name");
                return name != null && name.ToString().Length > 0 ? name.ToString() : GetType().Name;
            }
        }

        public virtual void SetPropertyDisabled(string name, bool disabled)
        {
            PropertyInfo info = GetInfo(name);
            if (info == null || info.IsDisabled == disabled)
                return;
            info.IsDisabled = disabled;
            raise_PropertyInfoChanged(this, info.Name);
        }

        #region transactions

        protected int TransactionDepth
        {
            get { return mTransactions.Count; }
        }

        public override void StartTransaction()
        {
            base.StartTransaction();
            mTransactions.Add(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Keeps the changes; inside an outer transaction they can still be rolled back with it.
        /// </summary>
        public override void CommitTransaction()
        {
            if (mTransactions.Count == 0)
                return;
            base.CommitTransaction();
            Dictionary<string, object> top = mTransactions[mTransactions.Count - 1];
            mTransactions.RemoveAt(mTransactions.Count - 1);
            if (mTransactions.Count > 0)
            {
                Dictionary<string, object> outer = mTransactions[mTransactions.Count - 1];
                foreach (KeyValuePair<string, object> kv in top)
                    if (!outer.ContainsKey(kv.Key))
                        outer[kv.Key] = kv.Value;
            }
        }

        public override void RollbackTransaction()
        {
            if (mTransactions.Count == 0)
                return;
            base.RollbackTransaction();
            Dictionary<string, object> top = mTransactions[mTransactions.Count - 1];
            mTransactions.RemoveAt(mTransactions.Count - 1);
            foreach (KeyValuePair<string, object> kv in top)
            {
                object current = mValues[kv.Key];
                if (Equals(current, kv.Value))
                    continue;
                string name = GetInfo(kv.Key).Name;
                object old = kv.Value;
                setStored(name, old);
                UndoManager.Record(() => setStored(name, current), () => setStored(name, old));
            }
        }

        #endregion

        #region copies

        /// <summary>
        /// A copy of the names, descriptions and values, without event handlers and transactions.
        /// </summary>
        public virtual Properties Clone()
        {
            Properties copy = (Properties)MemberwiseClone();
            copy.CopyAsNewHolder();
            copy.PropertyInfoChanged = null;
            copy.mNames = new List<string>(mNames);
            copy.mInfos = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, PropertyInfo> kv in mInfos)
                copy.mInfos[kv.Key] = kv.Value.Copy();
            copy.mValues = new Dictionary<string, object>(mValues, StringComparer.OrdinalIgnoreCase);
            copy.mTransactions = new List<Dictionary<string, object>>();
            return copy;
        }

        /// <summary>
        /// Takes over every value of other (through SetValue, so changes are announced and belong
        /// to an open transaction).
        /// </summary>
        public virtual void Assign(Properties other)
        {
            if (other == null || other == this)
                return;
            foreach (string name in other.GetProperties())
                SetValue(name, other.GetValue(name));
        }

        #endregion

        #region events

        public override void raise_FieldChanged(object sender, string name)
        {
            base.raise_FieldChanged(sender, name);
        }

        public virtual void raise_PropertyInfoChanged(object sender, string name)
        {
            PropertyInfoChangedHandler handler = PropertyInfoChanged;
            if (handler != null)
                handler(sender, name);
        }

        #endregion

        #region value conversion

        internal static string TypeName(object value)
        {
            if (value is bool) return "bool";
            if (value is int) return "int";
            if (value is double) return "double";
            if (value is string) return "string";
            if (value is System.Drawing.Color) return "color";
            return value != null ? value.GetType().Name.ToLowerInvariant() : string.Empty;
        }

        internal static object ConvertValue(object value, Type target, string name)
        {
            if (value == null || target == null || target.IsInstanceOfType(value))
                return value;
            try
            {
                string text = value as string;
                if (text != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(target);
                    try
                    {
                        return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text.Trim());
                    }
                    catch (Exception)
                    {
                        return converter.ConvertFromInvariantString(text.Trim());
                    }
                }
                if (target == typeof(string))
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format("'{0}' is not a valid value for '{1}'.", value, name), e);
            }
        }

        #endregion
    }
}
