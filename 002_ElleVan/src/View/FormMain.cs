/*
 * Main form; its constructor only builds the designer-defined controls.
 */
using System.Windows.Forms;

namespace ElleVan.View {
    public partial class FormMain : Form {
        public FormMain() {
            InitializeComponent();
        }
    }
}
