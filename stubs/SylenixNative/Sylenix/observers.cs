// Stands in for the native engine core of the kernel (not in the tree): the observers the
// kernel's ObjectMessages and MillStrategy attach to their native objects (named in the
// kernel's namespace, as it names them).
using System;
using fmUtils;

namespace Sylenix.Dental
{
    public struct objectMessagesObserver
    {
        public int mKey;

        public static unsafe objectMessagesObserver* Create(fmdental.objectMessages* subject, Action<int, object> callback)
        {
            return (objectMessagesObserver*)ObserverRegistry.NewObserver(subject, callback);
        }
    }

    public struct millstrategyObserver
    {
        public int mKey;

        public static unsafe millstrategyObserver* Create(fmdental.millStrategy* subject, Action<int, object> callback)
        {
            return (millstrategyObserver*)ObserverRegistry.NewObserver(subject, callback);
        }
    }
}
