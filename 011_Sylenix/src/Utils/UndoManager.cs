using System;
using System.Collections.Generic;

namespace Sylenix.Utils
{
    /// <summary>
    /// The undo history of a domain model. Changes the model's objects make while a transaction
    /// is open (StartTransaction) are recorded as undo/redo steps; CommitTransaction keeps them
    /// as one undo step, RollbackTransaction reverts them at once. Transactions nest: only the
    /// outermost commit makes an undo step. Undo reverts the last step, Redo applies it again; a
    /// new step clears the redo steps. At most MaxNumberOfUndoSteps steps are kept.
    /// </summary>
    public class UndoManager
    {
        private class Step
        {
            public Action Undo;
            public Action Redo;
        }

        // The managers with an open transaction, the innermost last: changes go to that one.
        [ThreadStatic]
        private static List<UndoManager> sOpen;
        // Set while steps are replayed, so the replayed changes are not recorded again.
        [ThreadStatic]
        private static bool sReplaying;

        private readonly List<List<Step>> mUndoSteps = new List<List<Step>>();
        private readonly List<List<Step>> mRedoSteps = new List<List<Step>>();
        private List<Step> mCurrent;
        // Where each open (nested) transaction started in mCurrent.
        private readonly List<int> mStarts = new List<int>();
        private uint mMaxSteps = 20;

        public UndoManager()
        {
        }

        public uint MaxNumberOfUndoSteps
        {
            get { return mMaxSteps; }
            set
            {
                mMaxSteps = value;
                trim();
            }
        }

        public bool InTransaction
        {
            get { return mStarts.Count > 0; }
        }

        public void StartTransaction()
        {
            if (mStarts.Count == 0)
            {
                mCurrent = new List<Step>();
                if (sOpen == null)
                    sOpen = new List<UndoManager>();
                sOpen.Add(this);
            }
            mStarts.Add(mCurrent.Count);
        }

        public void CommitTransaction()
        {
            if (mStarts.Count == 0)
                return;
            mStarts.RemoveAt(mStarts.Count - 1);
            if (mStarts.Count > 0)
                return;
            close();
            if (mCurrent.Count > 0)
            {
                mUndoSteps.Add(mCurrent);
                mRedoSteps.Clear();
                trim();
            }
            mCurrent = null;
        }

        /// <summary>
        /// Reverts the changes made since the matching StartTransaction.
        /// </summary>
        public void RollbackTransaction()
        {
            if (mStarts.Count == 0)
                return;
            int start = mStarts[mStarts.Count - 1];
            mStarts.RemoveAt(mStarts.Count - 1);
            List<Step> reverted = mCurrent.GetRange(start, mCurrent.Count - start);
            mCurrent.RemoveRange(start, mCurrent.Count - start);
            if (mStarts.Count == 0)
            {
                close();
                mCurrent = null;
            }
            replay(reverted, true);
        }

        public bool CanUndo()
        {
            return mUndoSteps.Count > 0;
        }

        public bool CanRedo()
        {
            return mRedoSteps.Count > 0;
        }

        public void Undo()
        {
            if (mUndoSteps.Count == 0 || InTransaction)
                return;
            List<Step> step = mUndoSteps[mUndoSteps.Count - 1];
            mUndoSteps.RemoveAt(mUndoSteps.Count - 1);
            replay(step, true);
            mRedoSteps.Add(step);
        }

        public void Redo()
        {
            if (mRedoSteps.Count == 0 || InTransaction)
                return;
            List<Step> step = mRedoSteps[mRedoSteps.Count - 1];
            mRedoSteps.RemoveAt(mRedoSteps.Count - 1);
            replay(step, false);
            mUndoSteps.Add(step);
        }

        /// <summary>
        /// Forgets the undo and redo steps (after the model was saved or replaced).
        /// </summary>
        public void ClearTransactions()
        {
            mUndoSteps.Clear();
            mRedoSteps.Clear();
        }

        /// <summary>
        /// Records a change of a domain object in the innermost open transaction on this thread;
        /// outside transactions (and while steps are replayed) changes are not recorded.
        /// </summary>
        public static void Record(Action undo, Action redo)
        {
            if (sReplaying || sOpen == null || sOpen.Count == 0)
                return;
            UndoManager m = sOpen[sOpen.Count - 1];
            m.mCurrent.Add(new Step { Undo = undo, Redo = redo });
        }

        /// <summary>
        /// Sets a value through its setter and records the change when it differs.
        /// </summary>
        public static void Change<T>(T oldValue, T newValue, Action<T> set)
        {
            if (Equals(oldValue, newValue))
                return;
            set(newValue);
            Record(() => set(oldValue), () => set(newValue));
        }

        private void close()
        {
            if (sOpen != null)
                sOpen.Remove(this);
        }

        private void trim()
        {
            while (mUndoSteps.Count > 0 && mUndoSteps.Count > mMaxSteps)
                mUndoSteps.RemoveAt(0);
        }

        private static void replay(List<Step> step, bool undo)
        {
            bool was = sReplaying;
            sReplaying = true;
            try
            {
                if (undo)
                    for (int i = step.Count - 1; i >= 0; i--)
                        step[i].Undo();
                else
                    foreach (Step c in step)
                        c.Redo();
            }
            finally
            {
                sReplaying = was;
            }
        }
    }
}
