namespace valneVex.Components {
    partial class MessageDataGridView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// MessageDataGridView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MessageDataGridView";
			this.ResumeLayout(false);

        }

        #endregion
    }
}
