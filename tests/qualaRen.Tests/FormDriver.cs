using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.Commands;
using qualaRen.Commands;
using Xunit;

namespace qualaRen.Tests
{
    /// <summary>
    /// Drives the started form as the user does: its menu and tool bar entries, its controls, the
    /// modal dialogs it opens and the 3D view.
    /// </summary>
    internal static class FormDriver
    {
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        public static string Data(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(FormDriver).Assembly.Location), "Data", name);
        }

        public static string Tetrahedron
        {
            get { return Data("tetrahedron.stl"); }
        }

        /// <summary>
        /// The form as Main starts it, on the shipped configuration database (the tests run from
        /// their own bin folder, beside which the default database folder is empty).
        /// </summary>
        public static fmHyperDentForm Start(params string[] args)
        {
            string db = "-configdbpath:" + Path.Combine(ProgramStart.RootFolder, "config", "Database");
            return ProgramStart.ShowForm(new[] { "-ns", db }.Concat(args).ToArray());
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c))
                    yield return child;
            }
        }

        public static IEnumerable<T> AllOf<T>(Control parent) where T : Control
        {
            return Controls(parent).OfType<T>();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return AllOf<T>(parent).First(c => c.Name == name);
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            return AllOf<T>(parent).FirstOrDefault(match);
        }

        /// <summary>The control of the type shown in any open window (the operation panels float).</summary>
        public static T Shown<T>() where T : Control
        {
            return Application.OpenForms.Cast<Form>().SelectMany(f => AllOf<T>(f)).FirstOrDefault();
        }

        /// <summary>The tool strips and context menus of the control and its children.</summary>
        public static IEnumerable<ToolStrip> Strips(Control parent)
        {
            foreach (ToolStrip s in AllOf<ToolStrip>(parent))
                yield return s;
            foreach (Control c in new[] { parent }.Concat(Controls(parent)).Where(c => c.ContextMenuStrip != null))
                yield return c.ContextMenuStrip;
        }

        /// <summary>The items and all the items of their submenus.</summary>
        public static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripDropDownItem drop = item as ToolStripDropDownItem;
                if (drop != null)
                    foreach (ToolStripItem sub in Items(drop.DropDownItems))
                        yield return sub;
            }
        }

        /// <summary>
        /// The first entry bound to the command on the strip, or on the strips and context menus
        /// of the control. The tool bars are brought up to date as after each command, the main
        /// menu as when the user opens it.
        /// </summary>
        public static ToolStripItem Entry(Control scope, Type command)
        {
            valneVex.Globals.UIBuilderUpdate();
            typeof(MenuStrip).GetMethod("OnMenuActivate", Hidden).Invoke(valneVex.Globals.GetApplicationForm().MainMenuStrip, new object[] { EventArgs.Empty });
            ToolStrip strip = scope as ToolStrip;
            return (strip != null ? new[] { strip } : Strips(scope)).SelectMany(s => Items(s.Items))
                .FirstOrDefault(i => i.Tag is CommandEntry && ((CommandEntry)i.Tag).CmdType == command);
        }

        public static ToolStripItem Entry<T>(Control scope)
        {
            return Entry(scope, typeof(T));
        }

        /// <summary>
        /// Clicks the entry of the command, as the user does; a dialog answered by OnDialog that
        /// failed or stayed open fails the click.
        /// </summary>
        public static void Click<T>(Control scope)
        {
            ToolStripItem item = Entry<T>(scope);
            Assert.True(item != null, typeof(T).Name + " has an entry");
            Assert.True(item.Enabled, typeof(T).Name + " is enabled");
            DialogError = null;
            item.PerformClick();
            Application.DoEvents();
            if (DialogError != null)
                throw new InvalidOperationException("in a dialog of " + typeof(T).Name, DialogError);
        }

        /// <summary>The failure of the last dialog answered by OnDialog.</summary>
        public static Exception DialogError { get; set; }

        private static readonly List<Form> sAnswered = new List<Form>();

        /// <summary>
        /// Acts once on the next modal dialog of type T that opens, from a timer that runs in the
        /// dialog's message loop. A dialog that fails or stays open is closed, and the failure is
        /// kept in DialogError.
        /// </summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            int ticks = 0;
            T dialog = null;
            timer.Tick += delegate
            {
                if (dialog == null)
                {
                    dialog = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Modal && f.Visible && !sAnswered.Contains(f));
                    if (dialog == null && ++ticks < 100)
                        return;
                    if (dialog == null)
                    {
                        timer.Dispose();
                        return;
                    }
                    sAnswered.Add(dialog);
                    try
                    {
                        act(dialog);
                    }
                    catch (Exception e)
                    {
                        DialogError = e;
                    }
                    ticks = 0;
                }
                else if (dialog.Visible && ++ticks >= 20)
                {
                    DialogError = DialogError ?? new InvalidOperationException(typeof(T).Name + " stayed open");
                    dialog.Close();
                }
                else if (!dialog.Visible)
                    timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>
        /// The control shows in the dialog: it has height and lies in the dialog's client area,
        /// apart from the OK button.
        /// </summary>
        public static void AssertShown(Form dialog, Control control)
        {
            Control ok = (Control)dialog.AcceptButton;
            System.Drawing.Rectangle shown = dialog.RectangleToClient(control.RectangleToScreen(control.ClientRectangle));
            System.Drawing.Rectangle button = dialog.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle));
            Assert.True(shown.Height > 0 && dialog.ClientRectangle.Contains(shown) && !shown.IntersectsWith(button),
                shown + " beside " + button + " in " + dialog.ClientRectangle);
        }

        /// <summary>Answers an open or save dialog with a file: the name typed into its name field, then accepted.</summary>
        public static void AnswerFileDialog(string file)
        {
            OnDialog<Form>(dialog => FillFileDialog(dialog, file));
        }

        public static void FillFileDialog(Form dialog, string file)
        {
            Control list = Controls(dialog).FirstOrDefault(c => c.GetType().Name == "FileListPanel");
            Control name = list != null ? Controls(list).First(c => c is TextBox && c.Parent is TableLayoutPanel)
                : Controls(dialog).First(c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = file;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        /// <summary>Runs the form's events until the condition holds or the time is up; whether it holds.</summary>
        public static bool Pump(Func<bool> done, double seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>Raises the event on the control as Windows Forms does (its protected handler).</summary>
        public static void Raise(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, Hidden).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Presses the key as Mono's message loop hands a key press on: to the window with the
        /// keyboard focus, whose pre-processing runs ProcessCmdKey (the menu shortcuts). Mono joins
        /// the key code with the keyboard's modifiers; here they come with the key.
        /// </summary>
        public static void Key(Keys keys)
        {
            IntPtr focus = (IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
                .GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            Control target = Control.FromHandle(focus);
            Assert.True(target != null, keys + " reaches a window of the program");
            Message down = Message.Create(focus, 0x100, (IntPtr)(int)keys, IntPtr.Zero);
            target.PreProcessControlMessage(ref down);
            Application.DoEvents();
        }

        /// <summary>The control of the 3D view the commands' mouse handlers listen to.</summary>
        public static Control View
        {
            get { return valneVex.Globals.GetCommandContext().ModelView.Handler.GrControl; }
        }

        /// <summary>A mouse event (Down, Move, Up) in the 3D view.</summary>
        public static void Mouse(string what, MouseEventArgs e)
        {
            Raise(View, "OnMouse" + what, e);
        }

        /// <summary>A left click (press and release) in the view on the world point.</summary>
        public static void ClickAt(Sylenix.Geo.Point3d world, int clicks = 1)
        {
            Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)valneVex.Globals.GetCommandContext().Scene;
            Sylenix.Geo.Point3d at = scene.WorldToWinCoordinates(world);
            int x = (int)Math.Round(at.X), y = (int)Math.Round(scene.ViewportHeight() + at.Y);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
            Mouse("Down", e);
            Mouse("Up", e);
            Application.DoEvents();
        }

        /// <summary>Sets the selection to the objects, as the program does.</summary>
        public static void Select(fmHyperDentForm form, params object[] objects)
        {
            // SetSelection adds to the selection; without one it clears it.
            ObjectSelection sel = new ObjectSelection();
            foreach (object o in objects)
                sel.Add(o);
            form.CommandExe(new SetSelection());
            form.CommandExe(new SetSelection { Selection = sel });
            Application.DoEvents();
        }
    }
}
