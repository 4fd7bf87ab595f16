using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sylenix.Dental;
using Sylenix.Geo;
using valneVex;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using qualaRen.AppLogic;
using qualaRen.Commands;
using qualaRen.Dialogs.Blank.NewBlankDialog;
using Xunit;
using static qualaRen.Tests.FormDriver;

namespace qualaRen.Tests
{
    /// <summary>
    /// Setting up the milling: blank, machining, directions, position and nesting of the parts,
    /// templates. Each job is started from the entry the program built from
    /// config\fmMenuSettings.xml; modal dialogs are filled from a timer running in their loop.
    /// </summary>
    public class SetupJobsTests
    {
        private const string BlankType = "Zirconia white 14 mm";
        private const string Template = "Zirconia standard";

        /// <summary>
        /// The program started as Main starts it, over a copy of the shipped configuration
        /// database (saved blanks are registered there); the settings a test changes are put back
        /// when it ends.
        /// </summary>
        private sealed class Program : IDisposable
        {
            private static readonly string[] sKept = { "configdbpath", "savedBlank_Activate" };
            private readonly Dictionary<string, object> mKept = new Dictionary<string, object>();
            public readonly fmHyperDentForm Form;
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "qualaRen.SetupJobsTests");

            public Program()
            {
                ProgramStart.PrepareAsMain();
                foreach (string name in sKept)
                    mKept[name] = AppGlobals.Instance().GetValue(name);
                if (Directory.Exists(Folder))
                    Directory.Delete(Folder, true);
                string db = Path.Combine(Folder, "Database");
                Directory.CreateDirectory(db);
                foreach (string file in Directory.GetFiles(Path.Combine(ProgramStart.RootFolder, "config", "Database")))
                    File.Copy(file, Path.Combine(db, Path.GetFileName(file)));
                Form = ProgramStart.ShowForm("-ns", "-configdbpath:" + db);
            }

            public DomainModel Model
            {
                get { return Form.Model; }
            }

            public CommandContext Cc
            {
                get { return valneVex.Globals.GetCommandContext(); }
            }

            public NestedPart AddSelectedPart()
            {
                NestedPart np = Model.AddPart(new Part(Tetrahedron));
                Select(np);
                return np;
            }

            public void Select(object obj)
            {
                Cc.Selection.Clear();
                Cc.Selection.Add(obj);
                Application.DoEvents();
            }

            /// <summary>
            /// Runs the commands as a macro file given to the program does.
            /// </summary>
            public void Macro(string commands)
            {
                string file = Path.Combine(Folder, "setup.hdmacro");
                File.WriteAllText(file, "<camorder>" + commands + "</camorder>");
                new MacroInterpreter().Load(file, Form);
                Application.DoEvents();
            }

            public void Dispose()
            {
                Form.CloseFormImmediately();
                Form.Dispose();
                foreach (KeyValuePair<string, object> kept in mKept)
                    AppGlobals.Instance().SetValue(kept.Key, kept.Value);
            }
        }

        #region helpers

        /// <summary>
        /// Types the text into the number field and leaves it, which takes the number over.
        /// </summary>
        private static void Type(CustomNumericUpDownControl field, string text)
        {
            TextBox box = AllOf<TextBox>(field).Single();
            box.Text = text;
            Raise(box, "OnLeave", EventArgs.Empty);
        }

        /// <summary>
        /// The panel shown in the operation window.
        /// </summary>
        private static T Panel<T>(Program p) where T : valneVex.OperationBasePanel
        {
            valneVex.OperationWindow window = p.Form.OperationWindow;
            Assert.False(window.IsClosed);
            return Assert.IsType<T>(window.Panel);
        }

        /// <summary>
        /// The buttons all operation panels share (Accept, Reset, Close).
        /// </summary>
        private static Button PanelButton(Control panel, string text)
        {
            return AllOf<Button>(panel).First(b => b.Text == text);
        }

        private static Point3d Centre(BoundingBox3d box)
        {
            return new Point3d((box.Minimum.X + box.Maximum.X) / 2, (box.Minimum.Y + box.Maximum.Y) / 2, (box.Minimum.Z + box.Maximum.Z) / 2);
        }

        private static void AssertEqual(Vector3d expected, Vector3d actual)
        {
            Assert.True((expected - actual).Length < 1e-6, expected + " expected, but " + actual);
        }

        #endregion

        /// <summary>
        /// Job 5: "Choose blank" offers a new blank (the blank administration is licensed, so the
        /// plain dialog opens), whose type and entered scaling give the project's blank; "Rotate
        /// blank" turns it.
        /// </summary>
        [Fact]
        public void NewBlankGetsTheTypeAndScalingChosenAndIsRotated()
        {
            using (Program p = new Program())
            {
                OnDialog<NewBlankDialogNoBlankAdmin>(d => d.buttonNew.PerformClick());
                OnDialog<NewBlankDialog>(d =>
                {
                    AllOf<ComboBox>(d).Single(c => c.Items.Contains(BlankType)).SelectedItem = BlankType;
                    Type(AllOf<CustomNumericUpDownControl>(d).First(c => c.Visible), "1.2");
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                Click<ShowOpenBlankDialog>(p.Form);

                Blank blank = p.Model.GetBlank();
                Assert.Equal(BlankType, blank.Type.Name);
                Assert.Equal(new[] { 1.2, 1.2, 1.2 }, new[] { blank.ScalingX, blank.ScalingY, blank.ScalingZ });

                p.Select(blank);
                OnDialog<RotateBlankDialog>(d =>
                {
                    d.Angle = 90;
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                Click<RotateBlank>(p.Form);
                Assert.Equal(90, p.Model.BlankZRotation);
            }
        }

        /// <summary>
        /// Jobs 5 and 6 by macro: a blank is created and rescaled, the machine and fixture are
        /// loaded, the project is kept in the blank administration (listed by its blank's height,
        /// a cylinder's being its diameter); a saved blank is opened by its name, and removing it
        /// deletes that project only. A part added since is the New blank dialog's minimum height
        /// and goes into a saved blank chosen next; the opened blank's own part stays behind.
        /// </summary>
        [Fact]
        public void MacrosCreateScaleOpenAndRemoveSavedBlanksAndLoadTheMachining()
        {
            using (Program p = new Program())
            {
                string first = Path.Combine(p.Folder, "first.hdproj"), second = Path.Combine(p.Folder, "second.hdproj");
                p.Macro("<setsetting><name>savedBlank_Activate</name><value>true</value></setsetting>"
                    + "<createblank><type>" + BlankType + "</type><name>B1</name><scalexy>1.2</scalexy></createblank>"
                    + "<modifyblankscaling><scalexy>1.1</scalexy><scalez>1.3</scalez></modifyblankscaling>"
                    + "<loadmachinetool><name>5-axis mill</name></loadmachinetool><loadfixture><name>Disc holder 98.5</name></loadfixture>"
                    + "<loadparts><file>" + Tetrahedron + "</file></loadparts><saveproject><file>" + first + "</file></saveproject>"
                    + "<newproject/><createblank><type>Titanium abutment 14 mm</type><name>B2</name></createblank>"
                    + "<saveproject><file>" + second + "</file></saveproject>"
                    + "<newproject/><openblank><file>B1</file></openblank>");

                Blank blank = p.Model.GetBlank();
                Assert.Equal("B1", blank.Name);
                Assert.Equal(new[] { 1.1, 1.1, 1.3 }, new[] { blank.ScalingX, blank.ScalingY, blank.ScalingZ });
                Assert.Equal("5-axis mill", p.Model.GetMachinetool().Name);
                Assert.Equal("Disc holder 98.5", p.Model.GetFixture().Type.Name);

                p.Macro("<removeblank><name>B1</name><deleteproject>1</deleteproject></removeblank>");
                Assert.False(File.Exists(first));
                Assert.True(File.Exists(second));
                // B2's blank is a cylinder of 14 mm diameter: it is kept as 14 mm high.
                ModelDatabaseManagerItem kept = Assert.Single(new ModelDatabaseManager().GetAll(false, null, false, null, true, 10, 20, false, null));
                Assert.Equal("B2", kept.BlankName);

                NestedPart added = p.Model.AddPart(new Part(Data("coping.stl")));
                Assert.Equal(2, p.Model.GetParts().Length);
                FilterOperations filter = new FilterOperations(p.Model);
                double minHeight = 0;
                Assert.True(filter.GetMinHeight(((PropertyGridPanelFiltering.enumItem)filter.BuildMinHeightFilterList(null)[1]).Name, ref minHeight));
                Assert.Equal((added.BoundingBox.Maximum.Z - added.BoundingBox.Minimum.Z) / 1.3, minHeight, 2);

                // Choosing a saved blank in the blank administration is licensed: the dialog the
                // command would open puts the saved blank into the project.
                DialogError = null;
                OnDialog<OpenBlankDialog>(d =>
                {
                    AllOf<DataGridView>(d).Single().Rows[0].Selected = true;
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                using (OpenBlankDialog dialog = new OpenBlankDialog(p.Model, OpenBlankDialog.LoadMode.LoadBlank))
                    DialogUtil.ShowModalDialog(dialog, p.Form);
                Assert.Null(DialogError);
                Assert.Equal("B2", p.Model.GetBlank().Name);
                Assert.Equal(new[] { added }, p.Model.GetParts());
            }
        }

        /// <summary>
        /// Job 6: the machining dialog, opened from its tool bar entry, shows its machine and
        /// fixture rows and sets them; the laser sintering dialog sets the sintering machine.
        /// </summary>
        [Fact]
        public void MachineFixtureAndSinteringMachineAreChosenInTheirDialogs()
        {
            using (Program p = new Program())
            {
                OnDialog<SelectMachiningDialog>(d =>
                {
                    foreach (ComboBox choice in AllOf<ComboBox>(d))
                    {
                        AssertShown(d, choice);
                        choice.SelectedIndex = 0;
                    }
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                Click<ShowMachiningDialog>(Find<ToolStrip>(p.Form, "ObjectToolStrip"));
                Assert.Equal("5-axis mill", p.Model.GetMachinetool().Name);
                Assert.Equal("Disc holder 98.5", p.Model.GetFixture().Type.Name);

                OnDialog<GenericDataDialog>(d =>
                {
                    AssertShown(d, AllOf<ComboBox>(d).Single());
                    AllOf<ComboBox>(d).Single().SelectedIndex = 0;
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                Click<ShowLSMachiningDialog>(p.Form);
                Assert.Equal("Sintering plate 100", p.Model.GetLSMachine().Name);
            }
        }

        /// <summary>
        /// Job 7: the milling direction panel turns the part by its step per button press; the
        /// occlusal insertion direction and the margin line's insertion direction are taken from
        /// the view, and the view is turned to the opposite of the latter.
        /// </summary>
        [Fact]
        public void DirectionsFollowTheMillingDirectionButtonsAndTheView()
        {
            using (Program p = new Program())
            {
                NestedPart np = p.AddSelectedPart();
                Point3d centre = Centre(np.BoundingBox);
                Click<ShowOperationMillingDirection>(p.Form);
                OperationMillingDirectionPanel panel = Panel<OperationMillingDirectionPanel>(p);
                Point3d before = np.PartToWorldTransformation * new Point3d(0, 0, 5);
                Find<Button>(panel, "buttonRight").PerformClick();
                Find<Button>(panel, "buttonRight").PerformClick();
                PanelButton(panel, "Close").PerformClick();
                Application.DoEvents();
                // Two steps of 1 degree about Y through the centre of the part.
                Point3d after = np.PartToWorldTransformation * new Point3d(0, 0, 5);
                AssertEqual(Matrix3d.CreateRotationMatrix(2, new Vector3d(0, 1, 0), centre) * before - new Point3d(0, 0, 0), after - new Point3d(0, 0, 0));

                Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)p.Cc.Scene;
                Point3d origin;
                Vector3d view;
                scene.SetCustomViewDirection(1, 0, -1, new Point3d(0, 0, 0));
                scene.GetViewRayAt(0, 0, out origin, out view);
                Click<SetPartOcclusalInsertDirection>(p.Form);
                AssertEqual(np.PartToWorldTransformation.Inverse() * view, np.Part.OcclusalInsertionDirection);

                PrepLine line = new PrepLine(new Polyline3d(), PrepLineType.Preparation);
                foreach (Point3d corner in new[] { new Point3d(1, 1, 0), new Point3d(8, 1, 0), new Point3d(1, 17, 0), new Point3d(1, 1, 0) })
                    line.Curve.AddPoint(corner);
                np.Part.AddPrepLine(line);
                p.Select(line);
                Click<SetMarginLineInsertDirection>(p.Form);
                AssertEqual(np.PartToWorldTransformation.Inverse() * (view * -1), line.InsertionDirection);

                Click<SetViewToOppositeMarginLineInsertDirection>(p.Form);
                Vector3d turned;
                scene.GetViewRayAt(0, 0, out origin, out turned);
                AssertEqual(view * (-1 / view.Length), turned * (1 / turned.Length));
            }
        }

        /// <summary>
        /// Job 10: the tilt panel turns the part half round about Z and centres it; tilting to the
        /// least height is licensed, so its controls stay disabled and the command runs behind
        /// the check. The scale correction is entered in its dialog.
        /// </summary>
        [Fact]
        public void PartIsTurnedCentredAndScaledAndTiltedBehindTheLicenceCheck()
        {
            using (Program p = new Program())
            {
                NestedPart np = p.AddSelectedPart();
                Point3d apex = np.PartToWorldTransformation * new Point3d(0, 0, 5);
                Point3d centre = Centre(np.BoundingBox);

                Click<ShowOperationTiltPartPanel>(p.Form);
                OperationTiltPartPanel panel = Panel<OperationTiltPartPanel>(p);
                Find<Button>(panel, "buttonRotate180").PerformClick();
                Point3d turned = np.PartToWorldTransformation * new Point3d(0, 0, 5);
                Assert.Equal(new[] { 2 * centre.X - apex.X, 2 * centre.Y - apex.Y, apex.Z }, new[] { turned.X, turned.Y, turned.Z });

                Find<Button>(panel, "buttonCenterPart").PerformClick();
                Point3d centred = Centre(np.BoundingBox);
                Assert.Equal(new[] { 0.0, 0.0 }, new[] { Math.Round(centred.X, 9), Math.Round(centred.Y, 9) });

                Assert.False(Find<Button>(panel, "buttonTiltToMinHeight").Enabled);
                Assert.False(Find<Button>(panel, "buttonRotationOpt").Enabled);
                PanelButton(panel, "Close").PerformClick();
                Application.DoEvents();

                OnDialog<GenericDataDialog>(d =>
                {
                    Type(AllOf<CustomNumericUpDownControl>(d).Single(), "1.02");
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                Click<SetPartScaleCorrection>(p.Form);
                AssertEqual(new Vector3d(1.02, 1.02, 1.02), np.GetScaleCorrection());

                double height = np.RequiredHeight;
                Assert.True(CommandHandler.GetInstance().CommandExe(new MinimizeHeight(20, 1, ERotAxis.AxisX, true, false)));
                Assert.True(np.RequiredHeight < height - 0.1, height + " -> " + np.RequiredHeight);
            }
        }

        /// <summary>
        /// Job 10: an abutment with its screw channel is placed in a prefabricated blank (the blank's
        /// implant interface at the origin), moved along the channel's axis in the panel and turned
        /// about it.
        /// </summary>
        [Fact]
        public void AbutmentIsPlacedInThePrefabStockAndMovedAlongItsScrewChannel()
        {
            using (Program p = new Program())
            {
                p.Macro("<createblank><type>Titanium abutment 14 mm</type><name>B1</name></createblank>");
                NestedPart np = p.AddSelectedPart();
                np.Part.Type = PartType.Abutment();
                // The channel through the circle of radius 1 about (3, 5, 0) in the XY plane.
                ScrewChannel channel = np.FindScrewChannelNear(new Point3d(4, 5, 0), new Point3d(3, 6, 0), new Point3d(2, 5, 0), false, 0, 0);

                Click<AdjustPartOnAxis>(p.Form);
                BoundingBox3d placed = np.BoundingBox;
                Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { Centre(placed).X, Centre(placed).Y, placed.Minimum.Z });
                OperationAdjustPartOnAxisPanel panel = Panel<OperationAdjustPartOnAxisPanel>(p);
                Point3d centre = np.PartToWorldTransformation * channel.Center;
                Find<Button>(panel, "buttonOffsetPos").PerformClick();
                Vector3d moved = np.PartToWorldTransformation * channel.Center - centre;
                AssertEqual(np.PartToWorldTransformation * channel.MainAxis * -(1 / channel.MainAxis.Length) * moved.Length, moved);
                Assert.True(moved.Length > 0);

                // Turned by a point of the part onto a point of the blank, seen from the top: about
                // the channel's own axis, which stays where it is.
                Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)p.Cc.Scene;
                scene.SetTopViewImmediate(new Point3d(0, 0, 0));
                scene.ZoomAll();
                centre = np.PartToWorldTransformation * channel.Center;
                Point3d corner = np.PartToWorldTransformation * new Point3d(10, 0, 0);
                Find<valneVex.External.Components.SplitButton>(panel, "buttonRotation").PerformClick();
                ClickAt(np.PartToWorldTransformation * new Point3d(8, 1, 0));
                ClickAt(new Point3d(3, 3, 0));
                Assert.True((np.PartToWorldTransformation * new Point3d(10, 0, 0) - corner).Length > 1);
                AssertEqual(new Vector3d(0, 0, 0), np.PartToWorldTransformation * channel.Center - centre);
                PanelButton(panel, "Close").PerformClick();
            }
        }

        /// <summary>
        /// Job 11: a part is moved in the blank by dragging it in the view (Move part) and placed
        /// by a nesting transformation (macro); the automatic nesting is licensed, so its entry
        /// stays disabled and the command runs behind the check, placing the part in the blank.
        /// </summary>
        [Fact]
        public void PartsAreNestedByHandAndAutomaticallyBehindTheLicenceCheck()
        {
            using (Program p = new Program())
            {
                p.Macro("<createblank><type>" + BlankType + "</type><name>B1</name></createblank>"
                    + "<loadmachinetool><name>5-axis mill</name></loadmachinetool><loadfixture><name>Disc holder 98.5</name></loadfixture>");
                NestedPart np = p.AddSelectedPart();
                p.Macro("<settemplate><name>" + Template + "</name></settemplate>");
                Sylenix.Graphics.Scene scene = (Sylenix.Graphics.Scene)p.Cc.Scene;
                scene.SetTopViewImmediate(new Point3d(0, 0, 0));
                scene.ZoomAll();
                BoundingBox3d before = np.BoundingBox;

                Click<MovePart>(p.Form);
                Point3d at = scene.WorldToWinCoordinates(Centre(before));
                int x = (int)Math.Round(at.X), y = (int)Math.Round(scene.ViewportHeight() + at.Y);
                Mouse("Down", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                Mouse("Move", new MouseEventArgs(MouseButtons.Left, 1, x + 10, y, 0));
                Mouse("Up", new MouseEventArgs(MouseButtons.Left, 1, x + 20, y, 0));
                double moved = np.BoundingBox.Minimum.X - before.Minimum.X;
                Assert.True(moved > 0 && Math.Abs(np.BoundingBox.Minimum.Y - before.Minimum.Y) < 1e-6, "moved by " + moved);
                CommandHandler.GetInstance().EndAllCommands();

                p.Macro("<setnestingtransformation m00='1' m01='0' m02='0' m03='-20' m10='0' m11='1' m12='0' m13='5' m20='0' m21='0' m22='1' m23='0' m30='0' m31='0' m32='0' m33='1'/>");
                Assert.Equal(new[] { -20.0, 5.0 }, new[] { np.BoundingBox.Minimum.X, np.BoundingBox.Minimum.Y });

                Assert.False(Entry<NestPartsInBlank_Global>(p.Form).Enabled);
                Assert.True(NestPartsInBlank.CanBeExecuted(p.Cc));
                Assert.True(CommandHandler.GetInstance().CommandExe(new NestPartsInBlank_Global()));
                BoundingBox3d nested = np.BoundingBox;
                // The blank is a disc of 98.5 mm about the origin, 14 mm high about Z = 0.
                Assert.NotEqual(-20.0, nested.Minimum.X);
                foreach (Point3d corner in new[] { nested.Minimum, nested.Maximum })
                    Assert.True(Math.Sqrt(corner.X * corner.X + corner.Y * corner.Y) < 98.5 / 2 && Math.Abs(corner.Z) < 7, corner.ToString());
            }
        }

        /// <summary>
        /// Job 12: the template panel offers the templates of the blank's material for the part
        /// type and assigns the one chosen, which the part's grid shows at once (Undo takes it back,
        /// Redo gives it again); the macro settemplate assigns one by name. Editing a template's parameters is licensed: the entry
        /// stays disabled, and the dialog the strategy settings open keeps a changed parameter on
        /// OK.
        /// </summary>
        [Fact]
        public void TemplatesAreAssignedAndTheirParametersEditedBehindTheLicenceCheck()
        {
            using (Program p = new Program())
            {
                p.Macro("<createblank><type>" + BlankType + "</type><name>B1</name></createblank>");
                NestedPart first = p.AddSelectedPart();

                Click<ShowOperationTemplatePanel>(p.Form);
                OperationTemplatePanel panel = Panel<OperationTemplatePanel>(p);
                ComboBox templates = AllOf<ComboBox>(panel).Single();
                Assert.Equal(new object[] { Template }, templates.Items.Cast<object>());
                templates.SelectedIndex = 0;
                PropertyGrid partGrid = AllOf<PropertyGrid>(AllOf<PartInfoPropertyGridView>(p.Form).Single()).Single();
                Func<object> shownTemplate = () => TypeDescriptor.GetProperties(partGrid.SelectedObject).Cast<PropertyDescriptor>()
                    .Single(pd => pd.DisplayName == "Milling template").GetValue(partGrid.SelectedObject);
                PanelButton(panel, "Accept").PerformClick();
                Assert.Equal(Template, first.MillStrategy.BaseProfile.Name);
                Assert.Equal(Template, shownTemplate());
                PanelButton(panel, "Close").PerformClick();
                Click<Undo>(p.Form);
                Assert.Null(first.MillStrategy.BaseProfile);
                Assert.Equal("No name", shownTemplate());
                Click<Redo>(p.Form);
                Assert.Equal(Template, first.MillStrategy.BaseProfile.Name);
                Assert.Equal(Template, shownTemplate());

                NestedPart second = p.AddSelectedPart();
                p.Macro("<settemplate><name>" + Template + "</name></settemplate>");
                Assert.Equal(Template, second.MillStrategy.BaseProfile.Name);

                Assert.False(Entry<ShowMillStrategy>(p.Form).Enabled);
                MillStrategyProfile profile = new MillStrategyProfileSet().GetAll().Single(t => t.Name == Template);
                OnDialog<PropertyGridDialogMillStrategy>(d =>
                {
                    PropertyGrid grid = AllOf<PropertyGrid>(d).Single();
                    PropertyDescriptor allowance = TypeDescriptor.GetProperties(grid.SelectedObject).Cast<PropertyDescriptor>().Single(pd => pd.DisplayName == "Stock allowance");
                    allowance.SetValue(grid.SelectedObject, 0.05);
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                Assert.True(CommandHandler.GetInstance().CommandExe(new ShowMillStrategy(profile, p.Model, false)));
                Assert.Equal(0.05, Convert.ToDouble(profile.MillingStrategy.GetValue("stockallowance")));
            }
        }
    }
}
