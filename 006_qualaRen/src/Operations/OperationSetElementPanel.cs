#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using valneVex.AppLogic;
using valneVex.Commands;
using valneVex.Components;
using valneVex.Graphics;
using landaRex;

using Sylenix.Dental;
#endregion

namespace qualaRen
{
    /// <summary>
    /// Common part of the operation panels that set building elements (connectors, sintering
    /// pins) on the selected part: an image, the rows of values with a profile list on top, and
    /// the command that sets the elements. The command runs while the panel is open and is
    /// started anew with the values whenever one of them changes.
    /// </summary>
    public abstract class OperationSetElementPanel : valneVex.OperationBasePanel
    {
        protected NestedPart mPart;
        protected Command mCommand;
        private bool mUpdatingValues;
        private bool mHasBeenDisposed;

        protected CustomTableLayoutPanel CustomTableLayoutPanelContents;
        protected CustomTableLayoutPanel CustomTableLayoutPanelValues;
        protected PictureBox pictureBoxOperation;
        protected ComboBox comboBoxProfile;
        private List<CustomNumericUpDownControl> mValueControls = new List<CustomNumericUpDownControl>();

        protected OperationSetElementPanel()
        {
            this.Font = SystemFonts.MessageBoxFont;
        }

        /// <summary>
        /// Builds the panel: the image, the given rows (built by the subclass after the profile
        /// row) and the size. Called by the subclass constructor.
        /// </summary>
        protected void InitializePanel(Bitmap image, int valueRowCount, Control headerControl, string name, string tag, string text)
        {
            this.panelDerivedEditable.SuspendLayout();
            this.SuspendLayout();

            CustomTableLayoutPanelContents = new CustomTableLayoutPanel();
            CustomTableLayoutPanelContents.ColumnCount = 1;
            CustomTableLayoutPanelContents.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            CustomTableLayoutPanelContents.RowCount = (headerControl != null) ? 3 : 2;
            CustomTableLayoutPanelContents.Dock = DockStyle.Fill;
            CustomTableLayoutPanelContents.Name = "CustomTableLayoutPanelContents";

            pictureBoxOperation = new PictureBox();
            pictureBoxOperation.Dock = DockStyle.Fill;
            pictureBoxOperation.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxOperation.Image = image;
            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, (image != null) ? image.Height + 6 : 6));
            CustomTableLayoutPanelContents.Controls.Add(pictureBoxOperation, 0, 0);

            int row = 1;
            if (headerControl != null)
            {
                CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, headerControl.MinimumSize.Height + 6));
                CustomTableLayoutPanelContents.Controls.Add(headerControl, 0, row++);
            }

            CustomTableLayoutPanelValues = OperationParameterRows.CreateTable(valueRowCount + 1);
            CustomTableLayoutPanelValues.Name = "CustomTableLayoutPanelValues";
            comboBoxProfile = OperationParameterRows.AddComboRow(CustomTableLayoutPanelValues, 0, "General_Profile", "Profile");
            comboBoxProfile.SelectedIndexChanged += new EventHandler(comboBoxProfile_SelectedIndexChanged);
            CreateValueRows(CustomTableLayoutPanelValues);
            CustomTableLayoutPanelContents.RowStyles.Add(new RowStyle(SizeType.Absolute, (valueRowCount + 1) * OperationParameterRows.RowHeight + 6));
            CustomTableLayoutPanelContents.Controls.Add(CustomTableLayoutPanelValues, 0, row);

            this.panelDerivedEditable.Controls.Add(CustomTableLayoutPanelContents);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = name;
            this.Tag = tag;
            this.Text = MultiLanguageUtil.TranslateStringID(tag, text);
            this.panelDerivedEditable.ResumeLayout(false);
            this.ResumeLayout(false);

            valneVex.Globals.SetLabelFont(this);
            Height = this.BasisHeight;
            Width = (int)Math.Round((double)valneVex.Globals.OperationPanelMinWidth);
            SetLockedSize();
            disableSelect = true;
        }

        /// <summary>
        /// Adds the value rows below the profile row (row 0).
        /// </summary>
        protected abstract void CreateValueRows(CustomTableLayoutPanel table);

        /// <summary>
        /// Fills comboBoxProfile and selects the default profile.
        /// </summary>
        protected abstract void FillProfiles();

        /// <summary>
        /// Copies the values of the profile at the index into the value rows.
        /// </summary>
        protected abstract void ApplyProfile(int index);

        /// <summary>
        /// The command that sets elements with the current values.
        /// </summary>
        protected abstract Command CreateCommand();

        /// <summary>
        /// A value row whose changes restart the command.
        /// </summary>
        protected CustomNumericUpDownControl AddValueRow(CustomTableLayoutPanel table, int row, string id, string text,
            string unitId, string unit, decimal minimum, decimal maximum, decimal increment, int decimalPlaces, decimal value)
        {
            CustomNumericUpDownControl upDown = OperationParameterRows.AddNumericRow(table, row, id, text, unitId, unit, minimum, maximum, increment, decimalPlaces, value);
            upDown.ValueChangedEvent += new CustomNumericUpDownControl.ValueChanged(value_Changed);
            mValueControls.Add(upDown);
            return upDown;
        }

        protected static void SetValue(CustomNumericUpDownControl upDown, double value)
        {
            upDown.Value = Math.Min(upDown.Maximum, Math.Max(upDown.Minimum, (decimal)value));
        }

        protected override int BasisHeight
        {
            get
            {
                return base.BasisHeight + (int)Math.Round((double)ControlUtil.GetTableAbsoluteHeight(CustomTableLayoutPanelContents));
            }
        }

        public override bool InitializePartControl(DockPanel dockPanel, ModelView3D modelView, ObjectSelection selection, bool saveRestoreView)
        {
            if (!base.InitializePartControl(dockPanel, modelView, selection, saveRestoreView))
                return false;
            if (modelView.Handler.Scene == null || selection == null)
                return false;

            mModelView = modelView;
            mModelScene = mModelView.Handler.Scene;
            mSelection = selection;

            object[] objects = selection.GetObjects();
            mPart = (objects != null && objects.Length > 0) ? objects[0] as NestedPart : null;
            if (mPart == null)
                return false;

            ReloadProfiles();
            StartCommand();
            return true;
        }

        /// <summary>
        /// Fills the profile list anew (its values go to the rows) without restarting the command.
        /// </summary>
        protected void ReloadProfiles()
        {
            mUpdatingValues = true;
            try
            {
                FillProfiles();
            }
            finally
            {
                mUpdatingValues = false;
            }
        }

        public override List<object> GetFocusedObjectsInOperation()
        {
            return new List<object>() { mPart };
        }

        private void comboBoxProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProfile.SelectedIndex < 0)
                return;
            bool updating = mUpdatingValues;
            mUpdatingValues = true;
            try
            {
                ApplyProfile(comboBoxProfile.SelectedIndex);
            }
            finally
            {
                mUpdatingValues = updating;
            }
            if (!updating)
                StartCommand();
        }

        protected void value_Changed()
        {
            if (!mUpdatingValues)
                StartCommand();
        }

        /// <summary>
        /// Ends the running commands and starts the element command with the current values. Does
        /// nothing before the part is known or while the panel closes.
        /// </summary>
        protected void StartCommand()
        {
            if (mPart == null || IsCloseDown || CommandHandler.GetInstance() == null)
                return;

            mCommand = CreateCommand();
            CommandHandler.GetInstance().EndAllCommands();
            CommandHandler.GetInstance().CommandExe(mCommand);
        }

        public override void CloseDown()
        {
            if (mCommand != null && CommandHandler.GetInstance() != null)
            {
                CommandHandler.GetInstance().CommandEnded(mCommand);
                mCommand = null;
            }
            base.CloseDown();
        }

        protected override void Dispose(bool disposing)
        {
            if (mHasBeenDisposed)
                return;

            if (disposing)
            {
                if (comboBoxProfile != null)
                    comboBoxProfile.SelectedIndexChanged -= new EventHandler(comboBoxProfile_SelectedIndexChanged);
                foreach (CustomNumericUpDownControl upDown in mValueControls)
                    upDown.ValueChangedEvent -= new CustomNumericUpDownControl.ValueChanged(value_Changed);
                mValueControls.Clear();
            }
            mHasBeenDisposed = true;
            base.Dispose(disposing);
        }
    }
}
