using Sylenix.Dental;
using landaRex;
using System;

using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using valneVex;

namespace qualaRen.Operations.LaserSintering
{
    public partial class OperationLaserSinteringTemplatePanel : OperationBasePanel
    {
        private Sylenix.Dental.DomainModel mModel;
        private Sylenix.Dental.Material mMaterial;
        private List<Sylenix.Dental.IPartType> mSelectedPartTypes = new List<Sylenix.Dental.IPartType>();
        private List<Sylenix.Dental.MillStrategyProfile> mSelectedPartTypeProfiles = new List<Sylenix.Dental.MillStrategyProfile>();
        private bool mDisableSelectedIndexChanged;

        public OperationLaserSinteringTemplatePanel()
        {
            Font = System.Drawing.SystemFonts.MessageBoxFont;
            InitializeComponent();

            valneVex.Globals.SetLabelFont(this);

            ControlUtil.InitializeOperationImage(CustomTableLayoutPanelParameters, pictureBoxTemplate);
            // BasisHeight includes the parameter table, so the image set up on the line above has
            // to be in place before the height is taken.
            Height = this.BasisHeight;
            // The panel opens at the minimum operation width, and UpdateProfileComboBoxWidth later
            // adds to it for long profile names.
            Width = Convert.ToInt32(Math.Round(valneVex.Globals.OperationPanelMinWidth));
            SetLockedSize();
            comboBoxTemplateProfiles.DropDownStyle = ComboBoxStyle.DropDownList;
            showAcceptButton = true;
            closeOnAccept = false;
            disableSelect = false;
        }

        #region overrides
        protected override int BasisHeight
        {
            get
            {
                return (int)(base.BasisHeight + ControlUtil.GetControlAbsoluteHeight(this.CustomTableLayoutPanelParameters, false));
            }
        }
        #endregion

        private void UpdateSelectedPartTypes()
        {
        }

        private void UpdateProfileSelection()
        {
        }

        private void SelectCommonBaseProfile()
        {
        }

        private void SetProfileNameLayout(bool modified)
        {
            // The highlight is shown only when something is selected, so an empty box never takes
            // the modified colours.
            if (modified && comboBoxTemplateProfiles.Text != "")
            {
                comboBoxTemplateProfiles.HighlightColor = System.Drawing.Color.FromName("Red");
                comboBoxTemplateProfiles.HighlightTextColor = System.Drawing.Color.FromName("Beige");
                comboBoxTemplateProfiles.ShowBackgroundColor = true;
            }
            else
            {
                comboBoxTemplateProfiles.HighlightColor = System.Drawing.Color.FromName("Window");
                comboBoxTemplateProfiles.HighlightTextColor = System.Drawing.Color.FromName("Black");
                comboBoxTemplateProfiles.ShowBackgroundColor = false;
            }
        }

        private void UpdateProfileComboBoxWidth()
        {
            if (comboBoxTemplateProfiles.Items.Count > 0)
            {
                WeifenLuo.WinFormsUI.Docking.FloatWindow fw = GetFloatWindow();
                // Text in a drop-down list sits beside the arrow button, so 12 pixels of the box
                // width are treated as unusable; that leaves normalWidth as the space a profile
                // name can take.
                int normalWidth = comboBoxTemplateProfiles.Size.Width - 12;
                // The bitmap only supplies a Graphics to measure text with; nothing is drawn to
                // it, and both objects are disposed when the loop ends.
                using (System.Drawing.Bitmap bm = new System.Drawing.Bitmap(comboBoxTemplateProfiles.Size.Width, comboBoxTemplateProfiles.Size.Height))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bm))
                    {
                        // Starting at normalWidth means an empty or short list measures as exactly
                        // normalWidth and leaves the panel alone.
                        float width = normalWidth;
                        foreach (var item in comboBoxTemplateProfiles.Items)
                        {
                            float newWidth = g.MeasureString(item.ToString(), comboBoxTemplateProfiles.Font).Width;
                            if (comboBoxTemplateProfiles.Font.Bold)
                            {
                                // Bold text is measured with the regular glyph widths here, so the
                                // result is padded by a fifth; 100 pixels becomes 120.
                                newWidth *= 1.2f;
                            }
                            if (newWidth > width)
                            {
                                width = newWidth;
                            }
                        }
                        // The panel grows or shrinks by the gap between the widest name and
                        // normalWidth. With a 212 pixel box, normalWidth is 200, and a 260 pixel
                        // name adds 60 pixels.
                        if (width > normalWidth)
                        {
                            // A floating panel is resized through its float window; a docked one
                            // changes its own width and then locks that size again.
                            if (fw != null)
                            {
                                this.SetFloatWindowSize((int)(fw.Size.Width + (width - normalWidth)), fw.Size.Height);
                            }
                            else
                            {
                                this.Width = this.Width + (int)(width - normalWidth);
                                SetLockedSize();
                            }
                        }
                        else if (width < normalWidth)
                        {
                            if (fw != null)
                            {
                                this.SetFloatWindowSize((int)(fw.Size.Width - (normalWidth - width)), fw.Size.Height);
                            }
                            else
                            {
                                this.Width = this.Width - (int)(normalWidth - width);
                                SetLockedSize();
                            }
                        }
                    }
                }
            }
        }

        #region Assemble view

        public override bool InitializePartControl(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel, valneVex.Graphics.ModelView3D modelView, Sylenix.Dental.ObjectSelection selection, bool saveRestoreView)
        {
            if (base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView) && selection != null && modelView != null && modelView.Handler.Scene.Model != null)
            {
                mSelection.Changed += this.mSelection_Changed;
                InsertTemplateData();

                return true;
            }
            return false;
        }

        private void mSelection_Changed(object obj)
        {
            InsertTemplateData();
        }

        private void InsertTemplateData()
        {
        }
        #endregion

        #region Event handling methods
        public override void CloseDown()
        {
            if (mSelection != null)
            {
                // This detaches the handler added in InitializePartControl, so the selection no
                // longer holds this panel after it is closed.
                mSelection.Changed -= this.mSelection_Changed;
            }
            base.CloseDown();
        }

        private void comboBoxTemplateProfiles_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
        }

        protected override void buttonAccept_Click(object sender, EventArgs e)
        {
        }
        #endregion

    }
}
