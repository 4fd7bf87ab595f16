/*
 * Shows one milling strategy panel in its own dialog. InitializeComponent builds the panel from
 * the model and 3D view saved by the constructor, so those fields must be set first. The
 * constructor sizes the form from the panel's basis size plus frame borders and caption. Load
 * raises the minimum height to fit the panel. The panel's close request closes the form,
 * FormClosing calls CloseDown, and Dispose unhooks and disposes the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valneVex;
using valneVex.Settings.Panels;
using qualaRen.Settings.Panels;
using Sylenix.Dental;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Graphics;


namespace qualaRen.Settings.Dialogs
{
	public class MillStrategySettingsDialog : Form
	{
		#region Global variables
		MillStrategySettingsPanel millStrategyPanel;
		DomainModel mModel;
		ModelView3D mModelView;

		bool mHasBeenDisposed;
		#endregion

		#region Constructor(s) & Destructor and Dispose

		public MillStrategySettingsDialog(DomainModel model, ModelView3D modelView)
		{
			// Must come before InitializeComponent, which creates the panel from these two fields.
			this.mModel = model;
			this.mModelView = modelView;
			Font = SystemFonts.MessageBoxFont;
			
			InitializeComponent();
			MultiLanguageUtil.TranslateCtrl(this);
			
			millStrategyPanel.CloseDialogEvent += Close;

			// Set size
			this.Load += MillStrategySettingsDialog_Load;
			// For example, a 500x300 basis size with 4-pixel borders and a 23-pixel caption gives
			// a 508x331 form.
			this.Size = new Size(millStrategyPanel.BasisPanelSize.Width + SystemInformation.FrameBorderSize.Width * 2,
				millStrategyPanel.BasisPanelSize.Height + SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2);
		}

		private void InitializePanelControls()
		{
			millStrategyPanel = new MillStrategySettingsPanel(this.mModel, this.mModelView);
			CustomTableLayoutPanel.Controls.Add(millStrategyPanel);
			millStrategyPanel.Margin = new Padding(2);
			millStrategyPanel.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Only the height is limited: caption plus both borders plus the panel's minimum height;
		/// the minimum width is kept.
		/// </summary>
		void MillStrategySettingsDialog_Load(object sender, EventArgs e)
		{
			// The margin to the caption bar
			int minH = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height * 2;
			// The margin to the panels
			minH += millStrategyPanel.GetMinimumHeight();
			this.MinimumSize = new Size(this.MinimumSize.Width,	minH);
		}
		#endregion

		#region ShowDialog

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
		#endregion

		#region Dispose etc.

		~MillStrategySettingsDialog()
		{
			Dispose(false);
		}

		// Implement IDisposable.
		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void MillStrategySettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (millStrategyPanel != null) 
				millStrategyPanel.CloseDown();
		}

		/// <summary>
		/// Close is unhooked before the panel is disposed, and the field is nulled so a repeated
		/// call skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.mHasBeenDisposed)
			{
				if (disposing)
				{
					if (components != null) components.Dispose();

					if (this.millStrategyPanel != null)
					{
						this.millStrategyPanel.CloseDialogEvent -= Close;
						this.millStrategyPanel.Dispose();
						this.millStrategyPanel = null;
					}
				}
			}
			this.mHasBeenDisposed = true;
			base.Dispose(disposing);
		}
		#endregion

		#region Designer code

		// Required designer variable.
		System.ComponentModel.IContainer components;
		CustomTableLayoutPanel CustomTableLayoutPanel;


		private void InitializeComponent()
		{
			this.CustomTableLayoutPanel = new valneVex.Components.CustomTableLayoutPanel();
			this.SuspendLayout();
			// 
			// CustomTableLayoutPanel
			// 
			this.CustomTableLayoutPanel.ColumnCount = 1;
			this.CustomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CustomTableLayoutPanel.Name = "CustomTableLayoutPanel";
			this.CustomTableLayoutPanel.RowCount = 1;
			this.CustomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.CustomTableLayoutPanel.TabIndex = 0;
			this.InitializePanelControls();
			// 
			// MillStrategySettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CustomTableLayoutPanel);
			this.Name = "MillStrategySettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Tag = "Form_Settings_MillStrategyProf";
			this.Text = "Milling strategy profiles";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(
				this.MillStrategySettingsDialog_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
