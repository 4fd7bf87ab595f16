/*
 * Central static settings for the application: relative resource folders, bitmaps and an icon
 * loaded once when the type is first used, builders for file dialog filter strings, a clamped
 * decimal-digit setting, and saving and restoring of tool strip and dock window layout. The layout
 * methods share one store, the Properties object returned by AppGlobals.Instance(), with keys
 * built from a control name plus suffixes such as "_Row", "_Index", "DockType" or "DockState". The
 * Save methods write those keys and the matching Init methods read them back. With no stored keys,
 * the Init methods fall back to defaults or leave the layout as it is.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;

using landaRex;
using valneVex;
using valneVex.AppLogic;
using valneVex.DockPanel;
using WeifenLuo.WinFormsUI.Docking;
using Sylenix.Dental;

namespace qualaRen
{
	/// <summary>
	/// Holds only static members and inherits the static helpers of valneVex.Globals, which the
	/// field initializers and properties call as Globals.GetOverlayBitmap, GetOverlayIconName and
	/// GetOverlayImageName.
	/// </summary>
	public class Globals : valneVex.Globals
	{
		// defines whether multiple calculations must be allowed on preparation level
		public const bool allowMultipleCalculations = false;


		// ===================================================================================
		// DEFINE PROJECT SETTINGS
		// ===================================================================================
		public const string imagesPath = @"..\..\config\Images\";
		/// <summary>
		/// The folder paths are relative and use backslashes; imagesPath and templatePath end with
		/// a separator while the stock and object folders do not, so code appending a file name to
		/// those has to add one.
		/// </summary>
		public const string templatePath = @"..\..\testData\Templates\";
		public const string stockUsedPath = @"..\..\testData\Blanks\Used";
		public const string stockNewPath = @"..\..\testData\Blanks\New";
		public const string objectPath = @"..\..\testData\Objects";
		/// <summary>
		/// Holds the extension with its leading dot, so it can be appended directly to a base name.
		/// </summary>
		public const string projectImageFormat = ".png";
		// ===================================================================================


		// ===================================================================================
		// DEFINE USERLEVELS
		// ===================================================================================
		// define app. icon used in Dialogs and Forms
		public static System.Drawing.Icon imBmpAppIcon = null;

		/// <summary>
		/// Static field initializers run before this constructor body, so every bitmap field below
		/// is already loaded when the icon is loaded here, even though those fields are declared
		/// later in the file.
		/// </summary>
		static Globals()
		{
			// A failure while loading the icon is reported to the user instead of escaping the
			// type initializer; an exception escaping here would make every later use of the class
			// throw TypeInitializationException.
			try
			{
				// The icon file name goes through the base class overlay lookup before PathUtil
				// reads it from the images folder.
				imBmpAppIcon = PathUtil.GetIcon(imagesPath, Globals.GetOverlayIconName(imagesPath, "app_icon.ico"));
			}
			catch (Exception ex)
			{
				// On failure the icon field stays null, so forms and dialogs that use it must cope
				// with a missing icon; the message repeats the lookup to show which file name was
				// tried.
				Globals.ShowMessageBox(Globals.GetOverlayIconName(imagesPath, "app_icon.ico") + " is not a valid icon.\n\n" + ex.Message,
					"hyperDENT", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
		// ===================================================================================


		// ===================================================================================
		// DEFINE PROCESS STATUS PIC.BITMAPS
		// ===================================================================================
		public static System.Drawing.Bitmap imBmpProcessStatusLocked = Globals.GetOverlayBitmap(imagesPath, "locked.bmp", false);
		/// <summary>
		/// The status bitmaps are loaded once at type initialization and each field holds one
		/// instance shared by every caller, so a caller must not dispose or alter them.
		/// </summary>
		public static System.Drawing.Bitmap imBmpProcessStatusSystemLocked = Globals.GetOverlayBitmap(imagesPath, "locked_system.bmp", false);
		public static System.Drawing.Bitmap imBmpProcessStatusReady = Globals.GetOverlayBitmap(imagesPath, "set.bmp", false);
		public static System.Drawing.Bitmap imBmpProcessStatusNotReady = Globals.GetOverlayBitmap(imagesPath, "notSet.bmp", false);
		public static System.Drawing.Bitmap imBmpProcessStatusProblems = Globals.GetOverlayBitmap(imagesPath, "problem.bmp", false);
		public static System.Drawing.Bitmap imBmpProcessStatusLockedCalculated = Globals.GetOverlayBitmap(imagesPath, "locked_calc.bmp", false);

		// ===================================================================================


		// ===================================================================================
		// DEFINE PART-ICON PIC.BITMAPS
		// ===================================================================================
		public static System.Drawing.Bitmap imBmpPartIconCoping = Globals.GetOverlayBitmap(imagesPath, "icon_coping.bmp", false);
		/// <summary>
		/// As with the status images, each part icon goes through the overlay lookup with the same
		/// false flag, and one shared Bitmap per field serves all callers.
		/// </summary>
		public static System.Drawing.Bitmap imBmpPartIconCopingFine = Globals.GetOverlayBitmap(imagesPath, "icon_copingfine.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconCrown = Globals.GetOverlayBitmap(imagesPath, "icon_crown.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconTelescope = Globals.GetOverlayBitmap(imagesPath, "icon_telescope.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconAbutment = Globals.GetOverlayBitmap(imagesPath, "icon_abutment.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconAbutmentCrown = Globals.GetOverlayBitmap(imagesPath, "icon_abutmentcrown.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconCopingBridge = Globals.GetOverlayBitmap(imagesPath, "icon_coping_bridge.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconCrownBridge = Globals.GetOverlayBitmap(imagesPath, "icon_crown_bridge.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconAbutmentBridge = Globals.GetOverlayBitmap(imagesPath, "icon_abutment_bridge.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconAbutmentCrownBridge = Globals.GetOverlayBitmap(imagesPath, "icon_abutmentcrown_bridge.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconOverpress = Globals.GetOverlayBitmap(imagesPath, "icon_overpress.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconOnlay = Globals.GetOverlayBitmap(imagesPath, "icon_onlay.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconOnlayCrown = Globals.GetOverlayBitmap(imagesPath, "icon_onlaycrown.bmp", false);
		/// <summary>
		/// These two fields load files whose names say inlay, not onlay; look files up by the
		/// string here, not by the field name.
		/// </summary>
		public static System.Drawing.Bitmap imBmpPartIconOnlayBridge = Globals.GetOverlayBitmap(imagesPath, "icon_inlaycoping_bridge.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconOnlayCrownBridge = Globals.GetOverlayBitmap(imagesPath, "icon_inlaycrown_bridge.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconTest = Globals.GetOverlayBitmap(imagesPath, "icon_test.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconBitesplint = Globals.GetOverlayBitmap(imagesPath, "icon_bitesplint.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconModel = Globals.GetOverlayBitmap(imagesPath, "icon_model.bmp", false);
		public static System.Drawing.Bitmap imBmpPartIconModelStump = Globals.GetOverlayBitmap(imagesPath, "icon_modelstump.bmp", false);
		// ===================================================================================


		// ===================================================================================
		// DEFINE OPERATION PIC.BITMAPS
		// ===================================================================================
		public static System.Drawing.Bitmap imBmpOperationDefault = PathUtil.GetBitmap(imagesPath, "operation_default.bmp", false);
		/// <summary>
		/// Unlike the status and part icons, the operation bitmaps are read straight through
		/// PathUtil.GetBitmap without the overlay name lookup.
		/// </summary>
		public static System.Drawing.Bitmap imBmpOperationPrepAuto = PathUtil.GetBitmap(imagesPath, "operation_preparationLine_auto.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationPrepManu1 = PathUtil.GetBitmap(imagesPath, "operation_preparationLine_manual_1.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationPrepManu2 = PathUtil.GetBitmap(imagesPath, "operation_preparationLine_manual_2.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationPrepInsDir = PathUtil.GetBitmap(imagesPath, "operation_preparationLine_insDir.bmp", false);
		/// <summary>
		/// A few operation images are PNG rather than BMP; the extension is part of each literal,
		/// so changing a file's format means changing its string here.
		/// </summary>
		public static System.Drawing.Bitmap imBmpOperationPrepSurfaceDraw = PathUtil.GetBitmap(imagesPath, "operation_preparationLine_surfaceDraw.png", false);
		public static System.Drawing.Bitmap imBmpOperationMillDirection = PathUtil.GetBitmap(imagesPath, "operation_millDirection.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationTiltPart = PathUtil.GetBitmap(imagesPath, "operation_tiltPart.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationCrownPontics = PathUtil.GetBitmap(imagesPath, "operation_crown_pontics.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationScrewchannel_Initialize = PathUtil.GetBitmap(imagesPath, "operation_screwchannel_initialize.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationScrewchannel_Selected = PathUtil.GetBitmap(imagesPath, "operation_screwchannel_selected.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationScrewchannel_Plane = PathUtil.GetBitmap(imagesPath, "operation_screwchannel_plane.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationScrewchannel_Corner = PathUtil.GetBitmap(imagesPath, "operation_screwchannel_corner.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationConnectors_auto = PathUtil.GetBitmap(imagesPath, "operation_connector_auto.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationConnectors_manu = PathUtil.GetBitmap(imagesPath, "operation_connector_manu.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationConnectors_trav = PathUtil.GetBitmap(imagesPath, "operation_connector_trav.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationConnectors_screw = PathUtil.GetBitmap(imagesPath, "operation_connector_screw.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationSinterpins = PathUtil.GetBitmap(imagesPath, "operation_sinterpins.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationSinterFrame = PathUtil.GetBitmap(imagesPath, "operation_sinterFrame.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationTemplate = PathUtil.GetBitmap(imagesPath, "operation_template.bmp", false);
		public static System.Drawing.Bitmap imBmpOperationLaserSinteringTemplate = PathUtil.GetBitmap(imagesPath, "operation_template_lasersintering.png", false);
		public static System.Drawing.Bitmap imBmpOperationStackLevel = PathUtil.GetBitmap(imagesPath, "operation_stackpanel.png", false);
		public static System.Drawing.Bitmap imBmpOperationSupportStructure  = PathUtil.GetBitmap(imagesPath, "operation_supportstructure.png", false);
		// ===================================================================================


		// ===================================================================================
		// BULD FILE DIALOG FILTERS
		// ===================================================================================
		public static string ProjectFileFilter(bool allTypeFilter)
		{
			// Builds the combined pattern list "*A;*B;*C" from the three project extension
			// constants, used only for the leading all-types entry; the char ';' joins as a
			// character, not a number, because the left operand is already a string.
			System.Text.StringBuilder filterTypes = new System.Text.StringBuilder("*" + ProjectFileConst.HDPROJ + ";*" + ProjectFileConst.HDPROJZ + ';' + "*" + ProjectFileConst.HFORDER);
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			// With allTypeFilter set, the combined entry comes first and every single-type entry
			// moves one position down, which shifts any FilterIndex a caller chooses.
			if (allTypeFilter)
				StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_project", "All project files"), filterTypes.ToString());

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdproj", "hyperDENT project files"), "*" + ProjectFileConst.HDPROJ);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdprojz", "hyperDENT selfcontained project files"), "*" + ProjectFileConst.HDPROJZ);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hforder", "hyperFLOW order files"), "*" + ProjectFileConst.HFORDER);

			// The result is the pipe-separated description and pattern pairs that
			// StringUtil.AppendFilter built up in the order of the calls above.
			return filter.ToString();
		}

		/// <summary>
		/// Same layout as ProjectFileFilter for part files, plus any filters supplied by
		/// Part.GetExternalFileFilters, which join the combined entry and also follow as their own
		/// entries at the end.
		/// </summary>
		public static string PartFileFilter(bool allTypeFilter)
		{
			// Two entries are name patterns rather than extensions: "*auftrag.ini" matches any
			// file name ending that way, and "scene.xml" matches only that exact name.
			System.Text.StringBuilder filterTypes = new System.Text.StringBuilder("*" + CommonGlobals.stlFileType + ';' + "*" + PartFileConst.HDPART + ';' + "*" + PartFileConst.HDPARTZ + ';' + "*.3SFM" + ';' + "*auftrag.ini" + ';' + "scene.xml");
			// The external string is read in the same "description|pattern|description|pattern"
			// form as a dialog filter; null means no extra formats.
			string externalFileFilters = Part.GetExternalFileFilters();
			if (externalFileFilters != null)
			{
				string[] additionalFilters = externalFileFilters.Split(new char[] { '|' });

				if (additionalFilters != null)
				{
					// Odd positions hold the patterns: "Foo files|*.foo|Bar files|*.bar" splits
					// into four parts, i = 1 and i = 3 pick "*.foo" and "*.bar", and the combined
					// list gains ";*.foo;*.bar".
					for (int i = 1; i < additionalFilters.Length; i = i + 2)
					{
						string newtype = additionalFilters[i];
						// Empty parts, such as the one after a trailing pipe in "Foo files|", are
						// skipped so the combined list gets no empty pattern.
						if (newtype != null && !newtype.Equals(string.Empty))
						{
							filterTypes.Append(';');
							filterTypes.Append(newtype);
						}
					}
				}
			}

			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			if (allTypeFilter)
				StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_part", "All part files"), filterTypes.ToString());

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_stl", "Model files"), "*" + CommonGlobals.stlFileType);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdpart", "hyperDENT part files"), "*" + PartFileConst.HDPART);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdpartz", "hyperDENT selfcontained part files"), "*" + PartFileConst.HDPARTZ);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_DentalDesigner_3sfm", "DentalDesigner part files"), "*.3sfm");
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_KaVo_ini", "KaVo part files"), "*auftrag.ini");
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_Geomagic_xml", "Geomagic part files"), "scene.xml"); 

			if (externalFileFilters != null)
			{
				// The external pairs are appended whole after a separating pipe, so they follow
				// the built-in entries as filters of their own.
				filter.Append('|');
				filter.Append(externalFileFilters);
			}

			return filter.ToString();
		}

		/// <summary>
		/// Offers only the two native part formats, so a save dialog using it cannot pick any of
		/// the import formats that PartFileFilter accepts.
		/// </summary>
		public static string PartSaveFileFilter()
		{
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdpart", "hyperDENT part files"), "*" + PartFileConst.HDPART);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdpartz", "hyperDENT selfcontained part files"), "*" + PartFileConst.HDPARTZ);

			return filter.ToString();
		}

		public static string InterfaceGeoFileFilter()
		{
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hdpartz", "hyperDENT selfcontained part files"), "*" + PartFileConst.HDPARTZ);

			return filter.ToString();
		}

		/// <summary>
		/// Export offers the setting format or XML, while SettingImportFilter accepts only the
		/// setting format.
		/// </summary>
		public static string SettingExportFilter()
		{
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hddbexp", "Setting files"), "*" + hyperDENTDBConst.HDDBEXP);
			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_xml", "XML files"), "*" + CommonGlobals.xmlFileType);

			return filter.ToString();
		}

		public static string SettingImportFilter()
		{
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_hddbexp", "Setting files"), "*" + hyperDENTDBConst.HDDBEXP);

			return filter.ToString();
		}

		/// <summary>
		/// Single-entry filters for one file type each, with no combined entry.
		/// </summary>
		public static string XMLFilter()
		{
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_xml", "XML files"), "*" + CommonGlobals.xmlFileType);

			return filter.ToString();
		}

		public static string ModelFilter()
		{
			System.Text.StringBuilder filter = new System.Text.StringBuilder();

			StringUtil.AppendFilter(ref filter, MultiLanguageUtil.TranslateStringID("General_FileFilter_stl", "Model files"), "*" + CommonGlobals.stlFileType);

			return filter.ToString();
		}

		public static Assembly ProjectAssembly
		{
			get
			{
				// GetExecutingAssembly returns the assembly holding this getter's code, so the
				// property yields the assembly of this class whichever assembly calls it.
				return Assembly.GetExecutingAssembly();
			}
		}
		// ===================================================================================


		// ===================================================================================
		// Static numeric format values
		// ===================================================================================
		public const int defaultNrDecimalDigits = 3;
		/// <summary>
		/// The stored digit count is clamped into minNrDecimalDigits..maxNrDecimalDigits, that is 1
		/// to 7.
		/// </summary>
		public const int minNrDecimalDigits = 1;
		public const int maxNrDecimalDigits = 7;

		/// <summary>
		/// Returns the digit count for displayed numbers: the default 3 when AppGlobals has no
		/// instance, otherwise the stored "nrDecimalDigits" clamped into range.
		/// </summary>
		public static int NrDecimalDigits()
		{
			if (AppGlobals.Instance() == null)
			{
				return defaultNrDecimalDigits;
			}
			else
			{
				// The stored value must be a boxed int; a missing key or another type makes this
				// cast throw.
				int val = (int)((Properties)AppGlobals.Instance()).GetValue("nrDecimalDigits");
				// Worked examples: a stored 0 returns 1, 9 returns 7, and 4 is returned unchanged.
				if (val < minNrDecimalDigits)
				{
					return minNrDecimalDigits;
				}

				if (val > maxNrDecimalDigits)
				{
					return maxNrDecimalDigits;
				}

				return val;
			}
		}
		// ===================================================================================


		// ===================================================================================
		// Project images
		// ===================================================================================
		//		- basic interface (splash- and about-screen(s))
		public static string imageBackground
		{
			get
			{
				// Each image property recomputes the file name through the overlay lookup on every
				// read and returns the name, not a loaded image, so callers load the file
				// themselves.
				return Globals.GetOverlayImageName(imagesPath, "background.bmp");
			}
		}

		public static string imageBackgroundAlpha
		{
			get
			{
				// The extra array holding "background.bmp" is passed to the base lookup along with
				// the primary name.
				return Globals.GetOverlayImageName(imagesPath, "backgroundAlpha.bmp", new string[] { "background.bmp" });
			}
		}

		//		- changeable buttons in Toolbar (line tools)
		public static string imageButtonPrepLineDelete
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "prepline_delete.bmp");
			}
		}

		public static string imageButtonPrepLineOffset
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "prepline_offset.bmp");
			}
		}

		//		- changeable button in Statusbar (Status set / not-set)
		public static string imageButtonStatusSet
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "toolbarButtonStatusSet.bmp");
			}
		}

		public static string imageButtonStatusNotSet
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "toolbarButtonStatusNotSet.bmp");
			}
		}

		//		- images in the forms (tooling window)
		public static string imagePicToolHolder
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "toolHolder.bmp");
			}
		}

		public static string imagePicToolTypeBall
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "tooltype_ball.bmp");
			}
		}

		public static string imagePicToolTypeEnd
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "tooltype_end.bmp");
			}
		}

		public static string imagePicToolTypeBullEnd
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "tooltype_bullEnd.bmp");
			}
		}

		public static string imagePicToolTypeLollipop
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "tooltype_lollipop.bmp");
			}
		}

		public static string imagePicToolTypeDrill
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "tooltype_drill.bmp");
			}
		}

		public static string imageButtonAppSaveAndClose
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "app_saveAndClose.bmp");
			}
		}

		public static string imageButtonAppCloseWithoutSave
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "app_closeWithoutSave.bmp");
			}
		}

		//		- images for Compact-versions
		public static string imageSplashCompact
		{
			get
			{
				return Globals.GetOverlayImageName(imagesPath, "cmpct_splash.bmp");
			}
		}
		// ===================================================================================


		// ===================================================================================
		// ToolStrip Docking Docu
		// ===================================================================================
		// incoming rows and indexs are calculated in SaveToolStripDocking()
		// ToolStrip name convention:
		//				If ToolStrip has no name -> will not be saved within the Docking settions
		//				If ToolStrip has name -> in SaveToolStripDocking() the ToolStrip will be saved with the defaultcode = "T"
		//												  if the ToolStrip "exclusive" tag equals true -> ToolStrip dockingCode can
		//												  be changed within the Settings, if exclusive equals false, the dockingCode
		//												  will be set to default "T"

		public static void InitToolStripDocking(ToolStripContainer container)
		{
			// A null container is ignored. The three phases must run in this order: collecting
			// from all four panels first lets a strip move to any panel, and emptying every panel
			// before any join means the joins rebuild each panel from nothing.
			if (container == null) return;

			// Holds every movable strip across the four panels; it is the only source the join
			// step uses, so a strip missing from it is not placed again.
			List<ToolStrip> toolStrips = new List<ToolStrip>();

			//first get all contained ToolStrips
			GetToolStripsFromPanel(container.TopToolStripPanel, toolStrips);
			GetToolStripsFromPanel(container.BottomToolStripPanel, toolStrips);
			GetToolStripsFromPanel(container.LeftToolStripPanel, toolStrips);
			GetToolStripsFromPanel(container.RightToolStripPanel, toolStrips);

			//then remove existing ToolStrips from ToolPanels
			RemoveToolStripsFromPanel(container.TopToolStripPanel);
			RemoveToolStripsFromPanel(container.BottomToolStripPanel);
			RemoveToolStripsFromPanel(container.LeftToolStripPanel);
			RemoveToolStripsFromPanel(container.RightToolStripPanel);

			//if ToolStrips are given, do a little recoding to store the ToolStrips either in bottomPanel or leftPanel or rightPanel or topPanel
			SetToolStripsInPanel("T", container.TopToolStripPanel, toolStrips);
			// Each strip ends up in the panel whose code matches its stored value. A strip with no
			// stored code goes to the top panel, and one whose stored code is none of T, B, L or R
			// is left out of every panel.
			SetToolStripsInPanel("B", container.BottomToolStripPanel, toolStrips);
			SetToolStripsInPanel("L", container.LeftToolStripPanel, toolStrips);
			SetToolStripsInPanel("R", container.RightToolStripPanel, toolStrips);
		}

		// get all existing ToolStrips from incomming ToolStripPanel and store the ToolStrips within the given toolStripList
		private static void GetToolStripsFromPanel(ToolStripPanel panel, List<ToolStrip> toolStrips)
		{
			// Menus, status strips and similar strips are filtered out by IsToolStripType. The
			// panel's controls are read rather than its rows: under Mono a panel not laid out yet
			// has no rows, and the strips would be lost when the panels are emptied below.
			foreach (Control toolStrip in panel.Controls)
			{
				// Null entries and strips rejected by IsToolStripType stay where they are and are
				// neither moved nor saved.
				if (toolStrip != null && IsToolStripType(toolStrip))
				{
					toolStrips.Add(toolStrip as ToolStrip);
				}
			}
		}

		// remove all existing ToolStrip objects from the given ToolStripPanel
		private static void RemoveToolStripsFromPanel(ToolStripPanel panel)
		{
			if (panel == null) return;

			// The controls are copied to an array first because removing from panel.Controls while
			// enumerating it would invalidate the enumeration.
			Control[] toolStrips = new Control[panel.Controls.Count];
			panel.Controls.CopyTo(toolStrips, 0);

			if (toolStrips == null) return;

			// remove all control of the ToolStripPannel
			foreach (Control toolStrip in toolStrips)
			{
				// Only strips accepted by IsToolStripType are removed, so menus and status strips
				// keep their place in the panel.
				if (toolStrip != null && IsToolStripType(toolStrip))
				{
					panel.Controls.Remove(toolStrip);
				}
			}
		}

		// join every ToolStrip with the given dockingCode into the ToolStripPanel, ordered by its saved row and index
		private static void SetToolStripsInPanel(string dockingCode, ToolStripPanel panel, List<ToolStrip> toolStrips)
		{
			// Step one keeps the strips whose stored code equals dockingCode, ignoring case.
			List<ToolStrip> toolStripsInPanel = new List<ToolStrip>();
			string strValue;

			foreach (ToolStrip ts in toolStrips)
			{
				if (ts != null)
				{
					// A strip with no stored code counts as docked at the top.
					strValue = "T";
					if (((Properties)AppGlobals.Instance()).GetValue(ts.Name) != null)
					{
						strValue = ((Properties)AppGlobals.Instance()).GetValue(ts.Name).ToString();
					}
					if (StringUtil.EqualsNonCaseSensitive(strValue, dockingCode))
					{
						toolStripsInPanel.Add(ts);
					}
				}
			}

			// Step two finds the lowest and highest stored row among the kept strips, counting a
			// missing row as 0. If no strip was kept, the minimum stays int.MaxValue, the row loop
			// below never runs, and nothing is joined.
			int numMaxRow = 0;
			int numMinRow = int.MaxValue;
			int currRow = 0;

			foreach (ToolStrip ts in toolStripsInPanel)
			{
				if (ts != null)
				{
					currRow = 0;
					if (((Properties)AppGlobals.Instance()).GetValue(ts.Name + "_Row") != null)
					{
						currRow = (int)((Properties)AppGlobals.Instance()).GetValue(ts.Name + "_Row");
					}

					numMaxRow = Math.Max(numMaxRow, currRow);
					numMinRow = Math.Min(numMinRow, currRow);
				}
			}

			// Step three builds one index-ordered dictionary per saved row, from the lowest row to
			// the highest, including rows that hold no strip.
			List<SortedDictionary<int, ToolStrip>> toolStripRows = new List<SortedDictionary<int, ToolStrip>>();

			SortedDictionary<int, ToolStrip> rowToolStrips;
			int currIndex;
			for (int row = numMinRow; row <= numMaxRow; row++)
			{
				rowToolStrips = new SortedDictionary<int, ToolStrip>();

				foreach (ToolStrip ts in toolStripsInPanel)
				{
					if (ts != null)
					{
						currRow = 0;
						if (((Properties)AppGlobals.Instance()).GetValue(ts.Name + "_Row") != null)
						{
							currRow = (int)((Properties)AppGlobals.Instance()).GetValue(ts.Name + "_Row");
						}

						// Only strips whose stored row, 0 when absent, equals the current row go
						// into this row's dictionary.
						if (currRow == row)
						{
							currIndex = 0;
							if (((Properties)AppGlobals.Instance()).GetValue(ts.Name + "_Index") != null)
							{
								currIndex = (int)((Properties)AppGlobals.Instance()).GetValue(ts.Name + "_Index");
							}

							// Equal stored indexes are resolved by moving the later strip to the
							// next free index: two strips stored at index 1 in the same row end up
							// at 1 and 2, in the order of the incoming list.
							while (rowToolStrips.ContainsKey(currIndex))
							{
								currIndex++;
							}
							rowToolStrips.Add(currIndex, ts);
						}
					}
				}

				toolStripRows.Add(rowToolStrips);
			}


			// Step four joins the rows. Panel rows are numbered from 0 whatever the stored
			// numbers, and the counter also advances for an empty saved row: strips saved in rows
			// 2 and 4 give dictionaries for 2, 3 and 4 and are joined into panel rows 0 and 2.
			currRow = 0;
			List<ToolStrip> rowToolStripList;
			foreach (SortedDictionary<int, ToolStrip> rowToolStrip in toolStripRows)
			{
				if (rowToolStrip != null)
				{
					rowToolStripList = new List<ToolStrip>();
					foreach (ToolStrip ts in rowToolStrip.Values)
					{
						if (ts != null)
						{
							rowToolStripList.Add(ts);
						}
					}

					// Within a row the strips are joined from the highest stored index down to the
					// lowest.
					for (int i = rowToolStripList.Count - 1; i >= 0; i--)
					{
						ToolStrip ts = rowToolStripList[i];
						// A strip already in this panel is not joined again.
						if (ts != null && !panel.Controls.Contains(ts))
						{
							// The strip takes its own size before it joins: laid out as wide as
							// the panel, it keeps every button, and the row need not resize it
							// (under Mono a strip the row resizes and moves at once keeps its old
							// place, under the strips joined before it).
							ts.Size = panel.Size;
							ts.Size = ts.PreferredSize;
							// The strip goes into panel row currRow, the renumbered row from step
							// four.
							panel.Join(ts, currRow);
						}
					}

					currRow++;
				}
			}
		}

		// set application Settings for single ToolStrip object depended from ToolStrip itself, dockingCode and row
		// calculate index "manuel", since Col is unknown
		private static void SaveToolStripDocking(ToolStrip toolStrip, string dockingCode, int row, int index)
		{
			// Writes three keys per strip, the values SetToolStripsInPanel reads back: the name
			// holds the docking code, name + "_Row" holds the panel row, and name + "_Index" holds
			// the position in that row.
			if (toolStrip == null || AppGlobals.Instance() == null) return;

			((Properties)AppGlobals.Instance()).SetValue(toolStrip.Name, dockingCode);
			((Properties)AppGlobals.Instance()).SetValue(toolStrip.Name + "_Row", row);
			((Properties)AppGlobals.Instance()).SetValue(toolStrip.Name + "_Index", index);
		}

		// save all ToolStrip settings from given ToolStripContainer to application Settings
		public static void SaveToolStripDocking(ToolStripContainer container)
		{
			// Each panel's rows are walked in order, and the row number and position in
			// row.Controls become the stored row and index, so a later InitToolStripDocking
			// rebuilds the same order; the second strip of the first bottom row is stored as "B",
			// row 0, index 1.
			if (container == null) return;

			for (int i = 0; i < container.TopToolStripPanel.Rows.Length; i++)
			{
				ToolStripPanelRow row = (ToolStripPanelRow)container.TopToolStripPanel.Rows[i];
				for (int ii = 0; ii < row.Controls.Length; ii++)
				{
					object toolStrip = row.Controls[ii];
					// The && order keeps the Name read behind the type test, so the cast to
					// ToolStrip is never null there; unnamed strips are not saved.
					if (IsToolStripType(toolStrip) && (toolStrip as ToolStrip).Name != "")
						SaveToolStripDocking(toolStrip as ToolStrip, "T", i, ii);
				}
			}
			for (int i = 0; i < container.BottomToolStripPanel.Rows.Length; i++)
			{
				ToolStripPanelRow row = (ToolStripPanelRow)container.BottomToolStripPanel.Rows[i];
				for (int ii = 0; ii < row.Controls.Length; ii++)
				{
					object toolStrip = row.Controls[ii];
					if (IsToolStripType(toolStrip) && (toolStrip as ToolStrip).Name != "")
						SaveToolStripDocking(toolStrip as ToolStrip, "B", i, ii);
				}
			}
			for (int i = 0; i < container.LeftToolStripPanel.Rows.Length; i++)
			{
				ToolStripPanelRow row = (ToolStripPanelRow)container.LeftToolStripPanel.Rows[i];
				for (int ii = 0; ii < row.Controls.Length; ii++)
				{
					object toolStrip = row.Controls[ii];
					if (IsToolStripType(toolStrip) && (toolStrip as ToolStrip).Name != "")
						SaveToolStripDocking(toolStrip as ToolStrip, "L", i, ii);
				}
			}
			for (int i = 0; i < container.RightToolStripPanel.Rows.Length; i++)
			{
				ToolStripPanelRow row = (ToolStripPanelRow)container.RightToolStripPanel.Rows[i];
				for (int ii = 0; ii < row.Controls.Length; ii++)
				{
					object toolStrip = row.Controls[ii];
					if (IsToolStripType(toolStrip) && (toolStrip as ToolStrip).Name != "")
						SaveToolStripDocking(toolStrip as ToolStrip, "R", i, ii);
				}
			}
		}

		// check if incomming object is of ToolStripType
		private static bool IsToolStripType(Object obj)
		{
			// Accepts an object that CommonUtil.IsFromBaseType places under ToolStrip but under
			// none of BindingNavigator, MenuStrip, StatusStrip or ToolStripDropDown; null is
			// rejected.
			if (obj == null) return false;

			bool isToolStripType = false;
			isToolStripType = CommonUtil.IsFromBaseType(typeof(ToolStrip), obj);
			isToolStripType = isToolStripType && !CommonUtil.IsFromBaseType(typeof(BindingNavigator), obj);
			isToolStripType = isToolStripType && !CommonUtil.IsFromBaseType(typeof(MenuStrip), obj);
			isToolStripType = isToolStripType && !CommonUtil.IsFromBaseType(typeof(StatusStrip), obj);
			isToolStripType = isToolStripType && !CommonUtil.IsFromBaseType(typeof(ToolStripDropDown), obj);

			return isToolStripType;
		}
		// ===================================================================================


		// ===================================================================================
		// DockContent Docking Docu
		// Save Docking for Standard Dockings
		// Read Docking for Standard Dockings
		// Save Docking for PanelType_Splitted Dockings
		// Read Docking for PanelType_Splitted Dockings
		// ===================================================================================

		// get existing application Settings for given dockContent and set dockContent or split PanelType
		public static void InitDockContentDocking(string dockContName, DockContent dockCont, DockPanel dockPanel)
		{
			if (dockPanel != null && dockCont != null && dockContName != "")
			{
				// Any failure in here, such as a missing key, an unknown enum name or a value of
				// another type, is swallowed and the content keeps its current docking.
				try
				{
					// The stored "<name>DockType" picks the branch: Standard restores a plain dock
					// state, and PanelType_Splitted restores a split into a panel of a stored
					// type; enum names are parsed ignoring case.
					string dockType = (string)((Properties)AppGlobals.Instance()).GetValue(dockContName + "DockType");
					if (dockType != "")
					{
						// Enum.Parse throws for a name that is not in the enum, which ends in the
						// catch below.
						DockPanelUtil.DockType dType = (DockPanelUtil.DockType)Enum.Parse(typeof(DockPanelUtil.DockType), dockType, true);
						if (dType == DockPanelUtil.DockType.Standard)
						{
							string dockState = (string)((Properties)AppGlobals.Instance()).GetValue(dockContName + "DockState");
							if (dockState != "" && Enum.Parse(typeof(DockState), dockState, true) != null)
							{
								// The content is attached to the dock panel before its DockState
								// is set, since the state is applied within that panel.
								dockCont.DockPanel = dockPanel;
								dockCont.DockState = (DockState)Enum.Parse(typeof(DockState), dockState, true);
							}
						}
						else if (dType == DockPanelUtil.DockType.PanelType_Splitted)
						{
							// The split is rebuilt from three stored values written by the
							// splitted SaveDockContentDocking overload: the panel type name
							// resolved by Type.GetType, the DockStyle, and the proportion.
							DockPanelUtil.SplitDockToPanelType(dockCont,
									Type.GetType((string)((Properties)AppGlobals.Instance()).GetValue(dockContName + "PanelType")),
									dockPanel,
									(DockStyle)Enum.Parse(typeof(DockStyle), (string)((Properties)AppGlobals.Instance()).GetValue(dockContName + "DockStyle"), true),
									(double)((Properties)AppGlobals.Instance()).GetValue(dockContName + "DockProportion"));
						}
					}
				}
				catch (Exception)
				{
					//Do nothing
				}
			}
		}

		// get existing vsToolStripPanel Docking Portions from application Settings
		// this Portions are used for nested Docking DockContents. Splitted Docking contents are realized as
		// ToolStripPanels which are stored within this nested Docking DockContents
		public static void InitDockPanelDockingPortions(DockPanel dockPanel)
		{
			// Each of the four portions is applied only when its key exists, so an unset side
			// keeps the dock panel's current portion.
			if (dockPanel == null) return;

			if (((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingLeftPortion") != null)
				dockPanel.DockLeftPortion = (double)(((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingLeftPortion"));
			if (((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingRightPortion") != null)
				dockPanel.DockRightPortion = (double)(((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingRightPortion"));
			if (((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingTopPortion") != null)
				dockPanel.DockTopPortion = (double)(((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingTopPortion"));
			if (((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingBottomPortion") != null)
				dockPanel.DockBottomPortion = (double)(((Properties)AppGlobals.Instance()).GetValue("DockPanelDockingBottomPortion"));
		}

		// save vsToolStripPanel Docking Portions from application Settings
		// this Portions are used for nested Docking DockContents. Splitted Docking contents are realized as
		// ToolStripPanels which are stored within this nested Docking DockContents
		public static void SaveDockPanelDockingPortions(DockPanel dockPanel)
		{
			// Writes the four side portions under fixed keys, so one set of values serves every
			// dock panel; with no settings store nothing is written.
			if (dockPanel == null || AppGlobals.Instance() == null) return;

			((Properties)AppGlobals.Instance()).SetValue("DockPanelDockingLeftPortion", dockPanel.DockLeftPortion.ToString());
			((Properties)AppGlobals.Instance()).SetValue("DockPanelDockingRightPortion", dockPanel.DockRightPortion.ToString());
			((Properties)AppGlobals.Instance()).SetValue("DockPanelDockingTopPortion", dockPanel.DockTopPortion.ToString());
			((Properties)AppGlobals.Instance()).SetValue("DockPanelDockingBottomPortion", dockPanel.DockBottomPortion.ToString());
		}

		// save Standard Docking (ToolWindows) within application Settings
		public static void SaveDockContentDocking_Standard(string dockContName, DockContent dockContent)
		{
			// A hidden content is not saved, so its earlier stored docking stays in place and is
			// restored next time.
			if (dockContent == null)
				return;
			else if (dockContent.IsHidden)
				return;
			else
				SaveDockContentDocking(dockContName, dockContent.DockState);
		}

		// save SplitDock Docking within application Settings
		public static void SaveDockContentDocking_SplitDockToPanel(string dockContName, DockPanel dockPanel, DockContent dockContent, Type splitDockToPanelType)
		{
			// Looks for the first content in dockPanel.Contents that contains a control of
			// splitDockToPanelType and stops there whatever the outcome; if no content contains
			// one, nothing is written.
			if (dockPanel == null || dockContent == null || splitDockToPanelType == null) return;

			DockContent foundDockCont;
			foreach (IDockContent cont in dockPanel.Contents)
			{
				foundDockCont = (DockContent)cont;
				if (foundDockCont != null)
				{
					if (ControlUtil.ContainsControlType(foundDockCont, splitDockToPanelType))
					{
						// Nothing is saved when that host content is hidden or sits in a different
						// DockState from dockContent.
						if (foundDockCont.IsHidden || dockContent.DockState != foundDockCont.DockState)
							break;
						else if (dockContent.Pane.NestedDockingStatus.Alignment == DockAlignment.Bottom)
						{
							// The pane's nested alignment maps one to one onto the DockStyle
							// stored for restoring, together with its proportion; any other
							// alignment saves nothing.
							SaveDockContentDocking(dockContName, splitDockToPanelType, DockStyle.Bottom, dockContent.Pane.NestedDockingStatus.Proportion);
							break;
						}
						else if (dockContent.Pane.NestedDockingStatus.Alignment == DockAlignment.Left)
						{
							SaveDockContentDocking(dockContName, splitDockToPanelType, DockStyle.Left, dockContent.Pane.NestedDockingStatus.Proportion);
							break;
						}
						else if (dockContent.Pane.NestedDockingStatus.Alignment == DockAlignment.Right)
						{
							SaveDockContentDocking(dockContName, splitDockToPanelType, DockStyle.Right, dockContent.Pane.NestedDockingStatus.Proportion);
							break;
						}
						else if (dockContent.Pane.NestedDockingStatus.Alignment == DockAlignment.Top)
						{
							SaveDockContentDocking(dockContName, splitDockToPanelType, DockStyle.Top, dockContent.Pane.NestedDockingStatus.Proportion);
							break;
						}
						else
							break;
					}
				}
			}
		}

		// save SplitDock Docking within application Settings
		public static void SaveDockContentDocking(string dockContName, Type splitDockToPanelType, DockStyle dockStyle, double dockProportion)
		{
			// Marks the entry as PanelType_Splitted so InitDockContentDocking takes the split
			// branch; the panel type is stored as its Type.ToString() name.
			if (dockContName == null || splitDockToPanelType == null || AppGlobals.Instance() == null) return;

			((Properties)AppGlobals.Instance()).SetValue(dockContName + "DockType", DockPanelUtil.DockType.PanelType_Splitted.ToString());
			((Properties)AppGlobals.Instance()).SetValue(dockContName + "PanelType", splitDockToPanelType.ToString());
			((Properties)AppGlobals.Instance()).SetValue(dockContName + "DockStyle", dockStyle.ToString());
			((Properties)AppGlobals.Instance()).SetValue(dockContName + "DockProportion", dockProportion.ToString());
		}

		// save Standard Docking (ToolWindows) within application Settings
		public static void SaveDockContentDocking(string dockContName, DockState dockState)
		{
			// Marks the entry as Standard; keys left by an earlier split save stay in the store
			// but are no longer read, because DockType decides the branch.
			if (dockContName == null || AppGlobals.Instance() == null) return;

			((Properties)AppGlobals.Instance()).SetValue(dockContName + "DockType", DockPanelUtil.DockType.Standard.ToString());
			((Properties)AppGlobals.Instance()).SetValue(dockContName + "DockState", dockState.ToString());
		}
		// ===================================================================================


		// ===================================================================================
		// Some universal handling methods for quick functionality necessary
		// ===================================================================================
		public static qualaRen.fmHyperDentForm GetApplicationForm()
		{
			// Returns the first open form that CommonUtil.IsFromBaseType places under
			// fmHyperDentForm, or null when no such form is open.
			fmHyperDentForm appForm = null;
			foreach (Form currForm in Application.OpenForms)
			{
				if (currForm != null && CommonUtil.IsFromBaseType(typeof(fmHyperDentForm), currForm))
				{
					appForm = (fmHyperDentForm)currForm;
					break;
				}
			}
			return appForm;
		}

		public static System.Drawing.Printing.PageSettings GetAppPrintPageSettings()
		{
			fmHyperDentForm appForm = GetApplicationForm();
			// Both print getters return null when no application form is open, so callers must
			// check before use.
			if (appForm != null)
				return appForm.AppPrintPageSettings;
			else
				return null;
		}

		public static System.Drawing.Printing.PrinterSettings GetAppPrinterSettings()
		{
			fmHyperDentForm appForm = GetApplicationForm();
			if (appForm != null)
				return appForm.AppPrinterSettings;
			else
				return null;
		}
	}
}
	// ===================================================================================
	// END
	// ===================================================================================
