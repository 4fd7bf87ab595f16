using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using Sylenix.Graphics;
using valneVex.Commands;
using valneVex.Components;
using qualaRen.Commands;
using Xunit;
using static qualaRen.Tests.FormDriver;

namespace qualaRen.Tests
{
    /// <summary>
    /// Building elements (connectors, sinter pins, the sinter frame, support structures) and the
    /// laser sintering jobs, each from the entry the form built from config\fmMenuSettings.xml;
    /// clicks in the 3D view reach the view control as the mouse would.
    /// </summary>
    public class ElementJobsTests
    {
        private static NestedPart AddSelectedPart(fmHyperDentForm form)
        {
            NestedPart part = form.Model.AddPart(new Part(Tetrahedron));
            ObjectSelection sel = new ObjectSelection();
            sel.Add(part);
            form.CommandExe(new SetSelection { Selection = sel });
            Application.DoEvents();
            return part;
        }

        private static void Press(Control panel, string name)
        {
            Control[] found = panel.Controls.Find(name, true);
            Assert.True(found.Length == 1, name);
            // As a mouse click on the button or box (Control.OnClick checks and unchecks).
            Raise(found[0], "OnClick", EventArgs.Empty);
            Application.DoEvents();
        }

        private static void TopView(NestedPart part)
        {
            Scene scene = (Scene)valneVex.Globals.GetCommandContext().Scene;
            scene.SetTopViewImmediate(new Point3d());
            scene.ZoomAll();
        }

        private static Point3d OnTop(NestedPart part, double x, double y)
        {
            // The tetrahedron's slanted face z = 5 - x/2 - y/4 (part coordinates) faces the top view.
            return part.PartToWorldTransformation * new Point3d(x, y, 5 - x / 2 - y / 4);
        }

        private static Button Accept(Control panel)
        {
            return Find<Button>(panel, b => "General_Accept".Equals(b.Tag) || "General_Apply".Equals(b.Tag));
        }

        /// <summary>A value typed into the panel's number box and taken over (as on Enter).</summary>
        private static void Type(string field, Control panel, string text)
        {
            CustomNumericUpDownControl box = (CustomNumericUpDownControl)panel.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            box.Text = text;
            typeof(CustomNumericUpDownControl).GetMethod("Commit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, null);
        }

        /// <summary>The diameter typed into the edit panel the command opens, applied and closed.</summary>
        private static void EditDiameter<TCommand, TPanel>(fmHyperDentForm form, string sizeBox, string value) where TPanel : Control
        {
            Click<TCommand>(form);
            TPanel edit = Shown<TPanel>();
            Press(edit, "checkBoxEditParamSize");
            Type(sizeBox, edit, value);
            Accept(edit).PerformClick();
            Close(edit);
        }

        /// <summary>The profile of the name chosen from the command's drop-down entries.</summary>
        private static void ChooseProfile<TCommand>(fmHyperDentForm form, string name)
        {
            ToolStripDropDownItem profiles = (ToolStripDropDownItem)Entry<TCommand>(form);
            profiles.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
        }

        private static void Close(Control panel)
        {
            Find<Button>(panel, b => "General_Close".Equals(b.Tag)).PerformClick();
            Application.DoEvents();
        }

        private static void Drag(Point3d from, Point3d to)
        {
            Scene scene = (Scene)valneVex.Globals.GetCommandContext().Scene;
            Point3d a = scene.WorldToWinCoordinates(from), b = scene.WorldToWinCoordinates(to);
            int h = scene.ViewportHeight();
            Mouse("Down", new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(a.X), (int)Math.Round(h + a.Y), 0));
            Mouse("Move", new MouseEventArgs(MouseButtons.Left, 0, (int)Math.Round(b.X), (int)Math.Round(h + b.Y), 0));
            Mouse("Up", new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(b.X), (int)Math.Round(h + b.Y), 0));
            Application.DoEvents();
        }

        /// <summary>
        /// Connectors from the connector panel of the operation tool bar: set by a click, a
        /// traverse between two parts, suggested, and on a blank with an implant interface one
        /// along the part's screw channel; then a connector edited in the edit panel, given a
        /// profile's values and moved, each from its menu entry.
        /// </summary>
        [Fact]
        public void ConnectorsAreSetEditedAndMovedFromTheirEntries()
        {
            using (fmHyperDentForm form = Start())
            {
                BlankType abutment = new BlankTypeSet().GetAll(form.Model).First(t => t.Geom.ImplantPositionDataValid);
                form.Model.SetBlank(new Blank(abutment, "abutment"));
                NestedPart part = AddSelectedPart(form);
                NestedPart other = form.Model.AddPart(new Part(Tetrahedron));
                other.NestingTransformation = Matrix3d.CreateMoveMatrix(new Vector3d(15, 0, 0));
                part.FindScrewChannelNear(OnTop(part, 2, 4), OnTop(part, 4, 4), OnTop(part, 3, 6), false, 0, 0);
                Select(form, part);
                TopView(part);

                Click<ShowOperationConnectorPanel>(form);
                OperationConnectorPanel panel = Shown<OperationConnectorPanel>();
                Assert.IsType<SetConnector>(CommandHandler.GetInstance().CurrentCommand);
                ClickAt(OnTop(part, 3, 5));
                Assert.Equal(1u, part.CountConnectors());

                Press(panel, "buttonTraverse");
                ClickAt(OnTop(part, 1, 14));
                ClickAt(OnTop(other, 1, 14));
                Connector traverse = Assert.Single(other.GetConnectors());
                Assert.Same(part.GetConnectors()[1], traverse.ConnectedWith);
                Assert.Same(traverse, traverse.ConnectedWith.ConnectedWith);

                Press(panel, "buttonSuggest");
                ClickAt(OnTop(part, 7, 2));
                Assert.Equal(1u, part.CountConnectors());
                Assert.Null(part.GetConnectors()[0].ConnectedWith);

                Press(panel, "buttonScrewchannel");
                ClickAt(OnTop(part, 3, 8));
                Connector screw = Assert.Single(part.GetConnectors());
                Assert.True(screw.BlankDependent);
                Assert.Equal(2.2 + 2 * 2, screw.Diameter, 6);
                Close(panel);

                Select(form, traverse);
                EditDiameter<ShowConnectorEditPanel, OperationConnectorEditPanel>(form, "mCustomUpDownSupportPinSize", "2.5");
                Assert.Equal(2.5, traverse.Diameter, 6);

                Select(form, traverse);
                ChooseProfile<SetConnectorProfile>(form, "Standard");
                Assert.Equal(1.5, traverse.Diameter, 6);

                Point3d end = other.NestedPartToWorldTransformation * traverse.EndPos;
                Click<MoveConnector>(form);
                Drag(end, end + new Vector3d(0, -3, 0));
                Assert.Equal(end.Y - 3, (other.NestedPartToWorldTransformation * traverse.EndPos).Y, 1);
                ClickAt(end + new Vector3d(0, 40, 0));
                Assert.Null(CommandHandler.GetInstance().CurrentCommand);
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// The connector commands that only a macro starts: default connectors from the
        /// material's default profile, a single connector on a side, the part turned for it, and a
        /// screw channel connector from a named profile on the part with one screw channel.
        /// </summary>
        [Fact]
        public void MacroSetsDefaultSingleAndScrewChannelConnectors()
        {
            string dir = Path.Combine(Path.GetTempPath(), "qualaRenElementJobs");
            Directory.CreateDirectory(dir);
            string macro = Path.Combine(dir, "connectors.hdmacro");
            File.WriteAllText(macro, "<camorder>"
                + "<createblank><type>Titanium abutment 14 mm</type><name>macro</name></createblank>"
                + "<loadparts><file>" + Data("tetrahedron.stl") + "</file><file>" + Data("abutment.hdpart") + "</file></loadparts>"
                + "<createdefaultconnectors/>"
                + "<rotatepartsforsingleconnect directionid=\"y\"/>"
                + "<createsingleconnectors directionid=\"-x\"/><createsingleconnectors directionid=\"-y\"/>"
                + "<selectparts><name>abutment</name></selectparts>"
                + "<createsinglescrewchannelconnector profilename=\"Screw channel\"/>"
                + "</camorder>");
            using (fmHyperDentForm form = Start(macro))
            {
                Assert.True(Pump(() => form.Model.GetParts().Length == 2 && form.Model.GetParts()[1].GetConnectors().Any(c => c.BlankDependent)));
                NestedPart tetrahedron = form.Model.GetParts()[0], abutment = form.Model.GetParts()[1];
                Assert.Equal(3u, tetrahedron.CountConnectors());
                Assert.Equal(20, tetrahedron.BoundingBox.Width, 6);
                Connector screw = Assert.Single(abutment.GetConnectors());
                Assert.Equal(2.2 + 2 * 2, screw.Diameter, 6);
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// Sintering pins from the pin panel of the operation tool bar, moved, given a profile's
        /// values and edited in the edit panel from their menu entries; the pins' top plane raised
        /// in a side view; and a sinter frame from the connector panel on the part with a margin
        /// line, with the values typed into the panel's frame rows.
        /// </summary>
        [Fact]
        public void SinterPinsAndFrameAreSetFromTheirEntries()
        {
            using (fmHyperDentForm form = Start())
            {
                form.Model.SetBlank(new Blank(new BlankTypeSet().GetAll(form.Model)[0], "zirconia"));
                NestedPart part = form.Model.AddPart(new Part(Data("abutment.hdpart")));
                Select(form, part);
                TopView(part);

                Click<ShowOperationSinteringPinPanel>(form);
                Assert.IsType<SetSinterPin>(CommandHandler.GetInstance().CurrentCommand);
                ClickAt(OnTop(part, 2, 12));
                SinterPin pin = Assert.Single(part.GetSinterPins());
                Assert.Equal(OnTop(part, 2, 12).X, (pin.PinToWorldTrafo * pin.Position).X, 1);
                Close(Shown<OperationSinteringPinPanel>());

                Select(form, pin);
                Point3d at = pin.PinToWorldTrafo * pin.Position;
                Click<MoveSinterPin>(form);
                Drag(at, at + new Vector3d(2, 0, 0));
                Assert.Equal(at.X + 2, (pin.PinToWorldTrafo * pin.Position).X, 1);
                ClickAt(at + new Vector3d(0, 40, 0));

                Select(form, pin);
                ChooseProfile<SetSinterPinProfile>(form, "Standard");
                Assert.Equal(1, pin.Diameter, 6);

                EditDiameter<ShowSinteringPinEditPanel, OperationSinteringPinEditPanel>(form, "mCustomUpDownSize", "2.5");
                Assert.Equal(2.5, pin.Diameter, 6);

                Select(form, part);
                double plane = part.SinterPinTopPlane;
                Point3d top = pin.PinToWorldTrafo * new Point3d(pin.Position.X, pin.Position.Y, plane);
                Scene scene = (Scene)valneVex.Globals.GetCommandContext().Scene;
                scene.SetCustomViewDirection(0, 1, 0, top);
                Click<SetSinterPinTopPlane>(form);
                Drag(top, top + new Vector3d(0, 0, 3));
                Assert.Equal(plane + 3, part.SinterPinTopPlane, 1);
                ClickAt(top + new Vector3d(40, 0, 0));
                Assert.Null(CommandHandler.GetInstance().CurrentCommand);

                TopView(part);
                Click<ShowOperationConnectorPanel>(form);
                OperationConnectorPanel connectors = Shown<OperationConnectorPanel>();
                Press(connectors, "buttonFrame");
                Type("mCustomUpDownWallThickness", connectors, "1.5");
                Type("mCustomUpDownBaseHeight", connectors, "2");
                Type("mCustomUpDownBaseExtendedWidth", connectors, "0.5");
                Type("mCustomUpDownSupportPlateThickness", connectors, "0.8");
                Type("mCustomUpDownSupportPlateCenterOffset", connectors, "0.3");
                ClickAt(OnTop(part, 4, 8));
                SinterFrame frame = part.SFrame;
                Assert.Equal(new[] { 1.5, 2, 0.5, 0.8, 0.3 }, new[] { frame.WallThickness, frame.BaseHeight, frame.BaseExtendedWidth, frame.SupportPlateThickness, frame.SupportPlateCenterOffset });
                Close(Shown<OperationConnectorPanel>());
                form.CloseFormImmediately();
            }
        }

        /// <summary>
        /// A hybrid project: its view switch on the view tool bar, the laser sintering template
        /// panel, a support structure set from the support panel on the part's underside and one
        /// of its pins moved, and the laser sintering process writing the build job with the part
        /// and its support pins.
        /// </summary>
        [Fact]
        public void LaserSinteringJobsOfAHybridProjectWriteTheBuildJob()
        {
            string calcs = Path.Combine(Path.GetTempPath(), "qualaRenElementJobs", "calcs");
            if (Directory.Exists(calcs))
                Directory.Delete(calcs, true);
            Directory.CreateDirectory(calcs);
            object calculationPath = AppGlobals.Instance().GetValue("calculationpath");
            AppGlobals.Instance().SetValue("calculationpath", calcs);
            using (fmHyperDentForm form = Start())
            try
            {
                Click<ProjectNew_Hybrid>(form);
                ToolStripButton laser = (ToolStripButton)Entry<SwitchToLaserSinteringView>(form), milling = (ToolStripButton)Entry<SwitchToMillingView>(form);
                Assert.True(laser.Checked && !milling.Checked);
                milling.PerformClick();
                Assert.True(milling.Checked && !laser.Checked);
                laser.PerformClick();
                Assert.True(laser.Checked && !milling.Checked);

                qualaRen.AppLogic.EventResponses.CurrentLSMachine = new LSMachine(LSMachineTypeSet.GetAll()[0]);
                form.Model.SetMachinetool(MachinetoolSet.GetMachinetools()[0]);
                form.Model.SetFixture(new Fixture(FixtureTypeSet.GetAll()[0]));
                NestedPart part = form.Model.AddPart(new Part(Data("abutment.hdpart")));
                Select(form, part);

                Assert.Equal(ProcessStatus.NotReady, part.ProcessStatus);
                Click<ShowOperationLaserSinteringTemplatePanel>(form);
                var templates = Shown<qualaRen.Operations.LaserSintering.OperationLaserSinteringTemplatePanel>();
                ((ComboBox)templates.Controls.Find("comboBoxTemplateProfiles", true)[0]).SelectedIndex = 0;
                Accept(templates).PerformClick();
                Assert.Equal(ProcessStatus.Ready, part.ProcessStatus);
                Close(templates);

                Scene scene = (Scene)valneVex.Globals.GetCommandContext().Scene;
                scene.SetBottomViewImmediate(new Point3d());
                scene.ZoomAll();
                Click<ShowOperationSupportStructurePanel>(form);
                Assert.IsType<SetSupportStructure>(CommandHandler.GetInstance().CurrentCommand);
                ClickAt(part.PartToWorldTransformation * new Point3d(2, 6, 0));
                Close(Shown<qualaRen.Operations.LaserSintering.OperationSupportStructurePanel>());
                SLMSupportStructure structure = Assert.Single(part.GetSupportStructures());
                Point3d[] pins = structure.GetPins();
                Assert.True(pins.Length > 10 && pins.All(p => Math.Abs(p.Z) < 1e-9));

                Select(form, structure);
                Click<MoveSLMSupportPin>(form);
                Point3d from = part.NestedPartToWorldTransformation * pins[0], to = part.PartToWorldTransformation * new Point3d(4.5, 4.5, 0);
                Drag(from, to);
                Assert.Equal(4.5, structure.GetPins()[0].X, 1);
                ClickAt(to + new Vector3d(40, 0, 0));

                Select(form, part);
                Click<CalculateLSProcess>(form);
                string job = Directory.GetFiles(Path.Combine(calcs, "LaserSintering"), LaserSinteringProcess.JobFileName, SearchOption.AllDirectories).Single();
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(job);
                Assert.Equal(LSMachineTypeSet.GetAll()[0].Name, doc.DocumentElement.GetAttribute("machine"));
                Assert.Equal(pins.Length, doc.SelectNodes("/lsjob/part/supportpin").Count);
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(job), ((System.Xml.XmlElement)doc.SelectSingleNode("/lsjob/part")).GetAttribute("mesh"))));
                form.CloseFormImmediately();
            }
            finally
            {
                // The setting is kept in the user's settings file: the next start must find it.
                AppGlobals.Instance().SetValue("calculationpath", calculationPath);
            }
        }
    }
}
