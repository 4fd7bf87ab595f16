using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace valneVex.Windows.Splash
{
    /// <summary>
    /// The image shown while the program starts; it fades out when the main form is ready.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen mSplashScreen;

        private Timer mFadeTimer;

        private SplashScreen(Image image, int fadeInterval)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackgroundImage = image;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = image != null ? image.Size : new Size(400, 300);
            mFadeTimer = new Timer();
            mFadeTimer.Interval = Math.Max(1, fadeInterval);
            mFadeTimer.Tick += new EventHandler(FadeTimer_Tick);
        }

        /// <summary>
        /// Shows the image of the file (nothing when it is missing); fadeInterval is the
        /// interval in milliseconds of the fade-out steps.
        /// </summary>
        public static void StartSplashScreen(string imageFile, int fadeInterval)
        {
            if (mSplashScreen != null || string.IsNullOrEmpty(imageFile) || !File.Exists(imageFile))
                return;
            Image image;
            try
            {
                using (Image file = Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFile))))
                    image = new Bitmap(file);
            }
            catch (Exception)
            {
                return;
            }
            mSplashScreen = new SplashScreen(image, fadeInterval);
            mSplashScreen.Show();
            mSplashScreen.Refresh();
        }

        /// <summary>
        /// Fades the splash screen out (code 0) or closes it at once, and activates the form.
        /// </summary>
        public static void EndSplashScreen(int code, Form form)
        {
            SplashScreen splash = mSplashScreen;
            mSplashScreen = null;
            if (splash != null && !splash.IsDisposed)
            {
                if (code == 0 && splash.Visible)
                    splash.mFadeTimer.Start();
                else
                    splash.Close();
            }
            if (form != null && !form.IsDisposed && form.Visible)
                form.Activate();
        }

        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            Opacity = Math.Max(0.0, Opacity - 0.1);
            if (Opacity <= 0.0)
            {
                mFadeTimer.Stop();
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mFadeTimer.Dispose();
                if (BackgroundImage != null)
                    BackgroundImage.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
