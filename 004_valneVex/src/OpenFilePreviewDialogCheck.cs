/*
 * Wraps OpenFilePreviewDialog with no settings loading or saving, and adds a property that reads
 * or sets the preview group box's checked state. A missing group box reads as unchecked and
 * ignores writes.
 */
namespace valneVex
{
    public class OpenFilePreviewDialogCheck : OpenFilePreviewDialog
    {
        public OpenFilePreviewDialogCheck()
            : base()
        {

        }

        /// <summary>
        /// This variant neither loads nor saves any settings.
        /// </summary>
        protected override void LoadSettings()
        {
        }

        protected override void SaveSettings()
        {
        }


        public bool GroupBoxPreviewChecked
        {
            get
            {
                if (this.groupBoxPreview == null)
                {
                    return false;
                }
                else
                {
                    return this.groupBoxPreview.Checked;
                }
            }
            set
            {
                if (this.groupBoxPreview != null)
                {
                    this.groupBoxPreview.Checked = value;
                }
            }
        }

    }
}
