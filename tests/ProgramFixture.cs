using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Framework;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the program's own Main on a UI thread of its own, once for all tests of the collection:
    /// licences, the selector, the plug-in list and the remote-control server are those of a real start.
    /// </summary>
    public class ProgramFixture
    {
        public ProgramFixture()
        {
            // A free port for the remote-control server, so that the tests meet no other program.
            File.WriteAllText(Models.ExePath("Framework.cfg"),
                "<Framework><Remote IF=\"3\" EtherPort=\"" + StandIn.FreePort() + "\" GpibPort=\"3\" /></Framework>");
            var main = new Thread(() => typeof(Models).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            for (int i = 0; i < 200 && !(Selector != null && Selector.IsHandleCreated && Selector.Visible); i++)
            {
                Thread.Sleep(50);
            }
        }

        public Form Selector { get { return Conts.GetSelectorView(); } }

        /// <summary>
        /// Runs the action on the program's UI thread, as a click would; a UI thread stuck for a
        /// minute (a deadlock, or a wait on a measurement engine that will not finish) fails the test instead of hanging the run.
        /// </summary>
        public void Ui(Action action)
        {
            IAsyncResult call = Selector.BeginInvoke(action);
            if (!call.AsyncWaitHandle.WaitOne(60000))
            {
                throw new TimeoutException("The program's UI thread did not answer within a minute.");
            }
            Selector.EndInvoke(call);
        }

        /// <summary>A click on a control that has no PerformClick (a picture, a check button); on the UI thread.</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Meas.FlushTask, for fifteen seconds at most: a worker task that died on an exception
        /// would keep it waiting, and the next test's Meas.Clear starts a new worker.
        /// </summary>
        public static void Flush()
        {
            System.Threading.Tasks.Task.Run(() => Meas.FlushTask()).Wait(15000);
        }

        /// <summary>Waits up to fifteen seconds (a loaded two-core machine) for the condition, checked on the UI thread.</summary>
        public bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300; i++)
            {
                bool ok = false;
                Ui(() => ok = condition());
                if (ok)
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>The stand-in instrument (bin/Instrument.exe), one loopback port per unit.</summary>
    public class StandIn : IDisposable
    {
        readonly System.Diagnostics.Process m_Process;

        public static int FreePort()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts it with units "port=model:modules" and lists them for the remote library.</summary>
        public StandIn(params string[] units)
        {
            m_Process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                "\"" + Models.ExePath() + "/Instrument.exe\" " + string.Join(" ", units))
            { UseShellExecute = false, RedirectStandardOutput = true });
            m_Process.OutputDataReceived += (s, e) => { };
            m_Process.BeginOutputReadLine();
            var resources = new System.Collections.Generic.List<string>();
            foreach (string unit in units)
            {
                int port = int.Parse(unit.Split('=')[0]);
                resources.Add("TCPIP0::127.0.0.1::" + port + "::SOCKET");
                for (int i = 0; i < 100; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
            }
            Environment.SetEnvironmentVariable("REMOTE_RESOURCES", string.Join(" ", resources));
        }

        public void Dispose()
        {
            m_Process.Kill();
        }
    }

    /// <summary>A remote-control client of the program's SCPI server.</summary>
    public class ScpiClient : IDisposable
    {
        readonly TcpClient m_Client;
        readonly StreamReader m_Reader;

        public ScpiClient(int port)
        {
            m_Client = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 20000 };
            m_Reader = new StreamReader(m_Client.GetStream(), Encoding.ASCII);
        }

        public void Send(string line)
        {
            var bytes = Encoding.ASCII.GetBytes(line + "\n");
            m_Client.GetStream().Write(bytes, 0, bytes.Length);
        }

        public string Query(string line)
        {
            Send(line);
            return m_Reader.ReadLine().TrimEnd('\r');
        }

        public void Dispose()
        {
            m_Client.Close();
        }
    }
}
