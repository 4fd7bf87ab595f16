using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using valneVex;
using valneVex.AppLogic;
using valneVex.Components;

using Sylenix.Dental;

namespace qualaRen
{
	/// <summary>
	/// Property grid view showing the information of the selected part.
	/// </summary>
    public class PartInfoPropertyGridView : InfoPropertyGridView
    {
		#region Properties and Fields

		/// <summary>
		/// This is created in InitializeFMDentalPropertyGridView during construction. UpdateGrid
		/// uses it without a null check.
		/// </summary>
		private PropertyGridPanelFMDentalProp propGrid;
        ObjectSelection mSelection;

        // We have registered for processing messages, manage on destruction and change handling from domain model object
        NestedPart mSelectedPart;

        DomainModel mModel;

        // Manage if mouse is pressed, we then should not update
        // messages, since mouse then is probably in scroll operation
        bool isMousePressed;
        /// <summary>
        /// While this is true, UpdateGrid does nothing, so the grid shows the final selection only
        /// after a later UpdateGrid call.
        /// </summary>
        public bool IsMousePressed { set { isMousePressed = value; } }

        // The properties shown in the grid and their change registration
        bool mCurrentPropsFieldChangedRegistered;
        Sylenix.Dental.Properties mCurrentProps;

        // Allows editing of the part information
        bool isEditable = true;

        private IContainer components;

        /// <summary>
        /// The selection of parts.
        /// </summary>
        public ObjectSelection Selection
        {
            get
            {
                return this.mSelection;
            }
            set
            {
                // The grid is rebuilt only when a different selection object is assigned.
                if (this.mSelection != value)
                {
                    if (this.mSelection != null)
                    {
                        this.mSelection.ObjectAdded -= new ObjectAddedHandler(mSelection_ObjectAdded);
                        this.mSelection.ObjectRemoved -= new ObjectRemovedHandler(mSelection_ObjectRemoved);
                        this.mSelection.Cleared -= new ClearedHandler(mSelection_Cleared);
                    }
                    this.mSelection = value;
                    if (this.mSelection != null)
                    {
                        this.mSelection.ObjectAdded += new ObjectAddedHandler(mSelection_ObjectAdded);
                        this.mSelection.ObjectRemoved += new ObjectRemovedHandler(mSelection_ObjectRemoved);
                        this.mSelection.Cleared += new ClearedHandler(mSelection_Cleared);
                    }
                    UpdateGrid();
                }
            }
        }


        #endregion

		#region Construction and Initialization

        /// <summary>
        /// Create the view.
        /// </summary>
        /// <param name="model">The domain model the parts belong to.</param>
        public PartInfoPropertyGridView(Sylenix.Dental.DomainModel model)
        {
            this.mModel = model;

            // Start the event handlers for the base view
            InitializeComponent();
        }

        /// <summary>
        /// Construct the grid view.
        /// </summary>
        private void InitializeFMDentalPropertyGridView()
        {
            // The default read-only property set only seeds the grid; the information set is
            // disposed once the grid holds the properties.
            using (PartInformationSet allparts = new PartInformationSet())
            {
                this.propGrid = new PropertyGridPanelFMDentalProp(
                        allparts.CreateDefaultReadonlyProperties(),
                        mModel, false);

                base.Controls.Add(this.propGrid);
                this.propGrid.Dock = DockStyle.Fill;
                this.propGrid.Margin = new Padding(0);
                base.Margin = new Padding(0);

                // we do not need help overview.
                this.propGrid.EnableHelpRow(false);
            }

            // Check if the part information may be edited
            object editable = AppGlobals.Instance().GetValue("partButtonSetInfoVisible");
            // When the setting is present it must be a bool, or the cast throws. When it is
            // absent, the part stays editable.
            if (editable != null)
                this.isEditable = (bool)editable;

            this.mSmallFactor = valneVex.Globals.StandardControlMarginSize;
            this.mMaxTextWidth = 0;
            // At a scale factor of 1.5 these give 300 and 9 pixels.
            this.maxWidthContent = (int)(200 * mCurrentScaleFactor.Width);
            this.addWidthContent = (int)(6 * mCurrentScaleFactor.Width);
        }

        /// <summary>
        /// Called when an object is added to the selection.
        /// </summary>
        private void mSelection_ObjectAdded(object sender, object obj)
        {
            UpdateGrid();
        }

        /// <summary>
        /// Called when an object is removed from the selection.
        /// </summary>
        private void mSelection_ObjectRemoved(object sender, object obj)
        {
            UpdateGrid();
        }

        /// <summary>
        /// Called when the selection is cleared.
        /// </summary>
        private void mSelection_Cleared(object sender)
        {
            UpdateGrid();
        }

        /// <summary>
        /// Get the total height of the rows.
        /// </summary>
        /// <returns></returns>
        public override int GetRowsTotalHeight()
        {
            if (this.propGrid == null)
                return 0;

            // Only the height of row 0 is returned.
            return this.propGrid.GetRowHeight(0);
        }

        /// <summary>
        /// Adjust the width of the text column.
        /// </summary>
        protected override void AdjustTextColumnWidth()
        {
            if (this.propGrid == null || initializeGrid)
                return;

            this.propGrid.SetColumnWidth();
        }

		/// <summary>
		/// Update the grid with the contents of the information sets.
		/// </summary>
		public void UpdateGrid()
		{
			// Check to see if we are already in the build mode - this avoids recursive problems
			if (!isInBuildMode && !isMousePressed)
			{
				// The flag makes nested calls return at once. Such calls can come from events
				// raised while the grid is being refilled.
				isInBuildMode = true;

				// Reset the key members and unregister for changes  
				this.ClearRows();

                // Make sure the grid is in normal mode before updating readonly flags
                this.propGrid.SetReadOnly(false);

				// The handler on the previously shown part is detached before a new part is
				// chosen.
				if (mSelectedPart != null && mSelectedPart.Messages != null)
				{
					mSelectedPart.FieldChanged -= new Sylenix.Dental.FieldChangedHandler(mSelectedPart_FieldChanged);
					mSelectedPart = null;	 // Value of field has changed
				}

				// Clear the property table
				if (mCurrentProps != null && mCurrentPropsFieldChangedRegistered == true)
					mCurrentProps.FieldChanged -= new FieldChangedHandler(PartInfoProperties_FieldChanged);
				// The flag records whether the handler is attached, so it is only removed when it
				// was added.
				mCurrentPropsFieldChangedRegistered = false;
				mCurrentProps = null;

                // Create a property object
                if (mSelection != null && mSelection.GetObjects().Length == 1)
				{
                    // Details appear only for exactly one selected object that is a NestedPart.
                    // Zero, several, or other objects fall through to the read-only defaults
                    // below.
                    mSelectedPart = mSelection.GetObjects()[0] as NestedPart;

					if (mSelectedPart != null && mSelectedPart.Part != null)
					{
                        // Lock the object for editing when running to avoid 
                        // edit conflicts and other soft inconsistent build trees.
                        bool lockObj = mSelectedPart.ProcessStatus == ProcessStatus.CpsRunning || !isEditable;
                        // A running process, or the application-wide setting, makes the grid
                        // read-only.
                        this.propGrid.SetReadOnly(lockObj);

						// Changes to the part's strategy, lock or status fields rebuild the grid;
						// see mSelectedPart_FieldChanged.
						mSelectedPart.FieldChanged += new Sylenix.Dental.FieldChangedHandler(mSelectedPart_FieldChanged);

						PartInformation[] partInformation = null;
						
						// Read all the header properties
						using (PartInformationSet p = new PartInformationSet())
						{
							// Create all the properties
							mCurrentProps = p.CreateDefaultPropertyObject();

							// Get the header information
							partInformation = p.GetAll();
						}

						// Get the part properties
						Sylenix.Dental.Properties partProperties = mSelectedPart.Part.UserProperties;

						if (mCurrentProps != null && partProperties != null && partInformation != null)
						{
							// Set the values in the property object
							for (int i = 0; i < partInformation.Length; ++i)
							{
                                // Hidden entries are skipped. Lookups use lower-case names.
                                if (!partInformation[i].Hidden)
								{
                                    // Let defaults be set by property grid., hence we check this provider equal null 
                                    // and test against all information properties
                                    object val = partProperties.GetValue(partInformation[i].Name.ToLower());
                                    // A null value is skipped so the grid keeps its default for
                                    // that entry.
                                    if (val != null)
									mCurrentProps.SetValue(partInformation[i].Name.ToLower(), val);
								}
							}

                            // Set the height - this is part of the part domain
                            // object since it is a property of the db model
							string height = MultiLanguageUtil.FormatDecimalNumber(
                                mSelectedPart.RequiredHeight, Globals.NrDecimalDigits()) +
                                " " + MultiLanguageUtil.TranslateStringID("Math_Millimeter_Short", "mm");

							mCurrentProps.SetValue("partheight", height);
							
							string folder = mSelectedPart.Part.ModelPath;
							mCurrentProps.SetValue("partfolder", folder);

                            string templateName = "";
                            if (this.mSelectedPart != null && this.mSelectedPart.MillStrategy != null)
                            {
                                if (this.mSelectedPart.MillStrategy.BaseProfile != null)
                                {
                                    // A strategy that differs from its base profile is shown with
                                    // the translated "modified" suffix.
                                    if (this.mSelectedPart.MillStrategy.IsEqualToBaseProfile())
                                    {
                                        templateName = this.mSelectedPart.MillStrategy.BaseProfile.Name;
                                    }
                                    else
                                    {
                                        templateName = this.mSelectedPart.MillStrategy.BaseProfile.Name + " " +
                                            MultiLanguageUtil.TranslateStringID("Milling_Template_Modified", "( modified )");
                                    }
                                }
                                else
                                {
                                    // A strategy without a base profile shows the translated "No
                                    // name". No strategy shows an empty text.
                                    templateName = MultiLanguageUtil.TranslateStringID("General_NoName", "No name");
                                }
                            }
                            else
                                templateName = "";

                            mCurrentProps.SetValue("parttemplate", templateName);

                            // The write-back handler is attached only after all values are filled,
                            // so filling cannot be taken for user edits.
                            mCurrentProps.FieldChanged +=new FieldChangedHandler(PartInfoProperties_FieldChanged);
                            mCurrentPropsFieldChangedRegistered = true;
						}

					}
				}

                // check if property is still null, we then need to create a default
                if (mCurrentProps == null)
                {
                    // Create all the properties and hook into event handlers
                    using (PartInformationSet p = new PartInformationSet())
                    {
                        // With nothing to show, the grid gets fresh read-only defaults so no stale
                        // values remain.
                        mCurrentProps = p.CreateDefaultReadonlyProperties();
                    }
                }


				this.propGrid.SetProperties(mCurrentProps);
				isInBuildMode = false;
			}
		}

		/// <summary>
		/// Event handler for a property change
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		private void PartInfoProperties_FieldChanged(object p1, string p2)
		{
			// This writes a single grid edit back into the part's user properties. A null value
			// means nothing to store.
			if (p1 == null || p2 == string.Empty || mSelectedPart == null ||
				mSelectedPart.Part == null || mSelectedPart.Part.UserProperties == null)
				return;

			// Make sure we can cast to Sylenix.Dental.Properties from p1
			Sylenix.Dental.Properties tempv = p1 as Sylenix.Dental.Properties;

			if (tempv == null)
				return;

			// Get the value
			object result = tempv.GetValue(p2);

			if (result == null)	// Check to see if anything was actually changed
				return;	

			// The part's own FieldChanged handler rebuilds only for the fields listed there, so
			// storing a user property does not rebuild the grid.
			mSelectedPart.Part.UserProperties.SetValue(p2, result);
		}

        /// <summary>
        /// Called from below if field is detected as changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fieldname"></param>
        protected void mSelectedPart_FieldChanged(object sender, string fieldname)
        {
            // Check for the relevant fields
            if (fieldname == "millstrategy" || fieldname == "userlocked" ||
                fieldname == "systemlocked" || fieldname == "processstatus")
            {
                // These fields change the template text or the read-only state, so the grid must
                // be rebuilt.
                this.UpdateGrid();
            }
        }

		/// <summary>
		/// Save the changes.
		/// </summary>
		protected override void SaveInfoProperties()
		{
			// We don't need to change any properties here, since we'll do that when we get an event from the property table
			Sylenix.Dental.Properties tempObj = null;

            if (mSelection != null && mSelection.GetObjects().Length == 1)
			{
                mSelectedPart = mSelection.GetObjects()[0] as NestedPart;
				if (mSelectedPart != null && mSelectedPart.Part != null)
					tempObj = mSelectedPart.Part.UserProperties;
			}

			// Perform the actual copy
			if (tempObj != null)
			{
                // Get all properties from the properties object
		 		string[] props = tempObj.GetProperties();
				
				// Make sure we got anything
                if (props != null && props.Length > 0)
                {
					//For all values in the list, do:
                    foreach (string item in props)
                    {
						if (item == null)
							continue;

						// Get the label and convert to lower case
						string label = MultiLanguageUtil.TranslateStringID(item).ToLower();

                        // Get the property
						Sylenix.Dental.PropertyInfo pi = tempObj.GetInfo(label);

						if (pi !=  null && !pi.IsDisabled && !pi.IsConstant)
                        {
                            // get label and change to lowercase
                            MultiLanguageUtil.TranslateStringID(pi.Label.GetString()).ToLower();
						}
                    }
                }
            }
        }
        
		#endregion

        #region Dispose Code (IDisposable pattern)

        /// <summary>
        /// Destructor.
        /// </summary>
        ~PartInfoPropertyGridView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Public dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose process.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposal runs once, whether it comes from Dispose or the finalizer.
            if (this.mHasBeenDisposed)
                return;

            if (disposing)
            {
                // Dispose unmanaged resources
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // Dispose managed resources
                if (mSelection != null)
                {
                    // Detaching stops the selection, the property table and the part from calling
                    // into this view after disposal.
                    mSelection.ObjectAdded -= new ObjectAddedHandler(mSelection_ObjectAdded);
                    mSelection.ObjectRemoved -= new ObjectRemovedHandler(mSelection_ObjectRemoved);
                    mSelection.Cleared -= new ClearedHandler(mSelection_Cleared);
                }

                if (mCurrentProps != null && this.mCurrentPropsFieldChangedRegistered)
                {
                    mCurrentProps.FieldChanged -= new FieldChangedHandler(PartInfoProperties_FieldChanged);
                }

                if (this.mSelectedPart != null)
                {
                    // Dispose managed resources
                    mSelectedPart.FieldChanged -= new Sylenix.Dental.FieldChangedHandler(mSelectedPart_FieldChanged);
                }
            }

            this.mHasBeenDisposed = true;

            // Call our parent
            base.Dispose(disposing);
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            InitializeFMDentalPropertyGridView();
            base.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
