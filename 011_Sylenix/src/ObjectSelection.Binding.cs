using System;
using System.Collections.Generic;
using fmdental;
using fmUtils;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// The native selection holds keys; this side maps each key to its object. The events
        /// are fed by a native observer, set up while any handler is attached.
        /// </summary>
        public partial class ObjectSelection
        {
            private readonly Dictionary<long, object> mObjects = new Dictionary<long, object>();
            private long mNextKey = 1;

            public unsafe ObjectSelection()
            {
                mpSelection = objectSelection.Create();
            }

            ~ObjectSelection()
            {
                Dispose(false);
            }

            /// <summary>
            /// The selected objects in the order they were selected.
            /// </summary>
            public unsafe object[] GetObjects()
            {
                if (mpSelection == null)
                    return new object[0];
                object[] objs = new object[mpSelection->mObjVec.size()];
                for (int i = 0; i < objs.Length; i++)
                    objs[i] = mObjects[mpSelection->mObjVec.at(i)];
                return objs;
            }

            public unsafe void Add(object obj)
            {
                if (mpSelection == null || obj == null)
                    return;
                forgetUnselected();
                long key = keyOf(obj);
                if (key == 0)
                {
                    key = mNextKey++;
                    mObjects.Add(key, obj);
                }
                mpSelection->Add(key);
            }

            public unsafe void Remove(object obj)
            {
                long key = keyOf(obj);
                if (mpSelection != null && key != 0)
                    mpSelection->Remove(key);
            }

            public unsafe bool IsSelected(object obj)
            {
                long key = keyOf(obj);
                return mpSelection != null && key != 0 && mpSelection->IndexOf(key) >= 0;
            }

            private long keyOf(object obj)
            {
                foreach (KeyValuePair<long, object> e in mObjects)
                    if (Object.Equals(e.Value, obj))
                        return e.Key;
                return 0;
            }

            /// <summary>
            /// Drops the keys of objects that are no longer selected.
            /// </summary>
            private unsafe void forgetUnselected()
            {
                List<long> gone = new List<long>();
                foreach (long key in mObjects.Keys)
                    if (mpSelection->IndexOf(key) < 0)
                        gone.Add(key);
                foreach (long key in gone)
                    mObjects.Remove(key);
            }

            private unsafe void setupObserver()
            {
                if (mpSelection != null)
                    mpObserver = objectSelectionObserver.Create(mpSelection, onSelectionEvent);
            }

            private unsafe void checkObserverRequired()
            {
                if (mpObjectAdded == null && mpObjectRemoved == null && mpCleared == null && mpChanged == null)
                {
                    ObserverRegistry.DeleteObserver(mpObserver);
                    mpObserver = null;
                }
            }

            private void onSelectionEvent(int evt, object arg)
            {
                object obj = null;
                if (arg is long)
                    mObjects.TryGetValue((long)arg, out obj);
                switch (evt)
                {
                    case objectSelection.kAdded:
                        raise_ObjectAdded(this, obj);
                        break;
                    case objectSelection.kRemoved:
                        raise_ObjectRemoved(this, obj);
                        break;
                    case objectSelection.kCleared:
                        raise_Cleared(this);
                        break;
                    case objectSelection.kChanged:
                        raise_Changed(this);
                        break;
                }
            }

            protected virtual unsafe void Dispose(bool disposing)
            {
                ObserverRegistry.DeleteObserver(mpObserver);
                mpObserver = null;
                if (mpSelection != null)
                {
                    objectSelection.Destroy(mpSelection);
                    mpSelection = null;
                }
            }
        }
    }
}
