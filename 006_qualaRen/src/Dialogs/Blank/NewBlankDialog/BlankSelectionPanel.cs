/*
 * Provides a base panel for choosing a blank: a two-column table holding label rows 0 to 3 and a
 * BlankScalingPanel in row 4. Derived classes can override InitializePanelControls, the Load
 * handler and DisplayScalingInput. A caller can also supply an external scaling panel through the
 * BlankScalingPanel property. When it does, the built-in panel is removed, row 4 collapses, and
 * GetPanelHeight stops counting the built-in panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using fmIPC;
using Sylenix.Dental;
using valneVex;
using valneVex.AppLogic;
using valneVex.Components;
using landaRex;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
	public class BlankSelectionPanel : UserControl
	{
		public delegate void BlankTypeChangedEventHandler();

		public event BlankTypeChangedEventHandler BlankTypeChangedEvent;

		protected DomainModel mModel;

        protected BlankScalingPanel blankScalingPanel;
        /// <summary>
        /// Once set, this external panel takes precedence over blankScalingPanel in the
        /// BlankScalingPanel getter.
        /// </summary>
        protected BlankScalingPanel blankScalingPanelExternal;

		private bool mHasBeenDisposed = false;

		private System.ComponentModel.IContainer components;
		protected CustomTableLayoutPanel CustomTableLayoutPanelBlank;
		protected Label labelBlankType;
		protected Label labelScriptID;
		protected Label labelBlankID;
		protected Label labelBlankTypeExt;

		public BlankSelectionPanel( DomainModel model)
		{
			mModel = model;
			Font = System.Drawing.SystemFonts.MessageBoxFont;
			InitializeComponent();
			Globals.SetLabelFont( this);
		}

		/// <summary>
		/// Runs from InitializeComponent during construction, so overrides run before any derived
		/// constructor body and cannot rely on fields set there. The base version places the
		/// built-in scaling panel in row 4, spanning both columns, and subscribes the Load handler.
		/// </summary>
		protected virtual void InitializePanelControls()
		{
			blankScalingPanel = new BlankScalingPanel();
			blankScalingPanel.Name = "BlankScalingPanel";
			blankScalingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			CustomTableLayoutPanelBlank.Controls.Add(blankScalingPanel, 0, 4);
			CustomTableLayoutPanelBlank.SetColumnSpan(blankScalingPanel, 2);

			Load += new EventHandler( BlankSelectionPanel_Load);
		}

		public BlankScalingPanel BlankScalingPanel
		{
			get
			{
				if ( blankScalingPanelExternal != null)
					return blankScalingPanelExternal;
				else
					return blankScalingPanel;
			}
			// Assigning a panel collapses row 4 to zero height and takes the built-in panel out of
			// the table, so the external panel must be hosted elsewhere.
			set
			{
				blankScalingPanelExternal = value;
                ControlUtil.SetTableRowVisibility(CustomTableLayoutPanelBlank, 4, 0.0f, false);
                if (blankScalingPanel != null)
                    CustomTableLayoutPanelBlank.Controls.Remove(blankScalingPanel);
            }
		}

		protected virtual void BlankSelectionPanel_Load(object sender, EventArgs e) { }

		/// <summary>
		/// Raises BlankTypeChangedEvent only when it has at least one subscriber.
		/// </summary>
		protected void BlankTypeChanged()
		{
			if ( BlankTypeChangedEvent != null)
				BlankTypeChangedEvent();
		}

		protected virtual bool DisplayScalingInput
		{
			get { return (true); }
		}

		#region dispose
		/// <summary>
		/// The built-in scaling panel's height is added only while it is still in use, that is,
		/// when no external panel has been assigned.
		/// </summary>
		public int GetPanelHeight()
		{
			int h = (int)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelBlank);

			if (blankScalingPanel != null && blankScalingPanelExternal == null)
				h += blankScalingPanel.GetPanelHeight();

			return h;
		}

		~BlankSelectionPanel()
		{
			Dispose(false);
		}

		public new void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize( this);
		}

		/// <summary>
		/// mHasBeenDisposed makes repeated calls return early. The finalizer passes false, so
		/// components are disposed only on the explicit path.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if (mHasBeenDisposed)
				return;

			if( disposing && ( components != null))
				components.Dispose();

			mHasBeenDisposed = true;

			base.Dispose( disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// InitializePanelControls is called after the labels are set up but before the table is
		/// added to the control, so derived classes can add their own controls to the table at that
		/// point.
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomTableLayoutPanelBlank = new CustomTableLayoutPanel();
			this.labelBlankType = new Label();
			this.labelScriptID = new Label();
			this.labelBlankID = new Label();
			this.labelBlankTypeExt = new Label();
			this.CustomTableLayoutPanelBlank.SuspendLayout();
			this.SuspendLayout();
			// 
			// CustomTableLayoutPanelBlank
			// 
			this.CustomTableLayoutPanelBlank.ColumnCount = 2;
			this.CustomTableLayoutPanelBlank.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
			this.CustomTableLayoutPanelBlank.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelBlank.Controls.Add(this.labelBlankType, 0, 0);
			this.CustomTableLayoutPanelBlank.Controls.Add(this.labelScriptID, 0, 1);
			this.CustomTableLayoutPanelBlank.Controls.Add(this.labelBlankID, 0, 2);
			this.CustomTableLayoutPanelBlank.Controls.Add(this.labelBlankTypeExt, 0, 3);
			this.CustomTableLayoutPanelBlank.Dock = DockStyle.Fill;
			this.CustomTableLayoutPanelBlank.Location = new Point(0, 0);
			this.CustomTableLayoutPanelBlank.Name = "CustomTableLayoutPanelBlank";
			this.CustomTableLayoutPanelBlank.RowCount = 5;
			this.CustomTableLayoutPanelBlank.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelBlank.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelBlank.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelBlank.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.CustomTableLayoutPanelBlank.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.CustomTableLayoutPanelBlank.TabIndex = 1;
			// 
			// labelBlankType
			// 
			this.labelBlankType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelBlankType.AutoSize = true;
			this.labelBlankType.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelBlankType.Location = new Point(3, 9);
			this.labelBlankType.Name = "labelBlankType";
			this.labelBlankType.Size = new Size(134, 13);
			this.labelBlankType.TabIndex = 1;
			this.labelBlankType.Tag = "General_Type";
			this.labelBlankType.Text = "Type";
			// 
			// labelScriptID
			// 
			this.labelScriptID.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelScriptID.AutoSize = true;
			this.labelScriptID.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelScriptID.Name = "labelScriptID";
			this.labelScriptID.TabIndex = 0;
			this.labelScriptID.Tag = "Form_Dialog_NewBlank_CaseID_Input";
			this.labelScriptID.Text = "Case ID";
			// 
			// labelBlankID
			// 
			this.labelBlankID.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelBlankID.AutoSize = true;
			this.labelBlankID.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelBlankID.Location = new Point(3, 41);
			this.labelBlankID.Name = "labelBlankID";
			this.labelBlankID.Size = new Size(134, 13);
			this.labelBlankID.TabIndex = 12;
			this.labelBlankID.Tag = "Form_Dialog_NewBlank_BlankID_Input";
			this.labelBlankID.Text = "Blank ID";
			// 
			// labelBlankTypeExt
			// 
			this.labelBlankTypeExt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.labelBlankTypeExt.AutoSize = true;
			this.labelBlankTypeExt.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.labelBlankTypeExt.Location = new Point(3, 9);
			this.labelBlankTypeExt.Name = "labelBlankTypeExt";
			this.labelBlankTypeExt.Size = new Size(134, 13);
			this.labelBlankTypeExt.TabIndex = 1;
			this.labelBlankTypeExt.Tag = "General_Type";
			this.labelBlankTypeExt.Text = "Type";

			InitializePanelControls();
			// 
			// BlankSelectionPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.CustomTableLayoutPanelBlank);
			this.Name = "BlankSelectionPanel";
			this.Size = new Size(340, 144);
			this.CustomTableLayoutPanelBlank.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
