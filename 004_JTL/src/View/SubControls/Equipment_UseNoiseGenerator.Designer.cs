namespace JTL.View.SubControls
{
    partial class Equipment_UseNoiseGenerator
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxUseNoiseGenerator = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxUseNoiseGenerator
            // 
            this.checkBoxUseNoiseGenerator.Location = new System.Drawing.Point(3, 2);
            this.checkBoxUseNoiseGenerator.Name = "checkBoxUseNoiseGenerator";
            this.checkBoxUseNoiseGenerator.Size = new System.Drawing.Size( 164, 29 );
            this.checkBoxUseNoiseGenerator.TabIndex = 0;
            this.checkBoxUseNoiseGenerator.Text = "Use Noise Generator";
            this.checkBoxUseNoiseGenerator.UseVisualStyleBackColor = true;
            //
            // Equipment_UseNoiseGenerator
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add( this.checkBoxUseNoiseGenerator );
            this.Font = new System.Drawing.Font("Calibri", 12F);
            this.Margin = new System.Windows.Forms.Padding( 0 );
            this.Name = "Equipment_UseNoiseGenerator";
            this.Size = new System.Drawing.Size( 174, 30 );
            this.ResumeLayout( false );
        }
        #endregion

        private System.Windows.Forms.CheckBox checkBoxUseNoiseGenerator;

        /// <summary>
        /// Use Noise Generator チェックボックスを返す
        /// </summary>
        public System.Windows.Forms.CheckBox CheckBoxUseNoiseGenerator { get { return this.checkBoxUseNoiseGenerator; } }
    }
}
