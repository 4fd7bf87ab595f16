/*
 * Drives the started main form through its menu entries to create, save, open and close projects,
 * to add, administer, export and delete parts, and to use the view and edit commands. Each test
 * starts a form, builds state through the model or through commands, and then checks the model,
 * the selection, the scene or the files written to disk. Folder gives a test an empty scratch
 * directory, and BlankWithPart gives it a milling project with blank "B-1" and one part, which
 * most tests start from. AppGlobals values set for a test are put back afterwards because they
 * outlive it. The tests run one after another, and each ends by closing or exiting its form.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Commands;
using qualaRen.Commands;
using Xunit;
using static qualaRen.Tests.FormDriver;

namespace qualaRen.Tests
{
    /// <summary>
    /// Projects, parts and the edit basics, run from the entries of the started form.
    /// </summary>
    public class ProjectJobsTests
    {
        /// <summary>
        /// Returns an empty folder under the temp path for the given name, so files left by an
        /// earlier run cannot make a later File.Exists check pass.
        /// </summary>
        private static string Folder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "qualaRen.Tests", name);
            // An existing folder is deleted with everything in it, then created again empty.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A milling project with the shipped blank type and one part.</summary>
        private static void BlankWithPart(fmHyperDentForm form)
        {
            CommandContext cc = valneVex.Globals.GetCommandContext();
            // The first blank type the set returns for this model. Indexing [0] throws if the set
            // is empty.
            BlankType type = new BlankTypeSet().GetAll(form.Model)[0];
            // The blank is loaded through the command handler, as a menu entry would load it. The
            // name "B-1" is what later tests check after reopening a project or exporting a part.
            CommandHandler.GetInstance().CommandExe(new LoadBlank(1, 1, 1, type, "B-1"));
            Assert.NotNull(form.Model.GetBlank());
            // The part is added straight to the model rather than through a command, so no
            // selection changes.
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
                // The old model is kept so the next assertion can show that a new project replaces
                // the model object instead of emptying it.
                DomainModel first = form.Model;
                Click<ProjectNew_LaserSintering>(form.MainMenuStrip);
                Assert.NotSame(first, form.Model);
                Assert.Equal(ProjectType.LaserSintering, form.Model.GetProjectType());
                // Entry gives null when the tool bar has no entry for the command type. This entry
                // is present for laser sintering and absent after closing.
                Assert.NotNull(Entry<CalculateLSProcess>(form.OperationToolBar()));
                Click<ProjectNew_Hybrid>(form.MainMenuStrip);
                Assert.Equal(ProjectType.Hybrid, form.Model.GetProjectType());
                // A part is selected so that closing can be shown to clear the selection.
                valneVex.Globals.GetCommandContext().Handler.SelectObject(form.Model.AddPart(new Part(Tetrahedron)));
                Click<ProjectClose>(form.MainMenuStrip);
                Assert.Empty(valneVex.Globals.GetCommandContext().Selection.GetObjects());
                // Closing does not leave the hybrid project in place: it starts a milling project
                // with no parts.
                Assert.Equal(ProjectType.Milling, form.Model.GetProjectType());
                Assert.Empty(form.Model.GetParts());
                Assert.Null(Entry<CalculateLSProcess>(form.OperationToolBar()));
                form.Close();
            }
        }

        /// <summary>
        /// Save as, save and save a copy from the File menu, then open the copy (with its blank
        /// rotation, the part's template and material) and save it again, and Exit after a change
        /// saves it (the questions answered Yes); a project given on the command line is loaded by
        /// the form's timer; a laser sintering project opens with its machine and blank.
        /// </summary>
        [Fact]
        public void SaveAsSaveCopyAndOpenProject()
        {
            string dir = Folder("projects");
            string first = Path.Combine(dir, "first.hdproj");
            // The copy uses the .hdprojz extension and the first project uses .hdproj, so both
            // kinds are written and the copy is opened again.
            string copy = Path.Combine(dir, "copy.hdprojz");
            string sintering = Path.Combine(dir, "sintering.hdproj");
            using (fmHyperDentForm form = Start())
            {
                BlankWithPart(form);
                // Set to 45 so that reopening can show the rotation was saved with the project.
                form.Model.BlankZRotation = 45;
                form.Model.GetParts()[0].MillStrategy.Assign(new MillStrategyProfileSet().GetAll()[0]);
                form.Model.GetParts()[0].Part.IntendedMaterial = new MaterialSet().GetAll()[1];
                // The answer is queued before the click, because the click shows the dialog that
                // takes it.
                AnswerFileDialog(first);
                Click<SaveProjectAs>(form.MainMenuStrip);
                Assert.True(File.Exists(first));
                // Save As makes the chosen file the project's file name.
                Assert.Equal(first, form.mModelDatabase.Filename);

                form.Model.AddPart(new Part(Tetrahedron));
                // A plain Save needs no dialog answer: it writes to first, which now holds two
                // parts.
                Click<SaveProject>(form.MainMenuStrip);
                AnswerFileDialog(copy);
                Click<SaveProjectCopy>(form.MainMenuStrip);
                Assert.True(File.Exists(copy));
                // Save a copy writes the copy but leaves the project's file name at first.
                Assert.Equal(first, form.mModelDatabase.Filename);

                Click<ProjectClose>(form.MainMenuStrip);
                // No blank after closing shows that the copy is not simply still loaded.
                Assert.Null(form.Model.GetBlank());
                AnswerFileDialog(copy);
                Click<ProjectOpen>(form.MainMenuStrip);
                Assert.Equal("B-1", form.Model.GetBlank().Name);
                Assert.Equal(45, form.Model.BlankZRotation);
                // Two parts: the one from BlankWithPart and the one added before the Save. Both
                // were present when the copy was written.
                Assert.Equal(2, form.Model.GetParts().Length);
                NestedPart part = form.Model.GetParts()[0];
                Assert.Equal(new MillStrategyProfileSet().GetAll()[0].Name, part.MillStrategy.BaseProfile.Name);
                Assert.Equal(ProcessStatus.Ready, part.ProcessStatus);
                Assert.Equal(new MaterialSet().GetAll()[1].Name, part.Part.IntendedMaterial.Name);
                // The opened file becomes the project's file, so this Save rewrites the copy.
                // ModelDatabaseInfo reads the parts back from disk.
                Click<SaveProject>(form.MainMenuStrip);
                Assert.Equal(2, new ModelDatabaseInfo(copy).NestedPartNames.Length);
                // Unlike the earlier direct AddPart, this one runs inside an undo transaction.
                // After Exit the copy holds three parts, so the change was saved on the way out.
                form.Model.GetUndoManager().StartTransaction();
                form.Model.AddPart(new Part(Tetrahedron));
                form.Model.GetUndoManager().CommitTransaction();
                Click<ExitMainForm>(form.MainMenuStrip);
                Assert.Equal(3, new ModelDatabaseInfo(copy).NestedPartNames.Length);
            }
            // The project path is passed as a command line argument. It is loaded by the form's
            // timer, so Pump waits for parts instead of checking at once.
            using (fmHyperDentForm form = Start(first))
            {
                Pump(() => form.Model.GetParts().Length > 0);
                // first was last saved at the plain Save, with two parts, and not by the later
                // saves of the copy.
                Assert.Equal(2, form.Model.GetParts().Length);

                Click<ProjectNew_LaserSintering>(form.MainMenuStrip);
                // The current machine is set before the project is saved. After reopening, the
                // model reports that machine type's name.
                qualaRen.AppLogic.EventResponses.CurrentLSMachine = new LSMachine(LSMachineTypeSet.GetAll()[0]);
                form.Model.AddPart(new Part(Tetrahedron));
                AnswerFileDialog(sintering);
                Click<SaveProjectAs>(form.MainMenuStrip);
                Click<ProjectClose>(form.MainMenuStrip);
                AnswerFileDialog(sintering);
                Click<ProjectOpen>(form.MainMenuStrip);
                Assert.Equal(LSMachineTypeSet.GetAll()[0].Name, form.Model.GetLSMachine().Name);
                // No blank was loaded for this project here, yet one is present after it is
                // opened.
                Assert.NotNull(form.Model.GetBlank());
                Click<SaveProject>(form.MainMenuStrip);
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
            // The shipped database is copied so the saved blank lands in scratch files. The
            // "-configdbpath:" argument below points the program at the copy.
            foreach (string file in Directory.GetFiles(Path.Combine(ProgramStart.RootFolder, "config", "Database")))
                File.Copy(file, Path.Combine(db, Path.GetFileName(file)));
            string project = Path.Combine(dir, "saved.hdprojz");
            using (fmHyperDentForm form = Start("-configdbpath:" + db))
            {
                BlankWithPart(form);
                // The setting is on only for the Save As, and is set back in finally even if the
                // save throws, since AppGlobals values outlive the test.
                AppGlobals.Instance().SetValue("savedBlank_Activate", true);
                try
                {
                    AnswerFileDialog(project);
                    Click<SaveProjectAs>(form.MainMenuStrip);
                }
                finally
                {
                    AppGlobals.Instance().SetValue("savedBlank_Activate", false);
                }
                Click<ProjectClose>(form.MainMenuStrip);
                // No blank after closing, so the blank and part checked further down can only come
                // from the dialog.
                Assert.Null(form.Model.GetBlank());

                using (OpenBlankDialog dialog = new OpenBlankDialog(form.Model, OpenBlankDialog.LoadMode.LoadProject))
                {
                    // The handler is registered before ShowDialog, which blocks until the dialog
                    // closes. The handler selects the grid's first row and presses the dialog's
                    // accept button, which should give DialogResult.OK.
                    OnDialog<Form>(shown =>
                    {
                        DataGridView grid = Controls(shown).OfType<DataGridView>().First();
                        grid.Rows[0].Selected = true;
                        ((Button)shown.AcceptButton).PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog(form));
                }
                // The saved project came back with its blank and its single part.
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
            // The macro sits in its own fresh folder, so the relative part path inside it resolves
            // to the copy made beside it.
            string macro = Path.Combine(Folder("macro"), "load.hdmacro");
            // A path starting with "." is taken beside the macro; a comment after it loads nothing.
            File.Copy(Tetrahedron, Path.Combine(Path.GetDirectoryName(macro), "tetrahedron.stl"));
            File.WriteAllText(macro, "<camorder><loadparts><file>./tetrahedron.stl</file><!-- one part --></loadparts></camorder>");
            // The macro path is the command line argument. Its part arrives later, so Pump waits
            // until exactly one part is in the model.
            using (fmHyperDentForm form = Start(macro))
            {
                Pump(() => form.Model.GetParts().Length == 1);
                Assert.Single(form.Model.GetParts());

                // The Add object dialog is answered with the tetrahedron. The part it adds goes to
                // index 1 and becomes the only selected object.
                AnswerFileDialog(Tetrahedron);
                Click<ShowOpenPartDialog>(form.MainMenuStrip);
                CommandContext cc = valneVex.Globals.GetCommandContext();
                Assert.Equal(2, form.Model.GetParts().Length);
                Assert.Same(form.Model.GetParts()[1], cc.Selection.GetObjects()[0]);

                // A file drop carrying the tetrahedron's path, as Explorer would supply it.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { Tetrahedron });
                // DragEventArgs carries screen coordinates, so the centre of the view is converted
                // from client coordinates before the event is raised.
                Point centre = cc.ModelView.PointToScreen(new Point(cc.ModelView.Width / 2, cc.ModelView.Height / 2));
                Raise(cc.ModelView, "OnDragDrop", new DragEventArgs(data, 0, centre.X, centre.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                NestedPart[] parts = form.Model.GetParts();
                Assert.Equal(3, parts.Length);
                // The dropped part is the third one, and it replaces the earlier selection.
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
                // The wizard must not already be running, or the state checks below would prove
                // nothing.
                Assert.False(form.LoadObjectWizard.LoadInWizardMode);
                BlankWithPart(form);
                cc.Handler.SelectObject(form.Model.GetParts()[0]);
                // With this value at 2 the wizard stops at the milling direction panel. The value
                // is reset to 0 in finally so later tests do not see it.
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
                // While the wizard runs, selection changes are disabled. LoadObjectWizardEnd
                // enables them again.
                Assert.True(cc.Selection.DisableChanges);
                // The operation window is hidden before the wizard is ended, as a user closing the
                // panel would do.
                form.OperationWindow.Hide();
                form.LoadObjectWizard.LoadObjectWizardEnd();
                Assert.False(cc.Selection.DisableChanges);
                form.Close();
            }
        }

        /// <summary>
        /// Part type (chosen in the list its dialog shows), lock, exchange, messages, delete and the
        /// clean-up of the part tracking from the Part and Extras menus; code protection stays
        /// refused (licence).
        /// </summary>
        [Fact]
        public void PartAdministration()
        {
            string dir = Folder("admin");
            string partFile = Path.Combine(dir, "crown.stl");
            string other = Path.Combine(dir, "other.stl");
            // Two copies of the tetrahedron under their own names. partFile is the part that is
            // later deleted from disk, and other is the exchange target.
            File.Copy(Tetrahedron, partFile);
            File.Copy(Tetrahedron, other);
            using (fmHyperDentForm form = Start())
            {
                CommandContext cc = valneVex.Globals.GetCommandContext();
                BlankWithPart(form);
                NestedPart part = form.Model.AddPart(new Part(partFile));
                // Saving records which blanks nest the part file, so the part manager reports
                // "B-1" for it.
                CommandHandler.GetInstance().CommandExe(new SaveProject { SaveName = Path.Combine(dir, "admin.hdproj") });
                Assert.Equal(new[] { "B-1" }, form.PartManager.GetPartNestingBlankNames(partFile));
                cc.Handler.SelectObject(part);

                IPartType chosen = null;
                // The handler picks the first listed type that differs from the part's current
                // type, so the change can be seen. If every listed type equals the current one,
                // FindIndex returns -1 and Items[-1] throws.
                OnDialog<Form>(dialog =>
                {
                    qualaRen.Dialogs.Object.ObjectTypeListView list = Controls(dialog).OfType<qualaRen.Dialogs.Object.ObjectTypeListView>().First();
                    AssertShown(dialog, list);
                    int index = Array.FindIndex(list.AllPartTypes, t => !t.EqualsPartType(part.Part.Type));
                    list.ObjectListView.Items[index].Selected = true;
                    chosen = list.AllPartTypes[index];
                    // A double click confirms the choice and closes the list dialog.
                    Raise(list.ObjectListView, "OnDoubleClick", EventArgs.Empty);
                });
                Click<ChangePartType>(form.MainMenuStrip);
                Assert.True(chosen.EqualsPartType(part.Part.Type));

                // The same entry toggles the lock: the first click locks the part, the second
                // unlocks it.
                Click<SetPartLock>(form.MainMenuStrip);
                Assert.True(part.GetUserLocked());
                Click<SetPartLock>(form.MainMenuStrip);
                Assert.False(part.GetUserLocked());
                // The code protection command is looked up by name through the command assembly,
                // and its menu entry stays disabled.
                Assert.False(Entry(form.MainMenuStrip, typeof(SetPartLock).Assembly.GetType("qualaRen.Commands.SetCodeProtection")).Enabled);

                // The part is moved first so the exchange can be shown to keep its placement. The
                // matrices are compared through ToString.
                part.NestingTransformation = Sylenix.Geo.Matrix3d.CreateMoveMatrix(new Sylenix.Geo.Vector3d(1, 2, 3));
                AnswerFileDialog(other);
                Click<ExchangePart>(form.MainMenuStrip);
                // The exchanged part becomes the selection, while the old part is marked deleted.
                NestedPart exchanged = (NestedPart)cc.Selection.GetObjects()[0];
                Assert.True(part.IsDeleted());
                Assert.Equal("other", Path.GetFileNameWithoutExtension(exchanged.Part.ModelFilename));
                Assert.Equal(part.NestingTransformation.ToString(), exchanged.NestingTransformation.ToString());

                // The messages window is the dock content whose name is the full type name of
                // PartMessageDataGridView. It is hidden so that ShowPartMessages can be seen to
                // show it.
                WeifenLuo.WinFormsUI.Docking.DockContent messages = form.MainDockPanel.Contents.Cast<WeifenLuo.WinFormsUI.Docking.DockContent>()
                    .Single(c => c.Name == typeof(PartMessageDataGridView).ToString());
                messages.Hide();
                // After moving the exchanged part to 500 along X, the message list holds exactly
                // one item.
                exchanged.NestingTransformation = Sylenix.Geo.Matrix3d.CreateMoveMatrix(new Sylenix.Geo.Vector3d(500, 0, 0));
                Click<ShowPartMessages>(form.MainMenuStrip);
                Assert.True(messages.Visible);
                Assert.Single(Controls(messages).OfType<PartMessageDataGridView>().Single().ObjectListView.Items.Cast<ListViewItem>());

                // The selected, exchanged part is deleted, leaving only the part from
                // BlankWithPart.
                Click<DeletePart>(form.MainMenuStrip);
                Assert.Single(form.Model.GetParts());

                File.Delete(partFile);
                // Once partFile is gone from disk, the clean-up drops its tracking, so no blank
                // names are reported for it any more.
                Click<PartAdminCleanUp>(form.MainMenuStrip);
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
            // A comment line and two name patterns. With blank "B-1" they give the .stl and
            // .hdpartz files checked after the export.
            File.WriteAllText(script, "# part and its mesh\n[BlankName]_[PartName].stl\n[PartName].hdpartz\n");
            Directory.CreateDirectory(exported);
            using (fmHyperDentForm form = Start())
            {
                CommandContext cc = valneVex.Globals.GetCommandContext();
                BlankWithPart(form);
                NestedPart part = form.Model.GetParts()[0];
                cc.Handler.SelectObject(part);

                AnswerFileDialog(saved);
                Click<SavePart>(form.MainMenuStrip);
                Assert.True(File.Exists(saved));

                // The export folder is preset, so accepting the folder dialog unchanged exports
                // into it.
                AppGlobals.Instance().SetValue("lastUsedExportPartFolder", exported);
                // The file dialog takes the script. The folder dialog it leads to is answered from
                // inside that handler, because it opens while the file dialog's handling is still
                // running.
                OnDialog<Form>(dialog =>
                {
                    FillFileDialog(dialog, script);
                    OnDialog<Form>(folders => ((Button)folders.AcceptButton).PerformClick());
                });
                Click<ExportPart>(form.MainMenuStrip);
                Assert.True(File.Exists(Path.Combine(exported, "B-1_" + part.Part.Name + ".stl")));
                Assert.True(File.Exists(Path.Combine(exported, part.Part.Name + ".hdpartz")));
                // Once the part is code protected, the export entry is disabled.
                part.Part.SetCodeProtection("C-1", 7);
                Assert.False(Entry<ExportPart>(form.MainMenuStrip).Enabled);

                // The saved part file is added again and becomes the second part. Its name and
                // patch count match the original.
                AnswerFileDialog(saved);
                Click<ShowOpenPartDialog>(form.MainMenuStrip);
                NestedPart again = form.Model.GetParts()[1];
                Assert.Equal(part.Part.Name, again.Part.Name);
                Assert.Equal(part.Part.Mesh.NrOfPatches, again.Part.Mesh.NrOfPatches);
                form.Close();
            }
        }

        /// <summary>
        /// The shortcut keys run their commands once a modal dialog (Add object) has closed: Del
        /// deletes the part just added, Ctrl+Z brings it back.
        /// </summary>
        [Fact]
        public void ShortcutKeysAfterADialog()
        {
            using (fmHyperDentForm form = Start())
            {
                // The context Application.Run gives the form in Main: a modal dialog then enables
                // the form's window only when the dialog's loop has ended.
                typeof(Form).GetField("context", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new ApplicationContext());
                AnswerFileDialog(Tetrahedron);
                // The dialog is modal. Its loop has to end, and the form has to be enabled again,
                // before the keys below reach the form's shortcuts.
                Click<ShowOpenPartDialog>(form.MainMenuStrip);
                NestedPart part = form.Model.GetParts().Single();
                Key(Keys.Delete);
                // Delete removes the part just added, and Ctrl+Z undoes the removal.
                Assert.True(part.IsDeleted());
                Key(Keys.Control | Keys.Z);
                Assert.False(part.IsDeleted());
                // The form is closed at once rather than with the plain Close used in most other
                // tests.
                form.CloseFormImmediately();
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
                // The second part is moved 30 along X so that zooming on it and zooming on
                // everything give different view centres.
                right.NestingTransformation = Sylenix.Geo.Matrix3d.CreateMoveMatrix(new Sylenix.Geo.Vector3d(30, 0, 0));

                ObjectSelection chosen = new ObjectSelection();
                chosen.Add(right);
                // The selection is set through a command run by the form, rather than by selecting
                // an object directly.
                form.CommandExe(new SetSelection { Selection = chosen });
                Assert.Same(right, cc.Selection.GetObjects().Single());

                Click<ZoomSelected>(form.MainMenuStrip);
                // Zooming on the selection centres the view on the part's box: twice the centre X
                // equals min X plus max X, to 6 decimals.
                Assert.Equal(right.BoundingBox.Minimum.X + right.BoundingBox.Maximum.X, 2 * scene.CurrentViewCentre().X, 6);
                Click<ZoomAll>(form.MainMenuStrip);
                // With both parts in view, the centre moves left of the moved part's box.
                Assert.True(scene.CurrentViewCentre().X < right.BoundingBox.Minimum.X);
                Sylenix.Geo.Point3d centre = scene.CurrentViewCentre();
                Click<ZoomWindow>(form.MainMenuStrip);
                // A left-button drag from (10,10) to (60,50) spans the zoom window. The
                // right-button release then ends the command, so no command stays current and the
                // view centre has changed.
                Mouse("Down", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Mouse("Move", new MouseEventArgs(MouseButtons.Left, 1, 60, 50, 0));
                Mouse("Up", new MouseEventArgs(MouseButtons.Left, 1, 60, 50, 0));
                Mouse("Up", new MouseEventArgs(MouseButtons.Right, 1, 60, 50, 0));
                Assert.Null(CommandHandler.GetInstance().CurrentCommand);
                Assert.NotEqual(centre.ToString(), scene.CurrentViewCentre().ToString());

                Click<HideAllExceptSelected>(form.MainMenuStrip);
                Assert.False(scene.IsShown(left));
                Assert.True(scene.IsShown(right));
                // Hiding the selected part also empties the selection, so the selection is set
                // again before the delete further down.
                Click<HideSelected>(form.MainMenuStrip);
                Assert.False(scene.IsShown(right));
                Assert.Empty(cc.Selection.GetObjects());
                Click<ShowAll>(form.MainMenuStrip);
                Assert.True(scene.IsShown(left) && scene.IsShown(right));

                form.CommandExe(new SetSelection { Selection = chosen });
                Click<DeleteSelection>(form.MainMenuStrip);
                // Delete, Undo and Redo from the Edit menu switch the part's deleted state in
                // turn.
                Assert.True(right.IsDeleted());
                Click<Undo>(form.MainMenuStrip);
                Assert.False(right.IsDeleted());
                Click<Redo>(form.MainMenuStrip);
                Assert.True(right.IsDeleted());

                // A sinter pin is created on the left part at the maximum corner of its box and
                // selected. The edit panel shown for it is the pin edit panel.
                SinterPin pin = left.CreateSinterPin(left.BoundingBox.Maximum, 1.0, 0.0);
                cc.Handler.SelectObject(pin);
                Click<ShowSelectionEditPanel>(form.MainMenuStrip);
                Assert.IsType<OperationSinteringPinEditPanel>(form.OperationWindow.Panel);
                // Hiding the panel's window leaves no command current.
                form.OperationWindow.Hide();
                Assert.Null(CommandHandler.GetInstance().CurrentCommand);
                form.CloseFormImmediately();
            }
        }
    }
}
