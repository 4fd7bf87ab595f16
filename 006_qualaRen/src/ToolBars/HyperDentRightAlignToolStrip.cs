using System;
using System.Windows.Forms;
using Sylenix.Dental;
using landaRex;
using valneVex.AppLogic;
using System.Drawing;
using valneVex.Toolbars;
using Color = System.Drawing.Color;

namespace qualaRen.ToolBars
{
    /// <summary>
    /// Right align tool strip
    /// </summary>
    public class HyperDentRightAlignToolStrip : InterfaceBaseRightAlignToolStrip
    {
        private ToolStripButton mToolStripButtonAppSaveAndClose, mToolStripButtonAppCloseWithoutSave;
        private DomainModel mModel;


        public new DomainModel Model
        {
            get
            {
                return this.mModel;
            }
            set
            {
                // clean bindings to old domain model
                if (this.mModel != null)
                {
                    // Handlers are detached from the previous model so it no longer updates this
                    // strip. Field handlers on its parts remain attached.
                    this.mModel.ObjectAdded -= mModel_ObjectAdded;
                    this.mModel.ObjectRemoved -= mModel_ObjectRemoved;
                    this.mModel = null;
                }

                // A null value throws on the subscription below. Assigning the same model twice
                // subscribes its handlers twice.
                this.mModel = value;

                // start listening to model
                this.mModel.ObjectAdded += new ObjectAddedHandler(mModel_ObjectAdded);
                this.mModel.ObjectRemoved += new ObjectRemovedHandler(mModel_ObjectRemoved);

                // start listening to nested parts
                NestedPart[] nestedParts = this.mModel.GetParts();
                if (nestedParts != null && nestedParts.Length > 0)
                {
                    foreach (NestedPart nestedPart in nestedParts)
                    {
                        nestedPart.FieldChanged += new FieldChangedHandler(nestedPart_FieldChanged);
                    }
                }

                // update toolbar buttons
                this.SetRestrictions();
            }
        }


        /// <summary>
        /// construct;
        /// </summary>
        public HyperDentRightAlignToolStrip()
        {
            mToolStripButtonAppSaveAndClose = new ToolStripButton();
            mToolStripButtonAppCloseWithoutSave = new ToolStripButton();

            mToolStripButtonAppSaveAndClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonAppSaveAndClose.Image = landaRex.PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonAppSaveAndClose, false);
            mToolStripButtonAppSaveAndClose.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            mToolStripButtonAppSaveAndClose.ImageTransparentColor = Color.Magenta;
            mToolStripButtonAppSaveAndClose.ToolTipText = "Save and close hyperDENT";
            mToolStripButtonAppSaveAndClose.Tag = "Form_HyperDent_SaveAndClose";
            mToolStripButtonAppSaveAndClose.Click += new EventHandler(mToolStripButtonAppSaveAndClose_Click);

            mToolStripButtonAppCloseWithoutSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            mToolStripButtonAppCloseWithoutSave.Image = landaRex.PathUtil.GetBitmap(@"..\..\config\Images\", Globals.imageButtonAppCloseWithoutSave, false);
            mToolStripButtonAppCloseWithoutSave.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            mToolStripButtonAppCloseWithoutSave.ImageTransparentColor = Color.Magenta;
            mToolStripButtonAppCloseWithoutSave.ToolTipText = "Close hyperDENT without saving";
            mToolStripButtonAppCloseWithoutSave.Tag = "Form_HyperDent_CloseWithoutSave";
            mToolStripButtonAppCloseWithoutSave.Click += new EventHandler(mToolStripButtonAppCloseWithoutSave_Click);

            // The buttons are added close-without-save first, then save-and-close. This order
            // decides their placement in the strip.
            base.AddToolStripButton(mToolStripButtonAppCloseWithoutSave);
            base.AddToolStripButton(mToolStripButtonAppSaveAndClose);

            UIToolBuilder.SetImageScalingSize(this);
            // The Tag values serve as translation string IDs. The English tooltip texts are
            // defaults that the translation may replace.
            MultiLanguageUtil.TranslateCtrl(this);
        }


        /// <summary>
        /// Save and exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void mToolStripButtonAppSaveAndClose_Click(object sender, EventArgs e)
        {
            // save the model
            fmHyperDentForm appForm = Globals.GetApplicationForm();
            if (appForm == null)
                return;

            // The model is saved before CancelCalcAndExit, so the save completes before any
            // running calculation is cancelled and the app exits.
            appForm.SaveModel();
            appForm.CancelCalcAndExit();
        }


        /// <summary>
        /// exit without saving
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void mToolStripButtonAppCloseWithoutSave_Click(object sender, EventArgs e)
        {
            fmHyperDentForm appForm = Globals.GetApplicationForm();            
            if (appForm == null)
                return;
            appForm.Close();
        }


        /// <summary>
        /// Handles model added event, this occur when we add a nested part to a scenario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="domainObject"></param>
        private void mModel_ObjectAdded(object sender, object obj)
        {
            NestedPart nestedPart = obj as NestedPart;
            if (nestedPart == null)
                return;

            // New parts get the same field handler as existing ones, so lock changes on them also
            // refresh the buttons.
            nestedPart.FieldChanged += new FieldChangedHandler(nestedPart_FieldChanged);

            // update toolbar
            this.SetRestrictions();
        }


        /// <summary>
        /// Handles model removed event, this occur when we remove a nested part in a scenario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="domainObject"></param>
        private void mModel_ObjectRemoved(object sender, object obj)
        {
            NestedPart nestedPart = obj as NestedPart;
            if (nestedPart == null)
                return;

            // Removing a new delegate instance still works here, because delegates compare equal
            // by target and method.
            nestedPart.FieldChanged -= new FieldChangedHandler(nestedPart_FieldChanged);

            // update toolbar
            this.SetRestrictions();
        }


        /// <summary>
        /// Handles nested parts field changed event, this occur when we have processed something with the nested part
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fieldname"></param>
        private void nestedPart_FieldChanged(object sender, string fieldname)
        {
            // if name is processstatus
            if (fieldname == "processstatus" ||
                fieldname == "toolpathsexist" ||
                fieldname == "userlocked" ||
                fieldname == "systemlocked")
            {
                // update toolbar
                this.SetRestrictions();
            }
        }


        /// <summary>
        /// Imposes restrictions on toolbar
        /// </summary>
        private void SetRestrictions()
        {
            // check for systemlocks in nested parts
            bool systemLocked = false;
            // Model must be set before this runs, because a null model throws here.
            NestedPart[] parts = this.Model.GetParts();
            if (parts != null)
            {
                foreach (NestedPart part in parts)
                {
                    if (part.GetSystemLocked())
                    {
                        systemLocked = true;
                        break;
                    }
                }
            }

            // apply restrictions
            if (this.Model.GetBlank() == null)
            {
                mToolStripButtonAppSaveAndClose.Enabled = false;
            }
            else if (systemLocked)
            {
                mToolStripButtonAppSaveAndClose.Enabled = false;
            }
            else
            {
                mToolStripButtonAppSaveAndClose.Enabled = true;
            }

            // Invalidate toolbar
            Invalidate();
        }


        /// <summary>
        /// Set enabled/disabled
        /// </summary>
        /// <param name="enabled"></param>
        public void SetEnabled(bool enabled)
        {
            // Disabling sets both buttons off. Enabling goes on to re-check the blank and locks,
            // so enabling cannot override those rules.
            this.mToolStripButtonAppSaveAndClose.Enabled = enabled;
            this.mToolStripButtonAppCloseWithoutSave.Enabled = enabled;

            // check for system locks in nested parts, if we enable that is
            if (enabled)
                this.SetRestrictions();
        }


        /// <summary>
        /// Dispose everything
        /// </summary>
        ~HyperDentRightAlignToolStrip()
        {
            Dispose(false);
        }


        /// <summary>
        /// Overrides dispose method and makes sure we dispose everything
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (this.mHasBeenDisposed)
                return;
 
            // Events are unbound only on explicit dispose. In the finalizer, the model may already
            // have been collected.
            if (disposing)
            {
                // unbind nested parts
                if (this.mModel != null)
                {
                    NestedPart[] nestedParts = this.mModel.GetParts();

                    // unbind nested parts
                    if (nestedParts != null && nestedParts.Length > 0)
                    {
                        foreach (NestedPart nestedPart in nestedParts)
                        {
                            if (nestedPart != null)
                            {
                                nestedPart.FieldChanged -= new FieldChangedHandler(nestedPart_FieldChanged);
                            }
                        }
                    }

                    // unbind model
                    this.mModel.ObjectAdded -= mModel_ObjectAdded;
                    this.mModel.ObjectRemoved -= mModel_ObjectRemoved;
                    this.mModel = null;
                }
            }
            base.Dispose(disposing);

            // The flag is set after base.Dispose, so an exception there allows a later retry.
            this.mHasBeenDisposed = true;
        }
    }
}
