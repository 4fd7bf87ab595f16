/*
 * Keeps the program's settings as string key/value pairs in one shared store, loaded from
 * "settings.xml" in the application's user data folder and written back there. Initialize must run
 * before the first use of Instance, because the constructor reads the file using the application
 * name and Save names the XML root after the class name. Changes in the store are passed on
 * through PropertyChangedEvent. StartTransaction keeps a backup of the store, RollbackTransaction
 * puts the backup back, and CommitTransaction drops the backup and saves the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using landaRex;
using landaRex.Data;

using Sylenix.Utils;

using InfoBox;

using InformationBox = InfoBox.CustomMessageBox;

namespace zalviNor.Settings
{
    using Properties = landaRex.Data.Properties;

    /// <summary>
    /// All state is held in static fields, so Initialize can set the names before the single
    /// instance exists.
    /// </summary>
    public class AppSettings
    {
        private static AppSettings mInstance = null;

        private static Properties mProperties;
        private static Properties mPropertiesBackup;
        private static TransactionMode mTransactionMode;
        private static string mClassName;
        private static string mAppName;

        /// <summary>
        /// Read replaces mProperties with a new store, so the change handler is attached only after
        /// reading, to the store that Read built.
        /// </summary>
        private AppSettings()
        {
            mTransactionMode = TransactionMode.TransactionCompleted;
            Read();

            mProperties.PropertyChangedEvent += PropertyChanged;
        }

        /// <summary>
        /// The first access runs the constructor and reads the file; later calls to Initialize
        /// change the names but never read the file again.
        /// </summary>
        public static AppSettings Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new AppSettings();
                return mInstance;
            }
        }


        /// <summary>
        /// Gives null while there is no store; otherwise gives whatever the store returns for the
        /// field.
        /// </summary>
        public string Get(string field)
        {
            if (mProperties == null)
                return null;
            return mProperties.Get(field);
        }

        public void Set(string field, string value)
        {
            if (mProperties == null)
                return;
            mProperties.Set(field, value);
        }

        /// <summary>
        /// Passes changes in the store on to this class's own subscribers, with the same field and
        /// value.
        /// </summary>
        private void PropertyChanged(string field, string value)
        {
            if (PropertyChangedEvent != null)
                PropertyChangedEvent(field, value);
        }


        /// <summary>
        /// Reading the Instance property here forces the file to be read as soon as the names are
        /// known.
        /// </summary>
        public static void Initialize(string className, string appName)
        {
            mClassName = className;
            mAppName = appName;

            // Access Properties to read file from disk
            var appSettings = Instance;
        }

        /// <summary>
        /// The store starts empty, so if the file cannot be loaded or has no usable root, the
        /// settings stay empty.
        /// </summary>
        private void Read()
        {
            mProperties = new Properties();

            var path = string.Empty;
            try
            {
                path = Path.Combine(Globals.GetAppUserDataPath(mAppName), "settings.xml");
            }
            catch (Exception err)
            {
                string msg = err.Message;
                InformationBox.ShowMessageBox(msg, "zalviNor", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the file loads.
            xmlDoc.XmlResolver = null;

            if (File.Exists(path))
            {
                try
                {
                    // A load failure is ignored; the document then stays empty, the search below
                    // finds no node and Read returns.
                    xmlDoc.Load(path);
                }
                catch { }

                if (xmlDoc != null)
                {
                    // Get first child node with children
                    var node = xmlDoc.FirstChild;
                    // Skips the XML declaration and any other top-level node without children, to
                    // reach the root element that holds the settings.
                    while (node != null && !node.HasChildNodes)
                    {
                        node = node.NextSibling;
                    }

                    if (node == null || !node.HasChildNodes || node.ChildNodes == null)
                        return;

                    try
                    {
                        ReadFields(node, mProperties);
                    }
                    catch (Exception err)
                    {
                        string msg = err.Message;
                        InformationBox.ShowMessageBox(msg, "zalviNor", InformationBoxButtons.OK, InformationBoxIcon.Error);
                    }
                }
            }
            else
            {
                // File not found, write defaults
                Save();
            }
        }

        /// <summary>
        /// Only element children are read, each giving one entry from its name and value. If a name
        /// occurs twice, the first entry is kept, and elements whose value comes back null are
        /// skipped.
        /// </summary>
        private static void ReadFields(XmlNode xmlNode, Dictionary<string, string> resource)
        {
            if (xmlNode != null && xmlNode.ChildNodes != null && xmlNode.HasChildNodes)
            {
                foreach (XmlNode childNode in xmlNode.ChildNodes)
                {
                    if (childNode != null && childNode.NodeType == XmlNodeType.Element && childNode.NodeType != XmlNodeType.Comment)
                    {
                        var propertyName = XMLUtil.GetName(childNode);
                        if (!string.IsNullOrEmpty(propertyName) && !resource.ContainsKey(propertyName))
                        {
                            var propertyValue = XMLUtil.GetValue(childNode);
                            if (propertyValue != null)
                                resource.Add(propertyName, propertyValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole file from the store: a UTF-8 declaration, a root named after the
        /// class name plus "Settings", and one child element for each non-empty key. For example,
        /// class "Foo" with Theme=Dark gives
        /// &lt;FooSettings&gt;&lt;Theme&gt;Dark&lt;/Theme&gt;&lt;/FooSettings&gt;.
        /// </summary>
        public void Save()
        {
            var path = string.Empty;
            try
            {
                path = Path.Combine(Globals.GetAppUserDataPath(mAppName), "settings.xml");
            }
            catch (Exception err)
            {
                string msg = err.Message;
                InformationBox.ShowMessageBox(msg, "zalviNor", InformationBoxButtons.OK, InformationBoxIcon.Error);
            }

            var errorTitle = new LocString("Msg_Title_Error", "Error");

            var xmlDoc = new XmlDocument();
            try
            {
                var xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlDeclaration);

                // A null or invalid class name makes CreateElement throw. The error is shown, and
                // the settings file is left as it was.
                var root = xmlDoc.CreateElement(mClassName + "Settings");
                xmlDoc.AppendChild(root);

                if (mProperties != null)
                {
                    // A key that is not a valid XML name makes CreateElement throw, and then
                    // nothing is saved.
                    foreach (var key in mProperties.Keys)
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            // Create a new element node.
                            var elem = xmlDoc.CreateElement(key);
                            // The value is read back through Get, so it is whatever the store
                            // gives for that key.
                            elem.InnerText = Get(key);
                            root.AppendChild(elem);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                var msg = new LocString("Msg_ESettingsXMLCreation", "Error while creating settings XML.");
                InformationBox.ShowMessageBox(msg.GetString() + "\n" + err.Message, errorTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
                return;
            }


            try
            {
                // An error while writing is shown to the user and is not rethrown, so callers such
                // as CommitTransaction carry on as if the save had worked.
                xmlDoc.Save(path);
            }
            catch (Exception err)
            {
                var msg = new LocString("Msg_EWriteFile", string.Format("Error writing file [File]", path));
                msg.InsertParameter("Dir", path);
                InformationBox.ShowMessageBox(msg.GetString() + "\n" + err.Message, errorTitle.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tracks whether a transaction is open. The constructor sets it to completed.
        /// </summary>
        public enum TransactionMode { TransactionCompleted, TransactionRunning };

        public event Properties.PropertyChangedHandler PropertyChangedEvent;


        #region Transactions

        /// <summary>
        /// Start a transaction. If there are any changes, we need to be able to return to original state
        /// </summary>
        public void StartTransaction()
        {
            // Set flag
            if (mTransactionMode == TransactionMode.TransactionRunning)
                return;
            // If a transaction is already running, the call does nothing, so the backup stays the
            // one taken by the first StartTransaction.
            mTransactionMode = TransactionMode.TransactionRunning;

            // Create new properties object
            if (mProperties == null)
                mProperties = new Properties();
            if (mPropertiesBackup != null)
                mPropertiesBackup.Clear();
            // This backup, built from the current store, is what RollbackTransaction restores.
            mPropertiesBackup = new Properties(mProperties);
        }

        /// <summary>
        /// Rollback transaction. Nothing is done, if no transaction is active
        /// </summary>
        public void RollbackTransaction()
        {
            // Do only, if there is a transaction in process
            if (mTransactionMode == TransactionMode.TransactionCompleted)
                return;
            // The mode is reset before the restore, so a second rollback call does nothing.
            mTransactionMode = TransactionMode.TransactionCompleted;
            
            // Overwrite current properties with the backup
            if(mPropertiesBackup == null)
                mPropertiesBackup = new Properties();
            if (mProperties == null)
                mProperties = new Properties();
            // If no backup exists, an empty store is passed to OverwriteProps.
            mProperties.OverwriteProps(mPropertiesBackup);
        }

        /// <summary>
        /// Commit transaction. The properties are automatically saved. Nothing is done, if no transaction is active
        /// </summary>
        public void CommitTransaction()
        {
            // Do only, if there is a transaction in process
            if (mTransactionMode == TransactionMode.TransactionCompleted)
                return;
            // The backup is dropped and the current values become final once they are written to
            // disk.
            mTransactionMode = TransactionMode.TransactionCompleted;
            if(mPropertiesBackup != null)
                mPropertiesBackup.Clear();
            // Save file to disk
            Save();
        }

        #endregion Transactions
    }
}
