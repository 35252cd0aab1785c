/*
 * Plain window titled BER Monitor; its designer layout sets a 300x120 client area and adds no
 * controls.
 */
using System.Windows.Forms;

namespace SeqPCIe.View
{
    public partial class BERMonitor : Form
    {
        public BERMonitor()
        {
            this.InitializeComponent();
        }
    }
}
