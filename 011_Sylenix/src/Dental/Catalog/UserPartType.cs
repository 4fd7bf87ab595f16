using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Sylenix.Dental
{
    /// <summary>
    /// A part type the user made from a built-in one: it behaves as its base type and carries
    /// its own internal name (its identifier), its name shown to the user and an optional icon.
    /// </summary>
    public class UserPartType : IPartType, ICatalogEntry
    {
        private string mID = Guid.NewGuid().ToString();
        private PartType mBaseType;
        private string mInternName;
        private string mLocalName;

        internal UserPartType()
        {
            mBaseType = PartType.FromPartTypeValue(-1);
            mInternName = mLocalName = String.Empty;
        }

        public UserPartType(PartType baseType, string internName, string localName)
        {
            mBaseType = baseType ?? PartType.FromPartTypeValue(-1);
            mInternName = internName ?? String.Empty;
            mLocalName = localName ?? String.Empty;
        }

        public string ID
        {
            get { return mID; }
        }

        string ICatalogEntry.Name
        {
            get { return mInternName; }
        }

        public PartType BaseType
        {
            get { return mBaseType; }
        }

        public string InternName
        {
            get { return mInternName; }
            set { mInternName = value ?? String.Empty; }
        }

        public string LocalName
        {
            get { return mLocalName; }
            set { mLocalName = value ?? String.Empty; }
        }

        public Bitmap UserIcon { get; set; }

        #region IPartType

        public string DisplayString
        {
            get { return mLocalName.Length > 0 ? mLocalName : mInternName; }
        }

        public string IdentifierString
        {
            get { return mInternName; }
        }

        public string BaseIdentifierString
        {
            get { return mBaseType.IdentifierString; }
        }

        /// <summary>
        /// The user's icon, else that of the base type.
        /// </summary>
        public Bitmap Icon
        {
            get { return UserIcon ?? mBaseType.Icon; }
        }

        public bool IsValid
        {
            get { return mBaseType.IsValid && mInternName.Length > 0; }
        }

        public bool EqualsPartType(object other)
        {
            UserPartType u = other as UserPartType;
            return u != null && u.mInternName == mInternName && u.BaseIdentifierString == BaseIdentifierString;
        }

        public bool IsFromBaseType(object other)
        {
            IPartType p = other as IPartType;
            return p != null && p.BaseIdentifierString == BaseIdentifierString;
        }

        #endregion

        /// <summary>
        /// Indented below the base types in sorted lists (see UserPartTypeSet.GetAllTypesSorted).
        /// </summary>
        public override string ToString()
        {
            return "    " + DisplayString;
        }

        void ICatalogEntry.WriteTo(XmlElement e)
        {
            e.SetAttribute("id", mID);
            e.SetAttribute("name", mInternName);
            CatalogXml.WriteValue(e, "basetype", mBaseType.IdentifierString);
            CatalogXml.WriteValue(e, "localname", mLocalName);
            CatalogXml.WritePicture(e, "icon", "parttype_" + mID, UserIcon);
        }

        void ICatalogEntry.ReadFrom(XmlElement e)
        {
            mID = e.GetAttribute("id");
            mInternName = e.GetAttribute("name");
            mBaseType = PartType.FromPartTypeString(CatalogXml.ReadValue(e, "basetype"));
            mLocalName = CatalogXml.ReadValue(e, "localname") ?? String.Empty;
            UserIcon = CatalogXml.ReadPicture(e, "icon");
        }
    }

    /// <summary>
    /// The user-defined part types of the configuration database (file UserPartTypes.xml).
    /// </summary>
    public class UserPartTypeSet : IDisposable
    {
        internal static readonly CatalogStore<UserPartType> sStore = new CatalogStore<UserPartType>("UserPartTypes", () => new UserPartType());

        public UserPartTypeSet()
        {
        }

        public UserPartType[] GetAll()
        {
            return sStore.ToArray();
        }

        /// <summary>
        /// The user-defined types made from the base type.
        /// </summary>
        public UserPartType[] GetAll(PartType baseType)
        {
            return sStore.Entries.FindAll(u => baseType != null && u.BaseType == baseType).ToArray();
        }

        /// <summary>
        /// Every built-in part type, each followed by the user-defined types made from it.
        /// </summary>
        public IPartType[] GetAllTypesSorted()
        {
            List<IPartType> all = new List<IPartType>();
            foreach (PartType p in PartTypeSet.AllPartTypes())
            {
                all.Add(p);
                all.AddRange(GetAll(p));
            }
            return all.ToArray();
        }

        /// <summary>
        /// The user-defined type of the internal name (its identifier); null for none.
        /// </summary>
        public UserPartType GetUserPartTypeByID(string internName)
        {
            return sStore.Entries.Find(u => u.InternName == internName);
        }

        public void AddUserPartType(UserPartType type)
        {
            sStore.Add(type);
        }

        public void RemoveUserPartType(UserPartType type)
        {
            sStore.Remove(type);
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        public void Dispose()
        {
        }
    }
}
