/*
 * PCIe plug-in panel that only builds its designer layout when constructed and adds no logic.
 */
using System.Windows.Forms;

namespace SeqPCIe.View
{
    public partial class UserControlSeqPCIe : UserControl
    {
        public UserControlSeqPCIe()
        {
            this.InitializeComponent();
        }
    }
}
