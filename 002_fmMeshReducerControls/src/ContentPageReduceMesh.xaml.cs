/*
 * A WPF page that loads a mesh file, shows its size and patch count with an optional 3D preview,
 * reduces it with a tolerance and an angle, writes the result and reports how many patches were
 * removed. The constructor builds the buttons, numeric inputs and viewer panels, resets the
 * displays, then loads any initial file path. Every route to an input file (typed path plus
 * Return, open dialog, drop, initial path) sets mInputFilePath and ends in RefreshFileInput, which
 * loads the mesh, fills the statistics, enables Start and proposes an output name through
 * RefreshFileOutput. Start hands the loaded mesh to CallMeshReducer. InitUserActionRecordings and
 * ReleaseUserActionRecordings restore and store the user's settings, and the latter also disposes
 * both viewer panels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using System.Drawing;
using Microsoft.Win32;
using valneVex.Windows.Panels;
using valneVex.Windows.Dialogs;
using valneVex.Components;
using valneVex;
using zalviNor;
using zalviNor.Controls.CustomControls;
using zalviNor.Controls.UserControls;
using zalviNor.Settings;
using zalviNor.Converter;
using zalviNor.Utilities;
using CustomControls.Controls;
using Sylenix.Geo;
using Sylenix.Utils;

using landaRex;

using Mesh = Sylenix.Geo.Mesh3d;

namespace fmMeshReducer.Controls {
    /// <summary>
    /// Interaction logic for ContentPageReduceMesh.xaml
    /// </summary>
    public partial class ContentPageReduceMesh : UserControl {
        /// <summary>
        /// The call order matters: InitDefaults disables mStartButton, so the buttons must already
        /// exist. HandleInitFilePath can reach RefreshFileInput, which uses the buttons and both
        /// viewer panels, so it runs last.
        /// </summary>
        public ContentPageReduceMesh()
        {
            InitializeComponent();
            InitializeButtons();
            InitializeNumericUpDowns();
            InitializeModelViews();

            InitDefaults();
            HandleInitFilePath();
        }


        private void InitializeButtons() {
            // load input file
            LocString inputLS = new LocString("General_Open", "Open");
            LocString inputLSTT = new LocString("General_Open", "Open");
            LocString inputLSDescr = new LocString("MeshReducer_ReduceMesh_OpenInput", "Open input file.");
            mInputFileButton = new ShadowImageButton(inputLS, inputLSTT, inputLSDescr, "folder_24px.png",
                                                     (Style)this.FindResource("ToolBarShadowButton"));
            mInputFileButton.ButtonTextVisible = false;
            mInputFileButton.ImageDynamicSizing = true;
            mInputFileButton.Height = zalviNor.Globals.Size_ImageRowHeight;
            mInputFileButton.Click += inputFileButton_Click;
            ContentPageReduceMeshInputFileGrid.Children.Add(mInputFileButton);
            Grid.SetColumn(mInputFileButton, 2);
            Grid.SetRow(mInputFileButton, 0);

            // select output file
            LocString outputLS = new LocString("General_Open", "Open");
            LocString outputLSTT = new LocString("General_Open", "Open");
            LocString outputLSDescr = new LocString("MeshReducer_ReduceMesh_SetOutput", "Set output file path.");
            mOutputFileButton = new ShadowImageButton(outputLS, outputLSTT, outputLSDescr, "save_24px.png",
                                                     (Style)this.FindResource("ToolBarShadowButton"));
            mOutputFileButton.ButtonTextVisible = false;
            mOutputFileButton.ImageDynamicSizing = true;
            mOutputFileButton.Height = zalviNor.Globals.Size_ImageRowHeight;
            mOutputFileButton.Click += outputFileButton_Click;
            ContentPageReduceMeshOutputFileGrid.Children.Add(mOutputFileButton);
            Grid.SetColumn(mOutputFileButton, 2);
            Grid.SetRow(mOutputFileButton, 2);
            // Ties the output button's IsEnabled to the overwrite check box's IsChecked through
            // NegateConverter, updating on every change; while overwrite is on, OutPutFilePath
            // returns the input path, so a separately chosen output file would not be used.
            Binding b = new Binding("IsChecked")
            {
                Converter = new NegateConverter(),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = ContentPageReduceMeshOverwriteCheckBox
            };
            mOutputFileButton.SetBinding(Button.IsEnabledProperty, b);

            // start button
            LocString startLS = new LocString("General_Start", "Start");
            LocString startLSTT = new LocString("General_Start", "Start");
            LocString startLSDescr = new LocString("MeshReducer_ReduceMesh_StartProcess", "Start the process.");
            mStartButton = new ShadowImageButton(startLS, startLSTT, startLSDescr, "send_24px.png",
                                                     (Style)this.FindResource("ToolBarShadowButton"));
            mStartButton.Click += startButton_Click;
            ContentPageReduceMeshStartGrid.Children.Add(mStartButton);
            Grid.SetColumn(mStartButton, 0);
            Grid.SetRow(mStartButton, 0);
        }


        /// <summary>
        /// Tolerance takes decimals from 0 to 100 in steps of 0.001 with five places; angle takes
        /// whole numbers from 0 to 180, which keeps the later casts of the angle to uint and int
        /// within range.
        /// </summary>
        private void InitializeNumericUpDowns() {
            ContentPageReduceMeshToleranceUpDown.ValMode = CustomNumericUpDown.ValidationMode.DoubleMode;
            ContentPageReduceMeshToleranceUpDown.Increment = 0.001M;
            ContentPageReduceMeshToleranceUpDown.DecimalPlaces = 5;
            ContentPageReduceMeshToleranceUpDown.Minimum = 0.0M;
            ContentPageReduceMeshToleranceUpDown.Maximum = 100.0M;

            ContentPageReduceMeshAngleUpDown.ValMode = CustomNumericUpDown.ValidationMode.IntegerMode;
            ContentPageReduceMeshAngleUpDown.Increment = 1.0M;
            ContentPageReduceMeshAngleUpDown.DecimalPlaces = 0;
            ContentPageReduceMeshAngleUpDown.Minimum = 0.0M;
            ContentPageReduceMeshAngleUpDown.Maximum = 180.0M;
        }

        /// <summary>
        /// The viewer panels are Windows Forms controls docked to fill the InputWFHost and
        /// OutputWFHost hosts; they are created only here, after InitializeComponent.
        /// </summary>
        private void InitializeModelViews() {
            //----------------------Input----------------------------
            mInputModelViewPanel = new ModelViewPanel();
            mInputModelViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            InputWFHost.Child = mInputModelViewPanel;

            //----------------------Output----------------------------
            mOutputModelViewPanel = new ModelViewPanel();
            mOutputModelViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            OutputWFHost.Child = mOutputModelViewPanel;
        }

        /// <summary>
        /// FileOutChangedByUser starts false so the first loaded input gets an output name proposed
        /// automatically; Start stays disabled until a mesh loads.
        /// </summary>
        private void InitDefaults() {
            FileOutChangedByUser = false;
            mStartButton.IsEnabled = false;
            ContentPageReduceMeshInputFileTextBox.Text = "";
            ContentPageReduceMeshFileNameTextBlock.Text = "-";
            ContentPageReduceMeshFileSizeTextBlock.Text = "-";
            ContentPageReduceMeshPatchesCountTextBlock.Text = "-";
            ContentPageReduceMeshOutputFileSizeTextBlock.Text = "-";
            ContentPageReduceMeshOutputPatchesCountTextBlock.Text = "-";
            ContentPageReduceMeshOutputDataReductionTextBlock.Value = 0;
        }

        private void HandleInitFilePath() {
            if (!string.IsNullOrEmpty(Globals.InitFilePath)) {
                mInputFilePath = Globals.InitFilePath;
                ContentPageReduceMeshInputFileTextBox.Text = mInputFilePath;
                RefreshFileInput();
            }
        }


        /// <summary>
        /// Only Return loads the typed path; other keys just edit the text without touching
        /// mInputFilePath.
        /// </summary>
        void InputFileTextBlock_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Return) {
                mInputFilePath = ContentPageReduceMeshInputFileTextBox.Text;
                RefreshFileInput();
            }
        }


        /// <summary>
        /// The preview check box state goes into the dialog and comes back only when a file is
        /// accepted, so cancelling leaves the page's setting unchanged.
        /// </summary>
        void inputFileButton_Click(object sender, RoutedEventArgs e) {
            using (OpenFilePreviewDialogCheck dialog = new OpenFilePreviewDialogCheck())
            {
                using (Icon icon = GraphicsUtil.ImageToIcon(valneVex.Globals.GetOverlayBitmap("open.bmp", true)))
                {
                    dialog.Icon = icon;
                    dialog.OpenDialog.CheckFileExists = true;
                    dialog.GroupBoxPreviewChecked = PreviewInputCheckBox.IsChecked.Value;
                    // The open dialog starts in the current input file's folder, and only when
                    // that folder exists; otherwise the dialog keeps its own default.
                    string initialDirectory = !string.IsNullOrEmpty(mInputFilePath) ? Path.GetDirectoryName(mInputFilePath) : string.Empty;
                    if (Directory.Exists(initialDirectory)) {
                        dialog.OpenDialog.InitialDirectory = initialDirectory;
                    }
                    dialog.OpenDialog.FileName = Path.GetFileName(mInputFilePath);
                    dialog.OpenDialog.AddExtension = true;
                    dialog.OpenDialog.Title = MultiLanguageUtil.TranslateStringID("MeshReducer_ReduceMesh_OpenInput", "Open input file.");
                    dialog.OpenDialog.Filter = Globals.PartFileFilter();
                    DialogUtil.ShowModalDialog(dialog);
                    // A pick counts only if the dialog reports FileOK and the file exists;
                    // anything else leaves the current input untouched.
                    if (dialog.FileOK && File.Exists(dialog.OpenDialog.FileName)) {
                        PreviewInputCheckBox.IsChecked = dialog.GroupBoxPreviewChecked;
                        mInputFilePath = dialog.OpenDialog.FileName;
                        ContentPageReduceMeshInputFileTextBox.Text = mInputFilePath;
                        RefreshFileInput();
                    }
                }
            }
        }


        /// <summary>
        /// Any key released in the output text box marks the output path as user-chosen, so later
        /// tolerance or angle changes no longer overwrite it.
        /// </summary>
        void OutputFileTextBlock_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            FileOutChangedByUser = true;
        }


        /// <summary>
        /// The initial folder is the current output path's folder, falling back to the input file's
        /// folder when the first does not exist.
        /// </summary>
        void outputFileButton_Click(object sender, RoutedEventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.CheckFileExists = false;
            string initialDirectory = !string.IsNullOrEmpty(OutPutFilePath) ? Path.GetDirectoryName(OutPutFilePath) : string.Empty;
            if (Directory.Exists(initialDirectory)) {
                dialog.InitialDirectory = initialDirectory;
            } else {
                initialDirectory = !string.IsNullOrEmpty(mInputFilePath) ? Path.GetDirectoryName(mInputFilePath) : string.Empty;
                if (Directory.Exists(initialDirectory)) {
                    dialog.InitialDirectory = initialDirectory;
                }
            }
            dialog.FileName = Path.GetFileName(OutPutFilePath);
            dialog.Title = MultiLanguageUtil.TranslateStringID("MeshReducer_ReduceMesh_SetOutput", "Set output file path.");
            dialog.Filter = Globals.PartFileFilter();

            // ShowDialog returns a nullable bool; only an explicit true is accepted, and it also
            // marks the path as user-chosen.
            bool? result = dialog.ShowDialog(zalviNor.Globals.GetMainAppWindow());
            if (result.HasValue && result.Value) {
                FileOutChangedByUser = true;
                OutPutFilePath = dialog.FileName;
            }
        }
        
        /// <summary>
        /// Changing tolerance or angle rebuilds the proposed output name, unless the user has set
        /// the output path.
        /// </summary>
        void Parameters_ValueChangedEvent() {
            RefreshFileOutput();
        }

        void overwriteCheckBox_Checked(object sender, RoutedEventArgs e) {
        }

        void startButton_Click(object sender, RoutedEventArgs e) {
            // The decimals are cast to double and uint; the reduction works on mInputMesh from the
            // last RefreshFileInput, and the result goes to OutPutFilePath, which is the input
            // path itself while overwrite is checked.
            CallMeshReducer(mInputFilePath, OutPutFilePath, (double)ContentPageReduceMeshToleranceUpDown.Value, (uint)ContentPageReduceMeshAngleUpDown.Value);
        }

        /// <summary>
        /// A new input clears the user-chosen flag so its output name is proposed afresh. The input
        /// counts as valid only if the file exists and the loaded mesh is neither null nor empty.
        /// </summary>
        void RefreshFileInput() {
            FileOutChangedByUser = false;
            bool fileExists = File.Exists(mInputFilePath);
            if (fileExists) {
                mInputMesh = MeshLoader.Load(mInputFilePath, 0.01);
                fileExists = mInputMesh != null && !mInputMesh.Empty;
            }
            if (fileExists) {
                ContentPageReduceMeshFileNameTextBlock.Text = Path.GetFileName(mInputFilePath);
                System.IO.FileInfo inputFileInfo = new System.IO.FileInfo(mInputFilePath);
                // File size is shown in mebibytes: Length is divided by 2^20 and passed to
                // MathUtil.Floor with 2, e.g. 3,145,728 bytes gives 3.0.
                double fileSize = MathUtil.Floor(inputFileInfo.Length / Math.Pow(2, 20), 2);
                ContentPageReduceMeshFileSizeTextBlock.Text = fileSize.ToString();
                ContentPageReduceMeshPatchesCountTextBlock.Text = mInputMesh.NrOfPatches.ToString();
                mStartButton.IsEnabled = true;
                // Runs only on success, so the proposed output name matches the newly loaded file;
                // on failure the output path is cleared instead.
                RefreshFileOutput();
                mInputModelViewPanel.SetMesh(PreviewInputCheckBox.IsChecked.Value ? mInputMesh : null, true);
            } else {
                ContentPageReduceMeshFileNameTextBlock.Text = "-";
                ContentPageReduceMeshFileSizeTextBlock.Text = "-";
                ContentPageReduceMeshPatchesCountTextBlock.Text = "-";
                mStartButton.IsEnabled = false;
                OutPutFilePath = "";
                mInputModelViewPanel.SetMesh(null, true);
            }
            // Output statistics and preview are reset in both branches, since any earlier result
            // belonged to the previous input.
            ContentPageReduceMeshOutputFileSizeTextBlock.Text = "-";
            ContentPageReduceMeshOutputPatchesCountTextBlock.Text = "-";
            ContentPageReduceMeshOutputDataReductionTextBlock.Value = 0;
            mOutputModelViewPanel.SetMesh(null, true);
        }


        //------------------------------------------------------------
        //----------------------helper methods------------------------
        //------------------------------------------------------------
        protected bool FileOutChangedByUser {
            get { return mFileOutChangedByUser; }
            set { mFileOutChangedByUser = value; }
        }

        /// <summary>
        /// Builds the default output name next to the input file. For example, C:\data\part.stl
        /// with tolerance 0.05 and angle 20 gives C:\data\part_tol_0.05_ang_20.stl. string.Format
        /// uses the current culture, so the tolerance may be written with a comma.
        /// </summary>
        void RefreshFileOutput() {
            if (FileOutChangedByUser) {
                return;
            }
            double eps = (double)ContentPageReduceMeshToleranceUpDown.Value;
            uint angle = (uint)ContentPageReduceMeshAngleUpDown.Value;
            string directoryName = !string.IsNullOrEmpty(mInputFilePath) ? Path.GetDirectoryName(mInputFilePath) : string.Empty;
            OutPutFilePath = directoryName + "\\" + Path.GetFileNameWithoutExtension(mInputFilePath) + string.Format("_tol_{0}_ang_{1}", eps, angle) + Path.GetExtension(mInputFilePath);
        }


        /// <summary>
        /// Clears the output preview first so a failed run shows nothing. Reduction errors fall to
        /// the outer catch; writing and statistics errors fall to the inner catch, after the new
        /// preview is already shown. Each outcome ends with a status bar message in the success or
        /// error color.
        /// </summary>
        void CallMeshReducer(string filePathFrom, string filePathTo, double eps, uint angle) {
            mOutputModelViewPanel.SetMesh(null, true);
            if (mInputMesh != null) {
                try {
                    // Cleared before reducing so that, if GetReducedMesh throws, toggling the
                    // output preview shows nothing rather than an earlier result.
                    mOutputMesh = null;
                    // The wait cursor is disposed when the using block ends, including when the
                    // reduction throws.
                    using (WaitCursor curstor = WaitCursor.Show()) {
                        mOutputMesh = mInputMesh.GetReducedMesh(eps, angle);
                    }
                    if (mOutputMesh != null) {
                        mOutputModelViewPanel.SetMesh(PreviewOutputCheckBox.IsChecked.Value ? mOutputMesh : null, true);
                        try {
                            Sylenix.Geo.MeshLoader.Write(filePathTo, mOutputMesh);
                            //----------------------------
                            System.IO.FileInfo outputFileInfo = new System.IO.FileInfo(filePathTo);
                            double fileSize = MathUtil.Floor(outputFileInfo.Length / Math.Pow(2, 20), 2);
                            int nrInMeshPatches = mInputMesh.NrOfPatches;
                            int nrOutMeshPatches = mOutputMesh.NrOfPatches;
                            double patchesReduction = 0;
                            // The percentage of patches removed, guarded against an input with
                            // zero patches: 1000 in and 250 out gives (750 / 1000) * 100 = 75.
                            if (nrInMeshPatches > 0) {
                                patchesReduction = ((nrInMeshPatches - nrOutMeshPatches) / (double)nrInMeshPatches) * 100.0;
                            }
                            ContentPageReduceMeshOutputFileSizeTextBlock.Text = fileSize.ToString();
                            ContentPageReduceMeshOutputPatchesCountTextBlock.Text = nrOutMeshPatches.ToString();
                            ContentPageReduceMeshOutputDataReductionTextBlock.Value = patchesReduction;
                            LocString status = new LocString("MeshReducer_Process_SuccessMsg", "Mesh reducing was successful.");
                            ContentPageReduceMeshStatusBar.SetContent(status.GetString(), zalviNor.Globals.Color_Success);
                        } catch (System.Exception ex) {
                            ContentPageReduceMeshStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("MeshReducer_Process_ProcessFailed", "Error while writing mesh file.") + "\n" + ex.Message, zalviNor.Globals.Color_Error);
                        }
                    } else {
                        ContentPageReduceMeshStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("MeshReducer_Process_InvalidOutput", "Invalid output mesh."), zalviNor.Globals.Color_Error);
                    }
                } catch (Exception ex) {
                    ContentPageReduceMeshStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("MeshReducer_Process_ProcessFailed", "Error while processing mesh reducing.") + "\n" + ex.Message, zalviNor.Globals.Color_Error);
                }
            } else {
                ContentPageReduceMeshStatusBar.SetContent(MultiLanguageUtil.TranslateStringID("MeshReducer_Process_InvalidInput", "Invalid input mesh."), zalviNor.Globals.Color_Error);
            }

        }

        /// <summary>
        /// Null or empty paths are ignored; any other path is handled like a typed path, and
        /// RefreshFileInput deals with files that do not exist.
        /// </summary>
        public void OnDrop(string filePath) {
            if (string.IsNullOrEmpty(filePath))
                return;

            mInputFilePath = filePath;
            ContentPageReduceMeshInputFileTextBox.Text = mInputFilePath;
            RefreshFileInput();
        }

        /// <summary>
        /// The panel can still be null when this handler runs, because panels are created only in
        /// InitializeModelViews, after InitializeComponent; the same holds for the output handler.
        /// </summary>
        void PreviewInputCheckBox_Checked(object sender, RoutedEventArgs e) {
            if (mInputModelViewPanel != null) {
                mInputModelViewPanel.SetMesh(PreviewInputCheckBox.IsChecked.Value ? mInputMesh : null, true);
            }
        }


        void PreviewOutputCheckBox_Checked(object sender, RoutedEventArgs e) {
            if (mOutputModelViewPanel != null) {
                mOutputModelViewPanel.SetMesh(PreviewOutputCheckBox.IsChecked.Value ? mOutputMesh : null, true);
            }
        }

        /// <summary>
        /// With overwrite checked the getter returns the input path and ignores the text box; the
        /// setter always writes the text box, so the proposed name stays visible there.
        /// </summary>
        string OutPutFilePath {
            get {
                if (ContentPageReduceMeshOverwriteCheckBox.IsChecked.HasValue && ContentPageReduceMeshOverwriteCheckBox.IsChecked.Value) {
                    return mInputFilePath;
                }
                return ContentPageReduceMeshOutputFileTextBox.Text;
            }
            set { ContentPageReduceMeshOutputFileTextBox.Text = value; }
        }

        /// <summary>
        /// inputDirectory is stored as a folder plus a trailing backslash, so mInputFilePath
        /// becomes a folder path: GetDirectoryName then yields that folder for the open dialog and
        /// GetFileName yields an empty name. Defaults are tolerance 0.05, angle 20 and both
        /// previews on; no file is loaded here.
        /// </summary>
        public void InitUserActionRecordings() {
            mInputFilePath = UserActionRecordings.GetAsString("inputDirectory", string.Empty);
            ContentPageReduceMeshToleranceUpDown.Value = (decimal)UserActionRecordings.GetAsFloating("paramTolerance", 0.05);
            ContentPageReduceMeshAngleUpDown.Value = (decimal)UserActionRecordings.GetAsInt("paramAngle", 20);
            PreviewInputCheckBox.IsChecked = UserActionRecordings.GetAsBool("inputMeshPreview", true);
            PreviewOutputCheckBox.IsChecked = UserActionRecordings.GetAsBool("outputMeshPreview", true);
        }

        public void ReleaseUserActionRecordings() {
            // Only the input's folder is stored, with a backslash appended, and the tolerance is
            // written with as many places as the tolerance input shows.
            string directoryName = !string.IsNullOrEmpty(mInputFilePath) ? Path.GetDirectoryName(mInputFilePath) : string.Empty;
            UserActionRecordings.SetFromString("inputDirectory", directoryName + "\\");
            UserActionRecordings.SetFromFloating("paramTolerance", (double)ContentPageReduceMeshToleranceUpDown.Value,
                                                                     ContentPageReduceMeshToleranceUpDown.DecimalPlaces);
            UserActionRecordings.SetFromInt("paramAngle", (int)ContentPageReduceMeshAngleUpDown.Value);
            UserActionRecordings.SetFromBool("inputMeshPreview",  PreviewInputCheckBox.IsChecked.Value);
            UserActionRecordings.SetFromBool("outputMeshPreview", PreviewOutputCheckBox.IsChecked.Value);
            
            // The viewer panels are disposed last, after every setting has been read from the
            // controls.
            if (mInputModelViewPanel != null) {
                mInputModelViewPanel.Dispose();
            }
            if (mOutputModelViewPanel != null) {
                mOutputModelViewPanel.Dispose();
            }
        }

        /// <summary>
        /// Created in code by InitializeButtons rather than declared in XAML, and placed into their
        /// grids there.
        /// </summary>
        ShadowImageButton mInputFileButton;
        ShadowImageButton mOutputFileButton;
        ShadowImageButton mStartButton;
        ModelViewPanel mInputModelViewPanel;
        ModelViewPanel mOutputModelViewPanel;

        /// <summary>
        /// True once the user types in the output box or picks an output file; it blocks automatic
        /// output names until the next input is loaded.
        /// </summary>
        private bool mFileOutChangedByUser = false;
        /// <summary>
        /// mInputMesh is the last loaded mesh and the one reduced on Start; mOutputMesh is the last
        /// reduction result, shown again when the output preview is toggled.
        /// </summary>
        Mesh mInputMesh;
        Mesh mOutputMesh;
        /// <summary>
        /// The single input path shared by the text box, dialog, drop, initial path and stored
        /// settings.
        /// </summary>
        private string mInputFilePath = string.Empty;
    }
}
