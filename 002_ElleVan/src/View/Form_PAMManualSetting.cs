/*
 * Settings window whose constructor only builds the designer-defined PAM4 controls; no handlers
 * are attached here.
 */
using System.Windows.Forms;

namespace ElleVan.View {
    public partial class Form_PAMManualSetting : Form {
        public Form_PAMManualSetting() {
            InitializeComponent();
        }
    }
}
