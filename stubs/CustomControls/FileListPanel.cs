// Stand-in for the CustomControls library (not served by NuGet): the file list of the open-file
// dialog (folder path, entries of the current filter, file name, filter choice, Open and Cancel).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomControls.OS;

namespace CustomControls.Controls
{
    internal class FileListPanel : Panel
    {
        readonly OpenFileDialogEx mOwner;
        readonly TextBox mPath = new TextBox();
        readonly ListView mList = new ListView();
        readonly TextBox mFileName = new TextBox();
        readonly ComboBox mFilter = new ComboBox();
        readonly List<string> mPatterns = new List<string>();
        string mFolder;

        public readonly Button OpenButton = new Button();
        public readonly Button CancelButton = new Button();

        public FileListPanel(OpenFileDialogEx owner)
        {
            mOwner = owner;
            OpenFileDialog dialog = owner.OpenDialog;

            Button up = new Button { Text = "..", Width = 30, Dock = DockStyle.Right };
            up.Click += delegate
            {
                DirectoryInfo parent = Directory.GetParent(mFolder);
                if (parent != null)
                    ShowFolder(parent.FullName);
            };
            mPath.Dock = DockStyle.Fill;
            mPath.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter && Directory.Exists(mPath.Text))
                {
                    e.SuppressKeyPress = true;
                    ShowFolder(Path.GetFullPath(mPath.Text));
                }
            };
            Panel top = new Panel { Dock = DockStyle.Top, Height = mPath.PreferredHeight + 6, Padding = new Padding(3) };
            top.Controls.Add(mPath);
            top.Controls.Add(up);

            mList.Dock = DockStyle.Fill;
            mList.View = owner.DefaultViewMode == FolderViewMode.List ? View.List
                : owner.DefaultViewMode == FolderViewMode.Icons ? View.LargeIcon : View.Details;
            mList.FullRowSelect = true;
            mList.HideSelection = false;
            mList.MultiSelect = dialog.Multiselect;
            mList.Columns.Add("Name", 250);
            mList.Columns.Add("Size", 80, HorizontalAlignment.Right);
            mList.Columns.Add("Modified", 130);
            mList.SelectedIndexChanged += List_SelectedIndexChanged;
            mList.ItemActivate += List_ItemActivate;

            string[] filter = string.IsNullOrEmpty(dialog.Filter) ? new[] { "All files", "*.*" } : dialog.Filter.Split('|');
            for (int i = 0; i + 1 < filter.Length; i += 2)
            {
                mFilter.Items.Add(filter[i]);
                mPatterns.Add(filter[i + 1]);
            }
            mFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            mFilter.SelectedIndex = Math.Max(0, Math.Min(dialog.FilterIndex, mFilter.Items.Count) - 1);
            mFilter.SelectedIndexChanged += delegate { ShowFolder(mFolder); };

            OpenButton.Text = "Open";
            OpenButton.Click += delegate { AcceptSelection(); };
            CancelButton.Text = "Cancel";
            CancelButton.DialogResult = DialogResult.Cancel;
            mFileName.Text = Path.GetFileName(dialog.FileName ?? string.Empty);

            TableLayoutPanel bottom = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 2, RowCount = 2, AutoSize = true };
            bottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            bottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            mFileName.Dock = DockStyle.Fill;
            mFilter.Dock = DockStyle.Fill;
            bottom.Controls.Add(mFileName, 0, 0);
            bottom.Controls.Add(OpenButton, 1, 0);
            bottom.Controls.Add(mFilter, 0, 1);
            bottom.Controls.Add(CancelButton, 1, 1);

            Controls.Add(mList);
            Controls.Add(top);
            Controls.Add(bottom);

            string start = dialog.InitialDirectory;
            if (string.IsNullOrEmpty(start) || !Directory.Exists(start))
            {
                string fromName = string.IsNullOrEmpty(dialog.FileName) ? null : Path.GetDirectoryName(dialog.FileName);
                start = !string.IsNullOrEmpty(fromName) && Directory.Exists(fromName) ? fromName : Directory.GetCurrentDirectory();
            }
            ShowFolder(Path.GetFullPath(start));
        }

        /// <summary>Lists the folders and the files of the chosen filter in the folder.</summary>
        void ShowFolder(string folder)
        {
            bool changed = mFolder != null && mFolder != folder;
            mFolder = folder;
            mPath.Text = folder;
            mList.BeginUpdate();
            mList.Items.Clear();
            try
            {
                foreach (string dir in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.CurrentCultureIgnoreCase))
                {
                    ListViewItem item = new ListViewItem("[" + Path.GetFileName(dir) + "]");
                    item.Tag = dir;
                    item.SubItems.Add(string.Empty);
                    item.SubItems.Add(Directory.GetLastWriteTime(dir).ToString("g"));
                    mList.Items.Add(item);
                }
                string patterns = mFilter.SelectedIndex >= 0 ? mPatterns[mFilter.SelectedIndex] : "*.*";
                SortedSet<string> files = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
                foreach (string pattern in patterns.Split(';'))
                    files.UnionWith(Directory.GetFiles(folder, pattern.Trim()));
                foreach (string file in files)
                {
                    FileInfo info = new FileInfo(file);
                    ListViewItem item = new ListViewItem(info.Name);
                    item.Tag = file;
                    item.SubItems.Add((info.Length / 1024 + 1) + " KB");
                    item.SubItems.Add(info.LastWriteTime.ToString("g"));
                    mList.Items.Add(item);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A folder that may not be read shows empty.
            }
            finally
            {
                mList.EndUpdate();
            }
            if (changed)
                mOwner.OnFolderNameChanged(folder);
        }

        void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> files = SelectedFiles();
            if (files.Count == 0)
                return;
            mFileName.Text = string.Join(" ", files.Select(f => files.Count > 1 ? "\"" + Path.GetFileName(f) + "\"" : Path.GetFileName(f)));
            mOwner.OnFileNameChanged(files[0]);
        }

        void List_ItemActivate(object sender, EventArgs e)
        {
            if (mList.SelectedItems.Count == 1 && Directory.Exists((string)mList.SelectedItems[0].Tag))
                ShowFolder((string)mList.SelectedItems[0].Tag);
            else
                AcceptSelection();
        }

        List<string> SelectedFiles()
        {
            List<string> files = new List<string>();
            foreach (ListViewItem item in mList.SelectedItems)
                if (File.Exists((string)item.Tag))
                    files.Add((string)item.Tag);
            return files;
        }

        /// <summary>Accepts the selected files, or the typed name (a folder name opens the folder).</summary>
        void AcceptSelection()
        {
            List<string> files = SelectedFiles();
            if (files.Count == 0 && mFileName.Text.Trim().Length > 0)
            {
                string typed = Path.Combine(mFolder, mFileName.Text.Trim().Trim('"'));
                if (Directory.Exists(typed))
                {
                    ShowFolder(Path.GetFullPath(typed));
                    return;
                }
                if (mOwner.OpenDialog.CheckFileExists && !File.Exists(typed))
                    return;
                files.Add(typed);
            }
            if (files.Count == 0)
                return;
            if (mOwner.Accept(files.ToArray(), mFilter.SelectedIndex + 1))
                FindForm().DialogResult = DialogResult.OK;
        }
    }
}
