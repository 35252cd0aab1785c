// Stand-in for the instruments the program talks to through libRemote.so (stubs/native/Remote):
// each unit (a mainframe holding plug-in modules, or a sampling scope) listens on one loopback TCP
// port and reads one SCPI message per line. Settings are kept per module and read back by the
// queries; the error detector counts bits and errors from the sinusoidal jitter last set.
//
//   Instrument <port>=<model>[/<option>...][:<entry>.<slot>=<module>[/<option>...],...] ...
//   The names are handed back by *IDN?, from which the program reads each unit's and module's type.
//   <port>=BERCOUNTER is the USB plug-in's BER counter instead (UsbLink.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Instrument
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Instrument <port>=<model>[/<option>...][:<entry>.<slot>=<module>[/<option>...],...] ...");
                return 1;
            }

            var threads = new List<Thread>();
            foreach (string arg in args)
            {
                Unit unit = Unit.Parse(arg);
                var listener = new TcpListener(IPAddress.Loopback, unit.Port);
                listener.Start();
                Console.WriteLine("listening on 127.0.0.1:{0} ({1})", unit.Port, arg);

                var thread = unit.Self.Name == UsbLink.BerCounter ? new Thread(() => UsbLink.Accept(listener)) : new Thread(() => Accept(listener, unit));
                thread.Start();
                threads.Add(thread);
            }
            threads.ForEach(t => t.Join());
            return 0;
        }

        static void Accept(TcpListener listener, Unit unit)
        {
            for (;;)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, unit)) { IsBackground = true }.Start();
            }
        }

        // One connection is one session: its module selection starts empty.
        static void Serve(TcpClient client, Unit unit)
        {
            var session = new Session(unit);
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Console.WriteLine("{0} < {1}", unit.Port, line);
                        string reply = session.Execute(line);
                        if (reply == null)
                        {
                            continue;
                        }
                        Console.WriteLine("{0} > {1}", unit.Port, reply);
                        byte[] bytes = Encoding.ASCII.GetBytes(reply + "\n");
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
