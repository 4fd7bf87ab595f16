using System.ComponentModel;
using System.Windows;

namespace fmMeshReducer
{
    /// <summary>
    /// The window that holds the reduce mesh page.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            ReduceMeshPage.InitUserActionRecordings();
            // InitUserActionRecordings puts the recorded folder in place of the input path, so the
            // model of the command line is opened again, now with the recorded parameters.
            ReduceMeshPage.OnDrop(Globals.InitFilePath);
        }

        void Window_Drop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
                ReduceMeshPage.OnDrop(files[0]);
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            ReduceMeshPage.ReleaseUserActionRecordings();
        }
    }
}
