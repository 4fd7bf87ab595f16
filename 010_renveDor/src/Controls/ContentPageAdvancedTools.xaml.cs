/*
 * Builds a tools page that works on the dongle chosen in a DongleBar. It can export the dongle
 * context to a file, import an update file while writing a receipt file, and replace a ticket ID
 * stored on the dongle. Each action calls CMTools_ExternAPI and reports the outcome in
 * AdvancedToolsStatusBar. After a success it calls InitDefaults, which resets the status bar and
 * rebuilds the ticket list. The list is built lazily by the TicketIDCollection getter;
 * InitializeTicketList discards the cached collection and rebinds the combobox to force a fresh
 * read. InitDefaults also runs when the page's visibility changes and when the dongle selection
 * changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using zalviNor.Controls.UserControls;
using renveDor.DataHandling;
using CodeMeterTools;
using Sylenix.Utils;
using zalviNor.Utilities;

namespace renveDor.Controls
{
	/// <summary>
	/// Interaction logic for ContentPageAdvancedTools.xaml
	/// </summary>
	public partial class ContentPageAdvancedTools : UserControl
	{
		#region private enum

		/// <summary>
		/// Result of Export, turned into a status bar message by ExportProcess.
		/// </summary>
		private enum ExportResult
		{
			Success = 0,
			Failed = 1,
			NoFolder = 2
		};

		#endregion

		#region private Member

		ShadowImageButton mSaveButton = null;
		ShadowImageButton mOpenButton = null;
		/// <summary>
		/// Despite its name, this button starts ReplaceTicketID.
		/// </summary>
		ShadowImageButton mSearchButton = null;

		/// <summary>
        /// A local variable used to store ticket ids.
		/// </summary>
		ObservableCollection<string> _TicketIDCollection = null;

        /// <summary>
        /// May be null; SelectedDongle then returns null and every API call gets an empty preferred
        /// serial.
        /// </summary>
        private DongleBar mDongleBar;

		#endregion

		#region Constructor Destructor

		/// <summary>
		/// Constructor: Read from language definition
		/// </summary>
		public ContentPageAdvancedTools(DongleBar dongleBar)
		{
			mDongleBar = dongleBar;
			if (mDongleBar != null)
			{
				// Each change of the selected dongle resets the page and rereads ticket IDs from
				// the newly selected dongle.
				mDongleBar.DongleSelectionChangedEvent +=
					new DongleBar.DongleSelectionChangedHandler(DongleSelectionChangedEvent);
			}
			
			InitializeComponent();
			InitializeButtons();

			// IsVisibleChanged fires both when the page is shown and when it is hidden, so ticket
			// IDs are reread each time.
			this.IsVisibleChanged +=
				new DependencyPropertyChangedEventHandler(ContentPageAdvancedTools_IsVisibleChanged);

			// Must follow InitializeComponent because InitDefaults uses the named XAML elements.
			InitDefaults();
		}

		#endregion

		#region Inits

		private void InitializeButtons()
		{
			mSaveButton = new ShadowImageButton(
				new LocString("General_Export", "Export"),
				new LocString("Menu_File_SaveFile", "Datei speichern"),
				new LocString("LicCenter_LicImport_SaveFile", "Choose target file for export of dongle content."),
				"save_24px.png",
				(Style)FindResource("ToolBarShadowButton"));
			mSaveButton.Click += new RoutedEventHandler(SaveFile_Click);
			IOInteractionGrid.Children.Add(mSaveButton);
			Grid.SetColumn(mSaveButton, 0);
			Grid.SetRow(mSaveButton, 0);

			mOpenButton = new ShadowImageButton(
				new LocString("General_Import", "Import"),
				new LocString("Menu_File_OpenFile", "Open file"),
				new LocString("LicCenter_LicImport_OpenFile", "Choose dongle content source file to import from."),
				"folder_24px.png",
				(Style)FindResource("ToolBarShadowButton"));
			mOpenButton.Click += new RoutedEventHandler(OpenFile_Click);
			IOInteractionGrid.Children.Add(mOpenButton);
			Grid.SetColumn(mOpenButton, 1);
			Grid.SetRow(mOpenButton, 0);

			mSearchButton = new ShadowImageButton(
				new LocString("General_Replace", "Replace"),
				new LocString("General_Replace", "Replace"),
				new LocString("LicCenter_AdvancedTools_ReplaceID", "Replace ticket id"),
				"send_24px.png",
				(Style)FindResource("ToolBarShadowButton"));
			// Shown as an image only and sized to the row height so it fits beside the ticket ID
			// inputs in column 2.
			mSearchButton.ButtonTextVisible = false;
			mSearchButton.ImageDynamicSizing = true;
			mSearchButton.Height = Globals.Size_ImageRowHeight;
			mSearchButton.Click += new RoutedEventHandler(mSearchButton_Click);
			ReplaceNewTicketIDGrid.Children.Add(mSearchButton);
			Grid.SetColumn(mSearchButton, 2);
		}

		private void InitDefaults()
		{
			AdvancedToolsStatusBar.InitDefaults();

            InitializeTicketList();
		}

		#endregion

		#region Event handling

		private void ContentPageAdvancedTools_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			InitDefaults();
		}

		private void SaveFile_Click(object sender, RoutedEventArgs e)
		{
			// Resets the page before the dialog opens, so a message from an earlier action does
			// not stay visible.
			InitDefaults();

			string strFilepath = string.Empty;
			if (ChooseFilePath(out strFilepath))
			{
				ExportProcess(strFilepath);
			}			
		}

		private bool ChooseFilePath(out string filepath)
		{
			filepath = string.Empty;

			string preSuggestedFileName = string.Empty;
			// The dongle serial is only the suggested file name; it stays empty when no dongle is
			// selected.
			if (SelectedDongle != null)
			{
				preSuggestedFileName = SelectedDongle.Serial;
			}

			Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
			dlg.DefaultExt = "*.WibuCmRaC";
			dlg.Filter = MultiLanguageUtil.TranslateStringID("LicCenter_AdvancedTools_Context_ExportFile", "Export context file") +
				 " (.WibuCmRaC)|*.WibuCmRaC";
			dlg.FileName = preSuggestedFileName;

			Nullable<bool> result = dlg.ShowDialog(Globals.GetMainAppWindow());
			// Only a confirmed dialog (true) yields a path; a cancelled dialog leaves filepath
			// empty and returns false.
			if (result.Value == true)
			{
				filepath = dlg.FileName;
				return true;
			}

			return false;
		}

		private void ExportProcess(string filepath)
		{
			ExportResult res = Export(filepath);
			switch (res)
			{
				case ExportResult.Success:
					// InitDefaults runs before SetContent so its status bar reset does not wipe
					// the success message.
					InitDefaults();					
					LocString locStrSuccess = new LocString("LicCenter_AdvancedTools_ExportSuccess", "Successfully created file '[file]'");
					locStrSuccess.InsertParameter("file", filepath);
					AdvancedToolsStatusBar.SetContent(locStrSuccess.GetString(), Globals.Color_Success);
					break;

				case ExportResult.Failed:
					LocString locStrFail = new LocString("LicCenter_AdvancedTools_ExportFailed", "Could not create file '[file]'");
					locStrFail.InsertParameter("file", filepath);
					AdvancedToolsStatusBar.SetContent(locStrFail.GetString(), Globals.Color_Error);
					break;

				case ExportResult.NoFolder:
					LocString locStrNoFolder = new LocString("LicCenter_AdvancedTools_ExportNoFolder", "Folder of file path does not exist: '[file]'");
					locStrNoFolder.InsertParameter("file", filepath);
					AdvancedToolsStatusBar.SetContent(locStrNoFolder.GetString(), Globals.Color_Error);
					break;

				default:
					break;
			}
		}

		private ExportResult Export(string filename)
		{
			// GetDirectoryName("C:\out\a.WibuCmRaC") gives "C:\out"; if that folder is missing, no
			// API call is made.
			if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filename)) == false)
			{
				return ExportResult.NoFolder;
			}

			try
			{
				// The wait cursor is cleared in finally even if the API call throws, and the
				// exception then leaves Export.
				Mouse.OverrideCursor = Cursors.Wait;

				// Use currently selected dongle, 
				// or if no dongle is selected take automatic dongle
				string preferedSerial = string.Empty;
				if (SelectedDongle != null)
				{
					preferedSerial = SelectedDongle.Serial;
				}

				CommonMessage message = CMTools_ExternAPI.ExportDongleContextToFile(
					filename, 
					preferedSerial);

				// Any non-zero code counts as Failed, and the API's message text is not shown.
				if (message.Code == 0)
				{
					return ExportResult.Success;
				}
				else
				{
					return ExportResult.Failed;
				}
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}
		}

		private void OpenFile_Click(object sender, RoutedEventArgs e)
		{
			ImportProcess();
		}

		private void ImportProcess()
		{
			#region Choose import filepath

			// The serial serves both as the suggested name in both dialogs and as the preferred
			// dongle for the import call.
			string preSuggestedFileName = string.Empty;
			if (SelectedDongle != null)
			{
				preSuggestedFileName = SelectedDongle.Serial;
			}

			Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
			dlg.DefaultExt = "*.WibuCmRaU";
			dlg.Filter = MultiLanguageUtil.TranslateStringID("LicCenter_AdvancedTools_Context_ImportFile", "Import update file") +
				" (.WibuCmRaU)|*.WibuCmRaU";
			dlg.FileName = preSuggestedFileName;

			Nullable<bool> result = dlg.ShowDialog(Globals.GetMainAppWindow());
			// Comparing the nullable result with true treats both false and null as cancel.
			if (result == true)
			{
				string strImportFilepath = dlg.FileName;

				#region Choose target of receipt context

				Microsoft.Win32.SaveFileDialog dlg2 = new Microsoft.Win32.SaveFileDialog();
				dlg2.DefaultExt = "*.WibuCmRaC";
				dlg2.Filter = MultiLanguageUtil.TranslateStringID("LicCenter_AdvancedTools_Context_ReceiptFile", "Receipt context file") +
					 " (.WibuCmRaC)|*.WibuCmRaC";
                dlg2.FileName = preSuggestedFileName;

				Nullable<bool> result2 = dlg2.ShowDialog(Globals.GetMainAppWindow());
				if (result2 == true)
				{
					// The status bar is reset only once both files are chosen; cancelling either
					// dialog leaves the page as it was.
					AdvancedToolsStatusBar.InitDefaults();

					try
					{
						Mouse.OverrideCursor = Cursors.Wait;

						string strReceiptFilePath = dlg2.FileName;
                        
                        // A single call imports the update and writes the receipt; its code tells
                        // the two steps apart.
                        CommonMessage message = CMTools_ExternAPI.ImportDongleUpdateFromFileAndExportToReceipt(strImportFilepath, strReceiptFilePath, preSuggestedFileName);

                        LocString locStrImportSuccess = new LocString("LicCenter_AdvancedTools_ImportSuccess", "Successfully imported file '[file]'");
                        locStrImportSuccess.InsertParameter("file", strImportFilepath);

                        LocString locStrImportFail = new LocString("LicCenter_AdvancedTools_ImportFailed", "Could not create file '[file]'");
                        locStrImportFail.InsertParameter("file", strImportFilepath);

                        LocString locStrExportSuccess = new LocString("LicCenter_AdvancedTools_ExportSuccess", "Created receipt file '[file]'");
                        locStrExportSuccess.InsertParameter("file", strReceiptFilePath);

                        LocString locStrExportFail = new LocString("LicCenter_AdvancedTools_ExportFailed", "Could not create receipt file '[file]'");
                        locStrExportFail.InsertParameter("file", strReceiptFilePath);

						// Code 0 means both steps worked, 1 means the import failed, and 2 means
						// the import worked but the receipt did not (a warning). Any other code
						// leaves the status bar blank, since it was reset above.
						switch (message.Code)
						{
							case 0:
                                    // Runs only after a fully successful import, before the page
                                    // reloads its ticket list.
                                    DataHandling.FMProductItem.CheckBaseProductMapping();
									InitDefaults();
									AdvancedToolsStatusBar.SetContent(
										locStrImportSuccess.GetString() + "\n"
                                        + locStrExportSuccess.GetString(),
										Globals.Color_Success);
									break;

							case 1:
									AdvancedToolsStatusBar.SetContent(
										locStrImportFail.GetString(),
										Globals.Color_Error);
									break;

							case 2:
									AdvancedToolsStatusBar.SetContent(
										locStrImportSuccess.GetString() + "\n"
                                        + locStrExportFail.GetString(),
										Globals.Color_Warning);
									break;

							default:
									break;
						}
					}
					finally
					{
						Mouse.OverrideCursor = null;
					}
				}

				#endregion
			}

			#endregion
		}

		public ObservableCollection<string> TicketIDCollection
		{
			get
			{
				// Filled once per instance of the collection; later reads return the cached list
				// until InitializeTicketList sets the field to null.
				if (_TicketIDCollection == null)
				{
					_TicketIDCollection = new ObservableCollection<string>();

					// Use currently selected dongle, 
					// or if no dongle is selected take automatic dongle
					string preferedSerial = string.Empty;
					if (SelectedDongle != null)
					{
						preferedSerial = SelectedDongle.Serial;
					}

                    bool bLan;
                    string strLanSerial;
                    // The global LAN setting decides where IDs are read from, but a selected local
                    // dongle forces a local read; the LAN serial is passed either way.
                    Globals.GetLanProperties(out bLan, out strLanSerial);
                    if ((SelectedDongle != null) && SelectedDongle.IsLocal == true)
                    {
                        // Force local retrieving if a local dongle is selected
                        bLan = false;
                    }

                    List<string> lstTicketIDs;
                    CommonMessage message = CMTools_ExternAPI.ReadTicketIdentificationsFromDongle(preferedSerial, bLan, strLanSerial, out lstTicketIDs);
                    // If the read fails or returns nothing, the collection stays empty and the
                    // combobox has no items to select.
                    if ((message.Code == 0) && (lstTicketIDs != null) && (lstTicketIDs.Count > 0))
					{
                        foreach (string strID in lstTicketIDs)
						{
                            if (strID == null) continue;

                            // Null IDs are skipped and empty IDs become the Globals.EmptyTicketID
                            // placeholder, e.g. ["A", "", null] becomes ["A", EmptyTicketID];
                            // ReplaceTicketID maps the placeholder back to "".
                            _TicketIDCollection.Add((strID != string.Empty) ? strID : Globals.EmptyTicketID);
						}
					}
				}

				return _TicketIDCollection;
			}
		}

        private void InitializeTicketList()
        {
            if (_TicketIDCollection != null)
            {
                // The old collection is cleared before being dropped so any binding still holding
                // it shows no stale IDs.
                _TicketIDCollection.Clear();
            }

            _TicketIDCollection = null;
            // Reading TicketIDCollection here triggers the lazy reload because the field was just
            // set to null.
            ReplaceCurrentTicketIDCombobox.DataContext = TicketIDCollection;
            // Called with null arguments because the handler only reads the combobox; this syncs
            // the enabled state of the replace controls after rebinding.
            ReplaceCurrentTicketIDCombobox_SelectionChanged(null, null);
            ReplaceNewTicketIDTextBox.Clear();
        }

		public DongleInfo SelectedDongle
		{
			get 
			{
				if (mDongleBar != null)
				{
					return mDongleBar.SelectedDongle;
				}
				return null;
			}
		}

        private void DongleSelectionChangedEvent(DongleInfo dInfo)
        {
            InitDefaults();
        }

        private void ReplaceCurrentTicketIDCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The new-ID input and the replace button are enabled only while a current ticket ID
            // is selected.
            ReplaceNewTicketIDGrid.IsEnabled = (ReplaceCurrentTicketIDCombobox.SelectedItem != null);
        }

		private void mSearchButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			ReplaceTicketID();
		}

		private void ReplaceNewTicketIDTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Return in the new-ID box does the same as the replace button.
			if (e.Key == Key.Return)
			{
				ReplaceTicketID();
			}
		}

		private void ReplaceTicketID()
		{
			// The old ID is taken from the combobox text, and the placeholder is turned back into
			// "" so the API gets the value actually stored.
			string strOldID = (ReplaceCurrentTicketIDCombobox != null) ? ReplaceCurrentTicketIDCombobox.Text : string.Empty;
			if (strOldID == null) strOldID = string.Empty;
			if (strOldID == Globals.EmptyTicketID) strOldID = string.Empty;

			string strNewID = (ReplaceNewTicketIDTextBox != null) ? ReplaceNewTicketIDTextBox.Text : string.Empty;
			// An empty new ID is passed on unchanged.
			if (strNewID == null) strNewID = string.Empty;

			// Use currently selected dongle, 
			// or if no dongle is selected take automatic dongle
			string preferedSerial = string.Empty;
			if (SelectedDongle != null)
			{
				preferedSerial = SelectedDongle.Serial;
			}

			CommonMessage message = null;

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				message = CMTools_ExternAPI.WriteTicketIdIntoUData(
						strOldID, strNewID,
						preferedSerial);
			}
			finally
			{
				Mouse.OverrideCursor = null;
			}

			// On success the page reloads before the message is set; on failure the API's own text
			// is shown in error colour.
			if (message.Code == 0)
			{
				InitDefaults();
				LocString locStrSuccess = new LocString("LicCenter_AdvancedTools_IDReplaceSuccess", "Replaced '[oldid]' with '[newid]'.");
				locStrSuccess.InsertParameter("oldid", strOldID);
				locStrSuccess.InsertParameter("newid", strNewID);
                AdvancedToolsStatusBar.SetContent(locStrSuccess.GetString(), Globals.Color_Success);
			}
			else
			{
                AdvancedToolsStatusBar.SetContent(message.Text, Globals.Color_Error);
			}
		}

		#endregion
	}
}
