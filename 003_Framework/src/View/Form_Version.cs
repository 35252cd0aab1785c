using System;
using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Version dialog: the program's name, model and version, and the title and version of each plug-in.
    /// </summary>
    public partial class Form_Version : Form
    {
        public Form_Version()
        {
            InitializeComponent();
            labelProductName.Text = Models.GetProductName();
            labelModelName.Text = Models.GetModelName();
            labelVersion.Text = "Version " + Models.GetVersion();
            for (int i = 0; i < Models.GetPlugInCount(); i++)
            {
                listBoxPlugIn.Items.Add(Models.GetPlugInTitle(i) + "  " + Models.GetPlugInVersion(i));
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
