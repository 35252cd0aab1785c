/*
 * Builds the DAC adjustment panel by running the designer layout when constructed.
 */
using System.Windows.Forms;

namespace DAC.View {
    public partial class UserControlDAC : UserControl {
        public UserControlDAC() {
            InitializeComponent();
        }
    }
}
