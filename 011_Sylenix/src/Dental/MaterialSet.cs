/*
 * Holds a pointer to a native instance and drops it on disposal; the public Dispose releases it
 * and then suppresses finalization.
 */
using System;

namespace Sylenix.Dental
{
    public partial class MaterialSet: IDisposable
    {
        #region Native Method

        unsafe private veltezo.materialSet* mpInstance;

        #endregion
        #region Private Method

        #region Common

        unsafe private void ReleaseInstance()
        {

            // The null check makes repeated disposal harmless, so Module1.fuo runs once per held
            // pointer.
            if (mpInstance != null)
            {
                mpInstance = null;
                Module1.fuo();
            }
        }
        #endregion
        #endregion

        #region IDisposable

        protected virtual void Dispose(bool d)
        {
            // With d false, nothing is released.
            if (d)
                ReleaseInstance();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
