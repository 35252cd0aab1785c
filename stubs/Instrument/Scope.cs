// Stand-in instrument (see Program.cs): the replies of a sampling scope that watches the output
// of the phase-adjusted unit. That unit sums the data outputs of the pattern generators; each
// input has a path delay of its own, so the vertical average the scope measures peaks where the
// delay set on a generator output (:OUTP:DATA:UIP, ps) cancels it. The scope's channels are the
// options of its unit ("<port>=<model>/1A/2A/3A"), all four of 1A..4A when none are given; a
// channel it lacks sets the execution error bit of the event status register (*ESR?).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Instrument
{
    static partial class Handlers
    {
        /// <summary>Generator outputs set up so far, and those calibrated since their level was set.</summary>
        static readonly HashSet<Module> Outputs = new HashSet<Module>();
        static readonly HashSet<Module> Calibrated = new HashSet<Module>();
        static readonly Dictionary<Unit, int> EventStatus = new Dictionary<Unit, int>();

        const int ExecutionError = 16;

        static void RegisterScope()
        {
            Func<Module, string, bool> clear = Sets["*CLS"];
            Sets["*CLS"] = (m, a) => { EventStatus.Remove(m.Unit); return clear(m, a); };
            Queries["*ESR"] = (m, a) =>
            {
                int esr;
                EventStatus.TryGetValue(m.Unit, out esr);
                EventStatus.Remove(m.Unit);
                return esr.ToString(CultureInfo.InvariantCulture);
            };
            Queries[":MEAS:OSC:VAV"] = VerticalAverage;
            Sets[":SYST:DEF"] = (m, a) => { m.Values.Clear(); return true; };
            foreach (string ch in new[] { "1A", "2A", "3A", "4A", "1B", "2B", "3B", "4B" })
            {
                string channel = ch;
                Sets[":CHAN" + channel + ":DISP"] = (m, a) => Channel(m, channel);
            }

            Sets[":OUTP:DATA:OUTP"] = Level;
            Sets[":OUTP:DATA:AMPL"] = Level;
            Sets[":OUTP:DATA:OFFS"] = Level;
            Sets[":OUTP:DATA:UIP"] = (m, a) => { Outputs.Add(m); return Numeric(m, a); };
            Sets[":OUTP:DATA:PCAL"] = (m, a) => { Calibrated.Add(m); return true; };
        }

        static bool Level(Module m, string arg)
        {
            Outputs.Add(m);
            Calibrated.Remove(m);
            return true;
        }

        static bool Channel(Module m, string channel)
        {
            string[] present = m.Unit.Self.Options.Length > 0 ? m.Unit.Self.Options : new[] { "1A", "2A", "3A", "4A" };
            if (present.Contains(channel))
            {
                return true;
            }
            m.Unit.AddError(-241, "Hardware missing");
            int esr;
            EventStatus.TryGetValue(m.Unit, out esr);
            EventStatus[m.Unit] = esr | ExecutionError;
            return false;
        }

        /// <summary>Volts: the sum over the generator outputs switched on.</summary>
        static string VerticalAverage(Module m, string arg)
        {
            double v = Outputs.Where(o => Scpi.Number(o.Value(":OUTP:DATA:OUTP")) == 1).Sum(o => Average(o));
            return v.ToString("0.000000E+00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Offset plus half the amplitude (9/10 of it before calibration), weighted by how close the
        /// delay set comes to the path delay of the unit's input: 500 ps + 40 ps per data interface
        /// + 80 ps per slot, over a window of 100 ps (delays wrap at 1000 ps).
        /// </summary>
        static double Average(Module o)
        {
            double amplitude = Scpi.Number(Last(o.Value(":OUTP:DATA:AMPL"))) * (Calibrated.Contains(o) ? 1.0 : 0.9);
            double offset = Scpi.Number(Last(o.Value(":OUTP:DATA:OFFS")));
            double path = 500 + 40 * Interface(o) + 80 * (o.SlotNo - 1);
            double d = ((o.Number(":OUTP:DATA:UIP") - path) % 1000 + 1500) % 1000 - 500;
            return offset + amplitude / 2 * Math.Max(0, 1 - Math.Abs(d) / 100);
        }

        /// <summary>The data interface a module stands for (1..4).</summary>
        static int Interface(Module o)
        {
            for (int i = 1; i <= 4; i++)
            {
                if (o.Unit.GetModule(o.Entry, o.SlotNo, i, 0) == o)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>"DATA,0.5" gives "0.5".</summary>
        static string Last(string value)
        {
            return value.Split(',').Last();
        }
    }
}
