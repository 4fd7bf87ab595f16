/*
 * Holds the data for dental blanks and lists them in a panel. BlankInformation carries a blank's
 * type, three scaling factors, code ID, name, external ID and charge. BlankListViewPanel extends a
 * generic list-view panel: its constructor sets the font, runs the designer setup, applies label
 * fonts and then adds two columns. UpdateList rebuilds the rows from the base class's datasets,
 * showing the code ID and name of each BlankInformation entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sylenix.Dental;

namespace qualaRen.Dialogs.Blank.NewBlankDialog
{
    /// <summary>
    /// Plain data holder with no validation, so any scaling value or null string is stored as
    /// given.
    /// </summary>
    public class BlankInformation
    {
        private String codeID;
        private double scx, scy, scz;
        private BlankType btype;
        private String bname;
        private String extid;
        
        String charge;

        /// <summary>
        /// Leaves the strings null, the scaling factors at 0 and the type at its default enum
        /// value.
        /// </summary>
        public BlankInformation()
        { }

        public BlankInformation(BlankType _type, double _scalingX, double _scalingY, double _scalingZ, String _codeID, String _name, String _extID, String _charge)
        {
            btype = _type;
            scx = _scalingX;
            scy = _scalingY;
            scz = _scalingZ;
            codeID = _codeID;
            bname = _name;
            extid = _extID;
            charge = _charge;
        }

        public String CodeID
        {
            get { return codeID; }
            set { codeID = value; }
        }

        public BlankType BlankType
        {
            get { return btype; }
            set { btype = value; }
        }

        public double ScX
        {
            get { return scx; }
            set { scx = value; }
        }

        public double ScY
        {
            get { return scy; }
            set { scy = value; }
        }

        public double ScZ
        {
            get { return scz; }
            set { scz = value; }
        }

        public String Name
        {
            get { return bname; }
            set { bname = value; }
        }

        public String ExtID
        {
            get { return extid; }
            set { extid = value; }
        }

        public String Charge
        {
            get { return charge; }
            set { charge = value; }
        }
    }

    public class BlankListViewPanel : valneVex.Windows.Panels.GenericListViewPanel
    {
        private System.ComponentModel.IContainer components = null;

        public BlankListViewPanel()
            : base()
        {
            // Set before the designer setup and the label-font call so that both run with the
            // message box font already in place.
            this.Font = System.Drawing.SystemFonts.MessageBoxFont;

            InitializeComponent();
            valneVex.Globals.SetLabelFont(this);
            // Runs last, after the designer setup has finished.
            InitializeColumns();
        }

        /// <summary>
        /// The two columns must stay in the same order as the array built by GetItemStrings (code
        /// ID first, then name), because each row's strings fill the columns by position. Each
        /// translation call also passes a default text for its string ID.
        /// </summary>
        protected void InitializeColumns()
        {
            SetText_ShowButton(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("...", "Add multiple blanks"));
            SetText_AddButton(valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("...", "Add blank"));
            // add the columns to the list view
            AddColumn("BlankID", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Dialog_NewBlank_BlankID_Input", "Blank ID"));
            AddColumn("BlankName", valneVex.AppLogic.MultiLanguageUtil.TranslateStringID("Form_Dialog_NewBlank_Name", "Name"));
        }

        /// <summary>
        /// Does nothing until both the datasets and the list view exist. Otherwise it clears every
        /// row and adds one per BlankInformation entry, skipping other objects and nulls. For
        /// example, datasets holding a BlankInformation, a string and a null produce one row.
        /// </summary>
        protected override void UpdateList()
        {
            if (datasets == null || listViewData == null)
            {
                return;
            }

            listViewData.Items.Clear();

            foreach (System.Object o in datasets)
            {
                if (o != null && o is BlankInformation)
                {
                    BlankInformation binfo = o as BlankInformation;

                    if (binfo != null)
                    {
                        String[] saItemStrings = GetItemStrings(binfo);

                        if (saItemStrings != null)
                        {
                            listViewData.Items.Add(new ListViewItem(saItemStrings));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed whether or not components is set.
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
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BlankListViewPanel";
        }

        #endregion

        /// <summary>
        /// Returns null only when the argument is null. A null CodeID or Name is passed into the
        /// array unchanged.
        /// </summary>
        protected String[] GetItemStrings(BlankInformation blankInfo)
        {
            if (blankInfo == null)
            {
                return null;
            }

            return new String[] { 
                blankInfo.CodeID,
                blankInfo.Name};
        }
    }
}
