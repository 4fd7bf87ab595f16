using System;
using fmUtils;

namespace Sylenix.Dental
{
    /// <summary>
    /// The native side of MillStrategy: a new strategy creates its native strategy and binds to
    /// it. The PropertyInfoChanged event is fed by a native observer, set up while handlers are
    /// attached. The strategy's values are a Properties bag; its changes are the strategy's
    /// FieldChanged, and the strategy's transactions are the bag's.
    /// </summary>
    public partial class MillStrategy
    {
        private readonly Properties mValues = new Properties();

        internal unsafe MillStrategy()
        {
            setMillStrategy(fmdental.millStrategy.Create());
            mValues.FieldChanged += (sender, field) => raise_FieldChanged(this, field);
        }

        public string[] GetProperties()
        {
            return mValues.GetProperties();
        }

        public PropertyInfo GetInfo(string name)
        {
            return mValues.GetInfo(name);
        }

        public object GetValue(string name)
        {
            return mValues.GetValue(name);
        }

        public bool SetValue(string name, object value)
        {
            return mValues.SetValue(name, value);
        }

        public override void StartTransaction()
        {
            base.StartTransaction();
            mValues.StartTransaction();
        }

        public override void CommitTransaction()
        {
            base.CommitTransaction();
            mValues.CommitTransaction();
        }

        public override void RollbackTransaction()
        {
            base.RollbackTransaction();
            mValues.RollbackTransaction();
        }

        internal unsafe fmdental.millStrategy* millStrategy()
        {
            return (fmdental.millStrategy*)Unmanaged();
        }

        private unsafe void setupObserver()
        {
            fmdental.millStrategy* p = millStrategy();
            if (p != null)
                mpObserver = millstrategyObserver.Create(p, (evt, field) => raise_PropertyInfoChanged(this, (string)field));
        }

        private unsafe void checkObserverRequired()
        {
            if (mpPropinfoChanged == null)
            {
                ObserverRegistry.DeleteObserver(mpObserver);
                mpObserver = null;
            }
        }

        /// <summary>
        /// Detaches from the native strategy; the strategy itself goes with the last holder of
        /// its handle (base.Dispose).
        /// </summary>
        private unsafe void destroyInstance()
        {
            ObserverRegistry.DeleteObserver(mpObserver);
            mpObserver = null;
        }
    }

    /// <summary>
    /// The native side of MillStrategyProfile: a new profile creates its native profile and
    /// binds to it; profiles sort by name.
    /// </summary>
    public partial class MillStrategyProfile
    {
        internal unsafe MillStrategyProfile()
        {
            setMillStrategyProfile(fmdental.millStrategyProfile.Create());
        }

        internal unsafe fmdental.millStrategyProfile* millStrategyProfile()
        {
            return (fmdental.millStrategyProfile*)Unmanaged();
        }

        public string Name { get; set; }

        public int CompareTo(object obj)
        {
            MillStrategyProfile other = obj as MillStrategyProfile;
            return other == null ? 1 : String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }
    }
}
