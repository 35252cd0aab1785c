using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Log window: Conts writes Models.Log's lines into textBoxLog.
    /// </summary>
    public partial class Form_Log : Form
    {
        public Form_Log()
        {
            InitializeComponent();
        }
    }
}
