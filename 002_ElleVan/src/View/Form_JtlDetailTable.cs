/*
 * Measurement-details dialog: a nine-column grid of results and a Close button.
 */
using System.Windows.Forms;

namespace ElleVan.View {
    public partial class Form_JtlDetailTable : Form {
        public Form_JtlDetailTable() {
            InitializeComponent();
        }
    }
}
