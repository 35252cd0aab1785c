// Stand-in instrument (see Program.cs): the USB link sequence of the pattern generator, and the BER
// counter that the USB plug-in reads over TCP (a unit given as <port>=BERCOUNTER).
//
// Sequence: ":LTR:SEQ:DES <addr>,#H<state>,<gen>,#H<time>" writes one step; ":LTR:LINK:TRY 1" runs
// the steps from address 1 up to the one at ":LTR:SEQ:END:ADDR" (a byte address, four bytes a
// step), each for its time in microseconds, and the last step's state holds; ":LTR:LINK:TRY 0" ends
// it. ":LTR:SEQ:LTSS:MON?" answers the state reached.
//
// BER counter: 16-byte requests (u32 command, three u32 arguments), each answered with 40 bytes:
// u32 state, u32 sync losses, u64 errors, u64 bits, u64 errors and u64 bits since the last GET.
// START (measurement time x10, lock timeout, rate index 0 = 5 Gbit/s, 1 = 10 Gbit/s) counts bits
// while the generator runs its sequence (":LTR:LINK:TRY 1"), errors for each error request
// (":LTR:TRAN:ERR:REQ" 0 -> 1) made on it since START, and a sync loss for each GET it was off.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Instrument
{
    static class UsbLink
    {
        public const string BerCounter = "BERCOUNTER";

        const uint CMD_STOP = 0xA5A5A500, CMD_START = 0xA5A5A501, CMD_GET = 0xA5A5A502;
        const uint S_IDLE = 0, S_MEAS = 3, S_COMP = 4;

        static readonly Dictionary<Module, DateTime> Tried = new Dictionary<Module, DateTime>();
        static readonly Dictionary<Module, ulong> Inserted = new Dictionary<Module, ulong>();

        static long Hex(string text)
        {
            text = text.Trim();
            return text.StartsWith("#H") ? Convert.ToInt64(text.Substring(2), 16) : (long)Scpi.Number(text);
        }

        /// <summary>":LTR:SEQ:DES 2,#H11,0,#H0022F": kept under its address, as ":LTR:SEQ:DES? 2" reads it.</summary>
        public static bool Step(Module m, string arg)
        {
            string[] f = arg.Split(new[] { ',' }, 2);
            if (f.Length < 2 || f[1].Split(',').Length != 3)
            {
                m.Unit.AddError(-220, "Parameter error");
                return false;
            }
            m.Values[":LTR:SEQ:DES " + f[0].Trim()] = f[1].Trim();
            return true;
        }

        public static bool Try(Module m, string arg)
        {
            if (arg == "1")
            {
                Tried[m] = DateTime.Now;
            }
            else
            {
                Tried.Remove(m);
            }
            return true;
        }

        public static bool ErrorRequest(Module m, string arg)
        {
            if (arg == "1" && m.Value(":LTR:TRAN:ERR:REQ") != "1")
            {
                ulong n;
                Inserted.TryGetValue(m, out n);
                Inserted[m] = n + 1;
            }
            return true;
        }

        public static string Ltssm(Module m, string arg)
        {
            DateTime since;
            if (!Tried.TryGetValue(m, out since))
            {
                return "#H00";
            }
            long last = Hex(m.Value(":LTR:SEQ:END:ADDR")) / 4 + 1;
            double us = (DateTime.Now - since).TotalMilliseconds * 1000;
            string state = "#H00";
            for (long a = 1; a <= last && us >= 0; a++)
            {
                string step;
                if (m.Values.TryGetValue(":LTR:SEQ:DES " + a, out step))
                {
                    string[] f = step.Split(',');
                    state = f[0];
                    us -= Hex(f[2]);
                }
            }
            return state;
        }

        //----- BER counter: one measurement per connection

        /// <summary>Set when this stand-in serves a BER counter: its link is the USB one, timed in microseconds.</summary>
        public static volatile bool Serving;

        public static void Accept(TcpListener listener)
        {
            Serving = true;
            for (;;)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Count(client)) { IsBackground = true }.Start();
            }
        }

        static void Count(TcpClient client)
        {
            var request = new byte[16];
            uint state = S_IDLE, syncLost = 0;
            DateTime started = DateTime.Now;
            double time = 0, rate = 0, counted = 0, seconds = 0;
            ulong baseline = 0, errors = 0, bits = 0, lastErrors = 0, lastBits = 0;
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (Read(stream, request))
                    {
                        uint cmd = BitConverter.ToUInt32(request, 0);
                        lock (Unit.Gate)
                        {
                            Module gen = Module.LastSet(":LTR:LINK:TRY");
                            bool signal = gen != null && gen.Value(":LTR:LINK:TRY") == "1";
                            ulong inserted = 0;
                            if (gen != null)
                            {
                                Inserted.TryGetValue(gen, out inserted);
                            }
                            if (cmd == CMD_START)
                            {
                                state = S_MEAS;
                                started = DateTime.Now;
                                time = BitConverter.ToUInt32(request, 4) / 10.0;
                                rate = BitConverter.ToUInt32(request, 12) == 1 ? 10e9 : 5e9;
                                counted = seconds = 0;
                                syncLost = 0;
                                baseline = inserted;
                                errors = bits = lastErrors = lastBits = 0;
                            }
                            else if (cmd == CMD_STOP)
                            {
                                state = S_IDLE;
                            }
                            else if (cmd == CMD_GET && state == S_MEAS)
                            {
                                double end = Math.Min((DateTime.Now - started).TotalSeconds, time);
                                if (signal)
                                {
                                    seconds += end - counted;
                                    errors = inserted - baseline;
                                }
                                else
                                {
                                    syncLost++;
                                }
                                counted = end;
                                bits = (ulong)(rate * seconds);
                                state = end >= time ? S_COMP : S_MEAS;
                            }
                        }
                        var reply = new MemoryStream();
                        var w = new BinaryWriter(reply);
                        w.Write(state);
                        w.Write(syncLost);
                        w.Write(errors);
                        w.Write(bits);
                        w.Write(errors - lastErrors);
                        w.Write(bits - lastBits);
                        lastErrors = errors;
                        lastBits = bits;
                        stream.Write(reply.ToArray(), 0, 40);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        static bool Read(Stream stream, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int n = stream.Read(buffer, offset, buffer.Length - offset);
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
            }
            return true;
        }
    }
}
