// Stand-in instrument (see Program.cs): the link training of the pattern generator and what the
// error detector reports of a BER measurement, for the PCIe link-sequence plug-in.
// The sequence is the descriptor table written with ":LTR:SEQ:DES <step>,#H<state>,<gen>,#H<length>" (UsbLink.Step)
// up to ":LTR:SEQ:END:ADDR" (4 addresses a step). ":LTR:LINK:TRY 1" walks it, each step lasting its
// length in symbols (10 UI) at the target rate (":LTR:LINK:TARG:DRAT REV<n>"), and the link stays
// in the last step's state until ":LTR:LINK:TRY 0". The link partner takes the presets requested
// of it. The error detector also counts the bits it checked and the errors the pattern generator
// inserted while it measured, and its auto search can use the first data interface of a slot.
// The pattern generator reports the ranges of the jitter it can add.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Instrument
{
    static partial class Handlers
    {
        /// <summary>When each pattern generator started its walk.</summary>
        static readonly Dictionary<Module, DateTime> LinkStarted = new Dictionary<Module, DateTime>();

        /// <summary>Errors inserted while each error detector measured.</summary>
        static readonly Dictionary<Module, int> Inserted = new Dictionary<Module, int>();

        /// <summary>The error detector started last.</summary>
        static Module Measuring;

        static void RegisterLinkTraining()
        {
            // The steps are kept by UsbLink.Step; the try also starts the USB walk and BER counting.
            Func<Module, string, bool> tryLink = Sets[":LTR:LINK:TRY"];
            Sets[":LTR:LINK:TRY"] = (m, a) =>
            {
                if (Scpi.Number(a) == 1) { LinkStarted[m] = DateTime.Now; } else { LinkStarted.Remove(m); }
                return tryLink(m, a);
            };
            Func<Module, string, bool> addError = Sets[":SOUR:PATT:EADD:SING"];
            Sets[":SOUR:PATT:EADD:SING"] = (m, a) =>
            {
                if (Measuring != null && Measuring.Running) { Inserted[Measuring] = Count(Measuring) + 1; }
                return addError(m, a);
            };
            Func<Module, string, bool> start = Sets[":SENS:MEAS:STAR"];
            Sets[":SENS:MEAS:STAR"] = (m, a) => { Inserted[m] = 0; Measuring = m; return start(m, a); };

            Queries[":LTR:SEQ:TRY"] = (m, a) => Walk(m).Item2 ? "1" : "0";
            Func<Module, string, string> usbLtssm = Queries[":LTR:SEQ:LTSS:MON"];
            Queries[":LTR:SEQ:LTSS:MON"] = (m, a) => UsbLink.Serving ? usbLtssm(m, a) : Walk(m).Item1;
            Queries[":LEQ:DRES:TPR:GEN3"] = Resolved(":LEQ:SET:PRES:GEN3");
            Queries[":LEQ:URES:TPR:GEN3"] = Resolved(":LEQ:REQ:PRES:GEN3");
            Queries[":LEQ:DRES:TPR:GEN4"] = Resolved(":LEQ:SET:PRES:GEN4");
            Queries[":LEQ:URES:TPR:GEN4"] = Resolved(":LEQ:REQ:PRES:GEN4");
            Queries[":SENS:MEAS:EAL:ELAP"] = (m, a) =>
            {
                TimeSpan t = TimeSpan.FromSeconds(Math.Floor(Math.Min(Elapsed(m), Period(m))));
                return string.Join(",", t.Days, t.Hours, t.Minutes, t.Seconds);
            };
            if (!Queries.ContainsKey(":SENS:MEAS:ASE:SLOT"))
            {
                // ":SENS:MEAS:ASE:SLOT? SLOT<slot>,<entry>": the data interface the auto search
                // can use there, none for an empty slot.
                Queries[":SENS:MEAS:ASE:SLOT"] = (m, a) =>
                {
                    string[] f = a.Replace("SLOT", "").Split(',');
                    return m.Unit.GetSlot((int)Scpi.Number(f[f.Length - 1]), (int)Scpi.Number(f[0])) == null ? "0" : "1";
                };
            }
            // The ranges of the sinusoidal jitter the pattern generator can add ("max,min"), which
            // the jitter settings are rebuilt from when the bit rate changes.
            if (!Queries.ContainsKey(":SOUR:JITT:SJ:FREQ:RANG"))
            {
                Queries[":SOUR:JITT:SJ:FREQ:RANG"] = (m, a) => "250000000,10";
                Queries[":SOUR:JITT:SJ:AMPL:RANG"] = (m, a) => "2000,0";
            }
            Func<Module, string, string> data = Queries[":CALC:DATA:EAL"];
            Queries[":CALC:DATA:EAL"] = (m, a) => Counted(m, a, data(m, a));
        }

        /// <summary>The LTSSM state code and whether the walk still runs.</summary>
        static Tuple<string, bool> Walk(Module m)
        {
            DateTime started;
            if (!LinkStarted.TryGetValue(m, out started))
            {
                return Tuple.Create("#H00", false);
            }
            double[] rates = { 2.5e9, 5e9, 8e9, 16e9 };
            int rev = (int)Scpi.Number(m.Value(":LTR:LINK:TARG:DRAT").Replace("REV", ""));
            double symbol = 10 / rates[Math.Max(1, Math.Min(4, rev)) - 1];
            int last = Hex(m.Value(":LTR:SEQ:END:ADDR")) / 4 + 1;
            double elapsed = (DateTime.Now - started).TotalSeconds, end = 0;
            string state = "#H00";
            for (int step = 1; step <= last; step++)
            {
                string d;
                if (!m.Values.TryGetValue(":LTR:SEQ:DES " + step, out d))
                {
                    continue;
                }
                string[] f = d.Split(',');
                state = f[0].Trim();
                end += Hex(f[2]) * symbol;
                if (elapsed < end)
                {
                    return Tuple.Create(state, true);
                }
            }
            return Tuple.Create(state, false);
        }

        static int Hex(string text)
        {
            text = text.Trim();
            return text.StartsWith("#H") ? int.Parse(text.Substring(2), NumberStyles.HexNumber) : (int)Scpi.Number(text);
        }

        /// <summary>The preset the link partner took: the one last requested, else P0.</summary>
        static Func<Module, string, string> Resolved(string request)
        {
            return (m, a) =>
            {
                Module r = Module.LastSet(request);
                return r == null ? "P0" : r.Value(request);
            };
        }

        static int Count(Module m)
        {
            int n;
            return Inserted.TryGetValue(m, out n) ? n : 0;
        }

        /// <summary>":CALC:DATA:EAL?" with the bits checked and the inserted errors counted in.</summary>
        static string Counted(Module m, string arg, string reply)
        {
            double bits = Math.Floor(BitRate(m) * Math.Min(Elapsed(m), Period(m)));
            if (bits <= 0)
            {
                return reply;
            }
            switch (Scpi.Arg(arg))
            {
                case "CURR:CC:TOT":
                    return bits.ToString("0.0000E+00", CultureInfo.InvariantCulture);
                case "CURR:EC:TOT":
                    return (Scpi.Number(reply) + Count(m)).ToString("0", CultureInfo.InvariantCulture);
                case "CURR:ER:TOT":
                    return ((Scpi.Number(reply) * bits + Count(m)) / bits).ToString("0.0000E+00", CultureInfo.InvariantCulture);
            }
            return reply;
        }
    }
}
