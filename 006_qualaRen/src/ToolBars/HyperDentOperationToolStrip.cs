/*
 * Merges the milling, laser-sintering and hybrid operation toolbars built by UIToolBuilder into
 * one strip that shows only the item set for the current project type. The constructor copies each
 * toolbar's items into its own list, removes the three source toolbars from the builder and
 * registers this strip in their place. NewModel then clears the visible items and refills them
 * from the matching list, so it can be called again whenever the project type changes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sylenix.Dental;
using valneVex.Toolbars;
using valneVex;
using valneVex.AppLogic;

namespace qualaRen.ToolBars
{
    public class HyperDentOperationToolStrip : ToolStrip
    {
        /// <summary>
        /// The three item lists are filled only in the constructor and stay null if no builder was
        /// given; the Insert methods check for that.
        /// </summary>
        private List<ToolStripItem> mOperationMillingList;
        private List<ToolStripItem> mOperationLaserSinteringList;
        private List<ToolStripItem> mOperationHybridList;

        public HyperDentOperationToolStrip(UIToolBuilder uiToolBuilder)
        {
            // With a null builder no lists are created, so NewModel leaves the strip empty.
            if (uiToolBuilder != null)
            {
                ToolStrip milling = uiToolBuilder.GetToolStrip("operationToolbar");

                this.mOperationMillingList = new List<ToolStripItem>();
                if (milling != null)
                {
                    // Only the milling toolbar supplies the back color and grip style; without it
                    // the strip keeps its default look.
                    this.BackColor = milling.BackColor;
                    this.GripStyle = milling.GripStyle;
                    if (milling.Items != null && milling.Items.Count > 0)
                    {
                        foreach (ToolStripItem item in milling.Items)
                            if (item != null)
                                this.mOperationMillingList.Add(item);
                    }
                }

                ToolStrip laserSintering = uiToolBuilder.GetToolStrip("operationLaserSinteringToolbar");

                this.mOperationLaserSinteringList = new List<ToolStripItem>();
                if (laserSintering != null && laserSintering.Items != null && laserSintering.Items.Count > 0)
                {
                    foreach (ToolStripItem item in laserSintering.Items)
                        if (item != null)
                            this.mOperationLaserSinteringList.Add(item);
                }

                ToolStrip hybrid = uiToolBuilder.GetToolStrip("operationHybridToolbar");

                this.mOperationHybridList = new List<ToolStripItem>();
                if (hybrid != null && hybrid.Items != null && hybrid.Items.Count > 0)
                {
                    foreach (ToolStripItem item in hybrid.Items)
                        if (item != null)
                            this.mOperationHybridList.Add(item);
                }

                // The source toolbars are removed only after their items have been copied, so the
                // lists still hold every item.
                uiToolBuilder.External_RemoveToolStrip(milling);
                uiToolBuilder.External_RemoveToolStrip(laserSintering);
                uiToolBuilder.External_RemoveToolStrip(hybrid);

                uiToolBuilder.External_AddToolStrip(this);
            }

            // Falls back to milling when there is no command context or no model, so the
            // constructor always shows some item set.
            ProjectType type = (Globals.GetCommandContext() != null && Globals.GetCommandContext().Model != null) ? Globals.GetCommandContext().Model.GetProjectType() : ProjectType.milling;
            this.NewModel(type);
            UIToolBuilder.SetImageScalingSize(this);
        }


        /// <summary>
        /// Changes the mills available depending on current mill settings.
        /// </summary>
        public void NewModel(ProjectType type)
        {
            try
            {
                // Layout is suspended while the items are cleared and re-added, and ResumeLayout
                // sits in the finally block so layout resumes even if an insert throws.
                SuspendLayout();
                // Clearing removes the items only from this strip; the lists still reference them,
                // so they can be shown again on a later call.
                this.Items.Clear();
                // A project type other than these three leaves the strip empty.
                if (type == ProjectType.milling)
                {
                    this.InsertMillingItems();
                }
                else if (type == ProjectType.lasersintering)
                {
                    this.InsertLaserSinteringItems();
                }
                else if (type == ProjectType.hybrid)
                {
                    this.InsertHybridItems();
                }
            }
            finally
            {
                ResumeLayout();
            }
        }


        /// <summary>
        /// Operation menus
        /// </summary>
        private void InsertMillingItems()
        {
            if (this.mOperationMillingList != null && this.mOperationMillingList.Count > 0)
            {
                this.Items.AddRange(this.mOperationMillingList.ToArray());
            }
        }


        /// <summary>
        /// Lasersintering operation menus
        /// </summary>
        private void InsertLaserSinteringItems()
        {
            if (this.mOperationLaserSinteringList != null && this.mOperationLaserSinteringList.Count > 0)
            {
                this.Items.AddRange(this.mOperationLaserSinteringList.ToArray());
            }
        }


        /// <summary>
        /// Hybrid operation menus
        /// </summary>
        private void InsertHybridItems()
        {
            if (this.mOperationHybridList != null && this.mOperationHybridList.Count > 0)
            {
                this.Items.AddRange(this.mOperationHybridList.ToArray());
            }
        }
    }
}
