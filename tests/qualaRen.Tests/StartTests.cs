using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace qualaRen.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The form started as Main starts it builds its main menu from config\fmMenuSettings.xml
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
                form.Close();
            }
        }
    }
}
