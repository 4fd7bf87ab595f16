using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace qualaRen.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The form started as Main starts it builds its main menu and tool bars from
        /// config\fmMenuSettings.xml, keeps the tool bars when it places them by the stored docking,
        /// and, with the licence refused, runs as the non-commercial version.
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
        }
    }
}
