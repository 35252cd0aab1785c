using System.Windows.Forms;

namespace SeqUSB.View
{
    /// <summary>
    /// Small window with the running BER totals, shown while the main window is minimized.
    /// </summary>
    public partial class BERMonitor : Form
    {
        public BERMonitor()
        {
            this.InitializeComponent();
        }
    }
}
