using System;
using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Shown while the instrument is in adjust mode; its button ends adjust mode and the measurement run meanwhile, and returns to the main view.
    /// </summary>
    public partial class Form_AdjustingSQA : Form
    {
        public Form_AdjustingSQA()
        {
            InitializeComponent();
        }

        private void buttonEndAdjust_Click(object sender, EventArgs e)
        {
            Models.SetAdjustMode(false);
            Meas.Stop();
            Conts.HideAdujustingSQA();
        }
    }
}
