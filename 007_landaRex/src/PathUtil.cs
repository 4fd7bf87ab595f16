/*
 * Resolves program-relative resource paths and loads bitmaps, icons and cursors from them, and
 * checks folder and file access rules for the current Windows user. The loaders turn a relative
 * folder and file name into an absolute path through GetAbsolutePath, which yields an empty string
 * when the file is missing. Each loader then falls back to null, a question-mark icon or the
 * default cursor. The permission checks read each item's access-control list and feed the folder
 * copy routine, which copies only what it can read and never overwrites a file.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;

namespace landaRex
{
    public class PathUtil
    {
        /// <summary>
        /// The cursor folder relative to the program file, as the commands pass it to GetCursor.
        /// </summary>
        public static string Path2BasePath = "..\\..\\config\\Cursors\\";

        /// <summary>
        /// Builds a path from fromDirectory to toPath out of "..". For example, "C:\a\b" to
        /// "C:\a\c\d.txt" splits into ["C:","a","b"] and ["C:","a","c","d.txt"], so the last common
        /// index is 1. That adds one ".." for "b", then "c" and "d.txt", giving "..\c\d.txt".
        /// </summary>
        public static string  RelativePathTo(string fromDirectory, string toPath) 
        {
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");
            if (toPath == null)
                throw new ArgumentNullException("toPath");
            // Roots are compared only when both paths are rooted, and case is ignored, so "c:\"
            // and "C:\" count as the same root.
            bool isRooted = (Path.IsPathRooted(fromDirectory) 
                             && Path.IsPathRooted(toPath));
            if (isRooted) 
                {
                bool isDifferentRoot = (string.Compare(Path.GetPathRoot(
                    fromDirectory), Path.GetPathRoot(toPath), true) != 0);
                if (isDifferentRoot) 
                    return toPath;
                }
            StringCollection relativePath = new StringCollection();
            // Only DirectorySeparatorChar splits segments, so a '/' stays inside a segment and
            // makes that segment differ from its counterpart.
            string[] fromDirectories = fromDirectory.Split(
                                            Path.DirectorySeparatorChar);
            string[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);
            int length = Math.Min(fromDirectories.Length, 
                                    toDirectories.Length);
            int lastCommonRoot = -1;
            // find common root 
            for (int x = 0; x < length; x++) 
            {
                if (String.Compare(fromDirectories[x], 
                            toDirectories[x], true) != 0)
                    break;
                lastCommonRoot = x;
            }
            // With no common first segment, no relative form exists and toPath is returned
            // unchanged.
            if (lastCommonRoot == -1)
                return toPath;
            // add relative folders in from path
            for (int x = lastCommonRoot+1; x < fromDirectories.Length; x++)
                if (fromDirectories[x].Length > 0)
                    relativePath.Add("..");
            // add to folders to path
            for (int x = lastCommonRoot+1; x < toDirectories.Length; x++)
                relativePath.Add(toDirectories[x]);
            // create relative path
            string[] relativePathArray = new string[relativePath.Count];
            relativePath.CopyTo(relativePathArray, 0);
            string result = string.Join(Path.DirectorySeparatorChar.ToString(),
                                        relativePathArray);
            return result;
        }
        /// <summary>
        /// Combines the executable's full file path with the relative folder, so the first ".." in
        /// applicRelativePath steps out of the file name itself. With Path2BasePath,
        /// "C:\app\bin\prog.exe" becomes "C:\app\config\Cursors\" plus fileName. fileName is
        /// appended by plain concatenation, so applicRelativePath must end with a separator. A
        /// missing file gives "", which every loader below tests for.
        /// </summary>
        public static string  GetAbsolutePath(string applicRelativePath, string fileName)
        {
            string absolutePath;

            absolutePath = Path.Combine(Application.ExecutablePath, applicRelativePath) + fileName;
            if (File.Exists(absolutePath) == true)
                return absolutePath;
            else
                return "";
        }

        /// <summary>
        /// Unlike GetAbsolutePath, this accepts folders as well as files and uses no separator
        /// concatenation. It returns "" when neither exists.
        /// </summary>
        public static string GetCombinedPath(string path1, string path2)
        {
            string combined_path;

            combined_path = Path.Combine(path1, path2);
            if (Directory.Exists(combined_path) == true || File.Exists(combined_path) == true)
                return combined_path;
            else
                return "";
        }

        /// <summary>
        /// Returns true only for a path that Path.GetFullPath leaves unchanged, meaning already
        /// absolute and normalized. "C:\a\..\b" becomes "C:\b" and returns false, as does any
        /// relative path. Null or malformed input throws inside the try and also yields false.
        /// </summary>
        public static bool IsPathValid(string path)
        {
            try
            {
                string fullPath = Path.GetFullPath(path);

                if (fullPath == path)
                    return true;
                else
                    return false;
            }
            catch
            { }

            return false;
        }

        public static string GetParentFolderPath(string path)
        {
            if (path == null || path.Equals(string.Empty))
                return string.Empty;

            // A relative path is resolved against the current directory before its parent is
            // taken.
            DirectoryInfo di = new DirectoryInfo(path);

            return di.Parent.FullName;
        }

        public static bool HasFolderReadPermission( string destDir)
        {
            return HasFolderPermission(destDir, FileSystemRights.Read);
        }

        public static bool HasFolderWritePermission(string destDir)
        {
            return HasFolderPermission(destDir, FileSystemRights.Modify);
        }

        /// <summary>
        /// Grants access only if at least one rule for the user or their groups allows every
        /// requested bit and no such rule denies any of them. Modify covers reading, writing and
        /// deleting, so a rule granting FullControl satisfies a Modify request while a Read-only
        /// rule does not.
        /// </summary>
        public static bool HasFolderPermission(string destDir, FileSystemRights fileSystemRights)
        {
            // Null, empty or nonexistent folders are rejected before any access list is read.
            if (destDir == null || destDir.Equals(string.Empty) || Directory.Exists(destDir) == false)
                return false;

            bool isAllow = false;
            bool isDeny = false;
            DirectorySecurity ds = null;
            try
            {
                ds = System.IO.Directory.GetAccessControl(destDir);
            }
            catch (PlatformNotSupportedException)
            {
                // Where the platform keeps no access-control lists, the file system itself decides
                // at access time.
                return true;
            }
            catch (Exception)
            {
                // Any other failure to read the list, such as being refused access to it, counts
                // as no permission.
                return false;
            }
            if (ds == null)
                return false;
            // Rules are read as SecurityIdentifier values, both explicit and inherited, so they
            // can be compared directly with the user's own SID and group SIDs below.
            AuthorizationRuleCollection acl = ds.GetAccessRules(true, true, typeof(SecurityIdentifier));
            if (acl == null)
                return false;

            // The identity is that of the running process, so the answer describes what this
            // program can do, not another account.
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            foreach (FileSystemAccessRule ace in acl)
            {
                if (!ace.IdentityReference.Equals(user.User) &&
                    (user.Groups == null || !user.Groups.Contains(ace.IdentityReference)))
                    continue;
                // A Deny rule counts if it denies any requested bit.
                if (ace.AccessControlType == AccessControlType.Deny && (fileSystemRights & ace.FileSystemRights) != 0)
                    isDeny = true;
                // An Allow rule counts only if it grants every requested bit, so a Read request needs all
                // Read bits and a Modify request needs all Modify bits in that one rule.
                if ((fileSystemRights & ace.FileSystemRights) == fileSystemRights)
                {
                    // Rules for the current user and its groups are checked, inherited ones included.
                    // One matching Deny anywhere makes the result false, whatever the order of the
                    // rules.
                    if (!isAllow && ace.AccessControlType == AccessControlType.Allow)
                    {
                        isAllow = true;
                        continue;
                    }
                    else if (!isDeny && ace.AccessControlType == AccessControlType.Deny)
                    {
                        isDeny = true;
                    }
                }
            }

            // No matching Allow also yields false, even when nothing denies.
            if (isAllow == true && isDeny == false)
                return true;
            else
                return false;
        }

        public static bool HasFileReadPermission(string destFile)
        {
            return HasFilePermission(destFile, FileSystemRights.Read);
        }

        public static bool HasFileWritePermission(string destFile)
        {
            return HasFilePermission(destFile, FileSystemRights.Modify);
        }

        /// <summary>
        /// Mirrors HasFolderPermission for a single existing file, with the same fallbacks: true
        /// where the platform has no access lists, and false on any other read error or a missing
        /// file.
        /// </summary>
        public static bool HasFilePermission(string destFile, FileSystemRights fileSystemRights)
        {
            if (destFile == null || destFile.Equals(string.Empty) || File.Exists(destFile) == false)
                return false;

            bool isAllow = false;
            bool isDeny = false;
            FileSecurity fs = null;
            try
            {
                fs = System.IO.File.GetAccessControl(destFile);
            }
            catch (PlatformNotSupportedException)
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            if (fs == null)
                return false;

            AuthorizationRuleCollection acl = fs.GetAccessRules(true, true, typeof(SecurityIdentifier));
            if (acl == null)
                return false;

            WindowsIdentity user = WindowsIdentity.GetCurrent();
            foreach (FileSystemAccessRule ace in acl)
            {
                // Rules for other identities are ignored, the same as for folders.
                if (!ace.IdentityReference.Equals(user.User) &&
                    (user.Groups == null || !user.Groups.Contains(ace.IdentityReference)))
                    continue;
                if (ace.AccessControlType == AccessControlType.Deny && (fileSystemRights & ace.FileSystemRights) != 0)
                    isDeny = true;
                // Same matching as in HasFolderPermission: a rule must grant every requested bit
                // before its Allow counts.
                if ((fileSystemRights & ace.FileSystemRights) == fileSystemRights)
                {
                    if (!isAllow && ace.AccessControlType == AccessControlType.Allow)
                    {
                        isAllow = true;
                        continue;
                    }
                    else if (!isDeny && ace.AccessControlType == AccessControlType.Deny)
                    {
                        isDeny = true;
                    }
                }
            }

            if (isAllow == true && isDeny == false)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copies files matching suffixFilter (a GetFiles search pattern such as "*.cur") from
        /// sourceDir into destDir, creating destDir when missing. Files already present at the
        /// target are left untouched, and unreadable files are skipped silently. Nothing happens
        /// when sourceDir is missing or unreadable.
        /// </summary>
        public static void CopyFilesDirToDir(
            string sourceDir, string destDir, string suffixFilter, SearchOption searchOption)
        {
            if (Directory.Exists(sourceDir) == true && HasFolderReadPermission(sourceDir) == true)
            {
                if (Directory.Exists(destDir) == false)
                    Directory.CreateDirectory(destDir);
                if (Directory.Exists(destDir) == true && HasFolderReadPermission(destDir) == true)
                {
                    foreach (string dirPath in Directory.GetFiles(
                        sourceDir, suffixFilter, searchOption))
                    {
                        // check permission

                        if (dirPath != null && File.Exists(dirPath) == true &&
                            HasFileReadPermission(dirPath) == true)
                        {
                            // The part of the path below sourceDir is placed under destDir, which mirrors
                            // subfolders under destDir when searchOption is AllDirectories.
                            string nf = Path.Combine(destDir, dirPath.Substring(sourceDir.Length).TrimStart(
                                Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                            if (File.Exists(nf) == false)
                            {
                                // The subfolder must exist before File.Copy, which does not create
                                // folders. Creating an existing folder does nothing.
                                Directory.CreateDirectory(Path.GetDirectoryName(nf));
                                File.Copy(dirPath, nf);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the file is not found, so callers must check before drawing. Loading
        /// of a found file is handed to ObjectCache.GetBitmap together with the transparency flag.
        /// </summary>
        public static Bitmap GetBitmap(string applicRelativePath, string imFileName, bool makeTransparent)
        {
            Bitmap bm = null;

            string path = GetAbsolutePath(applicRelativePath, imFileName);
            if (path != "")
            {
                bm = ObjectCache.GetBitmap(path, makeTransparent);
            }
            return bm;
        }

        public static Bitmap GetOptionalBitmap(string applicRelativePath, string imFileName, bool makeTransparent)
        {
            Bitmap bm = null;

            string path = GetAbsolutePath(applicRelativePath, imFileName);
            if (path != "")
            {
                bm = ObjectCache.GetBitmap(path, makeTransparent);
            }
            return bm;
        }

        /// <summary>
        /// A missing file gives the system question-mark icon instead of null. A found file is
        /// opened as a new Icon on each call.
        /// </summary>
        public static Icon GetIcon(string applicRelativePath, string imFileName)
        {
            Icon om = null;
            string path = GetAbsolutePath(applicRelativePath, imFileName);
            if (path != "")
            {
                om = new Icon(path);
            }
            else
            {
                om = SystemIcons.Question;
            }
            return om;
        }

        public static Cursor GetCursor(string applicRelativePath, string curFileName)
        {
            // GetAbsolutePath gives "" for a missing file, and File.Exists("") is false, so that
            // case falls back to the default arrow cursor.
            string combined_path = GetAbsolutePath(applicRelativePath, curFileName);
            if (File.Exists(combined_path) == false)
                return Cursors.Default;
            return ObjectCache.GetCursor(combined_path);
        }
    }
}
