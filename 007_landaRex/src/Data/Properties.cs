using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace landaRex.Data
{
    /// <summary>
    /// Text key/value store that raises PropertyChangedEvent whenever Set adds a key or changes its
    /// value.
    /// </summary>
    public class Properties : Dictionary <String, String>
    {
        /// <summary>
        /// Property Changed Handler member
        /// </summary>
        /// <param name="field"></param>
        /// <param name="value"></param>
        public delegate void PropertyChangedHandler(String field, String value);

        /// <summary>
        /// Property Changed event member
        /// </summary>
        public event PropertyChangedHandler PropertyChangedEvent;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Properties()
            : base()
        {
        }

        /// <summary>
        /// String arr constructor
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        public Properties(String[] keys, String[] values)
            : base()
        {
            if ((keys != null) && (values != null))
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    // If the values array is smaller than the keys array 
                    // we break out of the loop to prevent an index out of range exception.
                    if (i >= values.Length)
                        break;

                    // Pairs are matched by index; extra keys beyond the values array are dropped,
                    // and null or empty keys are skipped by Set.
                    Set(keys[i], values[i]);
                }
            }
        }

        /// <summary>
        /// Dictionary constructor
        /// </summary>
        /// <param name="props"></param>
        public Properties(Dictionary<String, String> props) : base ()
        {
            if (props != null)
            {
                foreach (string key in props.Keys)
                {
                    if (!String.IsNullOrEmpty(key))
                    {
                        try
                        {
                            String value;
                            // Uses Add, not Set, so filling from a dictionary raises no
                            // PropertyChangedEvent; empty keys are skipped.
                            if (props.TryGetValue(key, out value))
                                Add(key, value);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Copies every non-empty key through Set, so each added or changed value raises the event
        /// and unchanged ones do not.
        /// </summary>
        public void OverwriteProps(Dictionary<String, String> props)
        {
            if (props != null)
            {
                foreach (string key in props.Keys)
                {
                    if (!String.IsNullOrEmpty(key))
                    {
                        try
                        {
                            String value;
                            if (props.TryGetValue(key, out value))
                                Set(key, value);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the value from the dictionary
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public String Get(String field)
        {
            try
            {
                String value;
                bool formvalue = this.TryGetValue(field, out value);
                if (formvalue)
                    return value;
            }
            catch (Exception e)
            {
                // A null field makes TryGetValue throw, which shows a message box here and then
                // returns null.
                MessageBox.Show(e.Message, "landaRex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Null means the field is absent, so callers cannot tell a missing field from one
            // stored with a null value.
            return null;
        }

        public void Set(String field, String value)
        {
            //Nothing to set if the passed on field is null or empty
            if (String.IsNullOrEmpty(field))
                return;

            //Even if the value is empty we set it as empty
            //If field exists set the current value to it else add the field and the value
            if (ContainsKey(field))
            {
                String oldValue = Get(field);
                // A repeated equal value returns here, so no event is raised; a null value for an
                // existing key is still removed, re-added and reported.
                if (oldValue != null && oldValue == value)
                    return;

                // Removing before Add is required because Add throws when the key is already
                // present.
                this.Remove(field); // If the key exists, replace it.
            }
            
            Add(field, value);


            //Raise the event to report the changed property
            if (PropertyChangedEvent != null)
                PropertyChangedEvent(field, value);
        }

    }
}
