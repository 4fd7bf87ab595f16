/*
 * Hosts the calculation list in a one-column table layout whose first row, 30 pixels high, is left
 * empty for a tool bar that the host assigns later through ToolbarCalcSource. A change of
 * selection only triggers a refresh of the tool bar and menu command states, and
 * EnableUIManipulation turns the list and its tool bar on or off together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace fmHDCalcMerge.UserControls
{
    /// <summary>
    /// The calculation list with its tool bar above it (upper left of the main form).
    /// </summary>
    public class CalcSourceView : UserControl
    {
        private valneVex.Components.CustomTableLayoutPanel CustomTableLayoutPanelContent;
        private CalcDataGridView calculationList;
        private ToolStrip toolbarCalcSource;

        public CalcSourceView()
        {
            this.InitializeComponent();
        }

        public CalcDataGridView CalculationList
        {
            get { return this.calculationList; }
        }

        /// <summary>
        /// The tool bar of the list (built by the main form's UIToolBuilder); it goes in row 0.
        /// </summary>
        public ToolStrip ToolbarCalcSource
        {
            get { return this.toolbarCalcSource; }
            set
            {
                this.toolbarCalcSource = value;
                // A null value only clears the field; nothing is added to the layout then.
                if (this.toolbarCalcSource != null)
                {
                    this.toolbarCalcSource.GripStyle = ToolStripGripStyle.Hidden;
                    this.CustomTableLayoutPanelContent.Controls.Add(this.toolbarCalcSource, 0, 0);
                }
            }
        }

        /// <summary>
        /// The commands of the tool bars and menus depend on the selection, so their states are
        /// refreshed.
        /// </summary>
        public void ObjectsSelected(List<CalculationInstance> selObj)
        {
            valneVex.Globals.UIBuilderUpdate();
        }

        /// <summary>
        /// Locks the list and its tool bar while a merge runs.
        /// </summary>
        public void EnableUIManipulation(bool enable)
        {
            // The tool bar can still be unassigned when this runs, so it is checked before use.
            if (this.toolbarCalcSource != null)
                this.toolbarCalcSource.Enabled = enable;
            if (this.calculationList != null)
                this.calculationList.Enabled = enable;
        }

        /// <summary>
        /// Row 0 is fixed at 30 pixels for the tool bar; row 1 takes the remaining height for the
        /// list.
        /// </summary>
        private void InitializeComponent()
        {
            this.CustomTableLayoutPanelContent = new valneVex.Components.CustomTableLayoutPanel();
            this.calculationList = new CalcDataGridView();
            this.CustomTableLayoutPanelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // CustomTableLayoutPanelContent
            // 
            this.CustomTableLayoutPanelContent.ColumnCount = 1;
            this.CustomTableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.Controls.Add(this.calculationList, 0, 1);
            this.CustomTableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CustomTableLayoutPanelContent.Name = "CustomTableLayoutPanelContent";
            this.CustomTableLayoutPanelContent.RowCount = 2;
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CustomTableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CustomTableLayoutPanelContent.TabIndex = 0;
            // 
            // calculationList
            // 
            this.calculationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calculationList.Name = "calculationList";
            this.calculationList.TabIndex = 0;
            // 
            // CalcSourceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomTableLayoutPanelContent);
            this.Name = "CalcSourceView";
            this.CustomTableLayoutPanelContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
