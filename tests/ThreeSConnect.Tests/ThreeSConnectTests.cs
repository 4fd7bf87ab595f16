using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Sylenix.Dental;
using Sylenix.Utils;
using ThreeSConnect.DataHandling;
using Xunit;

namespace ThreeSConnect.Tests
{
    public class ThreeSConnectTests
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "ThreeSConnectTests");
        static readonly string PartStatus = Path.Combine(Root, "psm");

        static ThreeSConnectTests()
        {
            // The kernel settings live in a folder of the tests; error boxes answer at once and
            // need an owner, as a test has no WPF main window.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "home"));
            Environment.SetEnvironmentVariable(InfoBox.InformationBox.NonInteractiveVariable, "1");
            InfoBox.InformationBoxForm.WndNative = new System.Windows.Forms.NativeWindow();
            Directory.CreateDirectory(PartStatus);
            AppGlobals.Instance().SetValue("partstatmanagerpath", PartStatus);
        }

        /// <summary>
        /// Reads the orders of the test folder (mesh files under Root/orders) as the command line
        /// "-3ox:" hands them over, with a missing file between them.
        /// </summary>
        static List<PartItem> ReadOrders()
        {
            List<string> paths = new List<string>();
            foreach (string name in new[] { "order1.3ox", "missing.3ox", "order2.3ox" })
            {
                string source = Path.Combine(Path.GetDirectoryName(typeof(ThreeSConnectTests).Assembly.Location), "Orders", name);
                string path = Path.Combine(Root, name);
                if (File.Exists(source))
                    File.WriteAllText(path, File.ReadAllText(source).Replace("%ORDERS%", Path.Combine(Root, "orders")));
                paths.Add(path);
            }
            return PartItemWriter.ReadPartItems(paths);
        }

        /// <summary>
        /// The command list of a macro as 006's MacroInterpreter.Load finds it: the first top-level
        /// element named camorder in any case.
        /// </summary>
        static XmlNode CamOrder(string macro)
        {
            XmlDocument document = new XmlDocument();
            document.Load(macro);
            File.Delete(macro);
            XmlNode node = document.FirstChild;
            while (!string.Equals(node.Name, "camorder", StringComparison.OrdinalIgnoreCase))
                node = node.NextSibling;
            return node;
        }

        [Fact]
        public void Orders_AreReadPerModelElement_WithTheManufacturerTheFilterMatches()
        {
            List<PartItem> parts = ReadOrders();

            // The missing file is skipped; the parts of the other files stay.
            Assert.Equal(new[] { "12_crown", "21_bridge", "36_inlay" }, parts.Select(p => p.PartName));
            Assert.Equal(Path.Combine("..", "..", "orders", "12_crown.stl"), parts[0].MeshFilePath);
            Assert.Equal(Path.Combine("..", "..", "orders", "36_inlay.stl"), parts[2].MeshFilePath);
            Assert.Equal(new[] { "Zirconia HT", "PMMA", "EMAX" }, parts.Select(p => p.Material));
            Assert.Equal("A-1001", parts[1].GetAttribute("OrderNo"));
            Assert.False(parts[0].AttributeExists("StatusCode"));
            // The order's id fills in where the element has none. App.HandleCommandLineArgs keeps a
            // part whose id matches a "-manInfo:" id and drops one without an id.
            Assert.Equal(new[] { "SYL-1001", "OTHER-7", null }, parts.Select(p => p.ManufacturerID));
            Assert.True(StringMatch.Matches(parts[0].ManufacturerID, "syl-*"));
            Assert.False(StringMatch.Matches(parts[1].ManufacturerID, "syl-*"));
        }

        [Fact]
        public void EachPart_IsWrittenAsOneOrderIntoThePartStatusFolder()
        {
            List<PartItem> parts = ReadOrders();

            PartItemWriter.WritePartItemInfos(parts);

            foreach (PartItem part in parts)
            {
                XmlDocument document = new XmlDocument();
                document.Load(Path.Combine(PartStatus, "new", part.PartName));
                XmlElement file = (XmlElement)document.SelectSingleNode("/partStatusItem/file");
                Assert.Equal(part.MeshFilePath, file.InnerText);
                Assert.Equal(part.Material, file.GetAttribute(part.PartName == "12_crown" ? "materialname" : "material"));
                Assert.Equal(part.ManufacturerID ?? string.Empty, file.GetAttribute("ManufacturerID"));
            }
        }

        [Fact]
        public void CheckedParts_AreLoadedIntoTheMainProgramThroughTwoMacros()
        {
            // fmHyperDent.exe beside ThreeSConnect.exe: a script that notes its argument.
            string exe = Path.Combine(Path.GetDirectoryName(typeof(HyperDentCaller).Assembly.Location), "fmHyperDent.exe");
            string started = Path.Combine(Root, "started.txt");
            File.Delete(started);
            File.WriteAllText(exe, "#!/bin/sh\necho \"$1\" > '" + started + "'\n");
            Process.Start("chmod", "+x " + exe).WaitForExit();
            try
            {
                List<PartItem> parts = ReadOrders().GetRange(0, 2);

                HyperDentCaller.CallHD(parts);

                // The program gets the calling macro; it names the loader macro, which loads the parts.
                string macro = File.ReadAllText(started).Trim();
                Assert.Equal(".hdmacro", Path.GetExtension(macro));
                XmlNode call = CamOrder(macro).FirstChild;
                Assert.Equal("setasyncmacrofile", call.Name);
                XmlNode load = CamOrder(call["file"].InnerText).FirstChild;
                Assert.Equal("loadparts", load.Name);
                Assert.Equal(parts.Select(p => p.MeshFilePath), load.ChildNodes.Cast<XmlNode>().Where(n => n.Name == "file").Select(n => n.InnerText));
            }
            finally
            {
                File.Delete(exe);
            }
        }

        [Fact]
        public void About_ShowsTheAppNameAndTheVersionOfTheSettings()
        {
            string[] lines = Globals.Copyright.Split('\n');

            Assert.Equal("hyperDENT Connect", lines[0]);
            Assert.Equal("Version: " + AppGlobals.Instance().AppVersion(), lines[1]);
        }
    }
}
