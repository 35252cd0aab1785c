/*
 * Options window whose constructor only builds the designer layout.
 */
using System.Windows.Forms;

namespace SeqUSB.View
{
    public partial class SeqUSB_Option : Form
    {
        public SeqUSB_Option()
        {
            // Every input control is a public field, letting other code set and read values.
            this.InitializeComponent();
        }
    }
}
