using System;
using System.Windows.Forms;

namespace valneVex.Toolbars
{
    /// <summary>
    /// The information strip at the top of the main form, with a button that opens the
    /// application's home menu.
    /// </summary>
    public class InterfaceBaseTopStatusStrip : InformationStrip
    {
        private ToolStripDropDownButton mHomeButton;
        private ContextMenuStrip mAppHomeMenu;

        public InterfaceBaseTopStatusStrip() : base()
        {
            mHomeButton = new ToolStripDropDownButton();
            mHomeButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            mHomeButton.Text = AppLogic.MultiLanguageUtil.TranslateStringID("Menu_Home", "Home");
            mHomeButton.Visible = false;

            mStatusStrip.Items.Add(mHomeButton);
            mStatusStrip.Items.Add(mToolStripInformation);
        }

        /// <summary>
        /// The menu the home button opens; the button shows only while a menu is set.
        /// </summary>
        public ContextMenuStrip AppHomeMenu
        {
            get { return mAppHomeMenu; }
            set
            {
                mAppHomeMenu = value;
                mHomeButton.DropDown = value;
                mHomeButton.Visible = value != null;
            }
        }
    }
}
