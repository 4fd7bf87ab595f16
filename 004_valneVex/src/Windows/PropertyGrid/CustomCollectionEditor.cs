/*
 * Extends the standard collection editor so the help button, the inner property grid's toolbar and
 * its help pane can be set, and so value edits in that grid are reported through a static event.
 * It finds the grid when the base editor builds its form, then reapplies the stored settings to
 * form and grid.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace valneVex.Windows.PropertyGrid
{
    public class CustomCollectionEditor : CollectionEditor
    {
        private Form mainForm;
        private bool helpButton;
        private System.Windows.Forms.PropertyGrid propGrid;
        private bool toolbarVisible;
        private bool helpVisible;

        public delegate void MyPropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
        /// <summary>
        /// Static, so one subscription hears edits from every instance; the sender is the editor,
        /// not the grid.
        /// </summary>
        public static event MyPropertyValueChangedEventHandler MyPropertyValueChanged;

        //methods
        public CustomCollectionEditor(System.Type type):base(type)
        {
            InitDefaultSettings();
        }

        /// <summary>
        /// Each setter stores the field and pushes it to the form or grid only if they exist, so
        /// calling them again after the form is built applies the stored values. All three start
        /// false.
        /// </summary>
        private void InitDefaultSettings()
        {
            HelpButton = helpButton;
            ToolbarVisible = toolbarVisible;
            HelpVisible = helpVisible;
        }

        //properties
        public Form MainForm
        {
            get { return mainForm; }
        }

        public bool HelpButton
        {
            get { return helpButton; }
            set 
            { 
                helpButton = value;
                if (mainForm != null)
                {
                    mainForm.HelpButton = helpButton;
                }
            }
        }

        public System.Windows.Forms.PropertyGrid PropGrid
        {
            get { return propGrid; }
        }

        public bool ToolbarVisible
        {
            get { return toolbarVisible; }
            set
            {
                toolbarVisible = value;
                if (propGrid != null)
                {
                    propGrid.ToolbarVisible = toolbarVisible;
                }
            }
        }

        public bool HelpVisible
        {
            get { return helpVisible; }
            set
            {
                helpVisible = value;
                if (propGrid != null)
                {
                    propGrid.HelpVisible = helpVisible;
                }
            }
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm collectionForm = base.CreateCollectionForm();
            mainForm = collectionForm;
            var layoutPanel = mainForm.Controls[0] as TableLayoutPanel;
            // The grid is taken as the sixth control of the form's top TableLayoutPanel, which
            // relies on the layout the base CollectionForm builds; if that control is not a
            // PropertyGrid no event is hooked.
            if (layoutPanel != null && layoutPanel.Controls[5] as System.Windows.Forms.PropertyGrid != null)
            {
                propGrid = layoutPanel.Controls[5] as System.Windows.Forms.PropertyGrid;
                if (propGrid != null)
                    propGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;                
            }
            // Applies settings made before the form existed to the new form and grid.
            InitDefaultSettings();
            return collectionForm;
        }

        void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (MyPropertyValueChanged != null)
                MyPropertyValueChanged(this, e);
        }
    }
}
