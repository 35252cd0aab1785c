// Stand-in instrument (see Program.cs): commands whose answer is more than the value last set.
// A header not listed here is stored when set and read back when queried (Module.Set/Get).
// To add a reply: one line in Queries (and in Sets where a command changes state), keyed by the
// header in short form, e.g. ":SENS:MEAS:EAL:STAT".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Instrument
{
    static partial class Handlers
    {
        /// <summary>Reply to "&lt;header&gt;? [arg]"; null sends no reply (an error is queued instead).</summary>
        static readonly Dictionary<string, Func<Module, string, string>> Queries = new Dictionary<string, Func<Module, string, string>>
        {
            { "*IDN", Identity },
            { "*OPT", Options },
            { "*OPC", (m, a) => "1" },
            { "*ESR", (m, a) => "0" },
            { ":SYST:ERR", (m, a) => m.Unit.Errors.Count > 0 ? m.Unit.Errors.Dequeue() : "0,\"No error\"" },
            // error detector
            { ":SENS:MEAS:EAL:STAT", (m, a) => (m.Running && Elapsed(m) < Period(m)) ? "1" : "0" },
            { ":CALC:DATA:EAL", ErrorAlarmData },
            { ":CALC:DATA:MON", (m, a) => (Scpi.Arg(a) == "CLOS" && ClockLoss()) ? "Occur" : "Not Occur" },   // no sync loss
            // jitter ranges: "max,min"
            { ":SOUR:JITT:SJ:FREQ:RANG", (m, a) => "250000000,10" },
            { ":SOUR:JITT:SJ:AMPL:RANG", AmplitudeRange },
            // auto search / auto adjust
            { ":SENS:MEAS:ASE:STAT", Busy("ASE") },
            { ":SENS:MEAS:AADJ32:STAT", Busy("AADJ32") },
            // USB link sequence (UsbLink.cs)
            { ":LTR:SEQ:LTSS:MON", UsbLink.Ltssm },
        };

        /// <summary>Runs on "&lt;header&gt; [arg]" before it is stored; false rejects it (an error is queued).</summary>
        static readonly Dictionary<string, Func<Module, string, bool>> Sets = new Dictionary<string, Func<Module, string, bool>>
        {
            { "*CLS", (m, a) => { m.Unit.Errors.Clear(); return true; } },
            { ":SOUR:JITT:SJ:AMPL", Numeric },
            { ":SOUR:JITT:SJ:FREQ", Numeric },
            { ":OUTP:DATA:BITR", Numeric },
            { ":SENS:MEAS:EAL:PER", Numeric },
            { ":SENS:MEAS:STAR", (m, a) => { m.Started = DateTime.Now; m.Running = true; return true; } },
            { ":SENS:MEAS:STOP", (m, a) => { if (m.Running) { m.Stopped = DateTime.Now; m.Running = false; } return true; } },
            { ":SOUR:PATT:EADD:SING", (m, a) => { m.Set(":SOUR:PATT:EADD:SING", (m.Number(":SOUR:PATT:EADD:SING") + 1).ToString()); return true; } },   // errors added, counted
            { ":SENS:MEAS:ASE:STAR", Run("ASE") },
            { ":SENS:MEAS:ASE:PCIF:STAR", Run("ASE") },
            { ":SENS:MEAS:ASE:STOP", Stop("ASE") },
            { ":SENS:MEAS:AADJ32:STAR", Run("AADJ32") },
            { ":SENS:MEAS:AADJ32:STOP", Stop("AADJ32") },
            { ":LTR:SEQ:DES", UsbLink.Step },
            { ":LTR:LINK:TRY", UsbLink.Try },
            { ":LTR:TRAN:ERR:REQ", UsbLink.ErrorRequest },
        };

        static Handlers()
        {
            RegisterScope();
            RegisterLinkTraining();
        }

        public static string Execute(Module m, string header, string arg, bool query)
        {
            if (query)
            {
                Func<Module, string, string> q;
                return Queries.TryGetValue(header, out q) ? q(m, arg) : m.Get(header, arg);
            }
            Func<Module, string, bool> s;
            if (!Sets.TryGetValue(header, out s) || s(m, arg))
            {
                m.Set(header, arg);
            }
            return null;
        }

        static bool Numeric(Module m, string arg)
        {
            if (arg.Split(',').All(Scpi.IsNumber))
            {
                return true;
            }
            m.Unit.AddError(-220, "Parameter error");
            return false;
        }

        /// <summary>The unit, or with a module selected, the module in that slot ("NONE" when empty).</summary>
        static string Identity(Module m, string arg)
        {
            if (m.Entry == 0 || m.SlotNo == 0)
            {
                return string.Format("MAKER,{0},{1},1.00", m.Unit.Self.Name, m.Unit.Port);
            }
            Slot s = m.Slot;
            if (s == null)
            {
                return "MAKER,NONE,0,0";
            }
            return string.Format("MAKER,{0},{1}{2}{3},1", s.Name, m.Unit.Port, m.Entry, m.SlotNo);
        }

        static string Options(Module m, string arg)
        {
            Slot s = (m.Entry == 0 || m.SlotNo == 0) ? m.Unit.Self : m.Slot;
            return (s == null || s.Options.Length == 0) ? "0" : string.Join(",", s.Options);
        }

        //----- error detector: counts bits at the bit rate set for the pattern generator over the
        //----- measurement period; errors appear once the SJ amplitude exceeds the tolerance limit,
        //----- a clock loss past twice that limit.

        static double Period(Module m)
        {
            double[] f = m.Value(":SENS:MEAS:EAL:PER").Split(',').Select(Scpi.Number).ToArray();
            double s = f.Length == 4 ? ((f[0] * 24 + f[1]) * 60 + f[2]) * 60 + f[3] : f[0];
            return s > 0 ? s : 1;
        }

        static double Elapsed(Module m)
        {
            if (m.Started == null)
            {
                return 0;
            }
            return ((m.Running ? DateTime.Now : m.Stopped) - m.Started.Value).TotalSeconds;
        }

        /// <summary>bit/s, from where the bit rate was set last (Gbit/s).</summary>
        static double BitRate(Module m)
        {
            return (Module.LastSet(":OUTP:DATA:BITR") ?? m).Number(":OUTP:DATA:BITR") * 1e9;
        }

        /// <summary>The SJ amplitude over the tolerance limit, which falls with the jitter frequency: 0.5 + 1e5 / f UIp-p; 0 with SJ off.</summary>
        static double Excess()
        {
            Module j = Module.LastSet(":SOUR:JITT:SJ:AMPL");
            string enable;
            if (j == null || (j.Values.TryGetValue(":SOUR:JITT:SJ:ENAB", out enable) && (enable == "0" || enable.ToUpperInvariant() == "OFF")))
            {
                return 0;
            }
            return j.Number(":SOUR:JITT:SJ:AMPL") / (0.5 + 1e5 / Math.Max(j.Number(":SOUR:JITT:SJ:FREQ"), 1));
        }

        static double ErrorRate()
        {
            double excess = Excess();
            return excess > 1 ? Math.Min(0.5, 1e-6 * excess) : 0;
        }

        /// <summary>Past twice the tolerance limit the recovered clock drops out.</summary>
        static bool ClockLoss()
        {
            return Excess() > 2;
        }

        /// <summary>SJ amplitude range (UIp-p) at the frequency asked: 2000 up to 7.5 kHz, falling as 1/f to 1 UI.</summary>
        /// <summary>":CALC:DATA:EAL? \"CURR:ER:TOT\"" etc.; "-------" before anything was counted.</summary>
        static string ErrorAlarmData(Module m, string arg)
        {
            string item = Scpi.Arg(arg);
            double bits = Math.Floor(BitRate(m) * Math.Min(Elapsed(m), Period(m)));
            double errors = Math.Floor(bits * ErrorRate());
            switch (item)
            {
                case "CURR:ER:TOT":
                    return bits > 0 ? (errors / bits).ToString("0.0000E+00", CultureInfo.InvariantCulture) : "-------";
                case "CURR:EC:TOT":
                    return bits > 0 ? errors.ToString("0", CultureInfo.InvariantCulture) : "-------";
                case "CURR:FREQ":
                    return (BitRate(m) / 1e3).ToString("0.###", CultureInfo.InvariantCulture);     // kHz
            }
            if (item.StartsWith("CURR:AINT:"))
            {
                return (item == "CURR:AINT:CLOS" && bits > 0 && ClockLoss()) ? "1" : "0";     // alarm intervals; no sync loss
            }
            return m.Get(":CALC:DATA:EAL", arg);
        }

        /// <summary>The SJ amplitude range at the frequency asked for: 2 + 2e6 / f UIp-p at most, 2000 at the lowest.</summary>
        static string AmplitudeRange(Module m, string arg)
        {
            double max = Math.Min(2000, 2 + 2e6 / Math.Max(Scpi.Number(arg), 1));
            return max.ToString("0.###", CultureInfo.InvariantCulture) + ",0";
        }

        //----- auto search / auto adjust: busy for a second after start

        static Func<Module, string, bool> Run(string job)
        {
            return (m, a) => { m.BusyUntil[job] = DateTime.Now.AddSeconds(1); return true; };
        }

        static Func<Module, string, bool> Stop(string job)
        {
            return (m, a) => { m.BusyUntil[job] = DateTime.Now; return true; };
        }

        static Func<Module, string, string> Busy(string job)
        {
            return (m, a) =>
            {
                DateTime until;
                return (m.BusyUntil.TryGetValue(job, out until) && DateTime.Now < until) ? "1" : "0";
            };
        }
    }
}
