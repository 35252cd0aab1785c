namespace JTL.View
{
    partial class UserControlJTL
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "UserControlJTL";
            this.Size = new System.Drawing.Size(992, 539);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
