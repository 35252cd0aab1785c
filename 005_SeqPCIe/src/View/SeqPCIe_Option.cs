/*
 * Form with no behaviour of its own beyond building its designer layout when constructed.
 */
using System.Windows.Forms;

namespace SeqPCIe.View
{
    public partial class SeqPCIe_Option : Form
    {
        public SeqPCIe_Option()
        {
            this.InitializeComponent();
        }
    }
}
