/*
 * Exercises the remote library Remotes on loopback. A model parameter is sent to an instrument
 * process and read back, error replies become typed exceptions, and a silent or closed peer gives
 * RemoteElementException. Peer serves one connection, replying through a supplied function, and
 * ConnectUnit registers a unit with LF terminator and VISA protocol before connecting it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Framework;
using Framework.ModuleElements;
using Framework.Param;
using Xunit;

namespace Tests
{
    [Collection("Program")]
    public class RemoteTests
    {
        /// <summary>
        /// A model with the single parameter SjFreq, whose SCPI set command is bound to the JITTER
        /// module type.
        /// </summary>
        class JitterModel : ModelBase
        {
            public JitterModel() : base(false, SyncType.On, "RemoteTestJitter")
            {
                var freq = new ParamDouble("SjFreq", 1000, 250000000, 10, 0, 1);
                freq.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.ALL, ParamBase.ModType.JITTER, ":SOURce:JITTer:SJ:FREQuency");
                Add(freq);
            }
        }

        /// <summary>A one-connection instrument that answers each line with the given function.</summary>
        static int Peer(Func<string, string> answer)
        {
            // Port 0 lets the system pick a free port, returned before any client connects.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // A null reply sends nothing, "close" ends the connection, and any other
                        // text is written back with a newline.
                        string reply = answer(line);
                        if (reply == "close") { break; }
                        if (reply != null)
                        {
                            var bytes = System.Text.Encoding.ASCII.GetBytes(reply + "\n");
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                    }
                }
                catch (IOException)
                {
                }
                // Stopped after the first client ends, so each peer serves one connection only.
                listener.Stop();
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static void ConnectUnit(string unit, int port)
        {
            Remotes.AddUnit(unit);
            Remotes.SetTerminator(unit, Remotes.TERM.LF);
            Remotes.SetProtocol(unit, Remotes.PROT.P_VISA);
            Assert.Equal(Remotes.RET.SUCCESS, Remotes.Connect(unit, "TCPIP0::127.0.0.1::" + port + "::SOCKET"));
        }

        [Fact]
        public void ParameterSetThroughTheModelReachesTheInstrumentAndReadsBack()
        {
            int port = StandIn.FreePort();
            using (new StandIn(port + "=MP1900A:1.1=MU183020A,1.3=MU181500B"))
            {
                Remotes.AddUnit("No.1");
                Assert.Equal(Remotes.RET.SUCCESS, Remotes.Disconnect("No.1"));
                Assert.Contains("TCPIP0::127.0.0.1::" + port + "::SOCKET", Remotes.GetDevices("No.1"));
                // GetDevices has just listed the resource StandIn put in REMOTE_RESOURCES; the 0u
                // overload then connects No.1.
                Assert.Equal(Remotes.RET.SUCCESS, Remotes.Connect("No.1", 0u));
                // JITTER commands go to No.1 with 1 and 3, matching the 1.3 module given to
                // StandIn.
                Models.ModuleManager.SetConnectKey(ParamBase.ModType.JITTER, new ConnectKeyModule("No.1", 1, 3));
                var model = new JitterModel();
                model.SetText("SjFreq", "250000");
                model.SendScpiCommand("SjFreq");
                // The local value becomes 10 before the query, so a 250000 afterwards can only
                // have been read back from the instrument.
                model.SetText("SjFreq", "10");
                model.SendScpiQueryCommand("SjFreq");
                Assert.Equal("250000", model.ToString("SjFreq"));
                Assert.Equal(Remotes.RET.SUCCESS, Remotes.Disconnect("No.1"));
            }
        }

        [Fact]
        public void InstrumentErrorsRaiseTheirExceptions()
        {
            string error = null;
            // The peer answers only :SYST:ERR?, with the current error, so setting error before a
            // Send picks what it throws: -221 SettingConflictException, -220
            // ParameterErrorException, none no exception.
            int port = Peer(line => line == ":SYST:ERR?" ? error ?? "0,\"No error\"" : null);
            ConnectUnit("ErrPeer", port);
            error = "-221,\"Settings conflict\"";
            Assert.Throws<Remotes.SettingConflictException>(() => Remotes.Send("ErrPeer", ":SOUR:JITT:SJ:AMPL 2", null));
            error = "-220,\"Parameter error\"";
            Assert.Throws<Remotes.ParameterErrorException>(() => Remotes.Send("ErrPeer", ":SOUR:JITT:SJ:AMPL x", null));
            error = null;
            Remotes.Send("ErrPeer", ":SOUR:JITT:SJ:AMPL 0", null);
        }

        [Fact]
        public void SilentOrLostInstrumentEndsInRemoteElementException()
        {
            int port = Peer(line => line == ":CLOSE" ? "close" : null);
            ConnectUnit("LostPeer", port);
            string reply = "";
            // This peer never answers; Query with a last argument of 1000 throws, its message
            // naming TIMEOUT.
            var timeout = Assert.Throws<Remotes.RemoteElementException>(() => Remotes.Query("LostPeer", ":NOREPLY?", null, ref reply, 1000));
            Assert.Contains("TIMEOUT", timeout.Message);
            Assert.Throws<Remotes.RemoteElementException>(() => Remotes.Send("LostPeer", ":CLOSE", null));
            // The pause lets the peer close its socket, so this Send meets a lost connection.
            Thread.Sleep(200);
            Assert.Throws<Remotes.RemoteElementException>(() => Remotes.Send("LostPeer", ":SOUR:JITT:SJ:AMPL 0", null));
        }
    }
}
