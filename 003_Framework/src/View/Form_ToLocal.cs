using System;
using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Shown while the program is under remote control; its button returns it to local control.
    /// </summary>
    public partial class Form_ToLocal : Form
    {
        public Form_ToLocal()
        {
            InitializeComponent();
        }

        private void buttonToLocal_Click(object sender, EventArgs e)
        {
            ScpiPackBase.SetLocal();
        }
    }
}
