/*
 * Hands a command's result to a waiting thread. SetResult stores it, and CommandEnded then writes
 * its XML text into the shared RequestResult under that object's lock and wakes every thread
 * waiting on it.
 */
using System;
using System.Threading;

using valneVex.Commands;

namespace qualaRen
{
    public class PulseResultSink : ICommandResultSink
    {
        RequestResult mRequestResult;
        ICommandResult mResult;

        public PulseResultSink(RequestResult requestResult)
        {
            mRequestResult = requestResult;
        }

        #region CommandResultSink methods
        //sets the result into field to retrieve
        public void SetResult(ICommandResult result)
        {
            mResult = result;    
        }
        //called when command is finished at end execute
        public void CommandEnded()
        {
            Monitor.Enter(mRequestResult);
            // A null result, as when SetResult was never called, yields an empty string.
            mRequestResult.String = mResult != null ? mResult.ToXMLInfo() : "";
            // Monitor.PulseAll must be called while the lock is held, and waiters resume only
            // after Exit.
            Monitor.PulseAll(mRequestResult);
            Monitor.Exit(mRequestResult);
        }
        #endregion
    }
}
