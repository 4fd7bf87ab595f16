/*
 * Builds a settings tool bar: a ToolStrip of image-only buttons whose clicks are re-raised as
 * public events, plus methods a hosting panel calls to hide, enable, query and relabel those
 * buttons. The constructor runs a fixed sequence that creates every item, assigns images and
 * translated texts, wires the Click handlers, adds the items to the strip and then sizes image
 * scaling from the largest image. The button fields are state shared by that setup, the public
 * Hide, Enable and query methods, and Dispose, which unhooks Click handlers and disposes the
 * container that owns the strip. Nothing here adds the strip to this control's Controls, so a host
 * reaches it through the ToolStrip property and places it itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using valneVex.AppLogic;

namespace valneVex.Settings.Panels
{
    /// <summary>
    /// A UserControl that owns a single ToolStrip and acts as a relay: buttons raise private Click
    /// handlers, which in turn raise one public event per button.
    /// </summary>
    public class SettingsToolBar : UserControl
    {
        /// <summary>
        /// Created in InitializeToolBarButtons and registered with components, so disposing
        /// components also disposes the strip.
        /// </summary>
        private ToolStrip mToolStrip;
        private ToolStripButton mToolStripButtonNew;
        private ToolStripButton mToolStripButtonEdit;
        private ToolStripButton mToolStripButtonApply;
        private ToolStripButton mToolStripButtonDelete;
        private ToolStripButton mToolStripButtonCopy;
        private ToolStripButton mToolStripButtonReset;
        /// <summary>
        /// Separator in front of the Import, Export and Protect group; the Hide methods for that
        /// group hide it only once all three of those buttons read as not visible.
        /// </summary>
        private ToolStripSeparator mToolStripSeperatorImpExp;
        private ToolStripButton mToolStripButtonImport;
        private ToolStripButton mToolStripButtonExport;
        private ToolStripButton mToolStripButtonProtect;
        /// <summary>
        /// Separator in front of Print; HidePrintButton hides it together with the Print button.
        /// </summary>
        private ToolStripSeparator mToolStripSeperatorPrint;
        private ToolStripButton mToolStripButtonPrint;
        /// <summary>
        /// Despite its name this button is shown as Close with the exit image, is aligned to the
        /// right end of the strip, and raises CancelEvent.
        /// </summary>
        private ToolStripButton mToolStripButtonCancel;

        /// <summary>
        /// Guards Dispose(bool) so the managed clean-up runs at most once even if Dispose is called
        /// repeatedly.
        /// </summary>
        private bool mHasBeenDisposed;

        /// <summary>
        /// Container that owns the tool strip; it is disposed in Dispose(bool) when disposing is
        /// true.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Each of the eleven buttons has its own delegate type with the EventHandler signature, so
        /// a subscriber attaches a plain (object, EventArgs) method to the matching event.
        /// </summary>
        public delegate void New(object sender, EventArgs e);

		/// <summary>
		/// Raised from the New button's Click with the button as sender; the same event fires
		/// whether the button currently shows the New or the Cancel new layout.
		/// </summary>
		public event New NewEvent;

        public delegate void Edit(object sender, EventArgs e);

        public event Edit EditEvent;

        public delegate void Apply(object sender, EventArgs e);

        public event Apply ApplyEvent;

        public delegate void Delete(object sender, EventArgs e);

        public event Delete DeleteEvent;

        public delegate void Copy(object sender, EventArgs e);

        public event Copy CopyEvent;

        public delegate void Reset(object sender, EventArgs e);

        public event Reset ResetEvent;

        public delegate void Import(object sender, EventArgs e);

        public event Import ImportEvent;

        public delegate void Export(object sender, EventArgs e);

        public event Export ExportEvent;

        public delegate void Protect(object sender, EventArgs e);

        public event Protect ProtectEvent;

        public delegate void Print(object sender, EventArgs e);

        public event Print PrintEvent;

        public delegate void Cancel(object sender, EventArgs e);

        public event Cancel CancelEvent;

        /// <summary>
        /// All items exist and are on the strip once the constructor returns, so the Hide, Enable
        /// and layout methods can be called right after construction.
        /// </summary>
        public SettingsToolBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives the host the strip itself so it can be docked or placed; the buttons inside stay
        /// private and are changed only through this class's methods.
        /// </summary>
        public ToolStrip ToolStrip
        {
            get { return this.mToolStrip; }
        }

        /// <summary>
        /// Height a host needs to reserve for the strip, including its outer margin; 0 when the
        /// strip has not been created.
        /// </summary>
        public int ToolStripHeight
        {
            get
            {
                if (this.mToolStrip == null)
                    return 0;
                // Margin.Vertical is top plus bottom margin, so a strip 25 pixels high with
                // margins of 2 above and 2 below yields 25 + 2 + 2 = 29.
                return this.mToolStrip.Height + this.mToolStrip.Margin.Vertical;
            }
        }

        /// <summary>
        /// The container must exist before InitializeToolBarButtons runs, because that method adds
        /// the new strip to it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            InitializeToolBarButtons();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// The order below matters: items must exist before texts, images and handlers are set, and
        /// SetImageScalingSize reads the strip's Items, so it has to run after BuildToolStrip has
        /// filled them.
        /// </summary>
        private void InitializeToolBarButtons()
        {
            this.mToolStrip = new ToolStrip();
            // Registering the strip here ties its lifetime to components, which Dispose(bool)
            // disposes.
            this.components.Add(this.mToolStrip);

            this.mToolStripButtonNew = new ToolStripButton();
            this.mToolStripButtonEdit = new ToolStripButton();
            this.mToolStripButtonApply = new ToolStripButton();
            this.mToolStripButtonDelete = new ToolStripButton();
            this.mToolStripButtonCopy = new ToolStripButton();
            this.mToolStripButtonReset = new ToolStripButton();
            this.mToolStripSeperatorImpExp = new ToolStripSeparator();
            this.mToolStripButtonImport = new ToolStripButton();
            this.mToolStripButtonExport = new ToolStripButton();
            this.mToolStripButtonProtect = new ToolStripButton();
            this.mToolStripSeperatorPrint = new ToolStripSeparator();
            this.mToolStripButtonPrint = new ToolStripButton();
            this.mToolStripButtonCancel = new ToolStripButton();

            // Assigns each button's image, transparent colour, translation key and text; it also
            // sets the images that SetImageScalingSize later measures.
            InitializeTextAndImages();

            InitializeButtonEvents();

            // Adds the items in display order and right-aligns the close button.
            BuildToolStrip();

            // Run last: before BuildToolStrip the Items collection is empty, and the loop would
            // produce a scaling size of 0 by 0.
            SetImageScalingSize();
        }

        /// <summary>
        /// Applies the same five settings to every button; the string ID put into Tag is the same
        /// one passed to TranslateStringID together with an English text, so Tag and Text stay
        /// paired.
        /// </summary>
        private void InitializeTextAndImages()
        {
            if (this.mToolStripButtonNew != null)
            {
                // With Image display style the text is not drawn; a ToolStripButton's AutoToolTip
                // defaults to true, so the translated Text shows as the tooltip.
                this.mToolStripButtonNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonNew.Image = (Image)Globals.imBmpButtonSettingNew;
                // Pixels of exactly this colour in the bitmap are drawn transparent.
                this.mToolStripButtonNew.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonNew.Tag = "General_New";
                this.mToolStripButtonNew.Text = MultiLanguageUtil.TranslateStringID("General_New", "New");
            }
            if (this.mToolStripButtonEdit != null)
            {
                this.mToolStripButtonEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonEdit.Image = (Image)Globals.imBmpButtonSettingEdit;
                this.mToolStripButtonEdit.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonEdit.Tag = "General_Edit";
                this.mToolStripButtonEdit.Text = MultiLanguageUtil.TranslateStringID("General_Edit", "Edit");
            }
            if (this.mToolStripButtonApply != null)
            {
                this.mToolStripButtonApply.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonApply.Image = (Image)Globals.imBmpButtonSettingApply;
                this.mToolStripButtonApply.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonApply.Tag = "General_Apply";
                this.mToolStripButtonApply.Text = MultiLanguageUtil.TranslateStringID("General_Apply", "Apply");
            }
            if (this.mToolStripButtonDelete != null)
            {
                this.mToolStripButtonDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonDelete.Image = (Image)Globals.imBmpButtonSettingDelete;
                this.mToolStripButtonDelete.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonDelete.Tag = "General_Delete";
                this.mToolStripButtonDelete.Text = MultiLanguageUtil.TranslateStringID("General_Delete", "Delete");
            }
            if (this.mToolStripButtonCopy != null)
            {
                this.mToolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonCopy.Image = (Image)Globals.imBmpButtonSettingCopy;
                this.mToolStripButtonCopy.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonCopy.Tag = "General_Copy";
                this.mToolStripButtonCopy.Text = MultiLanguageUtil.TranslateStringID("General_Copy", "Copy");
            }
            if (this.mToolStripButtonReset != null)
            {
                this.mToolStripButtonReset.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonReset.Image = (Image)Globals.imBmpButtonSettingReset;
                this.mToolStripButtonReset.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonReset.Tag = "General_Reset";
                this.mToolStripButtonReset.Text = MultiLanguageUtil.TranslateStringID("General_Reset", "Reset");
            }
            if (this.mToolStripButtonImport != null)
            {
                this.mToolStripButtonImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonImport.Image = (Image)Globals.imBmpButtonSettingImport;
                this.mToolStripButtonImport.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonImport.Tag = "General_Import";
                this.mToolStripButtonImport.Text = MultiLanguageUtil.TranslateStringID("General_Import", "Import");
            }
            if (this.mToolStripButtonExport != null)
            {
                this.mToolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonExport.Image = (Image)Globals.imBmpButtonSettingExport;
                this.mToolStripButtonExport.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonExport.Tag = "General_Export";
                this.mToolStripButtonExport.Text = MultiLanguageUtil.TranslateStringID("General_Export", "Export");
            }
            if (this.mToolStripButtonProtect != null)
            {
                this.mToolStripButtonProtect.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonProtect.Image = (Image)Globals.imBmpButtonSettingProtect;
                this.mToolStripButtonProtect.ImageTransparentColor = Color.Magenta;
                // The Protect button uses General_PasswordProtect as its key, so its Tag does not
                // follow the button-name pattern of the others.
                this.mToolStripButtonProtect.Tag = "General_PasswordProtect";
                this.mToolStripButtonProtect.Text = MultiLanguageUtil.TranslateStringID("General_PasswordProtect", "Password protect");
            }
            if (this.mToolStripButtonPrint != null)
            {
                this.mToolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.mToolStripButtonPrint.Image = (Image)Globals.imBmpButtonSettingPrint;
                this.mToolStripButtonPrint.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonPrint.Tag = "General_Print";
                this.mToolStripButtonPrint.Text = MultiLanguageUtil.TranslateStringID("General_Print", "Print");
            }
            if (this.mToolStripButtonCancel != null)
            {
                this.mToolStripButtonCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
                // The Cancel button shows the exit image and the General_Close text, so to the
                // user it is a Close button even though it raises CancelEvent.
                this.mToolStripButtonCancel.Image = (Image)Globals.imBmpButtonSettingExit;
                this.mToolStripButtonCancel.ImageTransparentColor = Color.Magenta;
                this.mToolStripButtonCancel.Tag = "General_Close";
                this.mToolStripButtonCancel.Text = MultiLanguageUtil.TranslateStringID("General_Close", "Close");
            }
        }

        /// <summary>
        /// Each button's Click goes to its own private handler, which forwards to the public event
        /// of the same name; Dispose(bool) removes these subscriptions again.
        /// </summary>
        private void InitializeButtonEvents()
        {
            if (this.mToolStripButtonNew != null)
            {
                this.mToolStripButtonNew.Click +=new EventHandler(mToolStripButtonNew_Click);
            }
            if (this.mToolStripButtonEdit != null)
            {
                this.mToolStripButtonEdit.Click +=new EventHandler(mToolStripButtonEdit_Click);
            }
            if (this.mToolStripButtonApply != null)
            {
                this.mToolStripButtonApply.Click +=new EventHandler(mToolStripButtonApply_Click);
            }
            if (this.mToolStripButtonDelete != null)
            {
                this.mToolStripButtonDelete.Click +=new EventHandler(mToolStripButtonDelete_Click);
            }
            if (this.mToolStripButtonCopy != null)
            {
                this.mToolStripButtonCopy.Click +=new EventHandler(mToolStripButtonCopy_Click);
            }
            if (this.mToolStripButtonReset != null)
            {
                this.mToolStripButtonReset.Click +=new EventHandler(mToolStripButtonReset_Click);
            }
            if (this.mToolStripButtonImport != null)
            {
                this.mToolStripButtonImport.Click +=new EventHandler(mToolStripButtonImport_Click);
            }
            if (this.mToolStripButtonExport != null)
            {
                this.mToolStripButtonExport.Click +=new EventHandler(mToolStripButtonExport_Click);
            }
            if (this.mToolStripButtonProtect != null)
            {
                this.mToolStripButtonProtect.Click +=new EventHandler(mToolStripButtonProtect_Click);
            }
            if (this.mToolStripButtonPrint != null)
            {
                this.mToolStripButtonPrint.Click +=new EventHandler(mToolStripButtonPrint_Click);
            }
            if (this.mToolStripButtonCancel != null)
            {
                this.mToolStripButtonCancel.Click +=new EventHandler(mToolStripButtonCancel_Click);
            }
        }

        /// <summary>
        /// Items are added with one AddRange so their order on the strip is exactly the array order
        /// below.
        /// </summary>
        private void BuildToolStrip()
        {
            if (this.mToolStripButtonCancel != null)
            {
                // Right alignment moves the close button to the far end of the strip, apart from
                // the left-aligned buttons, whatever the strip's width.
                this.mToolStripButtonCancel.Alignment = ToolStripItemAlignment.Right;
            }

            if (this.mToolStrip != null && this.mToolStrip.Items != null)
            {
                // Order on the strip: New, Edit, Apply, Delete, Copy, Reset, separator, Import,
                // Export, Protect, separator, Print, then Close at the right.
                this.mToolStrip.Items.AddRange(new ToolStripItem[]
                {
                    this.mToolStripButtonNew,
                    this.mToolStripButtonEdit,
                    this.mToolStripButtonApply,
                    this.mToolStripButtonDelete,
                    this.mToolStripButtonCopy,
                    this.mToolStripButtonReset,
                    this.mToolStripSeperatorImpExp,
                    this.mToolStripButtonImport,
                    this.mToolStripButtonExport,
                    this.mToolStripButtonProtect,
                    this.mToolStripSeperatorPrint,
                    this.mToolStripButtonPrint,
                    this.mToolStripButtonCancel
                });
                this.mToolStrip.Location = new Point(0, 0);
            }
        }

        /// <summary>
        /// Sets the strip's ImageScalingSize to the largest width and largest height among the
        /// button images, so buttons whose images scale to fit are sized to match the biggest
        /// bitmap.
        /// </summary>
        private void SetImageScalingSize()
        {
            if (this.mToolStrip != null && this.mToolStrip.Items != null)
            {
                int iWidth = 0;
                int iHeight = 0;
                ToolStripButton button = null;
                // Items are enumerated as object, so each entry is type-checked before the cast
                // below.
                foreach (Object tsitem in this.mToolStrip.Items)
                {
                    // The exact type comparison skips separators and also any subclass of
                    // ToolStripButton, so only plain buttons take part in the measurement.
                    if (tsitem != null &&
                        tsitem.GetType() == typeof(ToolStripButton))
                    {
                        button = (ToolStripButton)tsitem;
                        // Width and height are maximised separately: images of 16x16 and 24x20
                        // give 24 wide and 20 high, while 24x16 and 16x24 give 24 by 24, a size
                        // none of the images has.
                        if (button.Image.Size.Width > iWidth)
                            iWidth = button.Image.Size.Width;
                        if (button.Image.Size.Height > iHeight)
                            iHeight = button.Image.Size.Height;
                    }
                }

                // This relies on each plain button having an image; InitializeTextAndImages sets
                // them just before this runs.
                this.mToolStrip.ImageScalingSize = new Size(iWidth, iHeight);
            }
        }

        /// <summary>
        /// Hiding only sets Visible to false; the item stays on the strip, its handler stays
        /// attached and a later Visible = true would show it again.
        /// </summary>
        public void HideNewButton()
        {
            if (this.mToolStripButtonNew != null)
            {
                this.mToolStripButtonNew.Visible = false;
            }
        }

        public void HideEditButton()
        {
            if (this.mToolStripButtonEdit != null)
            {
                this.mToolStripButtonEdit.Visible = false;
            }
        }

        public void HideDeleteButton()
        {
            if (this.mToolStripButtonDelete != null)
            {
                this.mToolStripButtonDelete.Visible = false;
            }
        }

        public void HideCopyButton()
        {
            if (this.mToolStripButtonCopy != null)
            {
                this.mToolStripButtonCopy.Visible = false;
            }
        }

        /// <summary>
        /// Print sits alone behind its separator, so both are hidden together to avoid leaving a
        /// separator with nothing after it.
        /// </summary>
        public void HidePrintButton()
        {
            if (this.mToolStripButtonPrint != null)
            {
                this.mToolStripButtonPrint.Visible = false;
            }
            if (this.mToolStripSeperatorPrint != null)
            {
                this.mToolStripSeperatorPrint.Visible = false;
            }
        }

        public void HideCancelButton()
        {
            if (this.mToolStripButtonCancel != null)
            {
                this.mToolStripButtonCancel.Visible = false;
            }
        }

        public void HideResetButton()
        {
            if (this.mToolStripButtonReset != null)
            {
                this.mToolStripButtonReset.Visible = false;
            }
        }

        public void HideApplyButton()
        {
            if (this.mToolStripButtonApply != null)
            {
                this.mToolStripButtonApply.Visible = false;
            }
        }

        /// <summary>
        /// Hides Import and, when Export and Protect already read as not visible, the group's
        /// separator too; hiding all three group buttons in any order therefore also hides the
        /// separator.
        /// </summary>
        public void HideImportButton()
        {
            if (this.mToolStripButtonImport != null)
            {
                this.mToolStripButtonImport.Visible = false;
            }
            // All three references must be non-null before the Visible values are read; if any is
            // null the separator is left as it is.
            if (this.mToolStripButtonExport != null
                && this.mToolStripButtonProtect != null
                && this.mToolStripSeperatorImpExp != null
                && this.mToolStripButtonExport.Visible == false
                && this.mToolStripButtonProtect.Visible == false)
            {
                this.mToolStripSeperatorImpExp.Visible = false;
            }
        }

        /// <summary>
        /// Same rule as HideImportButton with the roles swapped: the separator goes only once
        /// Import and Protect are already not visible.
        /// </summary>
        public void HideExportButton()
        {
            if (this.mToolStripButtonExport != null)
            {
                this.mToolStripButtonExport.Visible = false;
            }
            if (this.mToolStripButtonImport != null 
                && this.mToolStripButtonProtect != null 
                && this.mToolStripSeperatorImpExp != null
                && this.mToolStripButtonImport.Visible == false
                && this.mToolStripButtonProtect.Visible == false)
            {
                this.mToolStripSeperatorImpExp.Visible = false;
            }
        }

        /// <summary>
        /// Completes the group rule for Protect: the separator is hidden only if Import and Export
        /// already read as not visible.
        /// </summary>
        public void HideProtectButton()
        {
            if (this.mToolStripButtonProtect != null)
            {
                this.mToolStripButtonProtect.Visible = false;
            }
            if (this.mToolStripButtonImport != null
                && this.mToolStripButtonExport != null
                && this.mToolStripSeperatorImpExp != null
                && this.mToolStripButtonImport.Visible == false
                && this.mToolStripButtonExport.Visible == false)
            {
                this.mToolStripSeperatorImpExp.Visible = false;
            }
        }

        /// <summary>
        /// Shows Protect again and always re-shows the group separator, since at least one button
        /// of the group is then visible.
        /// </summary>
        public void ShowProtectButton()
        {
            if (this.mToolStripButtonProtect != null)
            {
                this.mToolStripButtonProtect.Visible = true;
            }
            // No check on Import or Export is needed here, because Protect alone is enough to need
            // the separator.
            if (this.mToolStripSeperatorImpExp != null)
            {
                this.mToolStripSeperatorImpExp.Visible = true;
            }
        }

        /// <summary>
        /// Enabling changes only whether the button can be clicked; visibility is untouched, so a
        /// hidden button stays hidden whatever is passed.
        /// </summary>
        public void EnableNewButton(bool enable)
        {
            if (this.mToolStripButtonNew != null)
            {
                this.mToolStripButtonNew.Enabled = enable;
            }
        }
        public void EnableEditButton(bool enable)
        {
            if (this.mToolStripButtonEdit != null)
            {
                this.mToolStripButtonEdit.Enabled = enable;
            }
        }

        public void EnableDeleteButton(bool enable)
        {
            if (this.mToolStripButtonDelete != null)
            {
                this.mToolStripButtonDelete.Enabled = enable;
            }
        }

        public void EnableCopyButton(bool enable)
        {
            if (this.mToolStripButtonCopy != null)
            {
                this.mToolStripButtonCopy.Enabled = enable;
            }
        }

        public void EnableApplyButton(bool enable)
        {
            if (this.mToolStripButtonApply != null)
            {
                this.mToolStripButtonApply.Enabled = enable;
            }
        }
        public void EnableResetButton(bool enable)
        {
            if (this.mToolStripButtonReset != null)
            {
                this.mToolStripButtonReset.Enabled = enable;
            }
        }
        public void EnablePrintButton(bool enable)
        {
            if (this.mToolStripButtonPrint != null)
            {
                this.mToolStripButtonPrint.Enabled = enable;
            }
        }

        public void EnableImportButton(bool enable)
        {
            if (this.mToolStripButtonImport != null)
            {
                this.mToolStripButtonImport.Enabled = enable;
            }
        }
        public void EnableExportButton(bool enable)
        {
            if (this.mToolStripButtonExport != null)
            {
                this.mToolStripButtonExport.Enabled = enable;
            }
        }

        public void EnableProtectButton(bool enable)
        {
            if (this.mToolStripButtonProtect != null)
            {
                this.mToolStripButtonProtect.Enabled = enable;
            }
        }

        /// <summary>
        /// Reports true only when the Apply button exists and is both enabled and visible, so a
        /// button hidden with HideApplyButton counts as not enabled; the other query methods below
        /// follow the same rule for their own buttons.
        /// </summary>
        public bool ApplyButtonEnabled()
        {
            if (this.mToolStripButtonApply != null)
                return (this.mToolStripButtonApply.Enabled && this.mToolStripButtonApply.Visible);
            else
                return false;
        }

        public bool EditButtonEnabled()
        {
            if (this.mToolStripButtonEdit != null)
                return (this.mToolStripButtonEdit.Enabled && this.mToolStripButtonEdit.Visible);
            else
                return false;
        }

        public bool DeleteButtonEnabled()
        {
            if (this.mToolStripButtonDelete != null)
                return (this.mToolStripButtonDelete.Enabled && this.mToolStripButtonDelete.Visible);
            else
                return false;
        }

        public bool CopyButtonEnabled()
        {
            if (this.mToolStripButtonCopy != null)
                return (this.mToolStripButtonCopy.Enabled && this.mToolStripButtonCopy.Visible);
            else
                return false;
        }

        public bool PrintButtonEnabled()
        {
            if (this.mToolStripButtonPrint != null)
                return (this.mToolStripButtonPrint.Enabled && this.mToolStripButtonPrint.Visible);
            else
                return false;
        }

        public bool ImportButtonEnabled()
        {
            if (this.mToolStripButtonImport != null)
                return (this.mToolStripButtonImport.Enabled && this.mToolStripButtonImport.Visible);
            else
                return false;
        }

        public bool ExportButtonEnabled()
        {
            if (this.mToolStripButtonExport != null)
                return (this.mToolStripButtonExport.Enabled && this.mToolStripButtonExport.Visible);
            else
                return false;
        }

        public bool ProtectButtonEnabled()
        {
            if (this.mToolStripButtonProtect != null)
                return (this.mToolStripButtonProtect.Enabled && this.mToolStripButtonProtect.Visible);
            else
                return false;
        }

        public bool NewButtonEnabled()
        {
            if (this.mToolStripButtonNew != null)
                return (this.mToolStripButtonNew.Enabled && this.mToolStripButtonNew.Visible);
            else
                return false;
        }

        public bool ResetButtonEnabled()
        {
            if (this.mToolStripButtonReset != null)
                return (this.mToolStripButtonReset.Enabled && this.mToolStripButtonReset.Visible);
            else
                return false;
        }

        /// <summary>
        /// Restores the New button's normal image, key and text; together with
        /// SetButtonCancelNewLayout it switches one button between two looks while its Click keeps
        /// raising NewEvent.
        /// </summary>
        public void SetButtonNewLayout()
        {
            if (this.mToolStripButtonNew != null)
            {
                this.mToolStripButtonNew.Image = (Image)Globals.imBmpButtonSettingNew;
                this.mToolStripButtonNew.Tag = "General_New";
                this.mToolStripButtonNew.Text =MultiLanguageUtil.TranslateStringID("General_New", "New");
            }
        }

        /// <summary>
        /// Switches the New button to its cancel look; the host receives NewEvent for either look
        /// and must track on its own which of the two a click means.
        /// </summary>
        public void SetButtonCancelNewLayout()
        {
            if (this.mToolStripButtonNew != null)
            {
                this.mToolStripButtonNew.Image = (Image)Globals.imBmpButtonSettingNewExit;
                this.mToolStripButtonNew.Tag = "General_CancelNew";
                this.mToolStripButtonNew.Text = MultiLanguageUtil.TranslateStringID("General_CancelNew", "Cancel new");
            }
        }

        public void SetButtonEditLayout()
        {
            if (this.mToolStripButtonEdit != null)
            {
                this.mToolStripButtonEdit.Image = (Image)Globals.imBmpButtonSettingEdit;
                this.mToolStripButtonEdit.Tag = "General_Edit";
                this.mToolStripButtonEdit.Text = MultiLanguageUtil.TranslateStringID("General_Edit", "Edit");
            }
        }
        /// <summary>
        /// Edit counterpart of SetButtonCancelNewLayout; SetButtonEditLayout switches back, and
        /// EditEvent is raised for either look.
        /// </summary>
        public void SetButtonCancelEditLayout()
        {
            if (this.mToolStripButtonEdit != null)
            {
                this.mToolStripButtonEdit.Image = (Image)Globals.imBmpButtonSettingEditExit;
                this.mToolStripButtonEdit.Tag = "General_CancelEdit";
                this.mToolStripButtonEdit.Text = MultiLanguageUtil.TranslateStringID("General_CancelEdit", "Cancel edit");
            }
        }

        #region GUI event handlers
        /// <summary>
        /// Forwards the click unchanged, so subscribers receive the clicked ToolStripButton as
        /// sender; with no subscriber the click does nothing.
        /// </summary>
        private void mToolStripButtonNew_Click(object sender, EventArgs e)
        {
            // The null check prevents a NullReferenceException when nothing has subscribed; every
            // handler below uses the same pattern.
            if (NewEvent != null)
            {
                NewEvent(sender, e);
            }
        }

        private void mToolStripButtonEdit_Click(object sender, EventArgs e)
        {
            if (EditEvent != null)
            {
                EditEvent(sender, e);
            }
        }

        private void mToolStripButtonApply_Click(object sender, EventArgs e)
        {
            if (ApplyEvent != null)
            {
                ApplyEvent(sender, e);
            }
        }

        private void mToolStripButtonDelete_Click(object sender, EventArgs e)
        {
            if (DeleteEvent != null)
            {
                DeleteEvent(sender, e);
            }
        }

        private void mToolStripButtonCopy_Click(object sender, EventArgs e)
        {
            if (CopyEvent != null)
            {
                CopyEvent(sender, e);
            }
        }

        private void mToolStripButtonReset_Click(object sender, EventArgs e)
        {
            if (ResetEvent != null)
            {
                ResetEvent(sender, e);
            }
        }

        private void mToolStripButtonImport_Click(object sender, EventArgs e)
        {
            if (ImportEvent != null)
            {
                ImportEvent(sender, e);
            }
        }

        private void mToolStripButtonExport_Click(object sender, EventArgs e)
        {
            if (ExportEvent != null)
            {
                ExportEvent(sender, e);
            }
        }

        private void mToolStripButtonProtect_Click(object sender, EventArgs e)
        {
            if (ProtectEvent != null)
            {
                ProtectEvent(sender, e);
            }
        }

        private void mToolStripButtonPrint_Click(object sender, EventArgs e)
        {
            if (PrintEvent != null)
            {
                PrintEvent(sender, e);
            }
        }

        /// <summary>
        /// Forwards clicks on the right-aligned Close button as CancelEvent.
        /// </summary>
        private void mToolStripButtonCancel_Click(object sender, EventArgs e)
        {
            if (CancelEvent != null)
            {
                CancelEvent(sender, e);
            }
        }
        #endregion // GUI event handlers

        #region Dispose methods

        // use C# destructor syntax for finalization code.
        ~SettingsToolBar()
        {
            // simply call Dispose(false).
            Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by the control.
        /// </summary>
        new public void Dispose()
        {
            // Runs the full clean-up, including removing Click handlers and disposing components.
            Dispose(true);
            // After a full dispose the finalizer has nothing left to do, so it is taken off the
            // finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up all resources associated with this object.
        /// </summary>
        /// <param name="disposing">
        /// true if all resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // only dispose managed resources if we're called from Dispose,
            // not from the finalizer.
            if (!mHasBeenDisposed)
            {
                // Managed objects are touched only on the Dispose path; on the finalizer path they
                // may already have been finalized themselves.
                if (disposing)
                {
                    // get rid of managed resources
                    #region Remove event handler

                    // NewClick
                    if (this.mToolStripButtonNew != null)
                    {
                        // A new delegate built from the same instance and method compares equal to
                        // the one added in InitializeButtonEvents, so this removes that
                        // subscription.
                        this.mToolStripButtonNew.Click -= new EventHandler(mToolStripButtonNew_Click);
                    }

                    // EditClick
                    if (this.mToolStripButtonEdit != null)
                    {
                        this.mToolStripButtonEdit.Click -= new EventHandler(mToolStripButtonEdit_Click);
                    }

                    // ApplyClick
                    if (this.mToolStripButtonApply != null)
                    {
                        this.mToolStripButtonApply.Click -= new EventHandler(mToolStripButtonApply_Click);
                    }

                    // DeleteClick
                    if (this.mToolStripButtonDelete != null)
                    {
                        this.mToolStripButtonDelete.Click -= new EventHandler(mToolStripButtonDelete_Click);
                    }

                    // CopyClick
                    if (this.mToolStripButtonCopy != null)
                    {
                        this.mToolStripButtonCopy.Click -= new EventHandler(mToolStripButtonCopy_Click);
                    }

                    // ResetClick
                    if (this.mToolStripButtonReset != null)
                    {
                        this.mToolStripButtonReset.Click -= new EventHandler(mToolStripButtonReset_Click);
                    }
                    // ImportClick
                    if (this.mToolStripButtonImport != null)
                    {
                        this.mToolStripButtonImport.Click -= new EventHandler(mToolStripButtonImport_Click);
                    }

                    // ExportClick
                    if (this.mToolStripButtonExport != null)
                    {
                        this.mToolStripButtonExport.Click -= new EventHandler(mToolStripButtonExport_Click);
                    }

                    // PrintClick
                    if (this.mToolStripButtonPrint != null)
                    {
                        this.mToolStripButtonPrint.Click -= new EventHandler(mToolStripButtonPrint_Click);
                    }

                    // CancelClick
                    if (this.mToolStripButtonCancel != null)
                    {
                        this.mToolStripButtonCancel.Click -= new EventHandler(mToolStripButtonCancel_Click);
                    }
                    #endregion // Remove event handler
                    // Disposing the container disposes the tool strip that was added to it in
                    // InitializeToolBarButtons.
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
            }
            // Set on both the Dispose and the finalizer path, so a later call does not run the
            // managed clean-up again; base.Dispose below is still reached on every call.
            this.mHasBeenDisposed = true;

            // Call Dispose on your base class.
            base.Dispose(disposing);
        }

        #endregion
    }
}
