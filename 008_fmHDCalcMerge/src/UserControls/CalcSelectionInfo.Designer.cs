namespace fmHDCalcMerge.UserControls {
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;

using fmHDCalcMerge.DataModels;

using valneVex.Components;
using valneVex.AppLogic;
using qualaRen.API;
using InfoBox;
using InterfaceListView;


    partial class CalcSelectionInfo {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.pictureBoxSelection = new System.Windows.Forms.PictureBox();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 3;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Controls.Add(this.pictureBoxSelection, 0, 0);
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 1;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            //
            // pictureBoxSelection
            //
            this.pictureBoxSelection.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pictureBoxSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxSelection.Name = "pictureBoxSelection";
            this.pictureBoxSelection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxSelection.TabIndex = 3;
            this.pictureBoxSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxSelection.BackColor = System.Drawing.Color.WhiteSmoke;

            //
            //Init ObjectListViews
            //
            InitializeAdditionalControls();
            // 
            // CalcSelectionInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "CalcSelectionInfo";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private PictureBox pictureBoxSelection;

        private ProfileObjectListView OLVparts;
        private OLVColumn OLVpartsStatus;
        private OLVColumn OLVpartsType;
        private OLVColumn OLVpartsName;

        private ProfileObjectListView OLVtools;
        private OLVColumn OLVtoolsType;
        private OLVColumn OLVtoolsID;
        private OLVColumn OLVtoolsName;
	}
}
