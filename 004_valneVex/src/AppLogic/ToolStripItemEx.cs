using System.Windows.Forms;

namespace valneVex.AppLogic
{
    /// <summary>
    /// Menu item of the built menus. An item with SetCanSelect false is a header (it cannot be
    /// selected or clicked); its shortcut can be switched off and restored from ShortCutBackup.
    /// </summary>
    public class ToolStripItemEx : ToolStripMenuItem
    {
        private bool mSetCanSelect = true;
        private Keys mShortCutBackup = Keys.None;

        public ToolStripItemEx() : base()
        {
        }

        public bool SetCanSelect
        {
            get { return mSetCanSelect; }
            set { mSetCanSelect = value; }
        }

        public override bool CanSelect
        {
            get { return mSetCanSelect && base.CanSelect; }
        }

        /// <summary>
        /// The shortcut read from the shortcut settings, kept while the shortcut is switched off.
        /// </summary>
        public Keys ShortCutBackup
        {
            get { return mShortCutBackup; }
            set { mShortCutBackup = value; }
        }

        public void EnableShortcut(bool enable)
        {
            ShortcutKeys = enable ? mShortCutBackup : Keys.None;
        }

        protected override void OnClick(System.EventArgs e)
        {
            if (!mSetCanSelect)
                return;
            base.OnClick(e);
        }
    }
}
