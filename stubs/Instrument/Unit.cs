// Stand-in instrument (see Program.cs): a unit with its modules, the settings each module keeps,
// and the session that splits SCPI lines and follows the module selection
// (":UENT:ID n;:MOD:ID m;" and ":INT:ID i;" / ":USB:ID k;") that the program's ConnectKeys send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Instrument
{
    /// <summary>A module named on the command line.</summary>
    class Slot
    {
        public string Name;
        public string[] Options;

        public static Slot Parse(string text)
        {
            string[] f = text.Split('/');
            return new Slot { Name = f[0], Options = f.Skip(1).ToArray() };
        }
    }

    class Unit
    {
        /// <summary>One lock for every unit: the error detector reads settings of other modules.</summary>
        public static readonly object Gate = new object();

        public int Port;
        public Slot Self;
        public readonly Dictionary<string, Slot> Slots = new Dictionary<string, Slot>();
        public readonly Queue<string> Errors = new Queue<string>();
        private readonly Dictionary<string, Module> m_Modules = new Dictionary<string, Module>();

        /// <summary>"&lt;port&gt;=&lt;model&gt;:1.1=&lt;module&gt;,1.2=&lt;module&gt;/&lt;option&gt;/&lt;option&gt;"</summary>
        public static Unit Parse(string arg)
        {
            int eq = arg.IndexOf('=');
            string[] spec = arg.Substring(eq + 1).Split(new[] { ':' }, 2);
            var unit = new Unit { Port = int.Parse(arg.Substring(0, eq)), Self = Slot.Parse(spec[0]) };
            if (spec.Length > 1)
            {
                foreach (string item in spec[1].Split(','))
                {
                    string[] kv = item.Split('=');
                    unit.Slots[kv[0]] = Slot.Parse(kv[1]);
                }
            }
            return unit;
        }

        public Slot GetSlot(int entry, int slot)
        {
            Slot s;
            return Slots.TryGetValue(entry + "." + slot, out s) ? s : null;
        }

        public Module GetModule(int entry, int slot, int intf, int usb)
        {
            string key = string.Join(".", entry, slot, intf, usb);
            Module m;
            if (!m_Modules.TryGetValue(key, out m))
            {
                m = new Module(this, entry, slot);
                m_Modules[key] = m;
            }
            return m;
        }

        public void AddError(int code, string text)
        {
            Errors.Enqueue(string.Format("{0},\"{1}\"", code, text));
        }
    }

    /// <summary>The settings of one module (or of the unit itself, where nothing is selected).</summary>
    class Module
    {
        /// <summary>Power-on values of settings the stand-in computes with.</summary>
        static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
        {
            { ":OUTP:DATA:BITR", "16" },            // Gbit/s
            { ":SENS:MEAS:EAL:PER", "0,0,0,1" },    // d,h,m,s
            { ":SOUR:OUTP:DATA:JSTE", "FULL" },     // jitter step rate
            { ":SOUR:JITT:SJ:FREQ", "10" },         // Hz
            { ":SOUR:JITT:SJ2:FREQ", "100000000" }, // Hz
            { ":SOUR:JITT:SSC:FREQ", "33000" },     // Hz
            { ":SOUR:JITT:BUJ:BITR", "6.25" },      // Gbit/s
        };

        /// <summary>Where each header was set last, over all units.</summary>
        static readonly Dictionary<string, Module> LastSetIn = new Dictionary<string, Module>();

        public readonly Unit Unit;
        public readonly int Entry;
        public readonly int SlotNo;
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        // error detector and auto search/adjust state (Handlers.cs)
        public DateTime? Started;
        public DateTime Stopped;
        public bool Running;
        public readonly Dictionary<string, DateTime> BusyUntil = new Dictionary<string, DateTime>();

        public Module(Unit unit, int entry, int slot)
        {
            Unit = unit;
            Entry = entry;
            SlotNo = slot;
        }

        /// <summary>The module named on the command line for this selection; null for the unit or an empty slot.</summary>
        public Slot Slot
        {
            get { return (Entry > 0 && SlotNo > 0) ? Unit.GetSlot(Entry, SlotNo) : null; }
        }

        public static Module LastSet(string header)
        {
            Module m;
            return LastSetIn.TryGetValue(header, out m) ? m : null;
        }

        /// <summary>"&lt;header&gt; &lt;value&gt;"; a value led by a word ("DATA,0.25") is also kept under that word.</summary>
        public void Set(string header, string arg)
        {
            if (arg.Length == 0)
            {
                return;
            }
            Values[header] = arg;
            LastSetIn[header] = this;

            int comma = arg.IndexOf(',');
            if (comma > 0 && char.IsLetter(arg[0]))
            {
                Values[header + " " + Scpi.Arg(arg.Substring(0, comma))] = arg.Substring(comma + 1).Trim();
            }
        }

        /// <summary>"&lt;header&gt;? [&lt;arg&gt;]": what was set, else the power-on value, else 0.</summary>
        public string Get(string header, string arg)
        {
            string v;
            if (arg.Length > 0 && Values.TryGetValue(header + " " + Scpi.Arg(arg), out v))
            {
                return v;
            }
            return Value(header);
        }

        public string Value(string header)
        {
            string v;
            if (Values.TryGetValue(header, out v) || Defaults.TryGetValue(header, out v))
            {
                return v;
            }
            return "0";
        }

        public double Number(string header)
        {
            return Scpi.Number(Value(header));
        }
    }

    class Session
    {
        private readonly Unit m_Unit;
        private int m_Entry, m_Slot, m_Intf, m_Usb;

        public Session(Unit unit)
        {
            m_Unit = unit;
        }

        /// <summary>Runs every command of the line; the replies of its queries joined by ';', or null.</summary>
        public string Execute(string line)
        {
            var replies = new List<string>();
            string path = ":";
            lock (Unit.Gate)
            {
                foreach (string part in Scpi.Split(line, ';'))
                {
                    string cmd = part.Trim();
                    if (cmd.Length == 0)
                    {
                        continue;
                    }
                    int sp = cmd.IndexOfAny(new[] { ' ', '\t' });
                    string header = sp < 0 ? cmd : cmd.Substring(0, sp);
                    string arg = sp < 0 ? "" : cmd.Substring(sp + 1).Trim();
                    bool query = header.EndsWith("?");
                    header = header.TrimEnd('?');
                    if (!header.StartsWith(":") && !header.StartsWith("*"))
                    {
                        header = path + header;     // relative to the previous command's path
                    }
                    header = Scpi.Header(header);
                    if (!header.StartsWith("*"))
                    {
                        path = header.Substring(0, header.LastIndexOf(':') + 1);
                    }

                    if (!query && Select(header, arg))
                    {
                        continue;
                    }
                    Module module = m_Unit.GetModule(m_Entry, m_Slot, m_Intf, m_Usb);
                    string reply = Handlers.Execute(module, header, arg, query);
                    if (reply != null)
                    {
                        replies.Add(reply);
                    }
                }
            }
            return replies.Count == 0 ? null : string.Join(";", replies);
        }

        private bool Select(string header, string arg)
        {
            int n;
            if (!int.TryParse(arg, out n))
            {
                return false;
            }
            switch (header)
            {
                case ":UENT:ID": m_Entry = n; m_Slot = m_Intf = m_Usb = 0; return true;
                case ":MOD:ID": m_Slot = n; m_Intf = 0; return true;
                case ":INT:ID": m_Intf = n; return true;
                case ":USB:ID": m_Usb = n; return true;
            }
            return false;
        }
    }

    static class Scpi
    {
        /// <summary>Splits at sep outside double quotes.</summary>
        public static List<string> Split(string line, char sep)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                if (c == sep && !quoted)
                {
                    parts.Add(sb.ToString());
                    sb.Clear();
                    continue;
                }
                sb.Append(c);
            }
            parts.Add(sb.ToString());
            return parts;
        }

        /// <summary>":SOURce:JITTer:SJ:FREQuency" and ":SOUR:JITT:SJ:FREQ" both give ":SOUR:JITT:SJ:FREQ".</summary>
        public static string Header(string header)
        {
            return string.Join(":", header.Split(':').Select(Node));
        }

        /// <summary>
        /// Short form of one node: the upper-case letters of a mixed-case node ("FREQuency" -> "FREQ");
        /// a one-case word of more than four letters is cut to four, or three where the fourth is a
        /// vowel ("FREQUENCY" -> "FREQ", "PERIOD" -> "PER"). Digits at the end stay ("SJ2").
        /// </summary>
        public static string Node(string node)
        {
            int d = node.Length;
            while (d > 0 && char.IsDigit(node[d - 1]))
            {
                d--;
            }
            string word = node.Substring(0, d);
            if (word.Any(char.IsUpper) && word.Any(char.IsLower))
            {
                word = new string(word.Where(c => !char.IsLower(c)).ToArray());
            }
            else
            {
                word = word.ToUpperInvariant();
                if (word.Length > 4 && word.All(char.IsLetter))
                {
                    word = word.Substring(0, "AEIOU".IndexOf(word[3]) >= 0 ? 3 : 4);
                }
            }
            return word + node.Substring(d);
        }

        /// <summary>An argument as a key: quoted paths and words in short form, numbers as sent.</summary>
        public static string Arg(string arg)
        {
            arg = arg.Trim();
            if (arg.StartsWith("\""))
            {
                return Header(arg.Trim('"'));
            }
            return string.Join(",", arg.Split(',').Select(f =>
            {
                f = f.Trim();
                return (f.Length > 0 && char.IsLetter(f[0])) ? Node(f) : f;
            }));
        }

        public static bool IsNumber(string text)
        {
            double d;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        public static double Number(string text)
        {
            double d;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
    }
}
