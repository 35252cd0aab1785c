/*
 * Starts the jitter-tolerance plug-in from the selector and checks several things: its controllers
 * and models under seven keys, both of its SCPI packs, its idle, set and measure states, and an
 * active trial licence. Closing with Yes must then return to the selector with the SCPI mode at
 * NONE.
 */
using System.Linq;
using System.Windows.Forms;
using Framework;
using Xunit;

namespace Tests
{
    [Collection("Program")]
    public class JtlPlugInTests
    {
        readonly ProgramFixture m_Program;

        public JtlPlugInTests(ProgramFixture program)
        {
            m_Program = program;
        }

        [Fact]
        public void JitterTolerancePlugInStartsWithItsPartsAndExitReturnsToTheSelector()
        {
            // Found by SCPI name, not by a fixed index.
            int index = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "JTOL");
            // As after the selector's last stop, the plug-in starts on a cleared measurement engine.
            m_Program.Ui(() => { Meas.Clear(); Models.StartPlugIn(index); Conts.ShowMainView(); });

            foreach (string key in new[] { "SetSQA", "Measure", "StateJtl", "Report", "ElleVan_EquipmentSetup", "JTOL_EquipmentSetup", "JTL" })
            {
                // Each key needs both a controller and a model.
                Assert.NotNull(Conts.GetCont(key));
                Assert.NotNull(Models.GetModel(key));
            }
            Assert.NotNull(Models.GetScpiPack("ElleVan"));
            Assert.NotNull(Models.GetScpiPack("JTL"));
            Assert.NotNull(Meas.Get(Meas.State.S_Idle, "Meas_JTL"));
            Assert.NotNull(Meas.Get(Meas.State.S_Set, "Meas_JTL"));
            Assert.NotNull(Meas.Get(Meas.State.S_Measure, "Meas_JTL"));
            Assert.True(m_Program.WaitFor(() => Conts.GetMainView().Visible));
            // Its first start took the licence trial, which the licence dialog lists.
            m_Program.Ui(() => Assert.Contains(new Framework.View.Form_License().listViewLicense.Items.Cast<ListViewItem>(),
                row => row.SubItems[1].Text == "Trial License" && row.SubItems[2].Text.StartsWith("Active")));

            // Exit, as the menu does, and answer the confirmation with Yes.
            Form main = Conts.GetMainView();
            main.BeginInvoke((MethodInvoker)main.Close);
            Form confirm = null;
            // Unlike the closes in the other classes, this wait matches the caption without
            // requiring the dialog to be visible.
            Assert.True(m_Program.WaitFor(() => (confirm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Close application")) != null));
            m_Program.Ui(() => confirm.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
            Assert.True(m_Program.WaitFor(() => Conts.GetCont("SetSQA") == null && m_Program.Selector.Visible));
            Assert.Equal("NONE", Models.GetCurrentScpiMode());
        }
    }
}
