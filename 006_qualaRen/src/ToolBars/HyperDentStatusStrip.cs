/*
 * Builds a status strip with progress and information indicators on the left and two application
 * buttons on the right: save and close, and close without saving. Whether each button appears
 * comes from AppGlobals settings. The constructor creates the buttons, configures them, fills the
 * strip and then sizes the images, in that order. Once a DomainModel is assigned, the strip
 * listens to the model's add and remove events and to field changes on each nested part. Any of
 * these events re-runs SetRestrictions, which decides whether save and close is enabled.
 * SetEnabled lets the host switch both buttons, and Dispose detaches the handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;

using landaRex;
using valneVex;
using valneVex.Toolbars;
using Color = System.Drawing.Color;

namespace qualaRen.ToolBars
{	
	// HyperDentStatusStrip
	public class HyperDentStatusStrip : InterfaceBaseStatusStrip
	{
		#region Fields

		/// <summary>
		/// Created in the constructor before InitializeToolStripButtons runs, so every later method
		/// can assume both buttons exist even if they never reach the strip.
		/// </summary>
		protected ToolStripButton mToolStripButtonAppSaveAndClose;
		protected ToolStripButton mToolStripButtonAppCloseWithoutSave;

		/// <summary>
		/// Source of the parts and blank that SetRestrictions inspects; it stays null until the
		/// Model setter runs.
		/// </summary>
		private DomainModel mModel;

		/// <summary>
		/// Remembers the last SetEnabled value so that a model or part event cannot turn save and
		/// close back on while the host has disabled the buttons.
		/// </summary>
		private bool mButtonsEnabled = true;

		private System.ComponentModel.IContainer components;

		#endregion

		#region Properties

		public DomainModel Model
		{
			get
			{
				return this.mModel;
			}
			// Assigning a new model moves the add and remove subscriptions to it and hooks every
			// current part, then recomputes the button state at once so it matches the model's
			// existing lock state.
			set
			{
				// Cleanup previous model
				if(this.mModel!=null)
				{
					this.mModel.ObjectAdded -= new ObjectAddedHandler(this.mModel_ObjectAdded);
					this.mModel.ObjectRemoved -= new ObjectRemovedHandler(this.mModel_ObjectRemoved);

					this.mModel = null;
				}

				this.mModel = value;

				// The value is used without a null check, so the setter expects a real model.
				this.mModel.ObjectAdded += new ObjectAddedHandler(this.mModel_ObjectAdded);
				this.mModel.ObjectRemoved += new ObjectRemovedHandler(this.mModel_ObjectRemoved);

				// Register on all parts for fieldchanged
				// (used for determine button enabled/disabled
				//  in case the part is locked)
				NestedPart[] parts = this.mModel.GetParts() as NestedPart[];
				if(parts != null && parts.Length > 0)
				{
					foreach(NestedPart part in parts)
					{
						part.FieldChanged += new FieldChangedHandler(this.nestedPart_FieldChanged);
					}
				}

				// Look in the model for preset restrictions
				this.SetRestrictions();
			}
		}
	
		#endregion

		#region Constructor
		
		/// <summary>
		/// InitializeToolStripButtons must come before BuildToolStrip and SetImageScalingSize,
		/// because those two read the configured buttons and their images.
		/// </summary>
		public HyperDentStatusStrip()
		{
			this.InitializeComponent();

			this.mToolStripButtonAppSaveAndClose = new ToolStripButton();
			this.mToolStripButtonAppCloseWithoutSave = new ToolStripButton();

			this.InitializeToolStripButtons();
			this.BuildToolStrip();
			this.SetImageScalingSize();
		}

		#endregion

		#region Initializing

		/// <summary>
		/// The visibility checks hide a button only when its setting exists and is false; a missing
		/// setting leaves Visible untouched.
		/// </summary>
		private void InitializeToolStripButtons()
		{
			// Button "SaveAndClose"
			{
				this.mToolStripButtonAppSaveAndClose.DisplayStyle = ToolStripItemDisplayStyle.Image;

				// Loads the image through a relative config path; the transparent colour below
				// makes magenta pixels in it show as background.
				this.mToolStripButtonAppSaveAndClose.Image = PathUtil.GetBitmap(
					"..\\..\\config\\Images\\",
					Globals.imageButtonAppSaveAndClose, false);
	
				this.mToolStripButtonAppSaveAndClose.ImageTransparentColor = Color.Magenta;
				this.mToolStripButtonAppSaveAndClose.ToolTipText = "Save and close hyperDENT";
				this.mToolStripButtonAppSaveAndClose.Tag = "Form_HyperDent_SaveAndClose";
				this.mToolStripButtonAppSaveAndClose.Click += new EventHandler(this.mToolStripButtonAppSaveAndClose_Click);

				// Set visibility
				if(AppGlobals.Instance().GetValue("statusSaveAndCloseButtonVisible") != null
					&& !(bool)AppGlobals.Instance().GetValue("statusSaveAndCloseButtonVisible"))
				{
					this.mToolStripButtonAppSaveAndClose.Visible = false;
				}
			}

			// Button "CloseWithoutSave"
			{
				this.mToolStripButtonAppCloseWithoutSave.DisplayStyle = ToolStripItemDisplayStyle.Image;

				this.mToolStripButtonAppCloseWithoutSave.Image = PathUtil.GetBitmap(
					"..\\..\\config\\Images\\",
					Globals.imageButtonAppCloseWithoutSave, false);
	
				this.mToolStripButtonAppCloseWithoutSave.ImageTransparentColor = Color.Magenta;
				this.mToolStripButtonAppCloseWithoutSave.ToolTipText = "Close hyperDENT without saving";
				this.mToolStripButtonAppCloseWithoutSave.Tag = "Form_HyperDent_CloseWithoutSave";
				this.mToolStripButtonAppCloseWithoutSave.Click += new EventHandler(this.mToolStripButtonAppCloseWithoutSave_Click);

				// Set visibility
				if(AppGlobals.Instance().GetValue("statusCloseWithoutSaveButtonVisible") != null
                    && !(bool)AppGlobals.Instance().GetValue("statusCloseWithoutSaveButtonVisible"))
				{
					this.mToolStripButtonAppCloseWithoutSave.Visible = false;
				}
			}
		}

		#endregion

		#region Build UI

		/// <summary>
		/// Rebuilds the strip from scratch, so calling it again does not duplicate items.
		/// </summary>
		private void BuildToolStrip()
		{
			// Make sure it's empty
			this.mStatusStrip.Items.Clear();

			// Indicators to left
			this.mStatusStrip.Items.Add(this.mToolStripProgressBar);
			this.mStatusStrip.Items.Add(this.mLabelEmptySpace);
            // Each optional item is added only when its setting exists and is true, so a missing
            // key means the item is left out.
            if (AppGlobals.Instance().GetValue("showInfoBottomStatusBar") != null
                && (bool)AppGlobals.Instance().GetValue("showInfoBottomStatusBar"))
            {
                this.mStatusStrip.Items.Add(this.mToolStripInformation);
            }
            if (AppGlobals.Instance().GetValue("showViewVectorBottomStatusBar") != null
                && (bool)AppGlobals.Instance().GetValue("showViewVectorBottomStatusBar"))
            {
                this.mStatusStrip.Items.Add(this.mToolStripViewVector);
            }

			// Buttons to right
			if(AppGlobals.Instance().GetValue("statusCloseWithoutSaveButtonVisible") != null
                && (bool)AppGlobals.Instance().GetValue("statusCloseWithoutSaveButtonVisible"))
			{
				this.mStatusStrip.Items.Add(this.mToolStripButtonAppCloseWithoutSave);
			}
			if(AppGlobals.Instance().GetValue("statusSaveAndCloseButtonVisible") != null
				&& (bool)AppGlobals.Instance().GetValue("statusSaveAndCloseButtonVisible"))
			{
				this.mStatusStrip.Items.Add(this.mToolStripButtonAppSaveAndClose);
			}
		}

		/// <summary>
		/// Sets the strip's ImageScalingSize to the largest image width and height among its
		/// buttons; with 16x16 and 24x20 images the result is 24x20, and with no buttons it is 0x0.
		/// </summary>
		private void SetImageScalingSize()
		{
			int maxWidth = 0;
			int maxHeight = 0;

			// Traverse all the buttons and find max with and height.
			ToolStripButton button = null;
			foreach(object item in this.mStatusStrip.Items)
			{
				// The exact type comparison counts only plain ToolStripButton items; subclasses
				// and other item kinds are skipped.
				if(item.GetType() == typeof(ToolStripButton))
				{
					button = (ToolStripButton)item;

					if(button.Image.Size.Width > maxWidth)
					{
						maxWidth = button.Image.Size.Width;
					}
					if(button.Image.Size.Height > maxHeight)
					{
						maxHeight = button.Image.Size.Height;
					}

				}
			}

			this.mStatusStrip.ImageScalingSize = new Size(maxWidth, maxHeight);
		}

		#endregion

		#region Events

		/// <summary>
		/// Saving happens before the exit call so the model is written before the application form
		/// shuts down.
		/// </summary>
		protected virtual void mToolStripButtonAppSaveAndClose_Click(object sender, EventArgs e)
		{
			fmHyperDentForm appForm = Globals.GetApplicationForm() as fmHyperDentForm;

			// Safeguard
			if(appForm == null)
			{
				return;
			}

			// First save the model
			appForm.SaveModel();

			// Then close like the "CancelCalc"
			appForm.CancelCalcAndExit();
        }

		protected virtual void mToolStripButtonAppCloseWithoutSave_Click(object sender, EventArgs e)
		{
			fmHyperDentForm appForm = Globals.GetApplicationForm() as fmHyperDentForm;

			// Safeguard
			if(appForm == null)
			{
				return;
			}

			appForm.Close();
		}

		/// <summary>
		/// Only NestedPart objects are hooked; anything else added to the model is ignored and
		/// causes no recomputation.
		/// </summary>
		private void mModel_ObjectAdded(object sender, object obj)
		{
			NestedPart part = obj as NestedPart;
			if(part == null)
			{
				return;
			}

			part.FieldChanged += new FieldChangedHandler(this.nestedPart_FieldChanged);

			this.SetRestrictions();
		}

		private void mModel_ObjectRemoved(object sender, object obj)
		{
			NestedPart part = obj as NestedPart;
			if(part == null)
			{
				return;
			}

			part.FieldChanged -= new FieldChangedHandler(this.nestedPart_FieldChanged);

			this.SetRestrictions();
		}

		/// <summary>
		/// Only these four field names affect locking or data state, so other field changes do not
		/// trigger a recomputation.
		/// </summary>
		private void nestedPart_FieldChanged(object sender, string fieldname)
		{
			if(fieldname == "processstatus" || fieldname == "toolpathsexist"
				|| fieldname == "userlocked" || fieldname == "systemlocked")
			{
				this.SetRestrictions();	
			}
		}
		
		#endregion

		#region Methods

		/// <summary>
		/// Save and close is disabled when the model has no blank or when any part reports a system
		/// lock; otherwise it follows mButtonsEnabled. Close without save is never touched here,
		/// and the method reads Model directly, so it expects a model to be assigned.
		/// </summary>
		private void SetRestrictions()
		{
			// Assume not system locked
			bool systemLocked = false;

			NestedPart[] parts = this.Model.GetParts() as NestedPart[];

			// Safeguard	
			if(parts != null)
			{
				foreach(NestedPart part in parts)
				{
					if(part.GetSystemLocked()) // Only one part needs to be locked
					{
						systemLocked = true;
						break;
					}
				}
			}

			// Safeguard
			if(this.Model.GetBlank() == null) // No blank = no data
			{
				// Disable!
				this.mToolStripButtonAppSaveAndClose.Enabled = false;
			}
			else
			{
				// The SaveAndClose button can be disabled in the Main UI
				if(systemLocked)
				{
					this.mToolStripButtonAppSaveAndClose.Enabled = false;
				}
				else
				{
					this.mToolStripButtonAppSaveAndClose.Enabled = this.mButtonsEnabled;
				}
			}

			this.Invalidate();
		}

        /// <summary>
        /// Passing false disables both buttons and skips restrictions; passing true enables both,
        /// then SetRestrictions may disable save and close again if a part is locked or there is no
        /// blank.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            this.mButtonsEnabled = enabled;
            this.mToolStripButtonAppSaveAndClose.Enabled = enabled;
            this.mToolStripButtonAppCloseWithoutSave.Enabled = enabled;

            if(enabled)
            {
                SetRestrictions();
            }
        }

		#endregion

		#region Dispose

		/// <summary>
		/// mHasBeenDisposed makes repeated Dispose calls return early, and it is set only after the
		/// base class has finished disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.mHasBeenDisposed) 
			{
				return;
			}

			if( disposing ) 
			{
				if(components != null) 
				{
					components.Dispose();
				}

				// Unregistrate from Model
				if(this.mModel != null)
				{
					// Part handlers are removed before the model handlers so that nothing can call
					// back into this strip once mModel is cleared.
					NestedPart[] parts = this.mModel.GetParts() as NestedPart[];
					if(parts != null && parts.Length > 0)
					{
						foreach(NestedPart part in parts)
						{
							if(part != null)
							{
								part.FieldChanged -= new FieldChangedHandler(this.nestedPart_FieldChanged);
							}
						}
					}

					this.mModel.ObjectAdded -= new ObjectAddedHandler(this.mModel_ObjectAdded);
					this.mModel.ObjectRemoved -= new ObjectRemovedHandler(this.mModel_ObjectRemoved);

					this.mModel = null;
				}
			}

			base.Dispose( disposing );

			this.mHasBeenDisposed = true;
		}

		#endregion
	
		#region Methods
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}
}
