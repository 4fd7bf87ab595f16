using System;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The data of a job template: the name shown for it and its type, the identifier the
    /// template catalogue lists it under.
    /// </summary>
    public partial class MillTemplateJob
    {
        private LocString mName = new LocString();
        private string mType = String.Empty;

        internal MillTemplateJob(string type, LocString name) : this()
        {
            mType = type ?? String.Empty;
            mName = name ?? new LocString(mType);
        }

        public LocString Name
        {
            get { return mName; }
        }

        public string Type
        {
            get { return mType; }
        }
    }
}
