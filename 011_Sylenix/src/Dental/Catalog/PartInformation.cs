using System;
using System.Collections.Generic;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// An item of information kept with each part (e.g. a patient or an order number): its
    /// name, the label shown for it and whether it is hidden.
    /// </summary>
    public class PartInformation : CatalogItem
    {
        public PartInformation()
        {
            Define("label", "string", String.Empty, null, "Form_Settings_PartInformation_label", "Label");
            Define("hidden", "bool", false, null, "Form_Settings_PartInformation_hidden", "Hidden");
        }

        public string Label
        {
            get { return GetValue("label") as string ?? String.Empty; }
            set { SetValue("label", value ?? String.Empty); }
        }

        public bool Hidden
        {
            get { return (bool)GetValue("hidden"); }
            set { SetValue("hidden", value); }
        }

        /// <summary>
        /// A new name is passed on to the parts of the observed models (see
        /// PartInformationSet.AddObserverParts).
        /// </summary>
        public override bool SetValue(string name, object value)
        {
            string oldName = Name;
            bool taken = base.SetValue(name, value);
            if (String.Equals(name, "name", StringComparison.OrdinalIgnoreCase) && oldName != Name)
                PartInformationSet.Renamed(oldName, Name);
            return taken;
        }
    }

    /// <summary>
    /// The part information items of the configuration database (file PartInformation.xml), in
    /// the order they are shown.
    /// </summary>
    public class PartInformationSet : IDisposable
    {
        internal static readonly CatalogStore<PartInformation> sStore = new CatalogStore<PartInformation>("PartInformation", () => new PartInformation());

        private const string Category = "Form_PartInfo_cat_information|Part information";

        private static readonly List<DomainModel> sObserved = new List<DomainModel>();

        public PartInformationSet()
        {
        }

        public PartInformation[] GetAll()
        {
            return sStore.ToArray();
        }

        public PartInformation AddPartInformation(string name, string label, bool hidden)
        {
            PartInformation info = new PartInformation();
            info.Name = name;
            info.Label = label;
            info.Hidden = hidden;
            sStore.Add(info);
            return info;
        }

        public void RemovePartInformation(PartInformation info)
        {
            sStore.Remove(info);
        }

        /// <summary>
        /// Moves the item to the position (taken within the list's bounds).
        /// </summary>
        public void MovePartInformation(PartInformation info, int index)
        {
            if (!sStore.Entries.Remove(info))
                return;
            sStore.Entries.Insert(Math.Max(0, Math.Min(index, sStore.Entries.Count)), info);
        }

        public void SaveAll()
        {
            sStore.Save();
        }

        /// <summary>
        /// While observed, the parts of the model follow the renaming of an information item:
        /// the value a part keeps under the old name moves to the new one.
        /// </summary>
        public void AddObserverParts(DomainModel model)
        {
            lock (sObserved)
                if (model != null && !sObserved.Contains(model))
                    sObserved.Add(model);
        }

        public void RemoveObserverParts(DomainModel model)
        {
            lock (sObserved)
                sObserved.Remove(model);
        }

        internal static void Renamed(string oldName, string newName)
        {
            if (String.IsNullOrEmpty(oldName) || String.IsNullOrEmpty(newName))
                return;
            DomainModel[] models;
            lock (sObserved)
                models = sObserved.ToArray();
            foreach (DomainModel model in models)
                foreach (NestedPart np in model.GetParts())
                {
                    Properties values = np != null && np.Part != null ? np.Part.UserProperties : null;
                    object value = values != null ? values.GetValue(oldName.ToLower()) : null;
                    if (value == null)
                        continue;
                    values.SetValue(newName.ToLower(), value);
                    values.SetValue(oldName.ToLower(), null);
                }
        }

        /// <summary>
        /// A bag for the information of a part: one text per item that is not hidden (named
        /// after the item in lower case, labelled with its label), then the part's height,
        /// folder and milling template, which are read only.
        /// </summary>
        public Properties CreateDefaultPropertyObject()
        {
            return Create(false);
        }

        /// <summary>
        /// The same bag with every value read only.
        /// </summary>
        public Properties CreateDefaultReadonlyProperties()
        {
            return Create(true);
        }

        private static Properties Create(bool readOnly)
        {
            Properties p = new Properties();
            LocString cat = new LocString(Category.Split('|')[0], Category.Split('|')[1]);
            foreach (PartInformation info in sStore.Entries)
            {
                if (info.Hidden)
                    continue;
                string label = info.Label.Length > 0 ? info.Label : info.Name;
                PropertyInfo pi = new PropertyInfo(info.Name.ToLower(), "string", String.Empty, new LocString(label, label), cat);
                pi.IsConstant = readOnly;
                p.AddProperty(pi);
            }
            AddFixed(p, "partheight", "Form_PartInfo_partheight", "Height", cat);
            AddFixed(p, "partfolder", "Form_PartInfo_partfolder", "Folder", cat);
            AddFixed(p, "parttemplate", "Form_PartInfo_parttemplate", "Milling template", cat);
            return p;
        }

        private static void AddFixed(Properties p, string name, string labelId, string label, LocString cat)
        {
            PropertyInfo pi = new PropertyInfo(name, "string", String.Empty, new LocString(labelId, label), cat);
            pi.IsConstant = true;
            p.AddProperty(pi);
        }

        public void Dispose()
        {
        }
    }
}
