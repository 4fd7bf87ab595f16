/*
 * Checks framework parts on their own: deleting a loaded part and taking the delete back with Undo
 * and Redo, and double clicks reaching the top handler of the view's mouse handler stack. It also
 * checks the order of a docked window and the auto-hide strip, a property grid panel that edits a
 * separate object until saved, and the menu and tool bar UIToolBuilder builds from XML files. The
 * tests share static state in TestMenuCommand.Executions, Globals.ProjectAssemblies and
 * AppGlobals. The MainForm collection keeps them from running alongside CommandTests, which also
 * opens main forms and drives the same command handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Graphics;
using Xunit;

namespace valneVex.Tests
{
    /// <summary>
    /// A menu command of the test menu.
    /// </summary>
    public class TestMenuCommand : Command
    {
        /// <summary>
        /// Static and never reset, so it counts executions across all tests; the builder test
        /// compares before and after instead of checking an absolute number.
        /// </summary>
        public static int Executions;

        /// <summary>
        /// Menu items and tool bar buttons that UIToolBuilder makes for this command carry the
        /// returned text, as the builder test asserts.
        /// </summary>
        public static string GetLabel(CommandContext cc)
        {
            return "Test label";
        }

        public override bool Execute(CommandContext cc)
        {
            Executions++;
            // Ends at once, so a menu click leaves no current command behind.
            FireCommandEnded();
            return true;
        }
    }

    /// <summary>
    /// Stands for the program's tilt panel command, which an installation can hide.
    /// </summary>
    public class ShowOperationTiltPartPanel : TestMenuCommand
    {
    }

    [Collection("MainForm")]
    public class FrameworkTests
    {
        [Fact]
        public void UndoAndRedoOfADelete()
        {
            // An ASCII STL with a single triangular facet, enough for a Part to load; the file is
            // rewritten on each run.
            string stl = Path.Combine(Path.GetTempPath(), "valneVexTests_part.stl");
            File.WriteAllText(stl, "solid t\nfacet normal 0 0 1\nouter loop\nvertex 0 0 0\nvertex 1 0 0\nvertex 0 1 0\nendloop\nendfacet\nendsolid t\n");
            DomainModel model = new DomainModel(false);
            ObjectSelection selection = new ObjectSelection();
            // The form's context is built on this view, so commands run through the handler act on
            // the view's model and selection.
            using (ModelView3D view = new ModelView3D(model, selection, null))
            using (TestForm form = TestForm.Open(new CommandContext(view)))
            {
                view.TriggerSupportOpenGL();
                NestedPart part = model.AddPart(new Part(stl));
                // DeleteSelection works on the selection, so the part must be selected first.
                selection.Add(part);

                Assert.True(CommandHandler.GetInstance().CommandExe(new DeleteSelection()));
                Assert.True(part.IsDeleted());
                Assert.Equal("Object deleted.", form.InformationLabel.Text);

                // Undo takes back the delete and Redo repeats it, each checked through IsDeleted.
                Assert.True(CommandHandler.GetInstance().CommandExe(new Undo()));
                Assert.False(part.IsDeleted());

                Assert.True(CommandHandler.GetInstance().CommandExe(new Redo()));
                Assert.True(part.IsDeleted());
                // Closed inside the using block, before the form and then the view are disposed.
                form.CloseFormImmediately();
            }
        }

        [Fact]
        public void DoubleClickInTheViewReachesThePushedHandlerUntilPopped()
        {
            using (ModelView3D view = new ModelView3D(new DomainModel(false), new ObjectSelection(), null))
            {
                int clicks = 0;
                // OnMouseDoubleClick is protected on Control, so reflection calls it to raise the
                // event on the graphics control as a real double click would. The event args carry
                // the left button, a click count of 2 and the point (5, 5).
                MethodInfo onDoubleClick = typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0);

                view.KbMHandlerStack.PushMouseDoubleClickHandler(delegate { clicks++; });
                onDoubleClick.Invoke(view.Handler.GrControl, new object[] { e });
                Assert.Equal(1, clicks);

                // After the pop the handler no longer receives the event, so the count stays at 1.
                view.KbMHandlerStack.PopMouseDoubleClickHandler();
                onDoubleClick.Invoke(view.Handler.GrControl, new object[] { e });
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void WindowDockedInTheMainFormLiesAboveTheAutoHideStrip()
        {
            using (TestForm form = TestForm.Open(new CommandContext(new DomainModel(false))))
            {
                WeifenLuo.WinFormsUI.Docking.DockContent content = new WeifenLuo.WinFormsUI.Docking.DockContent();
                content.Show(form.Docking, WeifenLuo.WinFormsUI.Docking.DockState.DockLeft);
                Application.DoEvents();

                // The strip spans the whole panel; above the docked window it would hide it.
                Control.ControlCollection controls = form.Docking.Controls;
                Control strip = controls.Cast<Control>().Single(c => c is WeifenLuo.WinFormsUI.Docking.AutoHideStripBase);
                // In a Windows Forms control collection, a lower child index lies higher in the
                // z-order, so the pane's container must come before the strip.
                Assert.True(controls.GetChildIndex(content.Pane.Parent) < controls.GetChildIndex(strip));
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// Exposes the panel's protected grid object and save handler to the test.
        /// </summary>
        private class ObjectPanel : PropertyGridPanelObject
        {
            /// <summary>
            /// The grid shows a separate object, not the one inserted; changes made through it
            /// reach the inserted object only when the panel saves.
            /// </summary>
            public object Shown { get { return propertyGrid.SelectedObject; } }
            public void Save() { toolStripButtonSave_Click(this, EventArgs.Empty); }
        }

        public class Editable
        {
            public int Width { get; set; }
            /// <summary>
            /// Has only a getter, so its grid row is read-only.
            /// </summary>
            public int Fixed { get { return 1; } }
        }

        [Fact]
        public void PropertyGridPanelEditsTheObjectsValue()
        {
            Editable edited = new Editable { Width = 5 };
            using (ObjectPanel panel = new ObjectPanel())
            {
                panel.Insert(edited, false, null);
                PropertyDescriptorCollection rows = TypeDescriptor.GetProperties(panel.Shown);
                Assert.Equal(5, rows["Width"].GetValue(panel.Shown));
                Assert.True(rows["Fixed"].IsReadOnly);

                // Worked trace: Width is 5, the grid row is set to 7, edited still reads 5, and
                // after Save it reads 7.
                rows["Width"].SetValue(panel.Shown, 7);
                Assert.Equal(5, edited.Width);
                panel.Save();
                Assert.Equal(7, edited.Width);
            }
        }

        /// <summary>
        /// The file's path from the config folder the builder reads its XML from.
        /// </summary>
        private static string FromConfigFolder(string file)
        {
            // Worked example on a Unix path: an executable at /a/b/app gives config /a/config/,
            // which has two segments, so depth is 2. The loop then writes three ../ steps, and a
            // file /tmp/x/menu.xml becomes ../../../tmp/x/menu.xml. The first two steps climb to
            // the root, the third is absorbed there, and the relative path still reaches the file.
            string config = Path.GetFullPath(Path.Combine(Application.ExecutablePath, "../../config/"));
            int depth = config.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries).Length;
            string up = string.Empty;
            for (int i = 0; i < depth + 1; i++)
                up += "../";
            return up + Path.GetFullPath(file).TrimStart('/');
        }

        [Fact]
        public void UIToolBuilderBuildsMenuItemsFromTheMenuXml()
        {
            // The menu file's main menu has a File entry holding a command item, a separator and a
            // hidden item. Its tool bar holds the command and the tilt panel item. The shortcut
            // file gives the command, under its lower-case name, the key CtrlT.
            string dir = Path.Combine(Path.GetTempPath(), "valneVexTests_menu");
            Directory.CreateDirectory(dir);
            string menu = Path.Combine(dir, "menu.xml");
            string shortcuts = Path.Combine(dir, "shortcuts.xml");
            File.WriteAllText(menu,
                "<?xml version=\"1.0\"?><menusettings>" +
                "<MainMenu><name>mainMenu</name><type>MenuStrip</type><items>" +
                "<file><name>Menu_File|&amp;File</name><items>" +
                "<run><name>TestMenuCommand</name></run>" +
                "<line><type>separator</type></line>" +
                "<gone><name>TestMenuCommand</name><hidden>true</hidden></gone>" +
                "</items></file></items></MainMenu>" +
                "<Tools><name>mainToolbar</name><type>ToolStrip</type><items>" +
                "<run><name>TestMenuCommand</name></run><tilt><name>ShowOperationTiltPartPanel</name></tilt></items></Tools>" +
                "</menusettings>");
            File.WriteAllText(shortcuts, "<?xml version=\"1.0\"?><shortcuts><testmenucommand><value>CtrlT</value></testmenucommand></shortcuts>");
            // Sets the project assemblies to the test assembly, where TestMenuCommand and
            // ShowOperationTiltPartPanel are declared.
            Globals.ProjectAssemblies = new System.Collections.Generic.List<Assembly> { typeof(TestMenuCommand).Assembly };
            // The installation hides the tilt panel button.
            AppGlobals.Instance().SetValue("opButtonTiltingVisible", false);

            using (TestForm form = TestForm.Open(new CommandContext(new DomainModel(false))))
            {
                // The builder is made while the flag is false. The next line sets the flag back to
                // true for later tests, yet the tilt item stays off the tool bar, which holds one
                // item.
                UIToolBuilder builder = new UIToolBuilder(FromConfigFolder(menu), FromConfigFolder(shortcuts));
                AppGlobals.Instance().SetValue("opButtonTiltingVisible", true);

                MenuStrip mainMenu = builder.GetMenuStrip("mainMenu");
                ToolStripItemEx file = (ToolStripItemEx)mainMenu.Items[0];
                Assert.Equal("&File", file.Text);
                // The command item and the separator; the hidden item is left out.
                Assert.Equal(2, file.DropDownItems.Count);
                ToolStripItemEx run = (ToolStripItemEx)file.DropDownItems[0];
                Assert.Equal("Test label", run.Text);
                // CtrlT from the shortcut file becomes Control | T.
                Assert.Equal(Keys.Control | Keys.T, run.ShortcutKeys);
                Assert.IsType<ToolStripSeparator>(file.DropDownItems[1]);
                // Without an about entry, one is added to a new Help menu.
                Assert.Equal("ShowAboutDialog", ((ToolStripItemEx)mainMenu.Items[1]).DropDownItems[0].Text);

                ToolStrip toolbar = builder.GetToolStrip("mainToolbar");
                Assert.Equal("Test label", toolbar.Items[0].Text);
                Assert.Equal(1, toolbar.Items.Count);

                int executions = TestMenuCommand.Executions;
                // PerformClick runs the command, which raises the shared counter by one.
                run.PerformClick();
                Assert.Equal(executions + 1, TestMenuCommand.Executions);
                form.CloseFormImmediately();
            }
        }
    }
}
