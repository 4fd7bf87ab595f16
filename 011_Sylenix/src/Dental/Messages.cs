using System;
using System.Collections.Generic;
using Sylenix.Utils;

namespace Sylenix.Dental
{
  public partial class ObjectMessageItem 
  {
    private LocString mLoc;
    private MessageSeverity mSev;

    public LocString Message { get { return mLoc; } }
    public MessageSeverity Severtiy { get { return mSev; } }
  }
  
  /// <summary>
  /// This class implements a unmanaged iterator, which is exposed by an .Net style enumerator so
  /// that it can be used in a foreach loop.
  /// </summary>
  public partial class ObjectMessagesEnumerator : IEnumerator<ObjectMessageItem>
  {
    private unsafe fmdental.objectMessages* mpMessages;
    private unsafe fmdental.const_objectMessagesIterator* mpIt;
    private ObjectMessageItem mCurrent;
    
    #region IEnumerator<ObjectMessageItem> Members

    public ObjectMessageItem Current
    {
      get { return mCurrent; }
    }

    #endregion

    #region IEnumerator Members

    object System.Collections.IEnumerator.Current
    {
      get { return mCurrent; }
    }

    /// <summary>
    /// The native iterator is copied into a temporary allocation, released, and the pointer
    /// cleared, so Reset can be called repeatedly.
    /// </summary>
    public unsafe void Reset()
    {
      if (mpIt != null)
      {
        using (TemporaryAllocation<fm.constIterator<fmdental.objectMessageItem> > tmp = new TemporaryAllocation<fm.constIterator<fmdental.objectMessageItem> >(*mpIt))
        {
          fmdental.const_objectMessagesIterator.Releaser(tmp.Instance);
        };
      }
      mpIt = null;
    }

    #endregion

    #region  IDisposable Members

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }

  /// <summary>
  /// This class presents a simple interface to an objectMessages instance and an enumerator
  /// that iterates over an unmanaged list of messages.
  /// Messages are sent by objects giving feedback about stuff it can't handle itself.
  /// For example:
  /// Can't build the crown because the distance between the hexes is too small.
  /// Because this is only one object (a crown) there's only a simple message for it now.
  /// Different messages can be checked using the specific types.
  /// If an object may send subsequent messages, this is done by simply putting another (or another)
  /// message into the objectMessages item. These messages can be queried by the iterator interface.
  /// 
  /// Messages might be of different urgency, do not just show them, but check as well...
  /// </summary>
  public partial class ObjectMessages : WrappedUnmanaged, IEnumerable<ObjectMessageItem>
  {
    #region notifications
    private unsafe objectMessagesObserver* mpObserver;

    private MessagesChangedHandler mpMessagesChanged = null;

    /// <summary>
    /// The observer is set up on the first subscription and rechecked once no handlers remain.
    /// </summary>
    public unsafe event MessagesChangedHandler MessagesChanged
    {
      add
      {
        if (mpObserver == null)
          setupObserver();
        mpMessagesChanged += value;
      }

      remove
      {
        mpMessagesChanged -= value;
        if (mpMessagesChanged == null)
          checkObserverRequired();
      }
    }

    public void raise_MessagesChanged(object pSender)
    {
      if (mpMessagesChanged != null)
        mpMessagesChanged(pSender);
    }
    #endregion

    #region pointer handling
    /// <summary>
    /// Corrupted-state exceptions from native code are allowed to be caught here; each path still
    /// runs base disposal in finally.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool bDisposing)
    {
      if (bDisposing)
      {
        try
        {
          destroyInstance();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        // The finalizer path calls finalizeInstance rather than destroyInstance.
        try
        {
          finalizeInstance();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
    #endregion
  }
}
