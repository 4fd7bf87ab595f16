using Color = System.Drawing.Color;
using System.Linq;
using System.Windows.Forms;
using Sylenix.Dental;
using Xunit;

namespace qualaRen.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The form started as Main starts it builds its main menu and tool bars from
        /// config\fmMenuSettings.xml, keeps the tool bars when it places them by the stored docking,
        /// also by the docking it stored when closed, and, with the licence refused, runs as the
        /// non-commercial version.
        /// </summary>
        [Fact]
        public void FormStartsWithMainMenuFromConfigAsNonCommercialVersion()
        {
            using (fmHyperDentForm form = ProgramStart.ShowForm("-ns"))
            {
                MenuStrip menu = form.MainMenuStrip;
                Assert.NotNull(menu);
                ToolStripMenuItem file = (ToolStripMenuItem)menu.Items[0];
                Assert.Equal("&File", file.Text);
                Assert.Contains(file.DropDownItems.Cast<ToolStripItem>(), i => i.Text.StartsWith("Open"));
                Assert.Contains("Non commercial version", form.Text);
                Control[] operations = form.Controls.Find("HyperDentOperationToolStrip", true);
                Assert.True(operations.Length == 1 && ((ToolStrip)operations[0]).Items.Count > 0);
                form.Close();
            }
            // Started again with the tool bar layout that closing saved, the operation strip lies
            // beside the others in the top panel, with all its buttons on the strip.
            using (fmHyperDentForm form = ProgramStart.ShowForm("-ns"))
            {
                FormDriver.Pump(() => false, 1);
                ToolStrip operations = (ToolStrip)form.Controls.Find("HyperDentOperationToolStrip", true).Single();
                Assert.All(operations.Parent.Controls.Cast<Control>().Where(c => c != operations), c => Assert.False(c.Bounds.IntersectsWith(operations.Bounds), c.Name));
                Assert.All(operations.Items.Cast<ToolStripItem>(), i => Assert.Equal(ToolStripItemPlacement.Main, i.Placement));
                form.Close();
            }
        }

        /// <summary>
        /// Settings given with -s: whose change the form handles (the language, the selection
        /// colour of the 3D view) are in force once it has started.
        /// </summary>
        [Fact]
        public void FormStartsWithSettingsFromTheCommandLine()
        {
            try
            {
                using (fmHyperDentForm form = ProgramStart.ShowForm("-ns", "-s:language:English", "-s:selobjcolor:Red"))
                {
                    Assert.Equal("&File", form.MainMenuStrip.Items[0].Text);
                    Assert.Equal("English", AppGlobals.Instance().GetValue("language"));
                    Assert.Equal(Color.Red, form.GetCommandContext().ModelView.Handler.SelectedColor);
                    form.Close();
                }
            }
            finally
            {
                AppGlobals.Instance().SetValue("language", "english");
                AppGlobals.Instance().SetValue("selobjcolor", Color.Orange);
            }
        }
    }
}
