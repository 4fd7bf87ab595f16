/*
 * Marks a scoped build mode. Start returns an object whose flag is already set and Dispose clears
 * it, so a using block bounds how long the mode lasts.
 */
using System;

namespace landaRex
{
    public class BuildModeUtil : IDisposable
    {
        private bool isBuildModeActive;
        public bool IsInBuildMode
        {
            get { return isBuildModeActive; }
            set { isBuildModeActive = value; }
        }

        public static BuildModeUtil Start()
        {
            BuildModeUtil bmu = new BuildModeUtil();
            bmu.IsInBuildMode = true;
            return bmu;
        }

        #region IDisposable Members

        public void Dispose()
        {
            isBuildModeActive = false;
        }

        #endregion
    }
}
