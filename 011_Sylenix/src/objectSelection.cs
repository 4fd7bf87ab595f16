/*
 * Wraps a native object selection and turns its notifications into four .NET events. Subscription
 * is lazy: adding a handler to any event first creates the native observer through setupObserver
 * if none exists yet. Removing the last handler of an event calls checkObserverRequired. The
 * raise_ methods deliver notifications to the stored delegates. While no native selection is
 * attached, reads fall back to fixed values and writes are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ExceptionServices;

using fm;
using fmdental;
using std;

namespace Sylenix
{
    namespace Dental
    {
        /// <summary>
        /// Class encapsulating a objectSelection
        /// </summary>
        public partial class ObjectSelection : System.IDisposable
        {
            /// <summary>
            /// Observer connected to the native selection. It stays null until a handler is added
            /// to one of the events.
            /// </summary>
            unsafe private objectSelectionObserver* mpObserver;
            /// <summary>
            /// Native selection that the properties and Clear read or change. Each member checks it
            /// for null first.
            /// </summary>
            unsafe private objectSelection* mpSelection;

            public unsafe bool DisableChanges
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    // Reads bit 0 of the native bit field: a field of 3 reads as true and a field
                    // of 2 as false. With no native selection it reads as true.
                    return (mpSelection != null ? ((mpSelection->mBitField & (uint)1) != 0U) : true);
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    // Without a native selection the assignment has no effect, and the getter then
                    // keeps reporting true.
                    if (mpSelection != null)
                    {
                        // Only bit 0 is touched: setting ORs it in and clearing masks it out, so
                        // the other flags in the field are kept.
                        if (value)
                        {
                            mpSelection->mBitField |= 1;
                        }
                        else
                        {
                            mpSelection->mBitField &= ~(uint)1;
                        }
                    }
                }
            }

            public unsafe bool EnableSelectionChangedEvent
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    // Reads bit 1 inverted. A field of 2 gives 2>>1 = 1, ~1 & 1 = 0, so false; a
                    // field of 1 gives 1>>1 = 0, ~0 & 1 = 1, so true. With no native selection it
                    // reads as true.
                    return (mpSelection != null ? ((~(mpSelection->mBitField >> 1) & (uint)1) != 0U) : true);
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    if (mpSelection != null)
                    {
                        mpSelection->EnableSelectionChangedEvent(!value);
                    }
                }
            }

            public unsafe event ObjectAddedHandler ObjectAdded
            {
                add
                {
                    // Only when no observer exists yet. Later subscriptions to any of the four
                    // events skip this step while mpObserver stays set.
                    if (mpObserver == null)
                    {
                        setupObserver();
                    }

                    mpObjectAdded = (ObjectAddedHandler)Delegate.Combine(mpObjectAdded, value);
                }
                remove
                {
                    mpObjectAdded = (ObjectAddedHandler)Delegate.Remove(mpObjectAdded, value);

                    // Delegate.Remove yields null once the last handler is gone, and only that
                    // case triggers the observer check.
                    if (mpObjectAdded == null)
                    {
                        checkObserverRequired();
                    }
                }
            }

            public void raise_ObjectAdded(Object pSender, Object pObj)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot cause a null invocation.
                ObjectAddedHandler ev = mpObjectAdded;

                if (ev != null)
                    ev(pSender, pObj);
            }

            public unsafe event ObjectRemovedHandler ObjectRemoved
            {
                add
                {
                    if (mpObserver == null)
                    {
                        setupObserver();
                    }

                    mpObjectRemoved = (ObjectRemovedHandler)Delegate.Combine(mpObjectRemoved, value);
                }
                remove
                {
                    mpObjectRemoved = (ObjectRemovedHandler)Delegate.Remove(mpObjectRemoved, value);

                    if (mpObjectRemoved == null)
                    {
                        checkObserverRequired();
                    }
                }
            }

            public void raise_ObjectRemoved(Object pSender, Object pObj)
            {
                ObjectRemovedHandler ev = mpObjectRemoved;

                if (ev != null)
                    ev(pSender, pObj);
            }

            public unsafe event ClearedHandler Cleared
            {
                add
                {
                    if (mpObserver == null)
                    {
                        setupObserver();
                    }

                    mpCleared = (ClearedHandler)Delegate.Combine(mpCleared, value);
                }
                remove
                {
                    mpCleared = (ClearedHandler)Delegate.Remove(mpCleared, value);

                    if (mpCleared == null)
                    {
                        checkObserverRequired();
                    }
                }
            }

            public void raise_Cleared(Object pSender)
            {
                ClearedHandler ev = mpCleared;

                if (ev != null)
                    ev(pSender);
            }

            public unsafe event ChangedHandler Changed
            {
                add
                {
                    if (mpObserver == null)
                    {
                        setupObserver();
                    }

                    mpChanged = (ChangedHandler)Delegate.Combine(mpChanged, value);
                }
                remove
                {
                    mpChanged = (ChangedHandler)Delegate.Remove(mpChanged, value);

                    if (mpChanged == null)
                    {
                        checkObserverRequired();
                    }
                }
            }

            public void raise_Changed(Object pSender)
            {
                ChangedHandler ev = mpChanged;

                if (ev != null)
                    ev(pSender);
            }

            public unsafe void Clear()
            {
                if (mpSelection != null)
                {
                    mpSelection->Clear();
                }
            }

            public unsafe uint Size
            {
                get
                {
                    // Number of entries in the native object vector, or 0 when no native selection
                    // is attached.
                    return (mpSelection != null ? ((mpSelection->mObjVec)).size() : 0);
                }
            }

            /// <summary>
            /// Handler lists behind the four events. Each is null while its event has no
            /// subscribers.
            /// </summary>
            private ObjectAddedHandler mpObjectAdded;
            private ObjectRemovedHandler mpObjectRemoved;
            private ClearedHandler mpCleared;
            private ChangedHandler mpChanged;

            /// <summary>
            /// Runs the disposing path, then suppresses finalization so the garbage collector does
            /// not repeat the cleanup.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);

                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize in case a finalizer has been
                // defined to prevent it from being called
                GC.SuppressFinalize(this);
            }
        }
    }
}
