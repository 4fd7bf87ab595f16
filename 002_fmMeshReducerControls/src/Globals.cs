using System.Text;
using landaRex;
using zalviNor.Utilities;

namespace fmMeshReducer
{
    /// <summary>
    /// Global settings of the mesh reducer. It lives in the control library, so that its page
    /// (namespace fmMeshReducer.Controls) finds it under the plain name Globals.
    /// </summary>
    public class Globals : zalviNor.Globals
    {
        private static string mInitFilePath = string.Empty;

        /// <summary>
        /// The model the reducer opens at start (the program's "-path:" argument); the page
        /// loads it when it is created.
        /// </summary>
        public static string InitFilePath
        {
            get { return mInitFilePath; }
            set { mInitFilePath = value; }
        }

        /// <summary>
        /// The file dialog filter of the meshes the reducer reads and writes (STL).
        /// </summary>
        public static string PartFileFilter()
        {
            StringBuilder filter = new StringBuilder();
            StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_stl", "Model files"), "*.stl");
            return filter.ToString();
        }
    }
}
