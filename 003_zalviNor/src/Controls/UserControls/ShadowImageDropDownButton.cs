using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Sylenix.Utils;

namespace zalviNor.Controls.UserControls
{
    /// <summary>
    /// A ShadowImageButton that opens a menu of choices below itself when clicked.
    /// </summary>
    public class ShadowImageDropDownButton : ShadowImageButton
    {
        public ShadowImageDropDownButton(LocString label, LocString toolTipCaption, LocString toolTipDescription, string image, Style style)
            : base(label, toolTipCaption, toolTipDescription, image, style)
        {
        }

        /// <summary>
        /// The menu to open; null makes the button a plain one.
        /// </summary>
        public ContextMenu DropDown { get; set; }

        protected override void OnClick()
        {
            base.OnClick();
            if (DropDown != null)
            {
                DropDown.PlacementTarget = this;
                DropDown.Placement = PlacementMode.Bottom;
                DropDown.IsOpen = true;
            }
        }
    }
}
