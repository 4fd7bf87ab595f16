using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using Sylenix.Dental;
using valneVex.Commands;
using qualaRen.AppLogic;
using Xunit;
using static qualaRen.Tests.FormDriver;

namespace qualaRen.Tests
{
    /// <summary>
    /// Printing is licensed ("report"): the program keeps its print commands disabled while the
    /// licence is refused, so the test calls the print document the commands use directly.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// The project printout holds one group of lines per part and flows onto further pages
        /// when the parts do not fit one page.
        /// </summary>
        [Fact]
        public void PrintDocumentListsThePartsOverAsManyPagesAsNeeded()
        {
            using (fmHyperDentForm form = ProgramStart.ShowForm("-ns"))
            {
                List<NestedPart> parts = new List<NestedPart>();
                for (int i = 0; i < 40; i++)
                    parts.Add(form.Model.AddPart(new Part(Tetrahedron)));
                CommandContext cc = valneVex.Globals.GetCommandContext();
                HDProjectPrintDocument document = form.PrintDocument;

                document.PartMode = HDProjectPrintDocument.PrintPartMode.Collection;
                document.Update(cc, parts.GetRange(0, 1));
                Assert.Equal(1, document.PartCount);
                Assert.Contains(parts[0].Part.Name, document.GetInfoLines());
                Assert.Equal(1, Render(document));

                document.Update(cc, parts);
                Assert.Equal(40, document.PartCount);
                Assert.True(Render(document) > 1);
                form.Close();
            }
        }

        /// <summary>
        /// Lays out the pages of the document on an A4 bitmap and counts them. PrintDocument.Print
        /// needs an installed printer under Mono, so the pages are asked for as Print would.
        /// </summary>
        private static int Render(HDProjectPrintDocument document)
        {
            MethodInfo begin = typeof(HDProjectPrintDocument).GetMethod("OnBeginPrint", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo page = typeof(HDProjectPrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            Rectangle bounds = new Rectangle(0, 0, 827, 1169);
            Rectangle margins = new Rectangle(100, 100, 627, 969);
            begin.Invoke(document, new object[] { new PrintEventArgs() });
            int pages = 0;
            using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                PrintPageEventArgs e;
                do
                {
                    e = new PrintPageEventArgs(graphics, margins, bounds, null);
                    page.Invoke(document, new object[] { e });
                    pages++;
                } while (e.HasMorePages && pages < 100);
            }
            return pages;
        }
    }
}
