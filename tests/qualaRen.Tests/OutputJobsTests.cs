using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Graphics;
using valneVex.Commands;
using qualaRen.Commands;
using ThreeSConnect.DataHandling;
using qualaRen.Settings.Dialogs;
using fmHDCalcMerge;
using fmHDCalcMerge.Commands;
using fmHDCalcMerge.DataModels;
using Xunit;
using static qualaRen.Tests.FormDriver;

namespace qualaRen.Tests
{
    /// <summary>
    /// The jobs that produce the program's output and start other programs, each from the entry
    /// the form built from config\fmMenuSettings.xml.
    /// </summary>
    public class OutputJobsTests
    {
        private static readonly string Work = Path.Combine(Path.GetTempPath(), "qualaRenOutputJobs");

        /// <summary>The entry of the 3D view's context menu bound to the command, as a right click opens the menu.</summary>
        private static ToolStripItem ContextEntry<T>(fmHyperDentForm form)
        {
            foreach (string what in new[] { "Down", "Up" })
                Mouse(what, new MouseEventArgs(MouseButtons.Right, 1, 20, 20, 0));
            ContextMenuStrip menu = (ContextMenuStrip)typeof(fmHyperDentForm).GetField("graphicContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            Assert.True(menu.Visible);
            menu.Close();
            return Entry<T>(menu);
        }

        private static NestedPart PrepareCalculation(fmHyperDentForm form, string blankName, string partFile = null)
        {
            form.Model.SetBlank(new Blank(new BlankTypeSet().GetAll(form.Model)[0], blankName));
            form.Model.SetMachinetool(MachinetoolSet.GetMachinetools()[0]);
            form.Model.SetFixture(new Fixture(FixtureTypeSet.GetAll()[0]));
            NestedPart part = form.Model.AddPart(new Part(partFile ?? Tetrahedron));
            part.MillStrategy.Assign(new MillStrategyProfileSet().GetAll()[0]);
            Select(form, part);
            return part;
        }

        /// <summary>
        /// Runs the action with the message boxes shown, closes each and returns their texts.
        /// </summary>
        private static List<string> Messages(Action action)
        {
            List<string> texts = new List<string>();
            string variable = InfoBox.InformationBox.NonInteractiveVariable;
            string was = Environment.GetEnvironmentVariable(variable);
            Environment.SetEnvironmentVariable(variable, null);
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.OfType<InfoBox.InformationBoxForm>().ToList())
                    {
                        texts.Add(string.Join(" ", box.Controls[0].Controls.OfType<Label>().Select(l => l.Text)));
                        box.Close();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    Environment.SetEnvironmentVariable(variable, was);
                }
            }
            return texts;
        }

        /// <summary>Calculates the part from the tool bar entry and waits for the end.</summary>
        private static void Calculate(fmHyperDentForm form, NestedPart part, bool stop = false)
        {
            ToolStripItem calc = Entry<CalculateToolpaths>(form);
            Assert.True(calc.Enabled);
            calc.PerformClick();
            CalculationOutputAdministrationControl admin = (CalculationOutputAdministrationControl)form.CalcDockContent.Controls[0];
            if (stop)
                Strips(admin).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Stop").PerformClick();
            Assert.True(Pump(() => !admin.IsCalculating() && form.StatusLabel.Text == "Done"));
        }

        private static void DeleteCalculations(IEnumerable<string> blanks)
        {
            string root = (string)AppGlobals.Instance().GetValue("calculationpath");
            foreach (string blank in blanks)
                if (Directory.Exists(Path.Combine(root, blank)))
                    Directory.Delete(Path.Combine(root, blank), true);
        }

        private static string NewBlankName()
        {
            return "outputjobs" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Calculate toolpaths from the tool bar: the output window shows the run (status bar,
        /// messages) and the calculation folder gets the description, the part's toolpath, the
        /// screenshot taken before and the project sketch; the results become available for the part: the folder (explorer.exe,
        /// not on this platform), the toolpath viewer (not in the tree) and the result mesh. The
        /// output window's stop button cancels a run: its part gets no toolpaths. Asked about a
        /// selected part that has toolpaths, Yes calculates the others.
        /// </summary>
        [Fact]
        public void CalculateToolpathsShowsTheRunAndItsResults_StopCancelsIt()
        {
            string blank = NewBlankName();
            try
            {
                using (fmHyperDentForm form = Start())
                {
                    NestedPart part = PrepareCalculation(form, blank);
                    AppGlobals.Instance().SetValue("screenshotbeforecalc", true);
                    try
                    {
                        Calculate(form, part);
                    }
                    finally
                    {
                        AppGlobals.Instance().SetValue("screenshotbeforecalc", false);
                    }

                    Assert.True(part.GetToolPathsExist());
                    string folder = Path.GetDirectoryName(part.ToolPathFolder);
                    Assert.True(File.Exists(Path.Combine(folder, "calculationInfo.xml")));
                    Assert.True(File.Exists(Path.Combine(folder, "screen.png")));
                    Assert.True(File.Exists(Path.Combine(folder, CreateProjectSketchFile.FileName)));
                    Assert.StartsWith("G0", File.ReadAllLines(Path.Combine(part.ToolPathFolder, "toolpath.nc"))[1]);
                    ListBox messages = (ListBox)form.CalcDockContent.Controls.Find("listBoxOutput", true).Single();
                    Assert.Equal(new[] { "Calculation started...", "tetrahedron", folder, "Calculation done." },
                        messages.Items.Cast<object>().Select(i => i.ToString()));

                    List<string> shown = Messages(() =>
                    {
                        Entry<OpenExplorerCalcPath>(form).PerformClick();
                        Entry<ShowPartToolpaths>(form).PerformClick();
                    });
                    Assert.Equal(2, shown.Count);
                    Assert.Contains("hyperVIEW.exe", shown[1]);
                    NestedPartPresentation presentation = (NestedPartPresentation)form.GetCommandContext().Scene.GetPresentation(part);
                    bool resultMesh = presentation.DrawResultMesh;
                    Entry<SwitchResultMeshDisplay>(form).PerformClick();
                    Assert.NotEqual(resultMesh, presentation.DrawResultMesh);

                    // A part with toolpaths in the selection: Yes (the question's default answer) calculates the other part.
                    NestedPart other = PrepareCalculation(form, blank);
                    Select(form, part, other);
                    Calculate(form, other);
                    Assert.True(other.GetToolPathsExist());

                    NestedPart stopped = PrepareCalculation(form, blank);
                    Calculate(form, stopped, true);
                    Assert.False(stopped.GetToolPathsExist());
                    Assert.False(stopped.GetSystemLocked());
                    form.CloseFormImmediately();
                }
            }
            finally
            {
                DeleteCalculations(new[] { blank });
            }
        }

        /// <summary>
        /// The calculation merger (008) lists two calculations of the program and
        /// merges them into one calculation holding both parts.
        /// </summary>
        [Fact]
        public void TheCalcMergerListsAndMergesTwoCalculationsOfTheProgram()
        {
            List<string> blanks = new List<string> { NewBlankName(), NewBlankName() };
            List<string> calcs = new List<string>();
            Directory.CreateDirectory(Work);
            string second = Path.Combine(Work, "premolar.stl");
            File.Copy(Tetrahedron, second, true);
            try
            {
                using (fmHyperDentForm form = Start())
                {
                    foreach (string blank in blanks)
                    {
                        NestedPart part = PrepareCalculation(form, blank, calcs.Count == 0 ? Tetrahedron : second);
                        Calculate(form, part);
                        calcs.Add(Path.GetDirectoryName(part.ToolPathFolder));
                    }
                    form.CloseFormImmediately();
                }
                using (fmHDCalcMergeForm merger = new fmHDCalcMergeForm(new string[0]))
                {
                    merger.Show();
                    Application.DoEvents();
                    List<CalculationInstance> listed = ProjectLogic.GetProjectListObjects().Where(c => calcs.Contains(c.DateDirectory)).ToList();
                    Assert.Equal(2, listed.Count);
                    ProjectLogic.ClearCheckedCalculationItems();
                    ProjectLogic.CheckCalculationItems(listed);
                    blanks.Add(merger.MergeInteraction.BlankName);

                    CommandHandler.GetInstance().CommandExe(new MergeCalculations());
                    string mergedBlank = Path.Combine((string)AppGlobals.Instance().GetValue("calculationpath"), blanks[2]);
                    CalculationInstance merged = null;
                    Assert.True(Pump(() => (merged = ProjectLogic.GetProjectListObjects().FirstOrDefault(c => Path.GetDirectoryName(c.DateDirectory) == mergedBlank)) != null));
                    Assert.Equal(new[] { "premolar", "tetrahedron" }, merged.Parts.Select(p => p.Name).OrderBy(n => n));
                    merger.Close();
                }
            }
            finally
            {
                DeleteCalculations(blanks);
            }
        }

        /// <summary>
        /// Runs the action; each modal dialog it opens is handed to the handler (from a timer in
        /// the dialog's message loop), which closes it.
        /// </summary>
        private static void WithDialogs(Action action, Action<Form> handler)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            List<Form> handled = new List<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).Reverse().ToList())
                    {
                        if (handled.Contains(dialog))
                        {
                            // Still open: a box of its own came up while it was being closed.
                            dialog.Close();
                            continue;
                        }
                        handled.Add(dialog);
                        handler(dialog);
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// Printing is licensed ("report"): with the licence refused the print entries are
        /// disabled. Past the check the preview shows the project's print document; the project
        /// page setup shows it beside the print settings, keeps a changed setting on OK and drops
        /// it on Cancel; the printer's page setup needs an installed printer (none here).
        /// </summary>
        [Fact]
        public void PrintIsRefusedByLicence_PreviewAndPageSetupWorkPastTheCheck()
        {
            using (fmHyperDentForm form = Start())
            {
                form.Model.AddPart(new Part(Tetrahedron));
                Assert.False(Entry<PrintProject>(form).Enabled);
                Assert.False(Entry<PrintProjectPreview>(form).Enabled);
                Assert.False(Entry<PrintProjectPageSetup>(form).Enabled);
                Assert.False(Entry<PrintPageSetup>(form).Enabled);

                CommandContext cc = form.GetCommandContext();
                List<object> previewed = new List<object>();
                // Mono's preview asks for an installed printer (none here) and says so in a box.
                WithDialogs(() => new PrintProjectPreview().Execute(cc), d =>
                {
                    if (d is PrintPreviewDialog)
                        previewed.Add(((PrintPreviewDialog)d).Document);
                    d.Close();
                });
                Assert.Equal(new object[] { form.PrintDocument }, previewed);

                AppGlobals settings = AppGlobals.Instance();
                double size = (double)settings.GetValue("printDefaultFontSize");
                try
                {
                    foreach (DialogResult answer in new[] { DialogResult.OK, DialogResult.Cancel })
                        WithDialogs(() => new PrintProjectPageSetup().Execute(cc), d =>
                        {
                            if (!(d is PropertyGridDialogPrintProject))
                            {
                                d.Close();
                                return;
                            }
                            previewed.Add(d.Controls.Find("printPreviewControl", true).Cast<PrintPreviewControl>().Single().Document);
                            settings.SetValue("printDefaultFontSize", size + (answer == DialogResult.OK ? 2 : 4));
                            d.DialogResult = answer;
                        });
                    Assert.Equal(size + 2, (double)settings.GetValue("printDefaultFontSize"));
                }
                finally
                {
                    settings.SetValue("printDefaultFontSize", size);
                }
                Assert.Equal(new object[] { form.PrintDocument, form.PrintDocument, form.PrintDocument }, previewed);

                Assert.Single(Messages(() => new PrintPageSetup().Execute(cc)));
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// The settings dialogs open from the settings menu on the shipped configuration
        /// database; the licensed ones (tools and milling strategies: "templateedit", import
        /// settings: "importsettings") are hidden and disabled. Past the check their dialogs open,
        /// and the import reads a settings file exported from the database and lists what it
        /// found.
        /// </summary>
        [Fact]
        public void SettingsDialogsOpenFromTheMenu_LicensedOnesRefusedButWorkPastTheCheck()
        {
            Directory.CreateDirectory(Work);
            string export = Path.Combine(Work, "tools" + hyperDENTDBConst.HDDBEXP);
            using (fmHyperDentForm form = Start())
            {
                List<string> shown = new List<string>();
                Action<Form> read = d =>
                {
                    shown.Add(d.GetType().Name + ": " + string.Join("|", Controls(d).Select(c => c.Text)));
                    d.Close();
                };
                foreach (ToolStripItem entry in new[] { Entry<ShowGeneralSettingsDialog>(form), Entry<ShowMachiningSettingsDialog>(form),
                    Entry<ShowBlankTypeSettingsDialog>(form), Entry<ShowBlankAdminSettingsDialog>(form),
                    Entry<ShowBuildingElementSettingsDialog>(form), Entry<ShowPartSettingsDialog>(form) })
                    WithDialogs(entry.PerformClick, read);
                Assert.Equal(6, shown.Count);
                Assert.StartsWith("PropertyGridDialog: ", shown[0]);
                Assert.Contains("|5-axis mill|", shown[1]);
                Assert.Contains(new BlankTypeSet().GetAll(form.Model), t => shown[2].Contains("|Name|" + t.Name + "|"));
                Assert.StartsWith("PropertyGridDialog: ", shown[3]);
                Assert.Contains("|Standard|", shown[4]);
                Assert.Contains("|Patient|", shown[5]);
                // The connector profile shown has no material; unchecking its default box removes the default, checking puts it back.
                bool? defaultKept = null;
                WithDialogs(Entry<ShowBuildingElementSettingsDialog>(form).PerformClick, d =>
                {
                    CheckBox box = Find<CheckBox>(AllOf<qualaRen.Settings.Panels.ConnectorSettingsPanel>(d).Single(), "checkBoxDefaultForMaterial");
                    box.Checked = false;
                    defaultKept = new ConnectorProfileSet().GetDefaultConnectorProfile() != null;
                    box.Checked = true;
                    d.Close();
                });
                Assert.False(defaultKept);
                // Opened again: its position, kept in the settings when it closed, is no setting listed; each category is listed once.
                Func<ToolStripItem, List<string>> list = entry =>
                {
                    List<string> listed = new List<string>();
                    WithDialogs(entry.PerformClick, d => { listed.AddRange(AllOf<InterfaceListView.ObjectListView>(d).Single().Objects.Cast<object>().Select(o => o.ToString())
                        .Concat(System.ComponentModel.TypeDescriptor.GetProperties(AllOf<PropertyGrid>(d).Single().SelectedObject).Cast<System.ComponentModel.PropertyDescriptor>().Select(p => p.DisplayName))); d.Close(); });
                    return listed;
                };
                List<string> general = list(Entry<ShowGeneralSettingsDialog>(form));
                Assert.NotNull(AppGlobals.Instance().GetValue("settingsDialog_Left"));
                Assert.Single(general, "Calculation");
                Assert.Contains("Database directory", general);
                Assert.DoesNotContain("settingsDialog_Left", general);
                // The categories given to the dialogs as "id|text": General leaves them out, Blank administration lists them.
                Assert.Empty(general.Intersect(new[] { "Print settings", "New blanks", "Saved blanks" }));
                List<string> blankAdmin = list(Entry<ShowBlankAdminSettingsDialog>(form));
                Assert.Equal(new[] { "New blanks", "Saved blanks" }, blankAdmin.Take(2));
                Assert.Contains("New blanks display", blankAdmin);

                foreach (ToolStripItem entry in new[] { Entry<ShowToolSettingsDialog>(form), Entry<ShowMillStrategySettingsDialog>(form), Entry<ShowImportSettingsDialog>(form) })
                    Assert.False(entry.Enabled || entry.Available);

                CommandContext cc = form.GetCommandContext();
                shown.Clear();
                WithDialogs(() => new ShowToolSettingsDialog().Execute(cc), read);
                WithDialogs(() => new ShowMillStrategySettingsDialog().Execute(cc), read);
                Assert.Equal(2, shown.Count);
                Assert.Contains("|Ball mill 1.0|", shown[0]);
                Assert.Contains("|Blank facing|", shown[1]);

                using (HDDBExport exporter = new HDDBExport())
                {
                    exporter.OpenFile(export, true);
                    exporter.ExportObject(new ToolSet().GetAll(form.Model)[0]);
                    exporter.CloseFile();
                }
                List<string> imported = new List<string>();
                Messages(() => WithDialogs(() => new ShowImportSettingsDialog().Execute(cc), d =>
                {
                    if (d is ControlViewDialog)
                    {
                        imported.AddRange(Controls(d).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + ": " + r.Cells[2].Value));
                        d.Close();
                    }
                    else if (!(d is InfoBox.InformationBoxForm))
                    {
                        Controls(d).OfType<ComboBox>().ElementAt(1).Text = export;
                        Controls(d).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                    }
                }));
                Assert.Contains("Ball mill 1.0: Existing object identical to imported object", imported);
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// In the blank type settings (on a copy of the shipped database) a geometry made with the
        /// type "Cylinder" is a cylinder in the catalogue and can be edited; a blank type made on
        /// it is user-defined, kept so in the catalogue, and can be edited and deleted; the
        /// shipped types stay read-only.
        /// </summary>
        [Fact]
        public void BlankTypeAndGeometryMadeInTheSettingsAreEditedAndDeleted()
        {
            string db = Path.Combine(Work, "Database");
            Directory.CreateDirectory(db);
            foreach (string file in Directory.GetFiles(Path.Combine(ProgramStart.RootFolder, "config", "Database")))
                File.Copy(file, Path.Combine(db, Path.GetFileName(file)), true);
            Func<string, string, string, string> saved = (file, entry, name) =>
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(db, file));
                XmlNode node = doc.SelectSingleNode("//entry[@name='" + entry + "']/value[@name='" + name + "']");
                return node != null ? node.InnerText : null;
            };
            Exception failed = null;
            using (fmHyperDentForm form = Start("-configdbpath:" + db))
            {
                WithDialogs(Entry<ShowBlankTypeSettingsDialog>(form).PerformClick, d =>
                {
                    try
                    {
                        Func<Control, string, ToolStripItem> button = (panel, text) => AllOf<ToolStrip>(panel).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == text);
                        TabControl tabs = AllOf<TabControl>(d).Single();
                        Control geo = AllOf<qualaRen.Settings.Panels.GeometrySettingsPanel>(d).Single();
                        tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => Controls(t).Contains(geo));
                        button(geo, "New").PerformClick();
                        Find<TextBox>(geo, "textBoxNewSettingName").Text = "Test cylinder";
                        Find<ComboBox>(geo, "comboBoxGeometryTypes").SelectedItem = "Cylinder";
                        button(geo, "Apply").PerformClick();
                        Assert.Equal("Cylinder", saved("BlankGeometries.xml", "Test cylinder", "type"));
                        Assert.True(button(geo, "Edit").Enabled && button(geo, "Delete").Enabled);

                        Control bt = AllOf<qualaRen.Settings.Panels.BlankTypeSettingsPanel>(d).Single();
                        tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => Controls(t).Contains(bt));
                        valneVex.Components.CustomNumericUpDownControl transparency = AllOf<valneVex.Components.CustomNumericUpDownControl>(bt).Single();
                        button(bt, "New").PerformClick();
                        Find<TextBox>(bt, "textBoxNewSettingName").Text = "Test type";
                        Find<ComboBox>(bt, "comboBoxMaterials").SelectedItem = "Zirconia";
                        Find<ComboBox>(bt, "comboBoxGeometries").SelectedItem = "Test cylinder";
                        foreach (ComboBox colors in AllOf<valneVex.Components.CustomColorListComboBox>(bt))
                            colors.SelectedIndex = 0;
                        transparency.Value = 0.4m;
                        button(bt, "Apply").PerformClick();
                        Assert.Equal("True", saved("BlankTypes.xml", "Test type", "userdefined"));
                        Assert.Equal(new[] { "Test type" }, new BlankTypeSet().GetAll().Where(t => t.IsUserdefined).Select(t => t.Name));
                        button(bt, "Edit").PerformClick();
                        transparency.Value = 0.3m;
                        button(bt, "Apply").PerformClick();
                        Assert.Equal("0.3", saved("BlankTypes.xml", "Test type", "transparency"));
                        button(bt, "Delete").PerformClick();
                        Assert.Null(saved("BlankTypes.xml", "Test type", "userdefined"));
                    }
                    catch (Exception e)
                    {
                        failed = e;
                    }
                    d.Close();
                });
                form.CloseFormImmediately();
            }
            AppGlobals.Instance().SetValue("configdbpath", Path.Combine(ProgramStart.RootFolder, "config", "Database"));
            if (failed != null)
                throw new InvalidOperationException("in the blank type settings", failed);
        }

        /// <summary>
        /// A macro given on the command line runs its commands: blank, machine, fixture, parts
        /// and template are set, the calculation runs, and the macro goes on after its end to
        /// save the project.
        /// </summary>
        [Fact]
        public void MacroOnTheCommandLineCalculatesAndSavesTheProject()
        {
            Directory.CreateDirectory(Work);
            string blank = NewBlankName();
            string project = Path.Combine(Work, blank + ModelDatabase.ProjectExtension);
            string macro = Path.Combine(Work, "calculate.hdmacro");
            File.WriteAllText(macro, "<?xml version=\"1.0\"?><CAMOrder>" +
                "<createblank><type>Zirconia white 14 mm</type><name>" + blank + "</name></createblank>" +
                "<loadmachinetool><name>5-axis mill</name></loadmachinetool><loadfixture><name>Disc holder 98.5</name></loadfixture>" +
                "<loadparts><file>" + Tetrahedron + "</file></loadparts><settemplate><name>Zirconia standard</name></settemplate>" +
                "<calculate /><saveproject><file>" + project + "</file></saveproject></CAMOrder>");
            try
            {
                using (fmHyperDentForm form = Start(macro))
                {
                    Assert.True(Pump(() => File.Exists(project), 30));
                    NestedPart part = form.Model.GetParts().Single();
                    Assert.Equal("tetrahedron", part.Part.Name);
                    Assert.True(part.GetToolPathsExist());
                    Assert.Equal(blank, form.Model.GetBlank().Name);
                    Assert.Equal("5-axis mill", form.Model.GetMachinetool().Name);
                    form.CloseFormImmediately();
                }
            }
            finally
            {
                DeleteCalculations(new[] { blank });
                File.Delete(project);
                File.Delete(project + ".lock");
            }
        }

        /// <summary>
        /// The pipe server "hyperDENT&lt;pid&gt;_srv" answers the API (013) as the README's
        /// example uses it: name and version, the system lock, a setting and a copy of the project
        /// saved on request, each macro command reported to the monitor by broadcasts.
        /// </summary>
        [Fact]
        public void ThePipeServerAnswersTheApi()
        {
            Directory.CreateDirectory(Work);
            string copy = Path.Combine(Work, "copy" + ModelDatabase.ProjectExtension);
            File.Delete(copy);
            AppGlobals settings = AppGlobals.Instance();
            object width = settings.GetValue("screenshotwidth");
            using (fmHyperDentForm form = Start())
            {
                form.Model.SetBlank(new Blank(new BlankTypeSet().GetAll(form.Model)[0], "copy"));
                form.Model.AddPart(new Part(Tetrahedron));
                string[] answers = null;
                List<string> reported = new List<string>();
                Exception error = null;
                Thread monitor = new Thread(() =>
                {
                    API.API api = new API.API("hdMonitor", false);
                    try
                    {
                        API.HyperDentInstance instance = api.ConnectTo(Process.GetCurrentProcess().Id);
                        ManualResetEvent ended = new ManualResetEvent(false);
                        instance.HandleStatusMessageRequest += m =>
                        {
                            lock (reported)
                                reported.Add(m.Message);
                            if (m.Message == "macrocommandend")
                                ended.Set();
                        };
                        answers = new[] { instance.AppName, instance.AppVersion, instance.IsSystemLocked.ToString() };
                        instance.SetSetting("screenshotwidth", "640");
                        instance.SaveProjectCopy(copy);
                        ended.WaitOne(5000);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        api.Release();
                    }
                }) { IsBackground = true };
                try
                {
                    monitor.Start();
                    Assert.True(Pump(() => !monitor.IsAlive, 30));
                    Assert.Null(error);
                    Assert.Equal(new[] { settings.AppName(), settings.AppVersion(), "False" }, answers);
                    Assert.Equal(640, settings.GetValue("screenshotwidth"));
                    Assert.True(File.Exists(copy));
                    lock (reported)
                        Assert.Equal(new[] { "macrocommandstart", "macrocommandend" }, reported.Distinct());
                }
                finally
                {
                    settings.SetValue("screenshotwidth", width);
                    File.Delete(copy);
                }
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// The two macros the order import (001) writes for the checked parts: the program
        /// started with the calling macro takes the loader macro it names, loads the parts and
        /// deletes the loader.
        /// </summary>
        [Fact]
        public void TheMacrosOfTheOrderImportLoadTheParts()
        {
            Directory.CreateDirectory(Work);
            string second = Path.Combine(Work, "premolar.stl");
            File.Copy(Tetrahedron, second, true);
            List<PartItem> parts = new List<PartItem>
            {
                new PartItem(Tetrahedron, new List<Tuple<string, string>>()),
                new PartItem(second, new List<Tuple<string, string>>())
            };
            string caller = (string)typeof(HyperDentCaller).GetMethod("GenTempMacroLoadParts", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { parts });
            XmlDocument call = new XmlDocument();
            call.Load(caller);
            string loader = call.SelectSingleNode("//setasyncmacrofile/file").InnerText;
            try
            {
                using (fmHyperDentForm form = Start(caller))
                {
                    Assert.True(Pump(() => form.Model.GetParts().Length == 2 && !File.Exists(loader)));
                    Assert.Equal(new[] { "tetrahedron", "premolar" }, form.Model.GetParts().Select(p => p.Part.Name));
                    form.CloseFormImmediately();
                }
            }
            finally
            {
                File.Delete(caller);
                File.Delete(loader);
            }
        }

        /// <summary>
        /// Runs the action with a script in place of the program exe beside the main program
        /// (a file of that name there is put back afterwards); returns the arguments it was
        /// started with, null when it was not started.
        /// </summary>
        private static List<string> Started(string exe, Action action)
        {
            string folder = Path.GetDirectoryName(typeof(fmHyperDentForm).Assembly.Location);
            string path = Path.Combine(folder, exe), kept = path + ".kept", record = Path.Combine(Work, exe + ".args");
            Directory.CreateDirectory(Work);
            File.Delete(record);
            if (File.Exists(path))
                File.Move(path, kept);
            try
            {
                File.WriteAllText(path, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > '" + record + ".tmp'\nmv '" + record + ".tmp' '" + record + "'\n");
                Process.Start("chmod", "+x " + path).WaitForExit();
                action();
                Pump(() => File.Exists(record), 5);
            }
            finally
            {
                File.Delete(path);
                if (File.Exists(kept))
                    File.Move(kept, path);
            }
            return File.Exists(record) ? File.ReadAllLines(record).ToList() : null;
        }

        /// <summary>
        /// The other programs start from the program's folder by the names the commands use:
        /// the licence center, the calculation merger (with the language, and with the
        /// calculations of the selected part to check) and the mesh reducer (with the selected
        /// part's file); the toolpath viewer is not in the tree. Refreshing the licences keeps
        /// them refused.
        /// </summary>
        [Fact]
        public void TheOtherProgramsStartFromTheExtrasAndResultsMenus()
        {
            string blank = NewBlankName();
            try
            {
                using (fmHyperDentForm form = Start())
                {
                    NestedPart part = PrepareCalculation(form, blank);
                    Calculate(form, part);
                    string language = "-s:language:" + AppGlobals.Instance().GetValue("language");

                    Assert.Empty(Started("renveDor.exe", Entry<StartLicenseCenter>(form).PerformClick));
                    Assert.Equal(new[] { language }, Started("fmHDCalcMerge.exe", Entry<StartHDCalcMerge>(form).PerformClick));
                    Assert.Equal(new[] { "-preCheck:" + part.ToolPathFolder + ";", language },
                        Started("fmHDCalcMerge.exe", ContextEntry<StartHDCalcMerge_PreSelection>(form).PerformClick));
                    Assert.Equal(new[] { language }, Started("fmMeshReducer.exe", Entry<StartMeshReducer>(form).PerformClick));
                    Assert.Equal(new[] { "-path:" + Tetrahedron, language },
                        Started("fmMeshReducer.exe", ContextEntry<StartMeshReducer_PreSelection>(form).PerformClick));
                    List<string> shown = Messages(Entry<StartHyperView>(form).PerformClick);
                    Assert.Contains("hyperVIEW.exe", Assert.Single(shown));

                    Entry<RefreshLicencing>(form).PerformClick();
                    Assert.False(Entry<PrintProject>(form).Enabled);
                    form.CloseFormImmediately();
                }
            }
            finally
            {
                DeleteCalculations(new[] { blank });
            }
        }
    }
}
