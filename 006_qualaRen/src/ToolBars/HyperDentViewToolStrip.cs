/*
 * Builds a view-mode tool strip by taking the items from the builder's "viewToolbar" and
 * "viewHybridToolbar" strips. It then removes those two strips from the builder and registers
 * itself in their place. The items are kept in two lists, so NewModel can rebuild the strip for
 * each project type. For hybrid projects it adds the hybrid buttons, runs the laser sintering view
 * command and marks that mode as checked. Hybrid_IsModeEnabled then reports a hybrid mode's state
 * from the checked state of its button.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Sylenix.Dental;

using WeifenLuo.WinFormsUI.Docking;

using landaRex;
using valneVex;
using valneVex.AppLogic;
using valneVex.Commands;

using qualaRen.Commands;

namespace qualaRen.ToolBars
{
    /// <summary>
    /// The toolstrip class for the view modes.
    /// </summary>
    public class HyperDentViewToolStrip : ToolStrip
    {
        #region Member variables

        /// <summary>
        /// Item lists taken from the builder; they stay null when no builder is passed, which the
        /// insert methods allow for.
        /// </summary>
        private List<ToolStripItem> mViewMainList;
        private List<ToolStripItem> mViewHybridList;
        /// <summary>
        /// Radio group from the builder used to mark the active hybrid mode; it is checked by
        /// command type name in NewModel.
        /// </summary>
        private IGroupItem mHybridRadioButtonGroup;

        #endregion

        #region Constructor

        /// <summary>
        /// The original item objects are kept, so their tags and click handlers carry over into
        /// this strip.
        /// </summary>
        public HyperDentViewToolStrip(UIToolBuilder uiToolBuilder)
        {            

            if(uiToolBuilder != null)
            {
                ToolStrip mainToolStrip = uiToolBuilder.GetToolStrip("viewToolbar");

                mViewMainList = new List<ToolStripItem>();

                if(mainToolStrip != null && mainToolStrip.Items != null && mainToolStrip.Items.Count > 0)
                {
                    this.BackColor = mainToolStrip.BackColor;
                    this.GripStyle = mainToolStrip.GripStyle;

                    if(mainToolStrip.Items != null && mainToolStrip.Items.Count > 0)
                    {
                        foreach(ToolStripItem item in mainToolStrip.Items)
                        {
                            if(item != null)
                            {
                                // Keep the item tags and all the button click events transcribed from XML
                                mViewMainList.Add(item);
                            }
                        }
                    }
                }

                {
                    ToolStrip hybridToolStrip = uiToolBuilder.GetToolStrip("viewHybridToolbar");

                    mViewHybridList = new List<ToolStripItem>();
                    if(hybridToolStrip != null && hybridToolStrip.Items != null && hybridToolStrip.Items.Count > 0)
                    {   
                        foreach(ToolStripItem item in hybridToolStrip.Items)
                        {
                            // Keep the item tags and all the button click events transcribed from XML
                            if(item != null)
                            {
                                ToolStripButton button = item as ToolStripButton;
                                if(button != null)
                                {
                                    // CheckOnClick makes hybrid buttons keep a checked state,
                                    // which Hybrid_IsModeEnabled later reads; only buttons changed
                                    // here are considered by that method.
                                    button.CheckOnClick = true;
                                    this.mViewHybridList.Add(button);
                                }
                                else
                                {
                                    mViewHybridList.Add(item);
                                }
                            }
                        }
                    }

                    this.mHybridRadioButtonGroup = uiToolBuilder.GetUIGroupObjectItem("hybridModes");                    
                    
                    // Remove the actual toolstrips from the handle
                    uiToolBuilder.External_RemoveToolStrip(mainToolStrip);
                    uiToolBuilder.External_RemoveToolStrip(hybridToolStrip);

                    uiToolBuilder.External_AddToolStrip(this);
                }                
            }
            
            // When there is no command context or model, the strip is built for a Sintring
            // project, which leaves out the hybrid items.
            ProjectType projectType = 
                (valneVex.Globals.GetCommandContext() != null && valneVex.Globals.GetCommandContext().Model != null 
                    ? valneVex.Globals.GetCommandContext().Model.GetProjectType() : ProjectType.Sintring);
            
            NewModel(projectType);

            UIToolBuilder.SetImageScalingSize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the strip and adds the main items, then the hybrid items only for Hybrid
        /// projects; the try/finally resumes layout even if the command throws.
        /// </summary>
        public void NewModel(ProjectType type)
        {
            try
            {
                this.SuspendLayout();

                Items.Clear();

                this.InsertMainViewItems();

                if(type == ProjectType.Hybrid)
                {
                    this.InsertHybridItems();

                    // build and send a command (that shouldn't be undoable) from the events the first time
                    // standard mode is the default presentation
                    CommandHandler.GetInstance().CommandExe(new SwitchToLaserSinteringView());

                    if(mHybridRadioButtonGroup != null)
                    {
                        ToolStripRadioButtonGroup group = mHybridRadioButtonGroup as ToolStripRadioButtonGroup;
                        if(group != null)
                        {
                            // The group identifies items by the command class name, here taken
                            // from the type so it matches the command just executed.
                            group.CheckItem(typeof(SwitchToLaserSinteringView).Name);
                        }
                    }
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void InsertMainViewItems()
        {
            // Insert the dynamic menu items first, at the top.
            if(this.mViewMainList != null && this.mViewMainList.Count > 0)
	        {
                Items.AddRange(this.mViewMainList.ToArray());
	        }
        }

        private void InsertHybridItems()
        {
            // Insert the dynamic menu hybrid items second, at the top.
            if(this.mViewHybridList != null && this.mViewHybridList.Count > 0)
	        {
                Items.AddRange(this.mViewHybridList.ToArray());
	        }
        }

        /// <summary>
        /// Returns the checked state of the first hybrid button whose CommandEntry tag names the
        /// given command type, and false when no button matches or the lists are empty.
        /// </summary>
        public bool Hybrid_IsModeEnabled(string cmdIdentfier)
        {
            if(mViewHybridList != null && mViewHybridList.Count > 0)
            {
                foreach(ToolStripItem item in mViewHybridList)
                {
                    if(item != null)
                    {
                        ToolStripButton button = item as ToolStripButton;
                        if(button != null && button.CheckOnClick == true)
                        {
                            CommandEntry entry = button.Tag as CommandEntry;
                            if(entry != null && entry.CmdType != null && entry.CmdType.Name == cmdIdentfier)
                            {
                                return button.Checked;
                            }
                        }
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
