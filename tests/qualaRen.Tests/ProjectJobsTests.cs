using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Commands;
using Xunit;

namespace qualaRen.Tests
{
    /// <summary>
    /// Projects, parts and the edit basics, run from the entries of the started form.
    /// </summary>
    public class ProjectJobsTests
    {
        private static string Tetrahedron
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ProjectJobsTests).Assembly.Location), "Data", "tetrahedron.stl"); }
        }

        private static string Folder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "qualaRen.Tests", name);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The form as Main starts it, on the shipped configuration database (the tests run from
        /// their own bin folder, beside which the default database folder is empty).
        /// </summary>
        private static fmHyperDentForm Start(params string[] args)
        {
            string db = "-configdbpath:" + Path.Combine(ProgramStart.RootFolder, "config", "Database");
            return ProgramStart.ShowForm(new[] { "-ns", db }.Concat(args).ToArray());
        }

        /// <summary>The main menu entry of a command, updated as the opened menu updates it.</summary>
        private static ToolStripItem MenuEntry(fmHyperDentForm form, string command)
        {
            form.UIBuilder.UpdateMenuStrip(valneVex.Globals.GetCommandContext(), form.MainMenuStrip);
            return Entry(form.MainMenuStrip.Items, command);
        }

        /// <summary>The entry the form built for a command, searched through the items and their submenus.</summary>
        private static ToolStripItem Entry(ToolStripItemCollection items, string command)
        {
            foreach (ToolStripItem item in items)
            {
                CommandEntry entry = item.Tag as CommandEntry;
                if (entry != null && entry.CmdType != null && entry.CmdType.Name == command)
                    return item;
                ToolStripDropDownItem drop = item as ToolStripDropDownItem;
                if (drop != null)
                {
                    ToolStripItem found = Entry(drop.DropDownItems, command);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>Clicks the main menu entry of a command, as the user does.</summary>
        private static void Click(fmHyperDentForm form, string command)
        {
            ToolStripItem item = MenuEntry(form, command);
            Assert.True(item != null, command + " is in the main menu");
            Assert.True(item.Enabled, command + " is enabled");
            item.PerformClick();
            Application.DoEvents();
        }

        private static readonly List<Form> sAnswered = new List<Form>();

        /// <summary>Answers the next modal dialog that opens (the handler runs once, from a timer).</summary>
        private static void OnDialog(Action<Form> answer)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !sAnswered.Contains(f));
                if (dialog == null)
                    return;
                sAnswered.Add(dialog);
                timer.Stop();
                timer.Dispose();
                try
                {
                    answer(dialog);
                }
                finally
                {
                    if (dialog.Visible && dialog.DialogResult == DialogResult.None)
                        dialog.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        /// <summary>Answers an open or save dialog with a file: the name typed into its name field, then accepted.</summary>
        private static void AnswerFileDialog(string file)
        {
            OnDialog(dialog => FillFileDialog(dialog, file));
        }

        private static void FillFileDialog(Form dialog, string file)
        {
            Control list = Controls(dialog).FirstOrDefault(c => c.GetType().Name == "FileListPanel");
            Control name = list != null ? Controls(list).First(c => c is TextBox && c.Parent is TableLayoutPanel)
                : Controls(dialog).First(c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = file;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                    yield return child;
            }
        }

        /// <summary>Runs the form's events until the condition holds (at most a few seconds).</summary>
        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
                Application.DoEvents();
        }

        /// <summary>Sends a mouse event to the 3D view as Windows Forms raises it.</summary>
        private static void Mouse(Control view, string what, MouseButtons button, int x, int y)
        {
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(view, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>A milling project with the shipped blank type and one part.</summary>
        private static void BlankWithPart(fmHyperDentForm form)
        {
            CommandContext cc = valneVex.Globals.GetCommandContext();
            BlankType type = new BlankTypeSet().GetAll(form.Model)[0];
            CommandHandler.GetInstance().CommandExe(new qualaRen.Commands.LoadBlank(1, 1, 1, type, "B-1"));
            Assert.NotNull(form.Model.GetBlank());
            form.Model.AddPart(new Part(Tetrahedron));
        }

        /// <summary>
        /// A new project of each kind from the File menu gets its own operation tool bar; closing
        /// the project starts an empty milling project with nothing selected.
        /// </summary>
        [Fact]
        public void NewProjectsOfEachKindAndClose()
        {
            using (fmHyperDentForm form = Start())
            {
                DomainModel first = form.Model;
                Click(form, "ProjectNew_LaserSintering");
                Assert.NotSame(first, form.Model);
                Assert.Equal(ProjectType.LaserSintering, form.Model.GetProjectType());
                Assert.NotNull(Entry(form.OperationToolBar().Items, "CalculateLSProcess"));
                Click(form, "ProjectNew_Hybrid");
                Assert.Equal(ProjectType.Hybrid, form.Model.GetProjectType());
                valneVex.Globals.GetCommandContext().Handler.SelectObject(form.Model.AddPart(new Part(Tetrahedron)));
                Click(form, "ProjectClose");
                Assert.Empty(valneVex.Globals.GetCommandContext().Selection.GetObjects());
                Assert.Equal(ProjectType.Milling, form.Model.GetProjectType());
                Assert.Empty(form.Model.GetParts());
                Assert.Null(Entry(form.OperationToolBar().Items, "CalculateLSProcess"));
                form.Close();
            }
        }

        /// <summary>
        /// Save as, save and save a copy from the File menu, then open the copy; a project given
        /// on the command line is loaded by the form's timer.
        /// </summary>
        [Fact]
        public void SaveAsSaveCopyAndOpenProject()
        {
            string dir = Folder("projects");
            string first = Path.Combine(dir, "first.hdproj");
            string copy = Path.Combine(dir, "copy.hdprojz");
            using (fmHyperDentForm form = Start())
            {
                BlankWithPart(form);
                AnswerFileDialog(first);
                Click(form, "SaveProjectAs");
                Assert.True(File.Exists(first));
                Assert.Equal(first, form.mModelDatabase.Filename);

                form.Model.AddPart(new Part(Tetrahedron));
                Click(form, "SaveProject");
                AnswerFileDialog(copy);
                Click(form, "SaveProjectCopy");
                Assert.True(File.Exists(copy));
                Assert.Equal(first, form.mModelDatabase.Filename);

                Click(form, "ProjectClose");
                Assert.Null(form.Model.GetBlank());
                AnswerFileDialog(copy);
                Click(form, "ProjectOpen");
                Assert.Equal("B-1", form.Model.GetBlank().Name);
                Assert.Equal(2, form.Model.GetParts().Length);
                form.Close();
            }
            using (fmHyperDentForm form = Start(first))
            {
                WaitFor(() => form.Model.GetParts().Length > 0);
                Assert.Equal(2, form.Model.GetParts().Length);
                form.Close();
            }
        }

        /// <summary>
        /// Opening a project from the saved blanks is licensed (the blank administration,
        /// cl("")): ProjectOpen shows the plain file dialog while the licence is refused, so the
        /// test opens the saved-blank dialog ProjectOpen would show, on a copy of the shipped
        /// database (the saved blanks are listed there).
        /// </summary>
        [Fact]
        public void SavedBlankDialogOpensTheSavedProject()
        {
            string dir = Folder("savedblanks");
            string db = Path.Combine(dir, "Database");
            Directory.CreateDirectory(db);
            foreach (string file in Directory.GetFiles(Path.Combine(ProgramStart.RootFolder, "config", "Database")))
                File.Copy(file, Path.Combine(db, Path.GetFileName(file)));
            string project = Path.Combine(dir, "saved.hdprojz");
            using (fmHyperDentForm form = Start("-configdbpath:" + db))
            {
                BlankWithPart(form);
                AppGlobals.Instance().SetValue("savedBlank_Activate", true);
                try
                {
                    AnswerFileDialog(project);
                    Click(form, "SaveProjectAs");
                }
                finally
                {
                    AppGlobals.Instance().SetValue("savedBlank_Activate", false);
                }
                Click(form, "ProjectClose");
                Assert.Null(form.Model.GetBlank());

                using (OpenBlankDialog dialog = new OpenBlankDialog(form.Model, OpenBlankDialog.LoadMode.LoadProject))
                {
                    OnDialog(shown =>
                    {
                        DataGridView grid = Controls(shown).OfType<DataGridView>().First();
                        grid.Rows[0].Selected = true;
                        ((Button)shown.AcceptButton).PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog(form));
                }
                Assert.Equal("B-1", form.Model.GetBlank().Name);
                Assert.Single(form.Model.GetParts());
                form.Close();
            }
            // The setting outlives the run: it goes back to the shipped database.
            AppGlobals.Instance().SetValue("configdbpath", Path.Combine(ProgramStart.RootFolder, "config", "Database"));
        }

        /// <summary>
        /// Parts come from a macro given on the command line, from the Add object dialog and from
        /// a file dropped on the 3D view; the part the user added is selected.
        /// </summary>
        [Fact]
        public void PartsAddedByMacroDialogAndDrop()
        {
            string macro = Path.Combine(Folder("macro"), "load.hdmacro");
            File.WriteAllText(macro, "<camorder><loadparts><file>" + Tetrahedron + "</file></loadparts></camorder>");
            using (fmHyperDentForm form = Start(macro))
            {
                WaitFor(() => form.Model.GetParts().Length == 1);
                Assert.Single(form.Model.GetParts());

                AnswerFileDialog(Tetrahedron);
                Click(form, "ShowOpenPartDialog");
                CommandContext cc = valneVex.Globals.GetCommandContext();
                Assert.Equal(2, form.Model.GetParts().Length);
                Assert.Same(form.Model.GetParts()[1], cc.Selection.GetObjects()[0]);

                DataObject data = new DataObject(DataFormats.FileDrop, new[] { Tetrahedron });
                Point centre = cc.ModelView.PointToScreen(new Point(cc.ModelView.Width / 2, cc.ModelView.Height / 2));
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(cc.ModelView, new object[] { new DragEventArgs(data, 0, centre.X, centre.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
                NestedPart[] parts = form.Model.GetParts();
                Assert.Equal(3, parts.Length);
                Assert.Same(parts[2], cc.Selection.GetObjects()[0]);
                form.Close();
            }
        }

        /// <summary>
        /// The load wizard is licensed ("loadwiz"): a dropped part never starts it while the
        /// licence is refused, so the test starts the wizard as ObjectDropped does past that check.
        /// </summary>
        [Fact]
        public void LoadWizardLeadsToTheConfiguredStep()
        {
            using (fmHyperDentForm form = Start())
            {
                CommandContext cc = valneVex.Globals.GetCommandContext();
                Assert.False(form.LoadObjectWizard.LoadInWizardMode);
                BlankWithPart(form);
                cc.Handler.SelectObject(form.Model.GetParts()[0]);
                AppGlobals.Instance().SetValue("adjustdirection", 2);
                try
                {
                    form.LoadObjectWizard.CallLoadObjectWizard();
                }
                finally
                {
                    AppGlobals.Instance().SetValue("adjustdirection", 0);
                }
                Assert.IsType<OperationMillingDirectionPanel>(form.OperationWindow.Panel);
                Assert.True(cc.Selection.DisableChanges);
                form.OperationWindow.Hide();
                form.LoadObjectWizard.LoadObjectWizardEnd();
                Assert.False(cc.Selection.DisableChanges);
                form.Close();
            }
        }

        /// <summary>
        /// Part type, lock, exchange, messages, delete and the clean-up of the part tracking from
        /// the Part and Extras menus; code protection stays refused (licence).
        /// </summary>
        [Fact]
        public void PartAdministration()
        {
            string dir = Folder("admin");
            string partFile = Path.Combine(dir, "crown.stl");
            string other = Path.Combine(dir, "other.stl");
            File.Copy(Tetrahedron, partFile);
            File.Copy(Tetrahedron, other);
            using (fmHyperDentForm form = Start())
            {
                CommandContext cc = valneVex.Globals.GetCommandContext();
                BlankWithPart(form);
                NestedPart part = form.Model.AddPart(new Part(partFile));
                CommandHandler.GetInstance().CommandExe(new qualaRen.Commands.SaveProject { SaveName = Path.Combine(dir, "admin.hdproj") });
                Assert.Equal(new[] { "B-1" }, form.PartManager.GetPartNestingBlankNames(partFile));
                cc.Handler.SelectObject(part);

                IPartType chosen = null;
                OnDialog(dialog =>
                {
                    qualaRen.Dialogs.Object.ObjectTypeListView list = Controls(dialog).OfType<qualaRen.Dialogs.Object.ObjectTypeListView>().First();
                    int index = Array.FindIndex(list.AllPartTypes, t => !t.EqualsPartType(part.Part.Type));
                    list.SetSelectedIndex(index);
                    chosen = list.AllPartTypes[index];
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                Click(form, "ChangePartType");
                Assert.True(chosen.EqualsPartType(part.Part.Type));

                Click(form, "SetPartLock");
                Assert.True(part.GetUserLocked());
                Click(form, "SetPartLock");
                Assert.False(part.GetUserLocked());
                Assert.False(MenuEntry(form, "SetCodeProtection").Enabled);

                part.NestingTransformation = Sylenix.Geo.Matrix3d.CreateMoveMatrix(new Sylenix.Geo.Vector3d(1, 2, 3));
                AnswerFileDialog(other);
                Click(form, "ExchangePart");
                NestedPart exchanged = (NestedPart)cc.Selection.GetObjects()[0];
                Assert.True(part.IsDeleted());
                Assert.Equal("other", Path.GetFileNameWithoutExtension(exchanged.Part.ModelFilename));
                Assert.Equal(part.NestingTransformation.ToString(), exchanged.NestingTransformation.ToString());

                WeifenLuo.WinFormsUI.Docking.DockContent messages = form.MainDockPanel.Contents.Cast<WeifenLuo.WinFormsUI.Docking.DockContent>()
                    .Single(c => c.Name == typeof(PartMessageDataGridView).ToString());
                messages.Hide();
                exchanged.NestingTransformation = Sylenix.Geo.Matrix3d.CreateMoveMatrix(new Sylenix.Geo.Vector3d(500, 0, 0));
                Click(form, "ShowPartMessages");
                Assert.True(messages.Visible);
                Assert.Single(Controls(messages).OfType<PartMessageDataGridView>().Single().ObjectListView.Items.Cast<ListViewItem>());

                Click(form, "DeletePart");
                Assert.Single(form.Model.GetParts());

                File.Delete(partFile);
                Click(form, "PartAdminCleanUp");
                Assert.Empty(form.PartManager.GetPartNestingBlankNames(partFile));
                form.Close();
            }
        }

        /// <summary>
        /// A part saved as a part file and exported by a script comes back by the Add object
        /// dialog; a code-protected part may not be exported.
        /// </summary>
        [Fact]
        public void PartSavedExportedAndAddedAgain()
        {
            string dir = Folder("savepart");
            string saved = Path.Combine(dir, "saved.hdpart");
            string script = Path.Combine(dir, "export.fmscr");
            string exported = Path.Combine(dir, "exported");
            File.WriteAllText(script, "# part and its mesh\n[BlankName]_[PartName].stl\n[PartName].hdpartz\n");
            Directory.CreateDirectory(exported);
            using (fmHyperDentForm form = Start())
            {
                CommandContext cc = valneVex.Globals.GetCommandContext();
                BlankWithPart(form);
                NestedPart part = form.Model.GetParts()[0];
                cc.Handler.SelectObject(part);

                AnswerFileDialog(saved);
                Click(form, "SavePart");
                Assert.True(File.Exists(saved));

                AppGlobals.Instance().SetValue("lastUsedExportPartFolder", exported);
                OnDialog(dialog =>
                {
                    FillFileDialog(dialog, script);
                    OnDialog(folders => ((Button)folders.AcceptButton).PerformClick());
                });
                Click(form, "ExportPart");
                Assert.True(File.Exists(Path.Combine(exported, "B-1_" + part.Part.Name + ".stl")));
                Assert.True(File.Exists(Path.Combine(exported, part.Part.Name + ".hdpartz")));
                part.Part.SetCodeProtection("C-1", 7);
                Assert.False(MenuEntry(form, "ExportPart").Enabled);

                AnswerFileDialog(saved);
                Click(form, "ShowOpenPartDialog");
                NestedPart again = form.Model.GetParts()[1];
                Assert.Equal(part.Part.Name, again.Part.Name);
                Assert.Equal(part.Part.Mesh.NrOfPatches, again.Part.Mesh.NrOfPatches);
                form.Close();
            }
        }

        /// <summary>
        /// Selection, zoom, hide and show, delete with undo and redo, and the edit panel of the
        /// selection, from the View and Edit menus.
        /// </summary>
        [Fact]
        public void ViewAndEditBasics()
        {
            using (fmHyperDentForm form = Start())
            {
                CommandContext cc = valneVex.Globals.GetCommandContext();
                Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)cc.Scene;
                BlankWithPart(form);
                NestedPart left = form.Model.GetParts()[0];
                NestedPart right = form.Model.AddPart(new Part(Tetrahedron));
                right.NestingTransformation = Sylenix.Geo.Matrix3d.CreateMoveMatrix(new Sylenix.Geo.Vector3d(30, 0, 0));

                ObjectSelection chosen = new ObjectSelection();
                chosen.Add(right);
                form.CommandExe(new qualaRen.Commands.SetSelection { Selection = chosen });
                Assert.Same(right, cc.Selection.GetObjects().Single());

                Click(form, "ZoomSelected");
                Assert.Equal(right.BoundingBox.Minimum.X + right.BoundingBox.Maximum.X, 2 * scene.CurrentViewCentre().X, 6);
                Click(form, "ZoomAll");
                Assert.True(scene.CurrentViewCentre().X < right.BoundingBox.Minimum.X);
                Sylenix.Geo.Point3d centre = scene.CurrentViewCentre();
                Click(form, "ZoomWindow");
                Control view = cc.ModelView.Handler.GrControl;
                Mouse(view, "Down", MouseButtons.Left, 10, 10);
                Mouse(view, "Move", MouseButtons.Left, 60, 50);
                Mouse(view, "Up", MouseButtons.Left, 60, 50);
                Mouse(view, "Up", MouseButtons.Right, 60, 50);
                Assert.Null(CommandHandler.GetInstance().CurrentCommand);
                Assert.NotEqual(centre.ToString(), scene.CurrentViewCentre().ToString());

                Click(form, "HideAllExceptSelected");
                Assert.False(scene.IsShown(left));
                Assert.True(scene.IsShown(right));
                Click(form, "HideSelected");
                Assert.False(scene.IsShown(right));
                Assert.Empty(cc.Selection.GetObjects());
                Click(form, "ShowAll");
                Assert.True(scene.IsShown(left) && scene.IsShown(right));

                form.CommandExe(new qualaRen.Commands.SetSelection { Selection = chosen });
                Click(form, "DeleteSelection");
                Assert.True(right.IsDeleted());
                Click(form, "Undo");
                Assert.False(right.IsDeleted());
                Click(form, "Redo");
                Assert.True(right.IsDeleted());

                SinterPin pin = left.CreateSinterPin(left.BoundingBox.Maximum, 1.0, 0.0);
                cc.Handler.SelectObject(pin);
                Click(form, "ShowSelectionEditPanel");
                Assert.IsType<OperationSinteringPinEditPanel>(form.OperationWindow.Panel);
                form.OperationWindow.Hide();
                Assert.Null(CommandHandler.GetInstance().CurrentCommand);
                form.CloseFormImmediately();
            }
        }
    }
}
