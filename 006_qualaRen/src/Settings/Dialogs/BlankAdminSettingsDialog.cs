using System;
using System.Drawing;
using System.Windows.Forms;
using qualaRen.Settings.Panels;
using valneVex;
using valneVex.AppLogic;

using Sylenix.Dental;

namespace qualaRen.Settings.Dialogs
{
    /// <summary>
    /// Settings dialog for the saved blanks of the blank administration (saving of milled blanks,
    /// the data shown and the filters offered when choosing a saved blank). Apply stores the
    /// values of its panel, Reset reloads the stored ones.
    /// </summary>
    public class BlankAdminSettingsDialog : Form
    {
        private bool mHasBeenDisposed;
        private BlankAdminSavedBlankSettingsPanel savedBlankSettingsPanel;

        public BlankAdminSettingsDialog()
        {
            Font = SystemFonts.MessageBoxFont;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.Fixed3D;
            StartPosition = FormStartPosition.CenterParent;
            Tag = "Form_Settings_BlankAdmin";
            Text = "Blank administration";

            savedBlankSettingsPanel = new BlankAdminSavedBlankSettingsPanel(this);
            savedBlankSettingsPanel.CloseDialogEvent += Close;
            savedBlankSettingsPanel.Dock = DockStyle.Fill;
            Controls.Add(savedBlankSettingsPanel);

            Size size = savedBlankSettingsPanel.BasisPanelSize;
            int width = Math.Max(size.Width, Globals.SettingsPanelWidth);
            Size = new Size(width + SystemInformation.FrameBorderSize.Width * 2,
                            size.Height + SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2);

            MultiLanguageUtil.TranslateCtrl(this);
        }

        /// <summary>
        /// Any check box of the panel changed: Apply and Reset become available, except while the
        /// panel loads the stored values.
        /// </summary>
        public void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (savedBlankSettingsPanel != null && !savedBlankSettingsPanel.Loading)
                savedBlankSettingsPanel.CheckBox_CheckedChanged();
        }

        public void ApplyButton()
        {
            if (savedBlankSettingsPanel == null)
                return;
            savedBlankSettingsPanel.SaveSettings();
            savedBlankSettingsPanel.EnableApplyResetButton(false);
        }

        public void ResetButton()
        {
            if (savedBlankSettingsPanel == null)
                return;
            savedBlankSettingsPanel.LoadSettings();
            savedBlankSettingsPanel.EnableApplyResetButton(false);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing && savedBlankSettingsPanel != null)
            {
                savedBlankSettingsPanel.CloseDialogEvent -= Close;
                savedBlankSettingsPanel.Dispose();
                savedBlankSettingsPanel = null;
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
