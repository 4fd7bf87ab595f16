/*
 * Provides a base window that centers on its owner, closes on Escape, retranslates itself when the
 * language changes and lets subclasses veto or clean up on close through ClosingProcess.
 */
namespace zalviNor.Window
{
    using zalviNor.Utilities;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    public class ExtendedWindow : Window
    {
        public ExtendedWindow()
			: base()
		{
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			this.SnapsToDevicePixels = true;

			// Globals holds this subscription, so it is removed in ExtendedWindow_Closed to stop
			// closed windows receiving language changes.
			Globals.LanguageChangedEvent += this.OnLanguageChanged;

			this.PreviewKeyDown += this.ExtendedWindow_PreviewKeyDown;
			this.Closing += this.ExtendedWindow_Closing;
			this.Closed += this.ExtendedWindow_Closed; 
		}

		protected virtual void OnLanguageChanged()
		{
			LanguageTranslator.TranslateAllControls(this);
		}

		protected virtual void ExtendedWindow_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
				e.Handled = true;
			}
		}

		private void ExtendedWindow_Closing(object sender, CancelEventArgs e)
		{
			// A false result from ClosingProcess cancels the close, so the window stays open.
			if (!this.ClosingProcess())
			{
				e.Cancel = true;
			}
		}

		private void ExtendedWindow_Closed(object sender, EventArgs e)
		{
			Globals.LanguageChangedEvent -= this.OnLanguageChanged;

			this.PreviewKeyDown -= this.ExtendedWindow_PreviewKeyDown;
			this.Closing -= this.ExtendedWindow_Closing;
			this.Closed -= this.ExtendedWindow_Closed;
		}

		protected virtual bool ClosingProcess()
		{
			// CloseAllContents runs only after ShowFormClosingDialog approves; both defaults allow
			// the close with nothing to clean up.
			if (this.ShowFormClosingDialog())
			{
				this.CloseAllContents();
				return true;
			}
			return false;
		}

		protected virtual bool ShowFormClosingDialog()
		{
			return true;
		}

		protected virtual void CloseAllContents()
		{
		}

		public void ShowDialog(Window owner)
		{
			this.InitOwner(owner);
			base.ShowDialog();
		}

		public void Show(Window owner)
		{
				this.InitOwner(owner);
				base.Show();
		}

		/// <summary>
		/// Must run before the window is shown: Owner drives the CenterOwner startup position, and
		/// a window without its own icon takes the owner's.
		/// </summary>
		private void InitOwner(Window owner)
		{
			this.Owner = owner;
			this.ShowInTaskbar = false;
			if (this.Icon == null)
			{
                this.Icon = Owner.Icon;
			}
		}
	}
}
