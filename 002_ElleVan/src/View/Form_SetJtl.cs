/*
 * Form whose constructor only builds its designer-defined controls.
 */
using System.Windows.Forms;

namespace ElleVan.View {
    public partial class Form_SetJtl : Form {
        public Form_SetJtl() {
            InitializeComponent();
        }
    }
}
