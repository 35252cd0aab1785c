/*
 * Connection-diagram dialog: a picture, three guidance texts stacked on one spot, and Close.
 */
using System.Windows.Forms;

namespace ElleVan.View {
    public partial class Form_Connection : Form {
        public Form_Connection() {
            InitializeComponent();
        }
    }
}
