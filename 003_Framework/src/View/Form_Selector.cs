/*
 * ListPlugIns fills the list from Models and preselects Models' selected index. Start or a
 * double-click starts the highlighted plug-in. Only a successful start swaps the selector for the
 * main view; errors show a message and leave the selector up.
 */
using System;
using System.Windows.Forms;

namespace Framework.View
{
    /// <summary>
    /// Plug-in selector: lists the plug-ins and starts the chosen one, as :SYST:MEAS:SEL does.
    /// Closing it ends the program.
    /// </summary>
    public partial class Form_Selector : Form
    {
        public Form_Selector()
        {
            InitializeComponent();
        }

        public void ListPlugIns()
        {
            listBoxPlugIn.Items.Clear();
            // Rows are added in Models' order, so list index i is plug-in index i, which
            // buttonStart_Click passes back.
            for (int i = 0; i < Models.GetPlugInCount(); i++)
            {
                listBoxPlugIn.Items.Add(Models.GetPlugInTitle(i) + "  " + Models.GetPlugInVersion(i));
            }
            int selected = Models.GetSelectedPlugIn();
            // A negative or out-of-range selection leaves nothing selected.
            if (selected >= 0 && selected < listBoxPlugIn.Items.Count)
            {
                listBoxPlugIn.SelectedIndex = selected;
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            int index = listBoxPlugIn.SelectedIndex;
            // With nothing selected, Start and double-click do nothing.
            if (index < 0)
            {
                return;
            }
            try
            {
                Models.StartPlugIn(index);
            }
            catch (Models.NonLicensePlugInException ex)
            {
                MessageBox.Show(this, ex.PluginTitle + " is not licensed.", Text);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Failed to start the plug-in.\n" + ex.Message, Text);
                return;
            }
            Conts.ShowMainView();
            Conts.HideSelectorView();
        }
    }
}
