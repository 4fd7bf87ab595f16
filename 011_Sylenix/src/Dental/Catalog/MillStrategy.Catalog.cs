using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Sylenix.Utils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The data of a milling strategy: the template type it is made for, its global parameters
    /// (the strategy's own values), its jobs with their parameters, an optional password and the
    /// profile it was taken from. A new strategy for a type starts as a copy of the database's
    /// template for that type (file MillStrategyTemplates.xml). The password is kept as a
    /// SHA-256 hash.
    /// </summary>
    public partial class MillStrategy
    {
        private MillTemplateType mTemplateType;
        private List<MillStrategyJob> mJobs = new List<MillStrategyJob>();
        private string mPasswordHash = String.Empty;
        private MillStrategyProfile mBaseProfile;

        public MillStrategy(MillTemplateType type) : this()
        {
            mTemplateType = type;
            MillStrategy template = MillStrategyTemplates.For(type);
            if (template != null)
                CopyFrom(template);
        }

        public MillTemplateType TemplateType
        {
            get { return mTemplateType; }
        }

        public IProperties GlobalParameters
        {
            get { return mValues; }
        }

        public MillStrategyJob[] GetJobs()
        {
            return mJobs.ToArray();
        }

        /// <summary>
        /// Whether the strategy has any parameter a user can set (not hidden), globally or in a
        /// job.
        /// </summary>
        public bool HasParameters()
        {
            if (HasVisible(mValues))
                return true;
            foreach (MillStrategyJob job in mJobs)
                if (HasVisible(job.Parameters))
                    return true;
            return false;
        }

        private static bool HasVisible(IProperties bag)
        {
            foreach (string name in bag.GetProperties())
                if (!bag.GetInfo(name).IsDisabled)
                    return true;
            return false;
        }

        /// <summary>
        /// A strategy made for part types serves every part type; one made for blank types
        /// serves blank types.
        /// </summary>
        public bool IsValidFor(MillTemplateType type)
        {
            if (type == null || !type.IsValid() || mTemplateType == null || !mTemplateType.IsValid())
                return false;
            return type.IsBlankTypeDependent() == mTemplateType.IsBlankTypeDependent();
        }

        /// <summary>
        /// The profile whose strategy this one was taken from (Assign); null for none.
        /// </summary>
        public MillStrategyProfile BaseProfile
        {
            get { return mBaseProfile; }
        }

        /// <summary>
        /// Takes over the strategy of the profile and remembers the profile as its base.
        /// </summary>
        public void Assign(MillStrategyProfile profile)
        {
            if (profile == null || profile.MillingStrategy == null)
                return;
            MillStrategy assigned = profile.MillingStrategy.CloneStrategy();
            assigned.mBaseProfile = profile;
            Assign(assigned);
        }

        /// <summary>
        /// Takes over the template type, values, jobs, password and base profile of the other
        /// strategy and announces "millstrategy"; an open UndoManager transaction records the change.
        /// </summary>
        public void Assign(MillStrategy other)
        {
            if (other == null || other == this)
                return;
            MillStrategy before = CloneStrategy(), after = other.CloneStrategy();
            CopyFrom(other);
            mBaseProfile = other.mBaseProfile;
            raise_FieldChanged(this, "millstrategy");
            UndoManager.Record(() => Assign(before), () => Assign(after));
        }

        /// <summary>
        /// Whether every value, globally and in the jobs, equals that of the base profile's
        /// strategy; false without a base profile.
        /// </summary>
        public bool IsEqualToBaseProfile()
        {
            MillStrategy b = mBaseProfile != null ? mBaseProfile.MillingStrategy : null;
            if (b == null || b.mJobs.Count != mJobs.Count || !SameValues(mValues, b.mValues))
                return false;
            for (int i = 0; i < mJobs.Count; i++)
                if (!SameValues(mJobs[i].Parameters, b.mJobs[i].Parameters))
                    return false;
            return true;
        }

        private static bool SameValues(Properties a, Properties b)
        {
            string[] names = a.GetProperties();
            if (names.Length != b.GetProperties().Length)
                return false;
            foreach (string name in names)
                if (!Equals(a.GetValue(name), b.GetValue(name)))
                    return false;
            return true;
        }

        #region password

        /// <summary>
        /// Protects the strategy with the password; an empty one removes the protection.
        /// </summary>
        public unsafe void SetPassword(string password)
        {
            mPasswordHash = String.IsNullOrEmpty(password) ? String.Empty : Hash(password);
            millStrategy()->mPasswordProtected = mPasswordHash.Length > 0;
        }

        /// <summary>
        /// Whether the password opens the strategy; any does for one without a password.
        /// </summary>
        public bool IsPasswordValid(string password)
        {
            return mPasswordHash.Length == 0 || Hash(password ?? String.Empty) == mPasswordHash;
        }

        public bool HasSamePasswordAs(MillStrategy other)
        {
            return other != null && IsPasswordProtected() && other.IsPasswordProtected() && other.mPasswordHash == mPasswordHash;
        }

        private static string Hash(string password)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
        }

        #endregion

        #region copies and the database

        internal MillStrategy CloneStrategy()
        {
            MillStrategy copy = new MillStrategy();
            copy.CopyFrom(this);
            copy.mBaseProfile = mBaseProfile;
            return copy;
        }

        private unsafe void CopyFrom(MillStrategy other)
        {
            mTemplateType = other.mTemplateType;
            XmlDocument doc = new XmlDocument();
            XmlElement e = doc.CreateElement("strategy");
            other.WriteTo(e);
            ReadFrom(e);
            mPasswordHash = other.mPasswordHash;
            millStrategy()->mPasswordProtected = mPasswordHash.Length > 0;
        }

        /// <summary>
        /// Writes the type, the hash of the password, the global parameters and the jobs.
        /// </summary>
        internal void WriteTo(XmlElement e)
        {
            e.SetAttribute("type", mTemplateType != null ? mTemplateType.ToString() : String.Empty);
            if (mPasswordHash.Length > 0)
                e.SetAttribute("password", mPasswordHash);
            StrategyXml.WriteParameters(e, mValues);
            foreach (MillStrategyJob job in mJobs)
            {
                XmlElement j = e.OwnerDocument.CreateElement("job");
                j.SetAttribute("name", job.Name);
                StrategyXml.WriteParameters(j, job.Parameters);
                e.AppendChild(j);
            }
        }

        /// <summary>
        /// Replaces type, parameters, jobs and password by those of the element; a strategy with
        /// a type and a parameter or job is valid.
        /// </summary>
        internal unsafe void ReadFrom(XmlElement e)
        {
            mTemplateType = MillTemplateType.FromString(e.GetAttribute("type"));
            mPasswordHash = e.GetAttribute("password");
            mValues.RemoveAllProperties();
            StrategyXml.ReadParameters(e, mValues);
            mJobs.Clear();
            foreach (XmlElement j in e.SelectNodes("job"))
            {
                MillStrategyJob job = new MillStrategyJob(j.GetAttribute("name"));
                StrategyXml.ReadParameters(j, job.Parameters);
                mJobs.Add(job);
            }
            fmdental.millStrategy* p = millStrategy();
            p->mPasswordProtected = mPasswordHash.Length > 0;
            p->mValid = mTemplateType.IsValid() && (mValues.GetProperties().Length > 0 || mJobs.Count > 0);
        }

        #endregion
    }

    /// <summary>
    /// A job of a milling strategy: a named step with its own parameters.
    /// </summary>
    public partial class MillStrategyJob
    {
        private readonly Properties mParameters = new Properties();

        internal unsafe MillStrategyJob(string name)
        {
            setMillStrategyJob(fmdental.millStrategyJob.Create());
            Name = name ?? String.Empty;
        }

        public string Name { get; set; }

        public Properties Parameters
        {
            get { return mParameters; }
        }
    }

    /// <summary>
    /// The strategy templates of the configuration database (file MillStrategyTemplates.xml):
    /// &lt;catalog&gt;&lt;entry id=".." name=".."&gt;&lt;strategy type="parttype|blanktype|(part type)"&gt;
    /// (parameters and jobs as in a strategy)&lt;/strategy&gt;&lt;/entry&gt;. A template of type
    /// "parttype" serves every part type, one of a part type's identifier serves that type
    /// first.
    /// </summary>
    internal sealed class MillStrategyTemplates : ICatalogEntry
    {
        internal static readonly CatalogStore<MillStrategyTemplates> sStore = new CatalogStore<MillStrategyTemplates>("MillStrategyTemplates", () => new MillStrategyTemplates());

        private string mID = Guid.NewGuid().ToString();
        private string mName = String.Empty;
        private string mType = String.Empty;
        private XmlElement mStrategy;

        public string ID { get { return mID; } }
        public string Name { get { return mName; } }

        public static MillStrategy For(MillTemplateType type)
        {
            if (type == null || !type.IsValid())
                return null;
            string wanted = type.IsBlankTypeDependent() ? MillTemplateType.kBlankTypeString : type.ToString();
            MillStrategyTemplates t = sStore.Entries.Find(x => x.mType == wanted);
            if (t == null && !type.IsBlankTypeDependent())
                t = sStore.Entries.Find(x => x.mType == "parttype");
            if (t == null)
                return null;
            MillStrategy s = new MillStrategy();
            s.ReadFrom(t.mStrategy);
            return s;
        }

        public void WriteTo(XmlElement e)
        {
            e.SetAttribute("id", mID);
            e.SetAttribute("name", mName);
            if (mStrategy != null)
                e.AppendChild(e.OwnerDocument.ImportNode(mStrategy, true));
        }

        public void ReadFrom(XmlElement e)
        {
            mID = e.GetAttribute("id");
            mName = e.GetAttribute("name");
            mStrategy = e.SelectSingleNode("strategy") as XmlElement;
            mType = mStrategy != null ? mStrategy.GetAttribute("type") : String.Empty;
        }
    }
}
