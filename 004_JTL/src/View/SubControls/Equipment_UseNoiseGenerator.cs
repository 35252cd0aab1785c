using System.Windows.Forms;


namespace JTL.View.SubControls
{
    /// <summary>
    /// Use Noise Generator チェックボックスを持つパネルです。
    /// </summary>
    public partial class Equipment_UseNoiseGenerator : UserControl
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public Equipment_UseNoiseGenerator()
        {
            // The checkbox is exposed to the controller through CheckBoxUseNoiseGenerator.
            InitializeComponent();
        }
    }
}
