/*
 * Shows a two-level picker for mill job templates: a category list, the templates of the chosen
 * category, and a description and optional image of the selected template. Categories, the mapping
 * of templates to categories and each template's label and image come from an XML file in the
 * config folder, while the templates themselves are passed to the constructor. Selecting a
 * category refills the template list and selects its first entry, and that selection fills the
 * description and image, so one programmatic selection runs through both handlers. The template
 * list box and mSelectedCategoryJobTemplates are kept index-aligned, which SelectedJobTemplate
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using InfoBox;

using Sylenix.Dental;
using Sylenix.Utils;
using valneVex.AppLogic;
using valneVex.Components;
using valneVex.Windows.Dialogs;
using landaRex;

namespace qualaRen.Dialogs.Template
{
    public class JobTemplateSelectionPanel : UserControl
    {
        /// <summary>
        /// One category list entry: mID is the first attribute of a category element and is
        /// compared case-insensitively with each template's category, and mName is the translated
        /// label shown in listBoxCategory.
        /// </summary>
        private class JobTemplateCategory
        {
            public string mID;
            public string mName;
        }

        /// <summary>
        /// Element whose children are the category elements, each of which lists templates by name,
        /// label and image attributes in that order. Null when the file is missing or has no such
        /// element.
        /// </summary>
        private XmlNode mJobTemplateCategoryNode;
        /// <summary>
        /// Same order as the listBoxCategory items, so a selected index addresses it directly; null
        /// when no category element was found.
        /// </summary>
        private List<JobTemplateCategory> mCategories;
        private MillTemplateJob[] mAllJobTemplates;
        private List<MillTemplateJob> mSelectedCategoryJobTemplates;
        
        public MillTemplateJob SelectedJobTemplate
        {
            get
            {
                // Null when nothing is selected, for example when the list is empty or the panel
                // was built without templates.
                return 0 <= listBoxJobTemplate.SelectedIndex ? mSelectedCategoryJobTemplates[listBoxJobTemplate.SelectedIndex] : null;
            }
        }
        #region ScalingFactors
        private SizeF mCurrentScaleFactor = new SizeF(1.0F, 1.0F);

        public JobTemplateSelectionPanel(MillTemplateJob[] templateJobs)
        {
            this.Font = SystemFonts.MessageBoxFont;
            InitializeComponent();

            valneVex.Globals.SetLabelFont(this);
            // With no templates the XML is never read, and both lists stay disabled and empty.
            if (templateJobs == null || templateJobs.Length == 0)
            {
                listBoxCategory.Enabled = false;
                listBoxJobTemplate.Enabled = false;
            }
            else
            {
                // Must be set before InitializeCategories, because selecting the first category
                // there immediately runs InsertJobTemplates, which reads this array.
                // InitializePictureBox runs last because it walks the category node that
                // InitializeCategories sets.
                mAllJobTemplates = templateJobs;
                InitializeCategories();
                InitializePictureBox();
            }
        }

        /// <summary>
        /// Sizes the image column and top row to the largest referenced image so that selecting a
        /// template never changes the layout. Width and height are maximized separately: images of
        /// 200x100 and 150x180 give 200x180.
        /// </summary>
        private void InitializePictureBox()
        {
            Size maxImageSize = new Size(0, 0);
            for (int i = 0; mJobTemplateCategoryNode != null && i < mJobTemplateCategoryNode.ChildNodes.Count; i++)
            {
                XmlNode jobTemplateCategoryNode = mJobTemplateCategoryNode.ChildNodes[i];
                string category = jobTemplateCategoryNode.Attributes[0].Value;

                if (jobTemplateCategoryNode.ChildNodes.Count > 0)
                {
                    for (int j = 0; j < mJobTemplateCategoryNode.ChildNodes[i].ChildNodes.Count; j++)
                    {
                        XmlAttributeCollection attributes = mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes;
                        if (attributes != null && attributes.Count > 2)
                        {
                            if (attributes[2].Name == "image")
                            {
                                string imageFilePath = PathUtil.GetAbsolutePath(@"..\..\config\Images\", attributes[2].Value);
                                if (File.Exists(imageFilePath))
                                {
                                    Bitmap bitmap = ObjectCache.GetBitmap(imageFilePath, false);
                                    if (bitmap != null)
                                    {
                                        maxImageSize.Width = Math.Max(maxImageSize.Width, bitmap.Width);
                                        maxImageSize.Height = Math.Max(maxImageSize.Height, bitmap.Height);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Both sides are zero when the category node is null or no referenced image exists or
            // loads; the picture box is then hidden and its column collapsed.
            if (maxImageSize.IsEmpty)
            {
                pictureBoxSelected.Visible = false;
                CustomTableLayoutPanelContent.ColumnStyles[2].Width = 0;
            }
            else
            {
                CustomTableLayoutPanelContent.ColumnStyles[2].Width = maxImageSize.Width;
                CustomTableLayoutPanelContent.RowStyles[0].Height = maxImageSize.Height;
                pictureBoxSelected.SizeMode = PictureBoxSizeMode.CenterImage;
            }
        }
        /// <summary>
        /// Splits at the first bar, passing the text before it as the string ID and the trimmed
        /// text after it as the second argument, so "Lbl_A| Crown" gives "Lbl_A" and "Crown".
        /// </summary>
        private string TranslateLabel(string label)
        {
            int pos = label.IndexOf("|");
            return MultiLanguageUtil.TranslateStringID(label.Substring(0, pos), label.Substring(pos + 1).Trim());
        }
        /// <summary>
        /// When categories exist, setting SelectedIndex to 0 raises SelectedIndexChanged and so
        /// fills the template list. When none exist, the category list is disabled and every
        /// non-hidden template is shown.
        /// </summary>
        private void InitializeCategories()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = null;

            string strXMLFileName = PathUtil.GetCombinedPath(Application.ExecutablePath, @"..\..\config\") + "fmJobTemplateCategories.xml";
            // A missing file returns before either list is filled, leaving mCategories null and
            // the template list empty but enabled.
            if (!File.Exists(strXMLFileName))
            {
                return;
            }

            xmlDoc.Load(strXMLFileName);
            node = xmlDoc.FirstChild;
            // Skips leading nodes without children, such as an XML declaration, and uses the first
            // node that has children as the root.
            for (; node != null && !node.HasChildNodes; node = node.NextSibling)
            {
            }

            if (node == null)
            {
                return;
            }
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // If several children match, each one replaces the node and the category list, so
                // the last match wins.
                if (childNode.Attributes != null && 0 < childNode.Attributes.Count && childNode.Attributes[0].Value == "jobtemplatecategories")
                {
                    mJobTemplateCategoryNode = childNode;
                    mCategories = new List<JobTemplateCategory>();
                    for (int i = 0; i < childNode.ChildNodes.Count; i++)
                    {
                        JobTemplateCategory category = new JobTemplateCategory();
                        // Each category element needs an attribute for its ID and a first child
                        // whose value has the id|text form that TranslateLabel expects.
                        category.mID = childNode.ChildNodes[i].Attributes[0].Value;
                        category.mName = TranslateLabel(childNode.ChildNodes[i].FirstChild.Value);
                        mCategories.Add(category);
                    }
                }
            }

            if (mCategories != null && 0 < mCategories.Count)
            {
                for (int i = 0; i < mCategories.Count; i++)
                {
                    listBoxCategory.Items.Add(mCategories[i].mName);
                }

                listBoxCategory.SelectedIndex = 0;
            }
            else
            {
                this.listBoxCategory.Enabled = false;
                InsertJobTemplates(null);
            }
        }
        /// <summary>
        /// Returns the ID of the first category that lists an element whose first attribute is name
        /// and equals jobTemplate exactly. Callers pass a lowercased type, so only lowercase names
        /// in the XML can match. Unlisted templates fall back to "special". It is only called when
        /// categories exist, so the node is non-null.
        /// </summary>
        private string GetJobTemplateCategory(string jobTemplate)
        {
            for (int i = 0; i < mJobTemplateCategoryNode.ChildNodes.Count; i++)
            {
                string category = mJobTemplateCategoryNode.ChildNodes[i].Attributes[0].Value;

                if (mJobTemplateCategoryNode.ChildNodes[i].ChildNodes.Count > 0)
                {
                    for (int j = 0; j < mJobTemplateCategoryNode.ChildNodes[i].ChildNodes.Count; j++)
                    {
                        if (mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes != null && mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes.Count > 0)
                        {
                            if (mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes[0].Name == "name")
                            {
                                if (jobTemplate == mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes[0].Value)
                                {
                                    return category;
                                }
                            }
                        }
                    }
                }
            }

            return "special";
        }
        /// <summary>
        /// Shows the label and image of the first template element whose name matches, then stops.
        /// Attributes are read by position (name, label, image), and a label or image in any other
        /// position is ignored.
        /// </summary>
        private void InsertJobTemplateData(string jobTemplate)
        {
            if (mJobTemplateCategoryNode == null)
            {
                return;
            }
            for (int i = 0; i < mJobTemplateCategoryNode.ChildNodes.Count; i++)
            {
                string category = mJobTemplateCategoryNode.ChildNodes[i].Attributes[0].Value;
                if (mJobTemplateCategoryNode.ChildNodes[i].ChildNodes.Count > 0)
                {
                    for (int j = 0; j < mJobTemplateCategoryNode.ChildNodes[i].ChildNodes.Count; j++)
                    {
                        if (mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes != null && mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes.Count > 0)
                        {
                            XmlAttributeCollection attributes = mJobTemplateCategoryNode.ChildNodes[i].ChildNodes[j].Attributes;
                            if (attributes[0].Name == "name")
                            {
                                if (jobTemplate == attributes[0].Value)
                                {
                                    if (attributes.Count > 1)
                                    {
                                        if (attributes[1].Name == "label")
                                        {
                                            richTextBoxDescription.Text = TranslateLabel(attributes[1].Value);
                                        }

                                        if (attributes.Count > 2 && attributes[2].Name == "image")
                                        {
                                            string imageFilePath = PathUtil.GetAbsolutePath(@"..\..\config\Images\", attributes[2].Value);
                                            // A missing or unloadable image ends the method,
                                            // leaving the picture box as cleared by the selection
                                            // handler; the description already set stays.
                                            if (!File.Exists(imageFilePath))
                                            {
                                                return;
                                            }
                                            Bitmap bitmap = ObjectCache.GetBitmap(imageFilePath, false);
                                            if (bitmap == null)
                                            {
                                                return;
                                            }
                                            pictureBoxSelected.Image = bitmap;
                                        }
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each non-hidden template is added to the list box and to mSelectedCategoryJobTemplates
        /// in the same step, which keeps their indices aligned. A null category lists every
        /// non-hidden template.
        /// </summary>
        private void InsertJobTemplates(JobTemplateCategory category)
        {
            listBoxJobTemplate.Items.Clear();

            if(mSelectedCategoryJobTemplates != null)
            {
                mSelectedCategoryJobTemplates.Clear();
            }
            else
            {
                mSelectedCategoryJobTemplates = new List<MillTemplateJob>();
            }

            if (category == null)
            {
                for (int j = 0; j < mAllJobTemplates.Length; j++)
                {
                    if (!mAllJobTemplates[j].Hidden)
                    {
                        mSelectedCategoryJobTemplates.Add(mAllJobTemplates[j]);
                        listBoxJobTemplate.Items.Add(mAllJobTemplates[j].Name.GetString());
                    }
                }
            }
            else
            {
                for (int j = 0; j < mAllJobTemplates.Length; j++)
                {
                    // A template whose type appears in no category maps to "special", so it is
                    // listed only under a category whose ID is "special", ignoring case.
                    if (!mAllJobTemplates[j].Hidden && StringUtil.EqualsNonCaseSensitive(GetJobTemplateCategory(mAllJobTemplates[j].Type.ToLower()), category.mID))
                    {
                        mSelectedCategoryJobTemplates.Add(mAllJobTemplates[j]);
                        listBoxJobTemplate.Items.Add(mAllJobTemplates[j].Name.GetString());
                    }
                }
            }

            if (mSelectedCategoryJobTemplates != null && 0 < mSelectedCategoryJobTemplates.Count)
            {
                // Selecting the first entry raises the template list's SelectedIndexChanged, which
                // loads its description and image; an empty category leaves nothing selected.
                listBoxJobTemplate.SelectedIndex = 0;
            }
        }
        private void listBoxCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(listBoxCategory.SelectedIndex < 0)
            {
                return;
            }
            InsertJobTemplates(mCategories[listBoxCategory.SelectedIndex]);
        }
        private void listBoxJobTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first stops a template without a label or image from showing the previous
            // one's.
            richTextBoxDescription.Clear();
            if (pictureBoxSelected.Image != null)
            {
                pictureBoxSelected.Image = null;
            }

            if (listBoxJobTemplate.SelectedIndex < 0)
            {
                return;
            }

            InsertJobTemplateData(SelectedJobTemplate.Type.ToLower());
        }
        private void listBoxJobTemplate_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Closes the host form only when one has been assigned to ParentForm; the handler does
            // not check which item, if any, was hit.
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
                ParentForm.Close();
            }
        }

        public Form ParentForm
        {
            get 
            {
                return mParentForm;
            }
            set 
            {
                mParentForm = value;
            }
        }
        private Form mParentForm;

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Only the first factor other than (1, 1) is kept: a first call with (1.5, 1.5) stores
            // it, and a later (2, 2) is ignored.
            if (mCurrentScaleFactor.Width == 1 && mCurrentScaleFactor.Height == 1)
            {
                mCurrentScaleFactor = new SizeF(mCurrentScaleFactor.Width * factor.Width,
                                                         mCurrentScaleFactor.Height * factor.Height);
            }
        }


        public SizeF CurrentScalingFactor
        {
            get
            {
                return mCurrentScaleFactor;
            }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private System.Windows.Forms.RichTextBox richTextBoxDescription;
        private System.Windows.Forms.PictureBox pictureBoxSelected;
        private System.Windows.Forms.ListBox listBoxCategory;
        private System.Windows.Forms.ListBox listBoxJobTemplate;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Detaches the handlers added in InitializeComponent; a new delegate with the same
                // target and method removes the existing subscription.
                if (this.listBoxCategory != null)
                {
                    this.listBoxCategory.SelectedIndexChanged -= new System.EventHandler(this.listBoxCategory_SelectedIndexChanged);
                }
                if (this.listBoxJobTemplate != null)
                {
                    this.listBoxJobTemplate.SelectedIndexChanged -= new System.EventHandler(this.listBoxJobTemplate_SelectedIndexChanged);
                    this.listBoxJobTemplate.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this.listBoxJobTemplate_MouseDoubleClick);
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.richTextBoxDescription = new System.Windows.Forms.RichTextBox();
            this.pictureBoxSelected = new System.Windows.Forms.PictureBox();
            this.listBoxCategory = new System.Windows.Forms.ListBox();
            this.listBoxJobTemplate = new System.Windows.Forms.ListBox();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSelected)).BeginInit();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 3;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.richTextBoxDescription, 0, 1);
            this.CustomTableLayoutPanelContent.Controls.Add(this.pictureBoxSelected, 2, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.listBoxCategory, 0, 0);
            this.CustomTableLayoutPanelContent.Controls.Add(this.listBoxJobTemplate, 1, 0);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // richTextBoxDescription
            // 
            this.richTextBoxDescription.BackColor = System.Drawing.SystemColors.Control;
            this.CustomTableLayoutPanelContent.SetColumnSpan(this.richTextBoxDescription, 3);
            this.richTextBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxDescription.Name = "richTextBoxDescription";
            this.richTextBoxDescription.TabIndex = 0;
            this.richTextBoxDescription.Text = "";
            // 
            // pictureBoxSelected
            // 
            this.pictureBoxSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxSelected.Name = "pictureBoxSelected";
            this.pictureBoxSelected.TabIndex = 1;
            this.pictureBoxSelected.TabStop = false;
            this.pictureBoxSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // listBoxCategory
            // 
            this.listBoxCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxCategory.FormattingEnabled = true;
            this.listBoxCategory.Name = "listBoxCategory";
            this.listBoxCategory.TabIndex = 2;
            this.listBoxCategory.IntegralHeight = false;
            this.listBoxCategory.SelectedIndexChanged += new System.EventHandler(this.listBoxCategory_SelectedIndexChanged);
            // 
            // listBoxJobTemplate
            // 
            this.listBoxJobTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxJobTemplate.FormattingEnabled = true;
            this.listBoxJobTemplate.Name = "listBoxJobTemplate";
            this.listBoxJobTemplate.TabIndex = 3;
            this.listBoxJobTemplate.IntegralHeight = false;
            this.listBoxJobTemplate.SelectedIndexChanged += new System.EventHandler(this.listBoxJobTemplate_SelectedIndexChanged);
            this.listBoxJobTemplate.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxJobTemplate_MouseDoubleClick);
            // 
            // JobTemplateSelectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "JobTemplateSelectionPanel";
            this.Size = new System.Drawing.Size(768, 314);
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSelected)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
