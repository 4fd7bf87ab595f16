/*
 * RichTextBox with no scroll bars whose window is created with the WS_EX_TRANSPARENT extended
 * style. It also skips background painting, so what lies beneath shows behind its text.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace valneVex.Components
{
    public class TransparentRichTextBox : RichTextBox
    {
        public TransparentRichTextBox()
        {
            InitializeComponent();
            ScrollBars = RichTextBoxScrollBars.None;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_EX_TRANSPARENT = 0x20;
                CreateParams createParams = base.CreateParams;
                // OR-ing in the flag keeps every extended style set by the base class.
                createParams.ExStyle |= WS_EX_TRANSPARENT;

                return createParams;
            }
        }

        /// <summary>
        /// The body is left empty so the base class does not fill the background before the text is
        /// drawn.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
