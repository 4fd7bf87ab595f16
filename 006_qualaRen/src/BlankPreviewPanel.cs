/*
 * Shows a preview of one blank: its thumbnail image, its name and external ID, and optional rows
 * for blank type, material, scaling, color and height, with a button that pops up the names of the
 * parts nested in the blank. Either InsertPreviewData overload loads a ModelDatabaseInfo, extracts
 * its thumbnail to a file, loads that file into the picture box and then calls UpdateFromModelInfo
 * to fill the labels. Which rows appear depends on boolean settings read from AppGlobals, once in
 * the constructor and again on each update. The scale factor recorded by ScaleControl sets the
 * height of the rows that are shown. Every extracted thumbnail path is collected so that Dispose
 * can delete the files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using valneVex;
using valneVex.AppLogic;
using valneVex.Components;

using landaRex;

using Sylenix.Dental;
using Sylenix.Utils;
using Color = System.Drawing.Color;

namespace qualaRen
{
	/// <summary>
	/// Blank preview panel for user dialog.
	/// </summary>
	public class BlankPreviewPanel : UserControl
	{
		#region GUI
		#region Event-Delegates
		/// <summary>
		/// Returns the current bounds of the dialog.
		/// </summary>
		/// <returns>Returns absolute size and position of dialog.</returns>
		public delegate Rectangle ParentDialogBoundsEventHandler ();

		/// <summary>
		/// Event-Handler to get data about the related Dialog, e.g. bounds.
		/// </summary>
		public event ParentDialogBoundsEventHandler ParentDialogBoundsEvent;

		#endregion Event-Delegates

		#region Initialization & Display

		/// <summary>
		/// Constructor.
		/// </summary>
		public BlankPreviewPanel ()
		{
			// The font is set before InitializeComponent so that font-based auto scaling compares
			// this font with the 6x13 AutoScaleDimensions set there.
			Font = SystemFonts.MessageBoxFont;

			InitializeComponent ();

			// This must run after InitializeComponent has created the table's row styles. It uses
			// the factor that ScaleControl has recorded so far, which is still (1,1) if no scaling
			// has happened yet.
			InitializeSize ();
			// The tooltip must exist before any UpdateFromModelInfo call, which passes it by ref
			// to ControlUtil.SetToolTipForLongTextInLabels.
			toolTipLabelSelectedBlankMode = new ToolTip ();
			// This hides rows whose display setting is switched off, before any data is inserted.
			SetupPreviewData ();

			Globals.SetLabelFont (this);
		}

		/// <summary>
		/// Adjust row heights.
		/// </summary>
		private void InitializeSize ()
		{
			// Rows 1 to 8 are the label rows (1 name, 2 external ID, 3 parts, 4 blank type, 5
			// material, 6 scaling, 7 color, 8 height). Row 0 keeps the 228 px image height and row
			// 9 keeps its percent fill. Each label row gets the same scaled height; for example a
			// height factor of 1.25 gives 1.25 times
			// Globals.CustomTableLayoutPanelRowHeightInfoLine.
			CustomTableLayoutPanelPreview.RowStyles [1] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [2] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [3] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [4] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [5] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [6] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [7] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
			CustomTableLayoutPanelPreview.RowStyles [8] = new RowStyle (SizeType.Absolute, CurrentScalingFactor.Height * Globals.CustomTableLayoutPanelRowHeightInfoLine);
		}

		/// <summary>
		/// Overall height of control in pixels (after scaling).
		/// </summary>
		public float AbsoluteHeight {
			get {
				// The height is computed by ControlUtil from the table's current row styles, so
				// rows hidden with height 0 make the result smaller.
				return ControlUtil.GetTableAbsoluteHeight (CustomTableLayoutPanelPreview);
			}
		}

		/// <summary>
		/// Size of preferred image size for preview image.
		/// </summary>
		public Size PreferredPreviewImageSize {
			get {
				// The picture box is created in InitializeComponent. The fallback square of
				// Globals.StandardPreviewImageSize applies only while it is null.
				if (pictureBoxPreview != null) {
					return pictureBoxPreview.Size;
				}

				return new Size (Globals.StandardPreviewImageSize, Globals.StandardPreviewImageSize);
			}
		}

		/// <summary>
		/// Provide a way to dispose of potential bitmap-image that is handled in picture-box.
		/// This may be necessary before Panel-object is associated with other owners, where Dispose-handling
		/// may not be completely understood.
		/// </summary>
		public void ForcePreviewImageDispose ()
		{
			// The image is disposed and then the reference is cleared, so the picture box never
			// keeps a disposed bitmap. Calling this again while Image is null does nothing.
			if (pictureBoxPreview.Image != null) {
				pictureBoxPreview.Image.Dispose ();
				pictureBoxPreview.Image = null;
			}
		}

		/// <summary>
		/// Setup the Control depending on the saved activation flags.
		/// </summary>
		private void SetupPreviewData ()
		{
			// A setting that is missing (null) leaves its row visible. Only an explicit false
			// hides it. A present value is cast to bool, so any value that is not a bool throws
			// here. The same pattern is used for the external ID, blank type, material, color and
			// height rows, while rows 1, 3 and 6 are not touched.
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_BlankIDParams_ExtID") != null) &&
				(!(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_BlankIDParams_ExtID")))) {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 2, 0f, false);
			}
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_BlankType") != null) &&
				(!(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_BlankType")))) {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 4, 0f, false);
			}
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Material") != null) &&
				(!(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Material")))) {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 5, 0f, false);
			}
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Color") != null) &&
				(!(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Color")))) {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 7, 0f, false);
			}
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Height") != null) &&
				(!(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Height")))) {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 8, 0f, false);
			}
		}

		/// <summary>
		/// Populate all preview fields from a ModelDatabaseManagerItem object.
		/// </summary>
		/// <param name="modelDatabaseItem">ModelDatabaseManagerItem to use for settings to be shown.</param>
		public void InsertPreviewData (ModelDatabaseManagerItem modelDatabaseItem)
		{
			// The previous thumbnail bitmap is released before any new one is loaded, so switching
			// between items does not pile up images.
			if (pictureBoxPreview.Image != null) {
				pictureBoxPreview.Image.Dispose ();
				pictureBoxPreview.Image = null;
			}
			// A new item resets the click toggle, so the parts pop-up again follows mouse hover
			// until it is clicked.
			mButtonShowPartsInBlankClicked = false;
			mCurrentModelDatabaseInfo = null;

			if (modelDatabaseItem != null) {
				// The preview info is built from the item's database file, and the thumbnail and
				// all label text come from this object.
				mCurrentModelDatabaseInfo = new ModelDatabaseInfo (modelDatabaseItem.DatabaseFile);

				// Setup the thumbnail - as a separate file - for now.
				string thumbnailFilename = Path.GetFileNameWithoutExtension (modelDatabaseItem.DatabaseFile);
				string thumbnailDir = Path.GetDirectoryName (modelDatabaseItem.DatabaseFile);
				// The thumbnail name is the database file's base name with the info's
				// ThumbnailFormat as extension. For example, a database file "D:/blanks/A1.x" with
				// format "png" gives "D:/blanks/A1.png".
				string fullThumbnailPath = thumbnailDir + "/" + thumbnailFilename + "." + mCurrentModelDatabaseInfo.ThumbnailFormat;

				// Attempt to redirect temp-directory of extracted thumbnails to common SYSTEM-directory.
				string systemTempDir = Global.SystemTempDir ();
				// When the system temp directory exists, the same file name is placed there
				// instead, for example "<temp>/A1.png". Otherwise the file sits next to the
				// database file.
				if ((systemTempDir != null) && Directory.Exists (systemTempDir)) {
					fullThumbnailPath = systemTempDir + "/" + thumbnailFilename + "." + mCurrentModelDatabaseInfo.ThumbnailFormat;
				}

				// A thumbnail is loaded only if extraction reports success and the file is
				// actually present. Otherwise the picture box stays empty while the text fields
				// are still filled.
				if (mCurrentModelDatabaseInfo.ExtractThumbnail (fullThumbnailPath)) {
					if (File.Exists (fullThumbnailPath)) {
						try {
							// The whole file is read into a byte array and the bitmap is built
							// from a memory stream, so the file handle itself is closed as soon as
							// this using block ends.
							using (FileStream thumbnailFile = new FileStream (fullThumbnailPath, FileMode.Open, FileAccess.Read)) {
								byte[] thumbnailData = new byte [thumbnailFile.Length];
								thumbnailFile.Read (thumbnailData, 0, thumbnailData.Length);
								using (MemoryStream ms = new MemoryStream (thumbnailData)) {
									pictureBoxPreview.Image = new Bitmap (ms);
									(pictureBoxPreview.Image as Bitmap).MakeTransparent (Color.Magenta);
									// The path is recorded only after the bitmap has been built,
									// and the list grows by one entry per successful load. Dispose
									// walks this list to delete the files, and its existence check
									// lets it skip repeat entries for the same path.
									mThumbnails.Add (fullThumbnailPath);
								}
							}
						} catch (Exception) {
							// No use in throwing an exception here. Just indicate that we don't have access to this file.
							// Then the Affected Function will give a more meaningful info to the user/log
							pictureBoxPreview.Image = null;
						}
					}
				}

				// Load Panel with general text-info.
				UpdateFromModelInfo ();
			} else {
				// There is no Preview-data if the selection is NULL.
				labelThisBlankName.Text = "";
				// With no item, every value label except the scaling label is blanked. Row
				// visibility is left as it was.
				labelExtID.Text = "";
				labelThisBlanktype.Text = "";
				labelSelectedMaterial.Text = "";
				labelSelectedColor.Text = "";
				labelSelectedHeight.Text = "";
			}
		}

		/// <summary>
		/// Populate all preview fields from a path to a fmb-file.
		/// </summary>
		/// <param name="filePath">String representation of path and filename to fmb-file.</param>
		public void InsertPreviewData (string filePath)
		{
			// This overload takes a file path instead of a list item but follows the same steps:
			// release the old image, reset the click toggle, build the info, extract and load the
			// thumbnail, then fill the labels.
			if (pictureBoxPreview.Image != null) {
				pictureBoxPreview.Image.Dispose ();
				pictureBoxPreview.Image = null;
			}
			mButtonShowPartsInBlankClicked = false;
			// A path that does not exist leaves the info null, which leads to the branch that
			// blanks the labels.
			if (!File.Exists (filePath)) {
				mCurrentModelDatabaseInfo = null;
			} else {
				mCurrentModelDatabaseInfo = new ModelDatabaseInfo (filePath);
			}

			if (mCurrentModelDatabaseInfo != null) {
				// Setup the thumbnail - as a separate file - for now.
				string thumbnailFilename = Path.GetFileNameWithoutExtension (filePath);
				string thumbnailDir = Path.GetDirectoryName (filePath);
				// The path is built the same way as in the other overload, by swapping the
				// extension for ThumbnailFormat and redirecting to the system temp directory when
				// it exists.
				string fullThumbnailPath = thumbnailDir + "/" + thumbnailFilename + "." + mCurrentModelDatabaseInfo.ThumbnailFormat;

				// Attempt to redirect temp-directory of extracted thumbnails to common SYSTEM-directory.
				string systemTempDir = Global.SystemTempDir ();
				if ((systemTempDir != null) && (Directory.Exists (systemTempDir))) {
					fullThumbnailPath = systemTempDir + "/" + thumbnailFilename + "." + mCurrentModelDatabaseInfo.ThumbnailFormat;
				}

				if (mCurrentModelDatabaseInfo.ExtractThumbnail (fullThumbnailPath)) {
					if (File.Exists (fullThumbnailPath)) {
						// Image.FromFile keeps the file open for as long as the image lives. The
						// picture box therefore holds the thumbnail file until the image is
						// disposed.
						pictureBoxPreview.Image = Image.FromFile (fullThumbnailPath);
						(pictureBoxPreview.Image as Bitmap).MakeTransparent (Color.Magenta);
						// The path is added for deletion during Dispose, just as in the other
						// overload.
						mThumbnails.Add (fullThumbnailPath);
					}
				}

				// Load Panel with general text-info.
				UpdateFromModelInfo ();
			} else {
				// There is no Preview-data if the selection is NULL.
				labelThisBlankName.Text = "";
				// These label resets match the ones in the other overload.
				labelExtID.Text = "";
				labelThisBlanktype.Text = "";
				labelSelectedMaterial.Text = "";
				labelSelectedColor.Text = "";
				labelSelectedHeight.Text = "";
			}
		}

		/// <summary>
		/// Populate control with settings from the current ModelDatabaseInfo.
		/// </summary>
		private void UpdateFromModelInfo ()
		{
			// Both insert methods call this only with a non-null info, but the check keeps a
			// direct call harmless.
			if (mCurrentModelDatabaseInfo == null) {
				return;
			}

			// Load Panel with general text-info.
			labelThisBlankName.Text = mCurrentModelDatabaseInfo.BlankName;
			// When the name is too long for the label, ControlUtil attaches it as a tooltip. Both
			// arguments are passed by ref.
			ControlUtil.SetToolTipForLongTextInLabels (ref labelThisBlankName, ref toolTipLabelSelectedBlankMode, Color.Black);

			// The external ID is always written, even when its row is hidden.
			labelExtID.Text = mCurrentModelDatabaseInfo.BlankExternalId;
			// A row height of 0 means SetupPreviewData hid the row, so its label is left
			// untouched.
			if (CustomTableLayoutPanelPreview.RowStyles [4].Height > 0) {
				// Only set it when set to be displayed.
				labelThisBlanktype.Text = mCurrentModelDatabaseInfo.BlankTypeName;
			}
			if (CustomTableLayoutPanelPreview.RowStyles [5].Height > 0) {
				// Only set it when set to be displayed.
				labelSelectedMaterial.Text = mCurrentModelDatabaseInfo.MaterialName;
			}

			// Unlike the other rows, scaling defaults to shown when the setting is missing.
			bool showScalingFactors = true;
			if (AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Scalefactors") != null) {
				showScalingFactors = (bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Scalefactors"));
			}
			// The scaling row appears only when at least one axis factor is above 1. For example,
			// factors of (1, 1, 1) or values below 1 hide the row even when the setting is on.
			if (showScalingFactors &&
				((mCurrentModelDatabaseInfo.BlankScaleX > 1) || (mCurrentModelDatabaseInfo.BlankScaleY > 1) || (mCurrentModelDatabaseInfo.BlankScaleZ > 1))) {
				// Each axis factor is turned into a scale code by ScaleCodeManager and formatted
				// with the decimal places that manager prescribes.
				string scaling_x = MultiLanguageUtil.FormatDecimalNumber (Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode (mCurrentModelDatabaseInfo.BlankScaleX), Sylenix.Dental.ScaleCodeManager.ScaleCodeDecimalPlaces ());
				string scaling_y = MultiLanguageUtil.FormatDecimalNumber (Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode (mCurrentModelDatabaseInfo.BlankScaleY), Sylenix.Dental.ScaleCodeManager.ScaleCodeDecimalPlaces ());
				string scaling_z = MultiLanguageUtil.FormatDecimalNumber (Sylenix.Dental.ScaleCodeManager.ScaleFactorToScaleCode (mCurrentModelDatabaseInfo.BlankScaleZ), Sylenix.Dental.ScaleCodeManager.ScaleCodeDecimalPlaces ());
				// If any two axes differ, all three codes are listed, for example "x=a, y=b, z=c".
				// If all three are equal, only the single code is shown.
				if ((mCurrentModelDatabaseInfo.BlankScaleX != mCurrentModelDatabaseInfo.BlankScaleZ) || (mCurrentModelDatabaseInfo.BlankScaleX != mCurrentModelDatabaseInfo.BlankScaleY) || (mCurrentModelDatabaseInfo.BlankScaleY != mCurrentModelDatabaseInfo.BlankScaleZ)) {
					labelSelectedScaling.Text = "x=" + scaling_x + ", y=" + scaling_y + ", z=" + scaling_z;
				} else {
					labelSelectedScaling.Text = scaling_x;
				}
				// A shown row gets 28 px times the recorded height factor, for example 28 × 1.25 =
				// 35 px. This literal differs from the Globals row height used in InitializeSize.
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 6, 28f * CurrentScalingFactor.Height, true);
			} else {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 6, 0f, false);
			}
			// Here a missing color setting hides the row, unlike SetupPreviewData, where a missing
			// setting leaves it visible. Both the top and bottom color names must also be
			// non-empty.
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Color") != null) &&
				(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Color")) &&
				(mCurrentModelDatabaseInfo.TopColorName != "") && (mCurrentModelDatabaseInfo.BottomColorName != "")) {
				// 2 Color are only displayed if they are different.
				if (mCurrentModelDatabaseInfo.TopColorName == mCurrentModelDatabaseInfo.BottomColorName) {
					// Equal top and bottom names show once. Different names show as "top /
					// bottom", for example "A2 / A3".
					labelSelectedColor.Text = mCurrentModelDatabaseInfo.TopColorName;
				} else {
					labelSelectedColor.Text = mCurrentModelDatabaseInfo.TopColorName + " / " + mCurrentModelDatabaseInfo.BottomColorName;
				}
				// The row is shown again at the scaled 28 px height in case an earlier update had
				// hidden it.
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 7, 28f * CurrentScalingFactor.Height, true);
			} else {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 7, 0f, false);
			}
			if ((AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Height") != null) &&
				(bool)(AppGlobals.Instance ().GetValue ("savedBlanks_DisplayedData_Height"))) {
				// The height is formatted with the app-wide decimal digit count and followed by
				// the translated short millimeter unit, with "mm" as the fallback text.
				labelSelectedHeight.Text = MultiLanguageUtil.FormatDecimalNumber (mCurrentModelDatabaseInfo.BlankHeight, Globals.NrDecimalDigits ())
				+ " " + MultiLanguageUtil.TranslateStringID ("Math_Millimeter_Short", "mm");
				// The height row follows the same rule as color: the setting must be present and
				// true, or the row collapses to 0.
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 8, 28f * CurrentScalingFactor.Height, true);
			} else {
				ControlUtil.SetTableRowVisibility (CustomTableLayoutPanelPreview, 8, 0f, false);
			}
		}

		/// <summary>
		/// Show DropDown control with parts/groups in scaled blank.
		/// </summary>
		private void ShowParts ()
		{
			// Nothing pops up without loaded info or when the blank has no nested part names.
			if (mCurrentModelDatabaseInfo != null) {
				// The list is refilled on every call, so it always shows the current blank's
				// parts.
				mPartsInBlanksList.Items.Clear ();
				mPartsInBlanksList.Font = Font;
				if (mCurrentModelDatabaseInfo.NestedPartNames.Length > 0) {
					// The control host is created only once. The list width is measured only at
					// that point, so later blanks reuse the width found for the first blank's
					// names.
					if (mPartsInListCtrlHost == null) {
						/*
						 * Inspiration on how to create properly sized DropDown:
						 *  http://www.codeproject.com/Articles/11652/Host-controls-inside-ToolStripControlHost
						 */
						int widestNameInPixel = 0;
						// Each name's pixel width is measured with the pop-up's font, and the
						// largest width becomes the list width.
						foreach (string name in mCurrentModelDatabaseInfo.NestedPartNames) {
							int width = TextRenderer.MeasureText (name, mPartsInListPopUp.Font).Width;
							if (width > widestNameInPixel) {
								widestNameInPixel = width;
							}
						}
						// Margins and padding are cleared on both the pop-up and the host, so the
						// pop-up is exactly as wide as the list.
						mPartsInListPopUp.Margin = Padding.Empty;
						mPartsInListPopUp.Padding = Padding.Empty;

						mPartsInListCtrlHost = new ToolStripControlHost (mPartsInBlanksList);
						mPartsInBlanksList.Width = widestNameInPixel;
						mPartsInListCtrlHost.Margin = Padding.Empty;
						mPartsInListCtrlHost.Padding = Padding.Empty;
					} else {
						// On later calls, the pop-up's items are cleared, which removes the host.
						// The host is added back just before showing.
						mPartsInListPopUp.Items.Clear ();
					}
					foreach (string name in mCurrentModelDatabaseInfo.NestedPartNames) {
						mPartsInBlanksList.Items.Add (name);
					}
					// The Y value of 0 aligns the pop-up with the top of the button. Only X is
					// chosen below.
					Point pos = new Point (0, 0);
					// Check if the dialog is too wide to display the parts-list besides the button.
					// If so display it left instead.

					if (ParentDialogBoundsEvent != null) {
						// The owning dialog reports its screen bounds through the event. With no
						// subscriber, the pop-up always opens to the right of the button.
						Rectangle dialogBounds = ParentDialogBoundsEvent ();

						// If the dialog's right edge plus the list width passes the primary screen
						// width, the pop-up opens to the left of the button. For example, Left
						// 1500 + Width 400 + list 150 = 2050 > 1920, so X = -150. Otherwise X
						// equals the button width.
						if (dialogBounds.Left + dialogBounds.Width + mPartsInBlanksList.Width > Screen.PrimaryScreen.Bounds.Width) {
							pos.X = -mPartsInBlanksList.Width;
						} else {
							pos.X = buttonShowPartsInBlank.Width;
						}
					} else {
						pos.X = buttonShowPartsInBlank.Width;
					}

					mPartsInListPopUp.Items.Add (mPartsInListCtrlHost);
					// The position is relative to the button, so a negative X places the pop-up
					// left of it.
					mPartsInListPopUp.Show (buttonShowPartsInBlank, pos);
				}
			}
		}

		/// <summary>
		/// Display drop-down pop up with view of all parts/groups in manual-blank.
		/// </summary>
		/// <param name="sender">System object requesting method.</param>
		/// <param name="e">System event information.</param>
		private void buttonShowPartsInBlank_MouseEnter (object sender, EventArgs e)
		{
			// Hovering opens the pop-up unless it is already open, so repeated enter events do not
			// rebuild it.
			if (!mPartsInListPopUp.Visible) {
				ShowParts ();
			}
		}

		/// <summary>
		/// Hide drop-down pop up with view of all parts/groups in manual-blank, but only if it wasn't select with mouse-click.
		/// </summary>
		/// <param name="sender">System object requesting method.</param>
		/// <param name="e">System event information.</param>
		private void buttonShowPartsInBlank_MouseLeave (object sender, EventArgs e)
		{
			// After a click has pinned the pop-up, leaving the button keeps it open.
			if (!mButtonShowPartsInBlankClicked) {
				mPartsInListPopUp.Hide ();
			}
		}

		/// <summary>
		/// Display drop-down pop up with view of all parts/groups in manual-blank.
		/// Select to keep pop-up open until next mouse-click.
		/// </summary>
		/// <param name="sender">System object requesting method.</param>
		/// <param name="e">System event information.</param>
		private void buttonShowPartsInBlank_Click (object sender, EventArgs e)
		{
			// The flag says whether the pop-up is pinned. On the first click, hover has usually
			// opened the pop-up already, so only the flag changes. On the second click, the pop-up
			// is closed and focus moves to the thumbnail.
			if (mButtonShowPartsInBlankClicked) {
				// Second click closes drop-down. Immediately change Focus to blank-thumbnail.
				mPartsInListPopUp.Hide ();
				// Focus moves to the picture box once the pop-up is hidden.
				pictureBoxPreview.Focus ();
			} else if (!mPartsInListPopUp.Visible) {
				ShowParts ();
			}

			// Toggle.
			mButtonShowPartsInBlankClicked = !mButtonShowPartsInBlankClicked;

			// Second click here is taken as 2 MouseEnter-events - MouseLeave-event.
			// It won't hide the drop-down.
			// Third click starts it all over again.
		}
		#endregion Initialization & Display

		#region Scaling
		/// <summary>
		/// For fonts:
		/// If you add controls with a different font from that of the form, 
		/// it will scale them by calling the ScaleControl overrides of those controls.
		/// </summary>
		/// <param name="factor">Calculated updated font size.</param>
		/// <param name="specified">Specifically specified scaling setting.</param>
		protected override void ScaleControl (SizeF factor, BoundsSpecified specified)
		{
			// The base scales the child controls first. This override only records the factor.
			base.ScaleControl (factor, specified);
			// The factor is stored only while the stored value is still exactly (1,1). For
			// example, a first call with (1.25, 1.25) is kept and later calls are ignored. A first
			// call with (1,1) leaves the value unchanged, so a later call can still be recorded.
			if ((mCurrentScaleFactor.Width == 1f) && (mCurrentScaleFactor.Height == 1f)) {
				// The stored value is multiplied rather than assigned, but since this runs only
				// from (1,1), the result equals the incoming factor.
				mCurrentScaleFactor = new SizeF (mCurrentScaleFactor.Width * factor.Width,
					mCurrentScaleFactor.Height * factor.Height);
			}
		}

		/// <summary>
		/// Store the factor used to scale the control in the first place and make sure that it ONLY happens once.
		/// Such that updates can easily be performed with pixel-exact scaling.
		/// </summary>
		public SizeF CurrentScalingFactor {
			get {
				// Callers multiply fixed pixel sizes by this, as in InitializeSize and the 28 px
				// row heights, so rows match the scaled layout.
				return mCurrentScaleFactor;
			}
		}
		#endregion Scaling
		#endregion GUI

		#region Data
		/// <summary>
		/// This holds the currently previewed blank. It is null when nothing valid is selected, and
		/// ShowParts and UpdateFromModelInfo then do nothing.
		/// </summary>
		private ModelDatabaseInfo mCurrentModelDatabaseInfo;
		/// <summary>
		/// These are the paths of every thumbnail file loaded by this panel, and Dispose deletes
		/// them. They may contain repeats.
		/// </summary>
		private List<string> mThumbnails = new List<string> ();
		/// <summary>
		/// The list box is placed inside the pop-up through the control host and is refilled by
		/// ShowParts.
		/// </summary>
		private ListBox mPartsInBlanksList = new ListBox ();
		private ToolStripDropDown mPartsInListPopUp = new ToolStripDropDown ();
		/// <summary>
		/// The host is created lazily on the first ShowParts call that finds part names.
		/// </summary>
		private ToolStripControlHost mPartsInListCtrlHost;
		/// <summary>
		/// This is the first non-identity scale factor, written only by ScaleControl.
		/// </summary>
		private SizeF mCurrentScaleFactor = new SizeF (1f, 1f);
		/// <summary>
		/// This is true while a click has pinned the parts pop-up open. It is reset by each insert
		/// and toggled by each button click.
		/// </summary>
		private bool mButtonShowPartsInBlankClicked;
		/// <summary>
		/// This guards Dispose(bool) so that cleanup runs once, whether it is reached through
		/// Dispose or through the finalizer.
		/// </summary>
		private bool mHasBeenDisposed;
		private ToolTip toolTipLabelSelectedBlankMode;
		#endregion Data

		#region Dispose
		/// <summary>
		/// Destructor.
		/// </summary>
		~BlankPreviewPanel ()
		{
			// From the finalizer, only the disposed flag and the base cleanup run. Managed objects
			// are not touched.
			Dispose (false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public new void Dispose ()
		{
			// This hides Component.Dispose rather than overriding it, but both paths end in
			// Dispose(true). Suppressing finalization afterwards stops the destructor from
			// repeating the work.
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// Cleanup.
		/// </summary>
		/// <param name="disposing">Parameter is 'true' when actively called, and 'false' when passively called by interpreter.</param>
		protected override void Dispose (bool disposing)
		{
			// A second call returns at once, so the owned controls are not disposed twice.
			if (mHasBeenDisposed) {
				return;
			}

			if (disposing) {
				// The container is checked for null before it is disposed.
				if (components != null) {
					components.Dispose ();
				}

				// Delete all used thumbnails.
				foreach (string thumbnail in mThumbnails) {
					// A file that is locked or not permitted raises IOException or
					// UnauthorizedAccessException. Both are skipped, so the remaining files are
					// still tried and disposal continues.
					try {
						if (File.Exists (thumbnail)) {
							File.Delete (thumbnail);
						}
					} catch (UnauthorizedAccessException) {
						// No use in delaying exit-time further. We are leaving - Conclusion:
						// it doesn't matter if we can't cleanup by deleting our own temp-files.
						continue;
					} catch (IOException) {
						continue;
					}
				}

				if (toolTipLabelSelectedBlankMode != null) {
					// The tooltip's registrations are cleared before it is disposed and its
					// reference is dropped.
					toolTipLabelSelectedBlankMode.RemoveAll ();
					toolTipLabelSelectedBlankMode.Dispose ();
					toolTipLabelSelectedBlankMode = null;
				}
				// The current preview bitmap is released in the same way as in
				// ForcePreviewImageDispose.
				if (pictureBoxPreview.Image != null) {
					pictureBoxPreview.Image.Dispose ();
					pictureBoxPreview.Image = null;
				}
				// The pop-up list, the pop-up itself and the host are created outside the
				// designer's component container, so they are disposed here by hand and then set
				// to null.
				if (mPartsInBlanksList != null) {
					mPartsInBlanksList.Dispose ();
					mPartsInBlanksList = null;
				}
				if (mPartsInListPopUp != null) {
					mPartsInListPopUp.Dispose ();
					mPartsInListPopUp = null;
				}
				if (mPartsInListCtrlHost != null) {
					mPartsInListCtrlHost.Dispose ();
					mPartsInListCtrlHost = null;
				}
				if (buttonShowPartsInBlank != null) {
					// The three handlers wired in InitializeComponent are removed, so the button
					// no longer calls back into this disposed panel.
					buttonShowPartsInBlank.MouseLeave -= buttonShowPartsInBlank_MouseLeave;
					buttonShowPartsInBlank.Click -= buttonShowPartsInBlank_Click;
					buttonShowPartsInBlank.MouseEnter -= buttonShowPartsInBlank_MouseEnter;
				}
			}
			// The flag is set on both paths, including the finalizer, before the base Control
			// cleanup runs.
			mHasBeenDisposed = true;
			base.Dispose (disposing);
		}
		#endregion Dispose

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// This table lays out the whole panel: the thumbnail on top, then one label row per
		/// property, each row holding a caption and a value.
		/// </summary>
		private CustomTableLayoutPanel CustomTableLayoutPanelPreview;
		private PictureBox pictureBoxPreview;
		private Label labelPartsInBlank;
		private Label labelScaling;
		private Label labelMaterial;
		private Label labelBlanktype;
		private Label labelColor;
		private Label labelBlankName;
		private Label labelExternalID;
		private Label labelSelectedScaling;
		private Label labelSelectedMaterial;
		private Label labelHeight;
		private Label labelThisBlankName;
		private Label labelSelectedColor;
		private Label labelSelectedHeight;
		private Label labelExtID;
		private Label labelThisBlanktype;
		private Button buttonShowPartsInBlank;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			// All controls are created first, then layout is suspended while they are configured.
			// The suspend is matched by the resume calls at the end of this method.
			this.CustomTableLayoutPanelPreview = new CustomTableLayoutPanel ();
			this.pictureBoxPreview = new PictureBox ();
			this.labelPartsInBlank = new Label ();
			this.labelScaling = new Label ();
			this.labelMaterial = new Label ();
			this.labelBlanktype = new Label ();
			this.labelColor = new Label ();
			this.labelBlankName = new Label ();
			this.labelExternalID = new Label ();
			this.labelSelectedScaling = new Label ();
			this.labelSelectedMaterial = new Label ();
			this.labelHeight = new Label ();
			this.labelThisBlankName = new Label ();
			this.labelSelectedColor = new Label ();
			this.labelSelectedHeight = new Label ();
			this.labelExtID = new Label ();
			this.labelThisBlanktype = new Label ();
			this.buttonShowPartsInBlank = new Button ();
			this.CustomTableLayoutPanelPreview.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit ();
			this.SuspendLayout ();
			// 
			// CustomTableLayoutPanelPreview
			// 
			this.CustomTableLayoutPanelPreview.ColumnCount = 2;
			// Column 0 holds the fixed 140 px captions and column 1 takes the remaining width for
			// values and the button.
			this.CustomTableLayoutPanelPreview.ColumnStyles.Add (new ColumnStyle (System.Windows.Forms.SizeType.Absolute, 140F));
			this.CustomTableLayoutPanelPreview.ColumnStyles.Add (new ColumnStyle (System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelPreview.Controls.Add (this.pictureBoxPreview, 0, 0);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelPartsInBlank, 0, 3);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelScaling, 0, 6);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelMaterial, 0, 5);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelBlanktype, 0, 4);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelColor, 0, 7);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelBlankName, 0, 1);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelExternalID, 0, 2);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelSelectedScaling, 1, 6);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelSelectedMaterial, 1, 5);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelHeight, 0, 8);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelThisBlankName, 1, 1);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelSelectedColor, 1, 7);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelSelectedHeight, 1, 8);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelExtID, 1, 2);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.labelThisBlanktype, 1, 4);
			this.CustomTableLayoutPanelPreview.Controls.Add (this.buttonShowPartsInBlank, 1, 3);
			this.CustomTableLayoutPanelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanelPreview.Location = new System.Drawing.Point (0, 0);
			this.CustomTableLayoutPanelPreview.Name = "CustomTableLayoutPanelPreview";
			// There are 10 rows: row 0 for the 228 px image, rows 1 to 8 at 25 px for the labels
			// (resized later by InitializeSize and the visibility calls), and row 9 as a percent
			// filler.
			this.CustomTableLayoutPanelPreview.RowCount = 10;
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 228F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Absolute, 25F));
			this.CustomTableLayoutPanelPreview.RowStyles.Add (new RowStyle (System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanelPreview.Size = new System.Drawing.Size (338, 480);
			this.CustomTableLayoutPanelPreview.TabIndex = 2;
			// 
			// pictureBoxPreview
			// 
			this.CustomTableLayoutPanelPreview.SetColumnSpan (this.pictureBoxPreview, 2);
			this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxPreview.Location = new System.Drawing.Point (0, 0);
			this.pictureBoxPreview.Margin = new Padding (0);
			this.pictureBoxPreview.Name = "pictureBoxPreview";
			this.pictureBoxPreview.Size = new System.Drawing.Size (338, 228);
			this.pictureBoxPreview.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBoxPreview.TabIndex = 0;
			this.pictureBoxPreview.TabStop = false;
			// 
			// labelPartsInBlank
			// 
			this.labelPartsInBlank.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelPartsInBlank.AutoSize = true;
			// Captions use a bold font taken from ObjectCache. Value labels keep the panel's font.
			this.labelPartsInBlank.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelPartsInBlank.Location = new System.Drawing.Point (3, 284);
			this.labelPartsInBlank.Name = "labelPartsInBlank";
			this.labelPartsInBlank.Size = new System.Drawing.Size (134, 13);
			this.labelPartsInBlank.TabIndex = 8;
			// The Tag holds a text key next to the default English text.
			this.labelPartsInBlank.Tag = "Form_Dialog_LoadBlank_Parts";
			this.labelPartsInBlank.Text = "Parts in blank";
			// 
			// labelScaling
			// 
			this.labelScaling.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelScaling.AutoSize = true;
			this.labelScaling.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelScaling.Location = new System.Drawing.Point (3, 359);
			this.labelScaling.Name = "labelScaling";
			this.labelScaling.Size = new System.Drawing.Size (134, 13);
			this.labelScaling.TabIndex = 7;
			this.labelScaling.Tag = "Math_Scaling";
			this.labelScaling.Text = "Scaling";
			// 
			// labelMaterial
			// 
			this.labelMaterial.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelMaterial.AutoSize = true;
			this.labelMaterial.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelMaterial.Location = new System.Drawing.Point (3, 334);
			this.labelMaterial.Name = "labelMaterial";
			this.labelMaterial.Size = new System.Drawing.Size (134, 13);
			this.labelMaterial.TabIndex = 9;
			this.labelMaterial.Tag = "General_Material";
			this.labelMaterial.Text = "Material";
			// 
			// labelBlanktype
			// 
			this.labelBlanktype.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelBlanktype.AutoSize = true;
			this.labelBlanktype.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelBlanktype.Location = new System.Drawing.Point (3, 309);
			this.labelBlanktype.Name = "labelBlanktype";
			this.labelBlanktype.Size = new System.Drawing.Size (134, 13);
			this.labelBlanktype.TabIndex = 10;
			this.labelBlanktype.Tag = "Milling_BlankType";
			this.labelBlanktype.Text = "Blank type";
			// 
			// labelColor
			// 
			this.labelColor.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelColor.AutoSize = true;
			this.labelColor.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelColor.Location = new System.Drawing.Point (3, 384);
			this.labelColor.Name = "labelColor";
			this.labelColor.Size = new System.Drawing.Size (134, 13);
			this.labelColor.TabIndex = 11;
			this.labelColor.Tag = "General_Color";
			this.labelColor.Text = "Color";
			// 
			// labelBlankName
			// 
			this.labelBlankName.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelBlankName.AutoSize = true;
			this.labelBlankName.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelBlankName.Location = new System.Drawing.Point (3, 234);
			this.labelBlankName.Name = "labelBlankName";
			this.labelBlankName.Size = new System.Drawing.Size (134, 13);
			this.labelBlankName.TabIndex = 13;
			this.labelBlankName.Tag = "General_Name";
			this.labelBlankName.Text = "Name";
			// 
			// labelExternalID
			// 
			this.labelExternalID.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelExternalID.AutoSize = true;
			this.labelExternalID.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelExternalID.Location = new System.Drawing.Point (3, 259);
			this.labelExternalID.Name = "labelExternalID";
			this.labelExternalID.Size = new System.Drawing.Size (134, 13);
			this.labelExternalID.TabIndex = 14;
			this.labelExternalID.Tag = "General_ExternalID";
			this.labelExternalID.Text = "External ID";
			// 
			// labelSelectedScaling
			// 
			this.labelSelectedScaling.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelSelectedScaling.AutoSize = true;
			this.labelSelectedScaling.Location = new System.Drawing.Point (142, 358);
			this.labelSelectedScaling.Margin = new Padding (2);
			this.labelSelectedScaling.Name = "labelSelectedScaling";
			this.labelSelectedScaling.Padding = new Padding (1);
			this.labelSelectedScaling.Size = new System.Drawing.Size (194, 15);
			this.labelSelectedScaling.TabIndex = 16;
			// 
			// labelSelectedMaterial
			// 
			this.labelSelectedMaterial.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelSelectedMaterial.AutoSize = true;
			this.labelSelectedMaterial.Location = new System.Drawing.Point (142, 333);
			this.labelSelectedMaterial.Margin = new Padding (2);
			this.labelSelectedMaterial.Name = "labelSelectedMaterial";
			this.labelSelectedMaterial.Padding = new Padding (1);
			this.labelSelectedMaterial.Size = new System.Drawing.Size (194, 15);
			this.labelSelectedMaterial.TabIndex = 17;
			// 
			// labelHeight
			// 
			this.labelHeight.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelHeight.AutoSize = true;
			this.labelHeight.Font = ObjectCache.GetFont ("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelHeight.Location = new System.Drawing.Point (3, 409);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Size = new System.Drawing.Size (134, 13);
			this.labelHeight.TabIndex = 21;
			this.labelHeight.Tag = "Math_Height";
			this.labelHeight.Text = "Height";
			// 
			// labelThisBlankName
			// 
			this.labelThisBlankName.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelThisBlankName.AutoSize = true;
			this.labelThisBlankName.Location = new System.Drawing.Point (142, 233);
			this.labelThisBlankName.Margin = new Padding (2);
			this.labelThisBlankName.Name = "labelThisBlankName";
			this.labelThisBlankName.Padding = new Padding (1);
			this.labelThisBlankName.Size = new System.Drawing.Size (194, 15);
			this.labelThisBlankName.TabIndex = 22;
			// 
			// labelSelectedColor
			// 
			this.labelSelectedColor.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelSelectedColor.AutoSize = true;
			this.labelSelectedColor.Location = new System.Drawing.Point (142, 383);
			this.labelSelectedColor.Margin = new Padding (2);
			this.labelSelectedColor.Name = "labelSelectedColor";
			this.labelSelectedColor.Padding = new Padding (1);
			this.labelSelectedColor.Size = new System.Drawing.Size (194, 15);
			this.labelSelectedColor.TabIndex = 23;
			// 
			// labelSelectedHeight
			// 
			this.labelSelectedHeight.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelSelectedHeight.AutoSize = true;
			this.labelSelectedHeight.Location = new System.Drawing.Point (142, 408);
			this.labelSelectedHeight.Margin = new Padding (2);
			this.labelSelectedHeight.Name = "labelSelectedHeight";
			this.labelSelectedHeight.Padding = new Padding (1);
			this.labelSelectedHeight.Size = new System.Drawing.Size (194, 15);
			this.labelSelectedHeight.TabIndex = 24;
			// 
			// labelExtID
			// 
			this.labelExtID.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelExtID.AutoSize = true;
			this.labelExtID.Location = new System.Drawing.Point (142, 258);
			this.labelExtID.Margin = new Padding (2);
			this.labelExtID.Name = "labelExtID";
			this.labelExtID.Padding = new Padding (1);
			this.labelExtID.Size = new System.Drawing.Size (194, 15);
			this.labelExtID.TabIndex = 25;
			// 
			// labelThisBlanktype
			// 
			this.labelThisBlanktype.Anchor = ((AnchorStyles)(((AnchorStyles.Left | AnchorStyles.Right))));
			this.labelThisBlanktype.AutoSize = true;
			this.labelThisBlanktype.Location = new System.Drawing.Point (142, 308);
			this.labelThisBlanktype.Margin = new Padding (2);
			this.labelThisBlanktype.Name = "labelThisBlanktype";
			this.labelThisBlanktype.Padding = new Padding (1);
			this.labelThisBlanktype.Size = new System.Drawing.Size (194, 15);
			this.labelThisBlanktype.TabIndex = 26;
			// 
			// buttonShowPartsInBlank
			// 
			this.buttonShowPartsInBlank.Dock = DockStyle.Fill;
			this.buttonShowPartsInBlank.FlatStyle = FlatStyle.Popup;
			this.buttonShowPartsInBlank.Location = new System.Drawing.Point (145, 280);
			this.buttonShowPartsInBlank.Margin = new Padding (5, 0, 5, 0);
			this.buttonShowPartsInBlank.Name = "buttonShowPartsInBlank";
			this.buttonShowPartsInBlank.Padding = new Padding (1);
			this.buttonShowPartsInBlank.Size = new System.Drawing.Size (188, 21);
			this.buttonShowPartsInBlank.TabIndex = 27;
			this.buttonShowPartsInBlank.Tag = "General_Show";
			this.buttonShowPartsInBlank.Text = "Show";
			this.buttonShowPartsInBlank.UseVisualStyleBackColor = true;
			// These three handlers drive the hover and click behaviour of the parts pop-up, and
			// Dispose removes them.
			this.buttonShowPartsInBlank.MouseLeave += new System.EventHandler (this.buttonShowPartsInBlank_MouseLeave);
			this.buttonShowPartsInBlank.Click += new System.EventHandler (this.buttonShowPartsInBlank_Click);
			this.buttonShowPartsInBlank.MouseEnter += new System.EventHandler (this.buttonShowPartsInBlank_MouseEnter);
			// 
			// BlankPreviewPanel
			// 
			this.AutoScaleDimensions = new SizeF (6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add (this.CustomTableLayoutPanelPreview);
			this.Name = "BlankPreviewPanel";
			this.Size = new Size (338, 480);
			// Layout resumes without an immediate pass on the panel itself, while the table
			// performs its own layout right away.
			this.CustomTableLayoutPanelPreview.ResumeLayout (false);
			this.CustomTableLayoutPanelPreview.PerformLayout ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit ();
			this.ResumeLayout (false);
		}
		#endregion Component Designer generated code
	}
}
