/*
 * Commands that open the settings dialogs, all built on a base command that refuses to run while
 * an operation window is showing. Each dialog command builds its dialog, restores the stored
 * position (and for some, size) under a fixed key, and shows the dialog modally over the
 * application form. It then saves the position back under the same key. Errors go to a message
 * box, and each dialog command ends itself and returns true. The property grid variant adds
 * category icons: subclasses supply images through GetImages and map category items to them
 * through GetCategoryIconEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using landaRex;
using InfoBox;
using valneVex.AppLogic;
using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.Components;
using valneVex.Commands;
using valneVex.Windows.Dialogs;
using System.Windows.Forms;
using valneVex;
using qualaRen.Settings.Dialogs;

namespace qualaRen.Commands
{
	/// <summary>
	/// Base command whose only gate is that no operation window is showing; its Execute does
	/// nothing, so the derived classes do the real work.
	/// </summary>
	public class ShowSettingDialog : Command
	{
        public ShowSettingDialog() : base()
        {
            mCanBeInterrupted = true;
            mCancelOnInterrupt = false;
        }

        public static bool CanBeExecuted(CommandContext cc)
        {
            if (StatusUtil.OperationWindowShowing())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without firing the command-ended event; the derived dialog commands
        /// override this and fire that event themselves.
        /// </summary>
        public override bool Execute(CommandContext cc)
        {            
            return true;
        }
    }

	/// <summary>
	/// Base class for commands showing a property grid settings dialog with category icons
	/// </summary>
	public class ShowPropertySettingDialog : ShowSettingDialog
	{
		/// <summary>
		/// Maps each category key to its icon, resized to the standard list icon size; it is null
		/// until InitCategoryIcons builds it and is replaced on each later call.
		/// </summary>
		protected Dictionary<string, Bitmap> mCategoryImgs;

		public ShowPropertySettingDialog() : base()
		{
		}

		/// <summary>
		/// Returns without change when the dialog is null, when GetImages gives no entries, or when
		/// the size from GraphicsUtil.GetMaxImgSize is not above 1 in both width and height.
		/// Otherwise it resizes every image that has a non-empty key and connects the panel's icon
		/// requests.
		/// </summary>
		protected void InitCategoryIcons(PropertyGridDialog propDialog)
		{
			if (propDialog == null) { return; }
			Dictionary<String, Bitmap> images = GetImages();
			if (images != null && images.Keys.Count > 0 && images.Values.Count > 0)
			{
				Size imgSz = GraphicsUtil.GetMaxImgSize(new List<Bitmap>(images.Values));
				// Example: a size of 1x1 or 0x0 builds no icons, and the panel stays without
				// category icons.
				if (imgSz.Width > 1 && imgSz.Height > 1)
				{
					this.mCategoryImgs = new Dictionary<string, Bitmap>();
					Bitmap img = null;
					foreach (string key in images.Keys)
					{
						if (key != null && !key.Equals(String.Empty) 
							&& images.TryGetValue(key, out img))
						{
							// Each image is scaled to a square of StandardListIconSize on both
							// sides, matching the icon size set on the panel below.
							this.mCategoryImgs.Add(key
								, GraphicsUtil.ResizeImage(img, Globals.StandardListIconSize, Globals.StandardListIconSize));
						}
					}

					PropertyGridPanelFMDentalProp panel = propDialog.PropertyGridPanel;
					if (panel != null)
					{
						panel.CategoryOLV_HasIcons = true;
						panel.CategoryOLV_IconSize = new Size(Globals.StandardListIconSize, Globals.StandardListIconSize);
						// Sends the panel's icon requests to the virtual GetCategoryIconEvent, so
						// a subclass override decides the icon for each category.
						panel.GetCategoryIconEvent += new valneVex.PropertyGridBasePanel.GetCategoryIconHandler(GetCategoryIconEvent);
						panel.SetCategoryWidth();
						
					}
				}
			}
		}

		/// <summary>
		/// Tries an overlay image whose name has the setCat_ prefix first, so blank_new.png tries
		/// setCat_blank_new.png, and falls back to the plain file name when that returns null.
		/// </summary>
		protected Bitmap LoadPreFilteredIcon(string origFileName)
		{
			// Load Overlay-Icon first, then Orig-Icon
			Bitmap bmp = Globals.GetOverlayBitmap("setCat_" + origFileName, true);
			if (bmp != null)
			{
				return bmp;
			}
			return Globals.GetOverlayBitmap(origFileName, true);
		}

		/// <summary>
		/// Returns null when the icon map is missing or empty, when the key is null or empty, or
		/// when no icon is stored under the key.
		/// </summary>
		protected Bitmap GetCategoryIcon(String keyStr)
		{
			if (mCategoryImgs != null && mCategoryImgs.Keys.Count > 0 && mCategoryImgs.Values.Count > 0
				&& keyStr != null && !keyStr.Equals(String.Empty))
			{
				Bitmap bmp = null;
				if (this.mCategoryImgs.TryGetValue(keyStr, out bmp))
				{
					return bmp;
				}
			}
			return null;
		}

		/// <summary>
		/// The default returns an empty map, which makes InitCategoryIcons return without touching
		/// the panel.
		/// </summary>
		protected virtual Dictionary<string, Bitmap> GetImages()
		{
			return new Dictionary<string, Bitmap>();
		}

		/// <summary>
		/// The default supplies no icon for any category; overrides look icons up through
		/// GetCategoryIcon.
		/// </summary>
		protected virtual System.Drawing.Image GetCategoryIconEvent(valneVex.PropertyGridBasePanel.CategoryItem cItem)
		{
			return null;
		}
	}

	public class ShowMachiningSettingsDialog : ShowSettingDialog
	{
		public ShowMachiningSettingsDialog() : base()
		{
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Menu_Settings_Machining", "Machining...");
		}

		public override bool Execute(CommandContext cc)
		{
			try
			{
				// Nothing opens unless a context with a model exists, because the dialog is built
				// from cc.Model; the command still ends either way.
				if (cc != null && cc.Model != null)
				{
					Cursor.Current = Cursors.WaitCursor;

					using (WaitCursor wc = WaitCursor.Show())
					{
						Sylenix.Utils.Logger logger = new Sylenix.Utils.Logger("fmHyperDent.Commands.ShowMachiningSettingsDialog");
						logger.Log_Trace("Begin - Using MachiningSettingsDialog");
						using (MachiningSettingsDialog machSettingsDialog = new MachiningSettingsDialog(cc.Model))
						{
							using (Globals.SetFormIcon(machSettingsDialog, "ShowMachiningSettingsDialog.bmp"))
							{
								// The wait cursor ends once the dialog is built and its icon is
								// set, so the wait cursor is gone before the modal dialog is
								// shown.
								wc.Dispose();

								// set dialog minimum size
								logger.Log_Trace("Begin - SetScreenCheckedMinimumSize");
								// The dialog's designed size becomes its minimum, then its current
								// top, left, width and height are passed along with the key
								// machiningSettingsDialog to set its starting bounds.
								DialogUtil.SetScreenCheckedMinimumSize(machSettingsDialog, machSettingsDialog.Width,
									machSettingsDialog.Height);
								logger.Log_Trace("End - SetScreenCheckedMinimumSize");

								// set dialog position and size
								logger.Log_Trace("Begin - InitDialogPositionAndSize");
								DialogUtil.InitDialogPositionAndSize("machiningSettingsDialog", machSettingsDialog,
									machSettingsDialog.Top, machSettingsDialog.Left,
									machSettingsDialog.Width, machSettingsDialog.Height);
								logger.Log_Trace("End - InitDialogPositionAndSize");

								logger.Log_Trace("Begin - ShowModalDialog");
								DialogUtil.ShowModalDialog(machSettingsDialog,
									Globals.GetApplicationForm());
								logger.Log_Trace("End - ShowModalDialog");

								// Runs after the modal dialog closes, whatever its result, storing
								// the bounds under the same key that InitDialogPositionAndSize
								// reads.
								DialogUtil.SaveDialogPositionAndSize("machiningSettingsDialog", machSettingsDialog);
							}
						}
						logger.Log_Trace("End - Using MachiningSettingsDialog");
					}
				}
			}
			catch (Exception e)
			{
				LocString caption = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(e.Message, caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
			}

			this.FireCommandEnded();
			return true;
        }
    }

	public class ShowBlankTypeSettingsDialog : ShowSettingDialog
	{
		public ShowBlankTypeSettingsDialog()
			: base()
		{
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Menu_Settings_BlankTypes", "Blank types...");
		}

		/// <summary>
		/// Unlike the machining dialog, this one needs no context or model and stores only the
		/// position, not the size, under blankTypeSettingsDialog.
		/// </summary>
		public override bool Execute(CommandContext cc)
		{
			try
			{
				using (WaitCursor wc = WaitCursor.Show())
				{
					using (BlankTypeSettingsDialog blankTypeSettingsDialog = new BlankTypeSettingsDialog())
					{
						using (Globals.SetFormIcon(blankTypeSettingsDialog, "ShowBlankTypeSettingsDialog.bmp"))
						{
							wc.Dispose();

							// set dialog minimum size
							DialogUtil.SetScreenCheckedMinimumMaximumSize(blankTypeSettingsDialog, blankTypeSettingsDialog.Width,
								blankTypeSettingsDialog.Height);

							// set dialog position and size
							DialogUtil.InitDialogPosition("blankTypeSettingsDialog", blankTypeSettingsDialog,
								blankTypeSettingsDialog.Top, blankTypeSettingsDialog.Left);

							DialogUtil.ShowModalDialog(blankTypeSettingsDialog,
								Globals.GetApplicationForm());

							DialogUtil.SaveDialogPosition("blankTypeSettingsDialog", blankTypeSettingsDialog);
						}
					}
				}
			}
			catch (Exception e)
			{
				LocString caption = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(e.Message, caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
			}

			this.FireCommandEnded();
			return true;
		}
	}

	public class ShowBlankAdminSettingsDialog : ShowPropertySettingDialog
	{
		public ShowBlankAdminSettingsDialog()
			: base()
		{
		}

		public static String GetLabel(CommandContext cc)
		{
			return MultiLanguageUtil.TranslateStringID("Menu_Settings_BlankAdmin", "Blank administration...");
		}

		public override bool Execute(CommandContext cc)
		{
			try
			{
				// The dialog edits the shared properties from AppGlobals.Instance; without them, a
				// context or a model, nothing is shown.
				Sylenix.Dental.Properties props = AppGlobals.Instance();
				if (props != null && cc != null && cc.Model != null)
				{
					// Each category entry joins a string ID and its default text with a bar; these
					// are the same pairs that GetCategoryIconEvent translates to match items.
					List<String> categoryItems = new List<String>();
					categoryItems.Add("Form_Settings_BlankAdmin_NewBlanks|New blanks");
					categoryItems.Add("Form_Settings_BlankAdmin_SavedBlanks|Saved blanks");

					Dictionary<String, String> startClickables = new Dictionary<string, string>();
					// The single start entry links savedblank_activate to the Saved blanks
					// category entry.
					startClickables.Add("savedblank_activate", "Form_Settings_BlankAdmin_SavedBlanks|Saved blanks");

					using (PropertyGridDialog blankAdminSettingsDialog = new PropertyGridDialog(props, "Form_Settings_BlankAdmin",
						"Blank administration settings", cc.Model
						, true //hasSimpleModifyVisButtons
						, false //hasExtSettingsEditButtons
						, false //extSettingsEditButtonsEnabled
						, false //hasShowPrefactoryCheckBox
						, false //showPrefactoryChecked
						, categoryItems //_categoryItems
						, valneVex.PropertyGridBasePanel.CategoryFilter.useSubList
						, startClickables
						))
					{
						using (Globals.SetFormIcon(blankAdminSettingsDialog, "ShowBlankAdminSettingsDialog.bmp"))
						{
							// set dialog position and size
							DialogUtil.InitDialogPositionAndSize("blankAdminSettingsDialog", blankAdminSettingsDialog
								, -1, -1, Globals.StandardBigDialogWidth, Globals.StandardBigDialogHeight);

							// Icons are connected before the dialog is shown, so the category list
							// has them when it first appears.
							InitCategoryIcons(blankAdminSettingsDialog);

							// Edits are made inside a transaction: an OK result commits them, and
							// any other result rolls them back.
							props.StartTransaction();
							try
							{
								if (DialogUtil.ShowModalDialog(blankAdminSettingsDialog,
													Globals.GetApplicationForm()) != DialogResult.OK)
								{
									props.RollbackTransaction();
								}
								else
								{
									props.CommitTransaction();
								}
							}
							finally
							{
								props.RollbackTransaction();
							}

							DialogUtil.SaveDialogPositionAndSize("blankAdminSettingsDialog", blankAdminSettingsDialog);
						}
					}
				}
			}
			catch (Exception e)
			{
				LocString caption = new LocString("Msg_Title_Error", "Error");
				Globals.ShowMessageBox(e.Message, caption.GetString(), InformationBoxButtons.OK, InformationBoxIcon.Error);
			}

			this.FireCommandEnded();
			return true;
		}

		/// <summary>
		/// Supplies two category icons, each loaded through the setCat_ overlay lookup.
		/// </summary>
		protected override Dictionary<String, Bitmap> GetImages()
		{
			return new Dictionary<string, Bitmap>()
			{
				{ "blank_new", LoadPreFilteredIcon("blank_new.png") }
				, { "blank_save", LoadPreFilteredIcon("blank_save.png") }
			};
		}

		protected override System.Drawing.Image GetCategoryIconEvent(valneVex.PropertyGridBasePanel.CategoryItem cItem)
		{
			if (cItem != null && cItem.ItemName != null && !cItem.ItemName.Equals(String.Empty))
			{
				// Items are matched by their translated text, not by string ID, using the same ID
				// and default as the category entries; an item that matches neither gets null.
				if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID(
							"Form_Settings_BlankAdmin_NewBlanks", "New blanks")))
				{
					return GetCategoryIcon("blank_new");
				}
				else if (cItem.ItemName.Equals(MultiLanguageUtil.TranslateStringID(
					"Form_Settings_BlankAdmin_SavedBlanks", "Saved blanks")))
				{
					return GetCategoryIcon("blank_save");
				}
			}
			return null;
		}
	}
}
