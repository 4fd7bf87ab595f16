/*
 * Builds a tabbed settings window that hosts a milling machine panel, a laser sintering machine
 * panel and a fixture panel. The constructor creates each panel and docks it into its tab page. It
 * removes the laser sintering tab unless the app global "ls_laserSinteringEnabled" is true, passes
 * the model to the panels, sets the tab icons and sizes the form from the panels' basis sizes. A
 * close request from any panel closes the form. Closing calls CloseDown on each panel, and Dispose
 * detaches and disposes the machine and fixture panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;
using Sylenix.Utils;

using landaRex;

using valneVex;
using valneVex.Components;
using valneVex.AppLogic;
using valneVex.Settings.Panels;

using qualaRen.Settings.Panels;


namespace qualaRen.Settings.Dialogs
{
	public class MachiningSettingsDialog : Form
	{
		#region Global variables
		MachineSettingsPanel machineSettingsPanel;
		LSMachineSettingsPanel lsMachineSettingsPanel;
		FixtureSettingsPanel fixtureSettingsPanel;

		/// <summary>
		/// Set at the end of Dispose(bool) so the panel cleanup runs at most once; base.Dispose is
		/// still called on every call.
		/// </summary>
		bool mHasBeenDisposed;
		#endregion

		#region Constructor(s) & Destructor and Dispose

		public MachiningSettingsDialog(DomainModel model)
		{
			Logger twtLogger = new Logger("fmHyperDent.Settings.Dialogs.MachiningSettingsDialog.MachiningSettingsDialog");
			twtLogger.Log_Trace("Begin - Constructor MachiningSettingsDialog");
			// A null model is only logged here and is still passed on to all three panels.
			if (model == null) twtLogger.Log_Trace("model is null");

			Font = SystemFonts.MessageBoxFont;

			// ** Initialize **
			twtLogger.Log_Trace("Begin - InitializeComponent MachiningSettingsDialog");
			// Must run before the panels are added, because the tab pages and tab control are
			// created here.
			InitializeComponent();
			twtLogger.Log_Trace("End - InitializeComponent MachiningSettingsDialog");

			// Load panels for the different pages
			// MachineSettingsPanel
			twtLogger.Log_Trace("Begin - Create and add MachineSettingsPanel");
			machineSettingsPanel = new MachineSettingsPanel();
			tabPageMachines.Controls.Add(machineSettingsPanel);
			machineSettingsPanel.Dock = DockStyle.Fill;
			twtLogger.Log_Trace("End - Create and add MachineSettingsPanel");

			lsMachineSettingsPanel = new LSMachineSettingsPanel();
			// The tab stays only when AppGlobals exists, the value is non-null and it is true; the
			// cast assumes the stored value is a Boolean.
			if (AppGlobals.Instance() != null && AppGlobals.Instance().GetValue("ls_laserSinteringEnabled") != null
					&& (Boolean)AppGlobals.Instance().GetValue("ls_laserSinteringEnabled"))
			{
				tabPageLSMachines.Controls.Add(lsMachineSettingsPanel);
				lsMachineSettingsPanel.Dock = DockStyle.Fill;
			}
			else
			{
				// Only the tab page goes away; the panel is still created, initialized with the
				// model and hooked to Close below.
				tabControl.Controls.Remove(tabPageLSMachines);
			}
			// FixtureSettingsPanel
			twtLogger.Log_Trace("Begin - Create and add FixtureSettingsPanel - MachiningSettingsDialog");
			fixtureSettingsPanel = new FixtureSettingsPanel(model);
			tabPageFixtures.Controls.Add(fixtureSettingsPanel);
			fixtureSettingsPanel.Dock = DockStyle.Fill;
			twtLogger.Log_Trace("End - Create and add FixtureSettingsPanel");

			// Initialize data after all original controls are visible
			twtLogger.Log_Trace("Begin - MachineSettingsPanel.InitializeData");
			// The fixture panel already received the model through its constructor, so only the
			// two machine panels need InitializeData.
			machineSettingsPanel.InitializeData(model);
			twtLogger.Log_Trace("End - MachineSettingsPanel.InitializeData");
			lsMachineSettingsPanel.InitializeData(model);


			SetTabPageImages();

			twtLogger.Log_Trace("Begin - Set size");
			// Only the machine and fixture panels decide the size. For example, with 600x400 and
			// 500x450, a margin of 8 and a caption of 23, the form becomes 616 wide and 496 high.
			Size mpSize = machineSettingsPanel.BasisPanelSize;
			Size fpSize = fixtureSettingsPanel.BasisPanelSize;
			// The width is the widest of them + 2 times control margin
			if (mpSize.Width > fpSize.Width)
				this.Size = new Size(mpSize.Width + (Globals.StandardControlMarginSize * 2), this.Height);
			else
				this.Size = new Size(fpSize.Width + (Globals.StandardControlMarginSize * 2), this.Height);
			// The height is the tallest of them + 2 times the caption height
			if (mpSize.Height > fpSize.Height)
				this.Size = new Size(this.Width, mpSize.Height + (SystemInformation.CaptionHeight * 2));
			else
				this.Size = new Size(this.Width, fpSize.Height + (SystemInformation.CaptionHeight * 2));
			twtLogger.Log_Trace("End - Set size - Frame Size: " + Size.ToString());

			// Setup events
			twtLogger.Log_Trace("Begin - Set events");
			// Each panel's close request closes the whole form, which raises FormClosing and so
			// CloseDown on every panel.
			machineSettingsPanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
			lsMachineSettingsPanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
			fixtureSettingsPanel.CloseDialogEvent += new GenericSettingsBasePanel.CloseDialog(Close);
			FormClosing += new FormClosingEventHandler(MachiningSettingsDialog_FormClosing);
			twtLogger.Log_Trace("End - Set events");

			MultiLanguageUtil.TranslateCtrl(this);
			twtLogger.Log_Trace("End - Constructor");
		}

		/// <summary>
		/// Icons are keyed by name and assigned to the tabs only when the largest icon is wider and
		/// taller than 1 pixel; otherwise the tabs show no images. The ImageList shows every icon
		/// at 24x24 whatever its source size.
		/// </summary>
		private void SetTabPageImages()
		{
			if (tabControl != null)
			{
				// Create a dictionary with bitmaps
				Dictionary<String, Bitmap> bmpDic = new Dictionary<string, Bitmap>();
				bmpDic.Add("machines", Globals.GetPreFilteredTabIcon("ShowMachiningDialog.bmp"));
				bmpDic.Add("lsmachines", Globals.GetPreFilteredTabIcon("ShowLSMachiningDialog.png"));
				bmpDic.Add("fixtures", Globals.GetPreFilteredTabIcon("fixture.png"));
				// Find the maximum size
				Size maxSize = GraphicsUtil
					.GetMaxImgSize(new List<Bitmap>(bmpDic.Values));
				if (maxSize.Width > 1 && maxSize.Height > 1)
				{
					ImageList imageList = new ImageList();
					imageList.ImageSize = new Size(24, 24);
					GraphicsUtil.DictionaryToImageList(bmpDic, imageList);

					tabControl.ImageList = imageList;
					if (tabPageMachines != null)
						tabPageMachines.ImageKey = "machines";
					// The page reference survives removal from the tab control, so this key is set
					// even when the laser sintering tab is hidden.
					if (tabPageLSMachines != null)
						tabPageLSMachines.ImageKey = "lsmachines";
					if (tabPageFixtures != null)
						tabPageFixtures.ImageKey = "fixtures";
				}
			}
		}

		#endregion

		#region " ShowDialog"

		protected override void OnShown(EventArgs e)
		{
			var twtLogger = new Logger("fmHyperDent.Settings.Dialogs.MachiningSettingsDialog.OnShown");
			twtLogger.Log_Trace("Begin - OnShown MachiningSettingsDialog");

			base.OnShown(e);
			twtLogger.Log_Trace("End - OnShown MachiningSettingsDialog");
		}

		/// <summary>
		/// Escape closes the form and returns true so the key is not handled again; any other key
		/// gets the default handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Do the default things and then write to trace log
			var twtLogger = new Logger("fmHyperDent.Settings.Dialogs.MachiningSettingsDialog.ProcessDialogKey");
			twtLogger.Log_Trace("ProcessDialogKey() MachiningSettingsDialog");

			if (keyData == Keys.Escape)
			{
				twtLogger.Log_Trace("Close() - ProcessDialogKey:Escape MachiningSettingsDialog");
				Close();

				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// CloseDown runs on all three panels, including the laser sintering panel when its tab was
		/// removed; the close is never cancelled here.
		/// </summary>
		private void MachiningSettingsDialog_FormClosing(object sender,
			FormClosingEventArgs e)
		{
			var twtLogger = new Logger("fmHyperDent.Settings.Dialogs.MachiningSettingsDialog.MachiningSettingsDialog_FormClosing");
			twtLogger.Log_Trace("Begin - MachiningSettingsDialog_FormClosing()");
			if (machineSettingsPanel != null)
				machineSettingsPanel.CloseDown();
			if (lsMachineSettingsPanel != null)
				lsMachineSettingsPanel.CloseDown();
			if (fixtureSettingsPanel != null)
				fixtureSettingsPanel.CloseDown();
			twtLogger.Log_Trace("End - MachiningSettingsDialog_FormClosing()");
		}
		#endregion

		#region Dispose etc.

		~MachiningSettingsDialog()
		{
			Dispose(false);
		}

		// Implement IDisposable.
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Close is unhooked from each panel before it is disposed, and the fields are nulled so a
		/// second call skips them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.mHasBeenDisposed)
			{
				if (disposing)
				{
					if (components != null) components.Dispose();

					if (this.machineSettingsPanel != null)
					{
						this.machineSettingsPanel.CloseDialogEvent -= Close;
						this.machineSettingsPanel.Dispose();
						this.machineSettingsPanel = null;
					}

					if (this.fixtureSettingsPanel != null)
					{
						this.fixtureSettingsPanel.CloseDialogEvent -= Close;
						this.fixtureSettingsPanel.Dispose();
						this.fixtureSettingsPanel = null;
					}
				}
			}
			this.mHasBeenDisposed = true;
			base.Dispose(disposing);
		}
		#endregion

		#region Designer code

		// Required designer variable.
		private IContainer components;
		private CustomTableLayoutPanel CustomTableLayoutPanel;
		private System.Windows.Forms.CustomTabControl tabControl;
		private TabPage tabPageMachines;
		private TabPage tabPageFixtures;
		private TabPage tabPageLSMachines;

		/// <summary>
		/// The table has one full-width column and a second row of height 0, so the tab control
		/// fills the whole client area.
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
			this.tabControl = new System.Windows.Forms.CustomTabControl();
			this.tabPageMachines = new System.Windows.Forms.TabPage();
			this.tabPageFixtures = new System.Windows.Forms.TabPage();
			this.tabPageLSMachines = new System.Windows.Forms.TabPage();
			this.CustomTableLayoutPanel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// CustomTableLayoutPanel
			// 
			this.CustomTableLayoutPanel.ColumnCount = 1;
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.Controls.Add(this.tabControl, 0, 0);
			this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
			this.CustomTableLayoutPanel.RowCount = 2;
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.CustomTableLayoutPanel.Size = new System.Drawing.Size(292, 273);
			this.CustomTableLayoutPanel.TabIndex = 0;
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageMachines);
			this.tabControl.Controls.Add(this.tabPageLSMachines);
			this.tabControl.Controls.Add(this.tabPageFixtures);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point( 3, 3);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(286, 267);
			this.tabControl.TabIndex = 0;
			// 
			// tabPageMachines
			// 
			this.tabPageMachines.Location = new System.Drawing.Point(4, 22);
			this.tabPageMachines.Name = "tabPageMachines";
			this.tabPageMachines.Size = new System.Drawing.Size(278, 241);
			this.tabPageMachines.TabIndex = 0;
			this.tabPageMachines.Tag = "Milling_Machines";
			this.tabPageMachines.Text = "Machines";
			this.tabPageMachines.UseVisualStyleBackColor = true;

			// Laser sintering machines
			this.tabPageLSMachines.Name = "tabPageLSMachines";
			this.tabPageLSMachines.TabIndex = 1;
			this.tabPageLSMachines.Tag = "LaserSintering_LSMachines";
			this.tabPageLSMachines.Text = "Laser sintering machines";
			this.tabPageLSMachines.UseVisualStyleBackColor = true;
			// 
			// tabPageFixtures
			// 
			this.tabPageFixtures.Location = new System.Drawing.Point(4, 22);
			this.tabPageFixtures.Name = "tabPageFixtures";
			this.tabPageFixtures.Size = new System.Drawing.Size(278, 241);
			this.tabPageFixtures.TabIndex = 1;
			this.tabPageFixtures.Tag = "Milling_Fixtures";
			this.tabPageFixtures.Text = "Fixtures";
			this.tabPageFixtures.UseVisualStyleBackColor = true;
			// 
			// MachiningSettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.CustomTableLayoutPanel);
			this.Name = "MachiningSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Tag = "Form_Settings_Machining";
			this.Text = "Machining settings";
			this.CustomTableLayoutPanel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
