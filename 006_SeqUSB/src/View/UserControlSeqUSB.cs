using System.Windows.Forms;

namespace SeqUSB.View
{
    /// <summary>
    /// The plug-in's screen: operation settings, link sequence, LTSSM pictures, the sequence edit
    /// panels and the BER measurement.
    /// </summary>
    public partial class UserControlSeqUSB : UserControl
    {
        public UserControlSeqUSB()
        {
            this.InitializeComponent();
        }
    }
}
