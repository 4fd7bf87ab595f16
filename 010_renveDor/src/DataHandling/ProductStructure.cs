/*
 * Loads a table of product class ids and names from an encrypted XML file and answers lookups from
 * it. The single instance is created on the first GetInstance call. Its constructor runs
 * Initialize, which decrypts and parses the file, finds the first node with children and passes it
 * to InitializeProductClasses to fill the dictionary. If the file cannot be read or parsed, the
 * dictionary stays null and GetProductClassNameFromID returns the id's decimal text.
 */
namespace renveDor.DataHandling
{
    using landaRex;
    using Sylenix.Utils;
    using InfoBox;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Xsl;
    
    
    /// <summary>
    /// class ProductStructure
    /// </summary>
    public class ProductStructure
    {
        private static ProductStructure mInstance;
        
        // product class dictionary
        private Dictionary<int, string> mProductClasses;
        
        /// <summary>
        /// get ProductStructure instance
        /// </summary>
        public static ProductStructure GetInstance()
        {
            // Created on the first call; every later call returns the same object.
            if ((mInstance == null))
            {
                mInstance = new ProductStructure();
            }
            return mInstance;
        }
        
        /// <summary>
        /// constructor
        /// </summary>
        private ProductStructure()
        {
            this.Initialize();
        }
        
        /// <summary>
        /// init some values
        /// </summary>
        private void Initialize()
        {
            try
            {
                string pPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The path is resolved against the executing assembly's folder, not the working
                // directory, so the file is read from a config directory one level above it.
                string path = Path.Combine(pPath, "..\\config\\fmProducts.sxml");
                byte[] content;
                // When decryption reports failure, nothing is loaded and mProductClasses stays
                // null.
                if (Global.GetDecryptedBinaryDataFromFile(path, out content))
                {
                    XmlDocument document = new XmlDocument();
                    try
                    {
                        string data = System.Text.Encoding.UTF8.GetString(content);
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
                        using (MemoryStream ms = new MemoryStream(bytes))
                        {
                            ms.Flush();
                            ms.Position = 0;
                            document.Load(ms);
                        }
                    }
                    catch (Exception)
                    {
                        // A parse failure is handled here silently. It leaves mProductClasses null
                        // and shows no message, unlike errors that reach the outer handler.
                        return;
                    }
                    // Skips leading nodes without children, such as an XML declaration or a
                    // comment, so the first node with content is taken as the root. The result is
                    // null if there is none.
                    XmlNode rootNode = document.FirstChild;
                    while (((rootNode != null) 
                                && (rootNode.HasChildNodes == false)))
                    {
                        rootNode = rootNode.NextSibling;
                    }
                    InitializeProductClasses(rootNode);
                }
            }
            catch (Exception exc)
            {
                // Any other exception, including a duplicate id raised in
                // InitializeProductClasses, is shown to the user instead of escaping the
                // constructor.
                InfoBox.CustomMessageBox.ShowMessageBox(exc.Message, new object[] {"SelneFen", InformationBoxButtons.OKOnly, InformationBoxIcon.Error});
            }
        }
        
        /// <summary>
        /// get product class dictionary
        /// </summary>
        public Dictionary<int, string> ProductClasses
        {
            get
            {
                return this.mProductClasses;
            }
        }
        
        /// <summary>
        /// initialize the product classes
        /// </summary>
        private void InitializeProductClasses(XmlNode rootNode)
        {
            // The dictionary is created even when rootNode is null, so a document without a usable
            // root gives an empty table rather than null.
            this.mProductClasses = new Dictionary<int, string>();
            if ((rootNode != null))
            {
                XmlNode classesNode = XMLUtil.GetChildNode(rootNode, "classes");
                if ((classesNode != null))
                {
                    int classID;
                    string className;
                    foreach (XmlNode classNode in classesNode.ChildNodes)
                    {
                        if ((classNode != null))
                        {
                            // Child nodes without a parsable integer id or a product attribute are
                            // skipped.
                            if (((XMLUtil.GetAttributeAsInteger(classNode, "id", out classID) == true) 
                                        && (XMLUtil.GetAttribute(classNode, "product", out className) == true)))
                            {
                                // A repeated id makes Add throw. Entries already added stay, and
                                // the handler in Initialize reports the error.
                                this.mProductClasses.Add(classID, className);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// get product class name from id
        /// </summary>
        public string GetProductClassNameFromID(int id)
        {
            string className;
            if (((this.mProductClasses != null) 
                        && ((this.mProductClasses.Count > 0) 
                        && (this.mProductClasses.TryGetValue(id, out className) == true))))
            {
                return className;
            }
            // An unknown id, or a table that was never loaded, returns the number itself: 42 gives
            // "42".
            return id.ToString();
        }
    }
}
