using System.Windows.Forms;

namespace SeqUSB.View
{
    /// <summary>
    /// The plug-in's screen: operation settings, link sequence, LTSSM pictures, the sequence edit
    /// panels and the BER measurement. radioButtonTransmitTestPattern is a check box drawn as a
    /// button: the controller keeps its Checked, and Mono's radio button would flip it on a click.
    /// </summary>
    public partial class UserControlSeqUSB : UserControl
    {
        public UserControlSeqUSB()
        {
            this.InitializeComponent();
        }
    }
}
