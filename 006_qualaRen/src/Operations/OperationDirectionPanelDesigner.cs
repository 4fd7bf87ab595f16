/*
 * Builds the panel's layout: a one-column content table with a fine-adjust table in row 0 and an
 * undercut table in row 1. The fine-adjust table holds the title, the step field and the "deg"
 * label, with a six-column grid below. In that grid the eight 24 px arrow buttons ring an empty
 * centre cell and all share buttonDirection_Click.
 */
using System.Windows.Forms;
using System.Drawing;
using valneVex;
using valneVex.Components;
using landaRex;
using System;

namespace qualaRen.Operations
{
    partial class OperationDirectionPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose then handles the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.customTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.labelCalculateUndercuts = new System.Windows.Forms.Label();
            this.customTableLayoutPanelAdjustDir = new valneVex.Components.CustomTableLayoutPanel();
            this.CustomTableLayoutPanelUndercut = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonCalculateUndercuts = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanel3 = new valneVex.Components.CustomTableLayoutPanel();
            this.buttonUp = new valneVex.Components.CustomButton();
            this.buttonLeft = new valneVex.Components.CustomButton();
            this.buttonUpLeft = new valneVex.Components.CustomButton();
            this.buttonUpRight = new valneVex.Components.CustomButton();
            this.buttonRight = new valneVex.Components.CustomButton();
            this.buttonDown = new valneVex.Components.CustomButton();
            this.buttonDownRight = new valneVex.Components.CustomButton();
            this.buttonDownLeft = new valneVex.Components.CustomButton();
            this.labelDeg = new System.Windows.Forms.Label();
            this.labelSeparatorLine = new System.Windows.Forms.Label();
            this.CustomTableLayoutPanelUndercut.SuspendLayout();
            this.CustomTableLayoutPanel3.SuspendLayout();
            this.customTableLayoutPanelAdjustDir.SuspendLayout();
            this.customTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // customTableLayoutPanelContent
            // 
            this.customTableLayoutPanelContent.ColumnCount = 1;
            this.customTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customTableLayoutPanelContent.Controls.Add(this.customTableLayoutPanelAdjustDir, 0, 0);
            this.customTableLayoutPanelContent.Controls.Add(this.CustomTableLayoutPanelUndercut, 0, 1);
            this.customTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTableLayoutPanelContent.Name = "customTableLayoutPanelContent";
            this.customTableLayoutPanelContent.RowCount = 2;
            this.customTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.customTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.customTableLayoutPanelContent.TabIndex = 0;
            // 
            // customTableLayoutPanelAdjustDir
            // 
            this.customTableLayoutPanelAdjustDir.ColumnCount = 3;
            this.customTableLayoutPanelAdjustDir.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customTableLayoutPanelAdjustDir.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.customTableLayoutPanelAdjustDir.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.customTableLayoutPanelAdjustDir.Controls.Add(this.label6, 0, 0);
            this.customTableLayoutPanelAdjustDir.Controls.Add(this.CustomTableLayoutPanel3, 0, 1);
            this.customTableLayoutPanelAdjustDir.Controls.Add(this.labelDeg, 2, 0);
            this.customTableLayoutPanelAdjustDir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customTableLayoutPanelAdjustDir.Margin = new System.Windows.Forms.Padding(0);
            this.customTableLayoutPanelAdjustDir.Name = "customTableLayoutPanelAdjustDir";
            this.customTableLayoutPanelAdjustDir.RowCount = 2;
            this.customTableLayoutPanelAdjustDir.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.customTableLayoutPanelAdjustDir.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.customTableLayoutPanelAdjustDir.TabIndex = 0;
            // 
            // CustomTableLayoutPanelUndercut
            // 
            this.CustomTableLayoutPanelUndercut.ColumnCount = 2;
            this.CustomTableLayoutPanelUndercut.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelUndercut.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.CustomTableLayoutPanelUndercut.Controls.Add(this.labelCalculateUndercuts, 0, 0);
            this.CustomTableLayoutPanelUndercut.Controls.Add(this.buttonCalculateUndercuts, 1, 0);
            this.CustomTableLayoutPanelUndercut.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanelUndercut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelUndercut.Name = "CustomTableLayoutPanelUndercut";
            this.CustomTableLayoutPanelUndercut.RowCount = 2;
            this.CustomTableLayoutPanelUndercut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28f));
            this.CustomTableLayoutPanelUndercut.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelUndercut.TabIndex = 0;
            // 
            // labelCalculateUndercuts
            // 
            this.labelCalculateUndercuts.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.labelCalculateUndercuts.AutoSize = true;
            this.labelCalculateUndercuts.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCalculateUndercuts.Name = "label1";
            this.labelCalculateUndercuts.TabIndex = 2;
            this.labelCalculateUndercuts.Tag = "Form_Operation_SetMillingDir_CalculateUndercutsInChkDir";
            this.labelCalculateUndercuts.Text = "Calculate undercuts in check direction:";
            // 
            // buttonCalculateUndercuts
            // 
            this.buttonCalculateUndercuts.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.buttonCalculateUndercuts.Name = "buttonCalculateUndercuts";
            this.buttonCalculateUndercuts.TabIndex = 3;
            this.buttonCalculateUndercuts.Tag = "General_Update";
            this.buttonCalculateUndercuts.Text = "Update";
            this.buttonCalculateUndercuts.UseVisualStyleBackColor = true;
            this.buttonCalculateUndercuts.Click += new System.EventHandler(this.buttonCalculateUndercuts_Click);
            ControlUtil.SetControlToFixedHeight(this.buttonCalculateUndercuts, Globals.StandardDialogButtonSize);

            // 
            // label6
            // 
            this.label6.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Font = ObjectCache.GetFont("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Name = "label6";
            this.label6.TabIndex = 0;
            this.label6.Tag = "Form_Operation_SetMillingDir_AdjustDirFine";
            this.label6.Text = "Adjust direction (fine)";
            // 
            // CustomTableLayoutPanel3 
            // 
            this.CustomTableLayoutPanel3.ColumnCount = 6;
            this.customTableLayoutPanelAdjustDir.SetColumnSpan(this.CustomTableLayoutPanel3, 3);
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonUp, 3, 0);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonLeft, 2, 1);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonUpLeft, 2, 0);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonUpRight, 4, 0);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonRight, 4, 1);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonDown, 3, 2);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonDownRight, 4, 2);
            this.CustomTableLayoutPanel3.Controls.Add(this.buttonDownLeft, 2, 2);
            this.CustomTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.CustomTableLayoutPanel3.Name = "CustomTableLayoutPanel3";
            this.CustomTableLayoutPanel3.RowCount = 3;
            this.CustomTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CustomTableLayoutPanel3.TabIndex = 1;
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonUp.MinimumSize = new Size(24, 24);
            this.buttonUp.MaximumSize = new Size(24, 24);
            this.buttonUp.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.TabIndex = 0;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new EventHandler(this.buttonDirection_Click);
            // 
            // buttonLeft
            // 
            this.buttonLeft.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonLeft.MinimumSize = new Size(24, 24);
            this.buttonLeft.MaximumSize = new Size(24, 24);
            this.buttonLeft.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.TabIndex = 1;
            this.buttonLeft.UseVisualStyleBackColor = true;
            this.buttonLeft.Click += new EventHandler(this.buttonDirection_Click);
            // 
            // buttonUpLeft
            // 
            this.buttonUpLeft.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonUpLeft.MinimumSize = new Size(24, 24);
            this.buttonUpLeft.MaximumSize = new Size(24, 24);
            this.buttonUpLeft.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonUpLeft.Name = "buttonUpLeft";
            this.buttonUpLeft.TabIndex = 2;
            this.buttonUpLeft.UseVisualStyleBackColor = true;
            this.buttonUpLeft.Click += new EventHandler(this.buttonDirection_Click);
            // 
            // buttonUpRight
            // 
            this.buttonUpRight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonUpRight.MinimumSize = new Size(24, 24);
            this.buttonUpRight.MaximumSize = new Size(24, 24);
            this.buttonUpRight.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonUpRight.Name = "buttonUpRight";
            this.buttonUpRight.TabIndex = 3;
            this.buttonUpRight.UseVisualStyleBackColor = true;
            this.buttonUpRight.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // buttonRight
            // 
            this.buttonRight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonRight.MinimumSize = new Size(24, 24);
            this.buttonRight.MaximumSize = new Size(24, 24);
            this.buttonRight.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.TabIndex = 4;
            this.buttonRight.UseVisualStyleBackColor = true;
            this.buttonRight.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonDown.MinimumSize = new Size(24, 24);
            this.buttonDown.MaximumSize = new Size(24, 24);
            this.buttonDown.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.TabIndex = 5;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // buttonDownRight
            // 
            this.buttonDownRight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonDownRight.MinimumSize = new Size(24, 24);
            this.buttonDownRight.MaximumSize = new Size(24, 24);
            this.buttonDownRight.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonDownRight.Name = "buttonDownRight";
            this.buttonDownRight.TabIndex = 6;
            this.buttonDownRight.UseVisualStyleBackColor = true;
            this.buttonDownRight.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // buttonDownLeft
            // 
            this.buttonDownLeft.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
            this.buttonDownLeft.MinimumSize = new Size(24, 24);
            this.buttonDownLeft.MaximumSize = new Size(24, 24);
            this.buttonDownLeft.ImageAlign = ContentAlignment.MiddleCenter;
            this.buttonDownLeft.Name = "buttonDownLeft";
            this.buttonDownLeft.TabIndex = 7;
            this.buttonDownLeft.UseVisualStyleBackColor = true;
            this.buttonDownLeft.Click += new System.EventHandler(this.buttonDirection_Click);
            // 
            // labelDeg
            // 
            this.labelDeg.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.labelDeg.AutoSize = true;
            this.labelDeg.Name = "labelDeg";
            this.labelDeg.TabIndex = 2;
            this.labelDeg.Tag = "Math_Degrees_Short";
            this.labelDeg.Text = "deg";
            this.labelDeg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.InitializePanelControls();

            // 
            // OperationDirectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Controls.Add(this.customTableLayoutPanelContent);
            this.CustomTableLayoutPanelUndercut.ResumeLayout(false);
            this.CustomTableLayoutPanel3.ResumeLayout(false);
            this.customTableLayoutPanelAdjustDir.ResumeLayout(false);
            this.customTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CustomTableLayoutPanel customTableLayoutPanelContent;
        private CustomTableLayoutPanel customTableLayoutPanelAdjustDir;
        private Label label6;
        /// <summary>
        /// Six columns: 0 and 5 are 50 percent spacers, 1 is zero width, and 2 to 4 are 28 px
        /// button columns with the centre cell (3, 1) left empty.
        /// </summary>
        private CustomTableLayoutPanel CustomTableLayoutPanel3; 
        private CustomButton buttonUp;
        private CustomButton buttonLeft;
        private CustomButton buttonUpLeft;
        private CustomButton buttonUpRight;
        private CustomButton buttonRight;
        private CustomButton buttonDown;
        private CustomButton buttonDownRight;
        private CustomButton buttonDownLeft;
        private Label labelDeg;

        private CustomTableLayoutPanel CustomTableLayoutPanelUndercut;
        private Label labelCalculateUndercuts;
        /// <summary>
        /// Its Click runs buttonCalculateUndercuts_Click; the height is fixed to the standard
        /// dialog button size.
        /// </summary>
        private Button buttonCalculateUndercuts;

        private Label labelSeparatorLine;
        #endregion
    }
}
