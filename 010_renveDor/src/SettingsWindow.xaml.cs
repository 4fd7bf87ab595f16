/*
 * Hosts the settings page in a toolbar dialog and brackets all edits in an AppSettings
 * transaction. The transaction starts in the constructor. Apply lets the page write its values,
 * commits and closes. Every close, including after Apply, triggers a rollback in the Closing
 * handler. Window placement is restored once the native window exists and is saved again on close.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using zalviNor.Controls.UserControls;
using zalviNor.Window;
using zalviNor.Converter;
using zalviNor.Settings;
using Sylenix.Utils;
using InfoBox;

namespace renveDor
{
	/// <summary>
	/// Interaction logic for SettingsWindow.xaml
	/// </summary>
	public partial class SettingsWindow : ExtendedWindow
	{
		#region private Members

		Controls.ContentPageSettings mSettingsPage;

		#endregion

		#region Constructor Destructor

		/// <summary>
		/// Constructor: Read from language definition
		/// </summary>
		public SettingsWindow()
		{
			InitializeComponent();
			// Positions the toolbar before InitPageContent adds its buttons and page.
			this.SettingsToolbarContentPanel.ToolbarPosition = AlignmentY.Bottom;
			InitPageContent();

			// Button clicks arrive as the identifiers given to AddToolBarItem in InitPageContent.
			this.SettingsToolbarContentPanel.ToolbarButtonClickEvent += new zalviNor.Controls.UserControls.ToolbarContentPanel.ToolbarButtonClickHandler(LicCenterToolbarContentPanel_ToolbarButtonClickEvent);
			this.Closing += new System.ComponentModel.CancelEventHandler(SettingsWindow_Closing);

			LanguageConverter.SetLanguageBinding(this, Window.TitleProperty, "Menu_Settings", "Settings");

			if (AppSettings.Instance != null)
			{
				try
				{
					// If starting the transaction fails, the error is shown but the dialog still
					// opens.
					AppSettings.Instance.StartTransaction();
				}
				catch (Exception e)
				{
					CustomMessageBox.ShowMessageBox(e.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
				}
			}
		}

		#endregion

		#region Content Initialization

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			// Runs after the native window is created, later than the constructor, so the stored
			// placement can be applied.
			InitUserActionRecordings();
		}

		private void InitPageContent()
		{
			// The "apply" and "cancel" identifiers must match the strings checked in the click
			// handler.
			this.SettingsToolbarContentPanel.AddToolBarItem(
				ToolbarContentPanel.ToolbarSide.RIGHT,
				"apply",
				new LocString("General_Apply", "Apply"),
				new LocString("General_Apply", "Apply"),
				new LocString("LicCenter_Settings_Apply", "Apply user settings and close dialog"),
				"apply_24px.png",
				ToolbarContentPanel.InteractionType.NOTHING,
				null);

			this.SettingsToolbarContentPanel.AddToolBarItem(
				ToolbarContentPanel.ToolbarSide.RIGHT,
				"cancel",
				new LocString("General_Cancel", "Cancel"),
				new LocString("General_Cancel", "Cancel"),
				new LocString("LicCenter_Settings_Cancel", "Cancel editing of user settings and close dialog"),
				"exit_24px.png",
				ToolbarContentPanel.InteractionType.NOTHING,
				null);

			mSettingsPage = new Controls.ContentPageSettings();

			this.SettingsToolbarContentPanel.AddStaticPage(
				new LocString("Menu_Settings", "Settings"),
				new LocString("LicCenter_Settings_Description", "Edit user settings"),
				"settings_24px.png",
				mSettingsPage);
		}

		protected override void OnLanguageChanged()
		{
			base.OnLanguageChanged();

			if (SettingsToolbarContentPanel != null)
			{
				SettingsToolbarContentPanel.OnLanguageChanged();
			}
		}

		#endregion

		#region Event Handling

		private void LicCenterToolbarContentPanel_ToolbarButtonClickEvent(string identifier)
		{
			// Null, empty and unknown identifiers are ignored.
			if (identifier == null) return;
			if (identifier.Equals(string.Empty)) return;

			if (identifier.Equals("apply"))
			{
				// The page writes its values into the settings before the commit, so the commit
				// includes them.
				mSettingsPage.SaveSettings();
				
				if (AppSettings.Instance != null)
				{
					try
					{
						AppSettings.Instance.CommitTransaction();						
					}
					catch (Exception e)
					{
						CustomMessageBox.ShowMessageBox(e.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
					}
				}

				// Close raises Closing, so the rollback in SettingsWindow_Closing also runs after
				// a commit.
				this.Close();
			}
			else if (identifier.Equals("cancel"))
			{
				this.Close();
			}
		}

		private void SettingsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (AppSettings.Instance != null)
			{
				try
				{
					// Runs on every close, including the title-bar button, so uncommitted edits
					// are discarded.
					AppSettings.Instance.RollbackTransaction();
				}
				catch (Exception ex)
				{
					CustomMessageBox.ShowMessageBox(ex.Message, "renveDor", InformationBoxButtons.OK, InformationBoxIcon.Error);
				}
			}

			ReleaseUserActionRecordings();
		}

		#endregion

		#region Override methods

		/// <summary>
		/// Sets the width and height of the window based
		/// on saved settings.
		/// </summary>
		private void InitUserActionRecordings()
		{
			UserActionRecordings.InitWindowPlacement("SettingsWindow", this);

			if (mSettingsPage != null)
			{
				mSettingsPage.InitUserActionRecordings();
			}
		}


		/// <summary>
		/// Saves the last window width and height to settings file
		/// </summary>
		private void ReleaseUserActionRecordings()
		{
			// Saves the current placement under the same "SettingsWindow" key used when it was
			// restored.
			UserActionRecordings.ReleaseWindowPlacement("SettingsWindow", this);

			if (mSettingsPage != null)
			{
				mSettingsPage.ReleaseUserActionRecordings();
			}
		}

		#endregion
	}
}
