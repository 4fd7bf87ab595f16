using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml;
using Sylenix.Utils;

// The tests point SettingsFolder at a folder of their own.
[assembly: InternalsVisibleTo("Sylenix.Tests")]

namespace Sylenix.Dental
{
    /// <summary>
    /// A Properties bag of program settings kept in an XML file in the user's application-data
    /// folder ("Sylenix" below Environment.SpecialFolder.ApplicationData, i.e. %APPDATA%\Sylenix
    /// on Windows, ~/.config/Sylenix under Mono on Linux). The file holds the values that differ
    /// from the defaults: &lt;settings&gt;&lt;setting name=".." type=".."&gt;value&lt;/setting&gt;...,
    /// values in invariant text form. Every change outside a transaction, and every commit or
    /// rollback of the outermost transaction, writes the file.
    /// </summary>
    public abstract class PersistentProperties : Properties
    {
        internal static string SettingsFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sylenix");

        private static readonly Type[] sStoredTypes =
            { typeof(string), typeof(bool), typeof(int), typeof(uint), typeof(long), typeof(float), typeof(double), typeof(decimal), typeof(System.Drawing.Color) };

        private string mFileName;
        private bool mLoading;
        // A clone is a working copy: it never writes the file.
        private bool mIsCopy;

        protected PersistentProperties(string fileName)
        {
            mFileName = fileName;
        }

        public string SettingsFile
        {
            get { return Path.Combine(SettingsFolder, mFileName); }
        }

        /// <summary>
        /// Defines a setting. category is "stringId|default text"; null hides the setting from
        /// the property grids (it is disabled).
        /// </summary>
        protected PropertyInfo Define(string name, string type, object defaultValue, string category,
            string labelId = null, string labelText = null)
        {
            LocString cat = null;
            if (category != null)
            {
                string[] parts = category.Split('|');
                cat = new LocString(parts[0], parts.Length > 1 ? parts[1] : parts[0]);
            }
            PropertyInfo info = new PropertyInfo(name, type, defaultValue,
                new LocString(labelId ?? "Setup_" + name, labelText ?? Humanize(name)), cat);
            info.IsDisabled = category == null;
            AddProperty(info);
            return info;
        }

        /// <summary>
        /// "rotateMouseKeyBindings" gives "Rotate mouse key bindings".
        /// </summary>
        private static string Humanize(string name)
        {
            string s = Regex.Replace(name.Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ").ToLowerInvariant();
            return s.Length > 0 ? char.ToUpperInvariant(s[0]) + s.Substring(1) : s;
        }

        public override bool SetValue(string name, object value)
        {
            if (GetInfo(name) == null && !string.IsNullOrEmpty(name))
                Define(name, TypeName(value), null, null); // a value the code keeps, not listed as a setting
            bool taken = base.SetValue(name, value);
            AutoSave();
            return taken;
        }

        public override void CommitTransaction()
        {
            base.CommitTransaction();
            AutoSave();
        }

        public override void RollbackTransaction()
        {
            base.RollbackTransaction();
            AutoSave();
        }

        private void AutoSave()
        {
            if (!mLoading && !mIsCopy && TransactionDepth == 0)
                Save();
        }

        public override Properties Clone()
        {
            PersistentProperties copy = (PersistentProperties)base.Clone();
            copy.mIsCopy = true;
            return copy;
        }

        /// <summary>
        /// Reads the settings file; a missing file leaves the defaults, an unreadable value is
        /// skipped.
        /// </summary>
        protected void Load()
        {
            if (!File.Exists(SettingsFile))
                return;
            mLoading = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(SettingsFile);
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("setting"))
                {
                    string name = e.GetAttribute("name");
                    PropertyInfo info = GetInfo(name);
                    Type type = info != null && info.DefaultValue != null ? info.DefaultValue.GetType()
                        : Array.Find(sStoredTypes, t => t.FullName == e.GetAttribute("type"));
                    try
                    {
                        SetValue(name, type != null ? TypeDescriptor.GetConverter(type).ConvertFromInvariantString(e.InnerText) : e.InnerText);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("Settings: value of '{0}' in {1} skipped: {2}", name, SettingsFile, ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Settings: {0} not read: {1}", SettingsFile, ex.Message));
            }
            finally
            {
                mLoading = false;
            }
        }

        /// <summary>
        /// Writes the values that differ from their defaults; a failure to write is traced, not
        /// thrown.
        /// </summary>
        public void Save()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("settings");
                doc.AppendChild(root);
                foreach (string name in GetProperties())
                {
                    object value = GetValue(name);
                    if (value == null || value.Equals(GetInfo(name).DefaultValue))
                        continue;
                    XmlElement e = doc.CreateElement("setting");
                    e.SetAttribute("name", name);
                    e.SetAttribute("type", value.GetType().FullName);
                    e.InnerText = TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
                    root.AppendChild(e);
                }
                Directory.CreateDirectory(SettingsFolder);
                doc.Save(SettingsFile);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Settings: {0} not written: {1}", SettingsFile, ex.Message));
            }
        }
    }
}
