/*
 * Checks a real start of the program, shared by all tests through ProgramFixture: the selector
 * lists each plug-in whose DLL exists, and the remote server answers SCPI and queues its errors. A
 * client connection puts the program in remote until To Local is pressed, remote settings are
 * saved and move the server to a new port, and the version dialog lists the product and plug-ins.
 * Tests that change the port set it back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework;
using Framework.View;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Joins the Program collection, so xUnit passes in its single ProgramFixture and does not run
    /// these tests in parallel with the collection's other classes.
    /// </summary>
    [Collection("Program")]
    public class ProgramTests
    {
        readonly ProgramFixture m_Program;

        public ProgramTests(ProgramFixture program)
        {
            m_Program = program;
        }

        [Fact]
        public void StartsToTheSelectorListingThePresentPlugIns()
        {
            Assert.True(m_Program.WaitFor(() => m_Program.Selector.Visible));
            var list = ((Form_Selector)m_Program.Selector).listBoxPlugIn;
            Assert.Equal(Models.GetPlugInCount(), list.Items.Count);
            for (int i = 0; i < Models.GetPlugInCount(); i++)
            {
                Assert.True(File.Exists(Models.GetPlugInDllPath(i)));
            }
        }

        [Fact]
        public void RemoteClientIsAnsweredAndReadsBackItsErrors()
        {
            using (var client = new ScpiClient((int)Models.GetEtherPort()))
            {
                // The identification reply is expected to hold three comma-separated fields.
                Assert.Equal(3, client.Query("*IDN?").Split(',').Length);
                Assert.Equal("NONE", client.Query(":SYSTem:MEASure:SELect?"));
                client.Send(":SYST:TERM 1");
                Assert.Equal("1", client.Query(":SYST:TERM?"));
                client.Send(":SYST:TERM 0");
                client.Send(":SYST:NOSUCH 1");
                Assert.Equal("-113,\"Undefined header\"", client.Query(":SYST:ERR?"));
                // The test expects 7 to be refused with a -220 error, and the next ERR? finds the
                // queue empty, so each ERR? removes the error it returns.
                client.Send(":SYST:TERM 7");
                Assert.StartsWith("-220", client.Query(":SYST:ERR?"));
                Assert.Equal("0,\"No error\"", client.Query(":SYST:ERR?"));
            }
        }

        [Fact]
        public void RemoteClientPutsTheProgramInRemoteUntilToLocal()
        {
            using (var client = new ScpiClient((int)Models.GetEtherPort()))
            {
                // Any query opens the To Local dialog; its reply is not checked.
                client.Query(":SYST:MEAS:SEL?");
                Assert.True(m_Program.WaitFor(() => Application.OpenForms.OfType<Form_ToLocal>().Any()));
                Assert.True(ScpiPackBase.IsRemote());
                // The dialog is a form of the UI thread, so its button is clicked there.
                m_Program.Ui(() => Application.OpenForms.OfType<Form_ToLocal>().First().buttonToLocal.PerformClick());
                Assert.True(m_Program.WaitFor(() => !Application.OpenForms.OfType<Form_ToLocal>().Any()));
                Assert.False(ScpiPackBase.IsRemote());
            }
        }

        [Fact]
        public void RemoteSettingsAreSavedAndTheServerRestartsOnTheNewPort()
        {
            uint port = Models.GetEtherPort();
            // OK writes the new port into Framework.cfg, the file ProgramFixture wrote at start,
            // and the client on port + 1 then shows the server listens there.
            m_Program.Ui(() =>
            {
                var form = new Form_SetRemote();
                form.Show();
                form.numericUpDownEtherPort.Value = port + 1;
                form.buttonOK.PerformClick();
            });
            Assert.Contains("EtherPort=\"" + (port + 1) + "\"", File.ReadAllText(Models.ExePath("Framework.cfg")));
            using (var client = new ScpiClient((int)port + 1))
            {
                Assert.Equal("NONE", client.Query(":SYST:MEAS:SEL?"));
            }
            // Puts the port back, as later tests connect to Models.GetEtherPort().
            m_Program.Ui(() =>
            {
                var form = new Form_SetRemote();
                form.Show();
                form.numericUpDownEtherPort.Value = port;
                form.buttonOK.PerformClick();
            });
        }

        [Fact]
        public void VersionDialogShowsTheProgramAndItsPlugIns()
        {
            // Form_Version is built on the UI thread, as WinForms controls need, and is read
            // without being shown.
            m_Program.Ui(() =>
            {
                var form = new Form_Version();
                Assert.Equal(Models.GetProductName(), form.labelProductName.Text);
                Assert.Equal(Models.GetPlugInCount(), form.listBoxPlugIn.Items.Count);
            });
        }
    }
}
