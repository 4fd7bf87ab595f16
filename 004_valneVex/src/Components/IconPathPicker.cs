/*
 * Shows an image file as a small preview beside its path and a browse button. Each route that
 * changes the path (the dialog, leaving the text box, or an outside caller) goes through the Path
 * setter, which calls LoadImage so that IconImage and the preview stay in step.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Picks an image file: a preview of the image, its path and a button that opens a file
    /// dialog.
    /// </summary>
    public class IconPathPicker : UserControl
    {
        private PictureBox mPictureBox;
        private TextBox mPathTextBox;
        private Button mBrowseButton;
        private Image mIconImage;

        public IconPathPicker()
        {
            mPictureBox = new PictureBox();
            mPictureBox.Dock = DockStyle.Left;
            mPictureBox.Width = 32;
            mPictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            mBrowseButton = new Button();
            mBrowseButton.Text = "...";
            mBrowseButton.Dock = DockStyle.Right;
            mBrowseButton.Width = 30;
            mBrowseButton.Click += new EventHandler(BrowseButton_Click);

            mPathTextBox = new TextBox();
            mPathTextBox.Dock = DockStyle.Fill;
            // A typed path takes effect only when focus leaves the box, which runs the Path setter
            // and reloads the image.
            mPathTextBox.Leave += delegate { Path = mPathTextBox.Text; };

            // Docked controls are laid out from the last added to the first, so the box added
            // first gets the space left by the preview and the button.
            Controls.Add(mPathTextBox);
            Controls.Add(mBrowseButton);
            Controls.Add(mPictureBox);
            Height = 34;
        }

        /// <summary>
        /// The image file; setting it loads the image (null when it cannot be read).
        /// </summary>
        public string Path
        {
            get { return mPathTextBox.Text; }
            set
            {
                mPathTextBox.Text = value ?? string.Empty;
                LoadImage();
            }
        }

        public Image IconImage
        {
            get { return mIconImage; }
        }

        public void ShowPathTextBox(bool show)
        {
            mPathTextBox.Visible = show;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images (*.bmp;*.png;*.gif;*.jpg;*.ico)|*.bmp;*.png;*.gif;*.jpg;*.ico|*.*|*.*";
                if (File.Exists(Path))
                    dialog.FileName = Path;
                // OK goes through Path, so the preview updates at once; Cancel leaves the path as
                // it was.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Path = dialog.FileName;
            }
        }

        private void LoadImage()
        {
            mIconImage = null;
            if (File.Exists(Path))
            {
                try
                {
                    // The loaded image is copied into a new Bitmap and then disposed, so the file
                    // is not held open after loading; an unreadable or non-image file leaves
                    // IconImage null.
                    using (Image image = Image.FromFile(Path))
                        mIconImage = new Bitmap(image);
                }
                catch (Exception)
                {
                    mIconImage = null;
                }
            }
            mPictureBox.Image = mIconImage;
        }
    }
}
