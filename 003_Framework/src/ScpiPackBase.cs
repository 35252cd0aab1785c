using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Command;

namespace Framework
{
    /// <summary>
    /// SCPI Package Base
    /// </summary>
    public class ScpiPackBase
    {
        /// <summary>
        /// Scpi interfaces
        /// </summary>
        public enum ScpiIf
        {
            Gpib = 2,
            Ether = 3,
        }

        private string m_key;
        /// <summary>
        /// Commands are kept in insertion order; GetCommand(int) indexes this order.
        /// </summary>
        private List<CmdBase> m_Cmds;

        /// <summary>
        /// Pairs a short SCPI keyword with its long form, e.g. "SYST" and "SYSTem".
        /// </summary>
        internal class ABBR
        {
            public string m_AbbreviationName;
            public string m_LegalName;
            public ABBR(string abbr, string legal)
            {
               m_AbbreviationName = abbr;
               m_LegalName = legal;
            }
        }
        private List<ABBR> m_ABBRs;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key"></param>
        public ScpiPackBase(string key)
        {
            m_key = key;
            m_Cmds = new List<CmdBase>();
            m_ABBRs = new List<ABBR>();
        }

        /// <summary>
        /// Get the Package Key
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            return m_key;
        }

        /// <summary>
        /// Add the command
        /// </summary>
        /// <param name="cmd"></param>
        public void AddCommand(CmdBase cmd)
        {
            m_Cmds.Add(cmd);
        }

        /// <summary>
        /// Get a command
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public CmdBase GetCommand(string text)
        {
            // Exact, case-sensitive match on the command text; with duplicate texts the first one
            // added wins.
            CmdBase ret = m_Cmds.Find(c => c.GetText() == text);
            if(ret == null)
            {
                // Unknown text throws instead of returning null, unlike the index overload, which
                // returns null when out of range.
                throw new KeyNotFoundException("No such a Command in ScpiPackBase.GetCommand(): " + text);
            }
            else
            {
                return ret;
            }
        }

        /// <summary>
        /// Size
        /// </summary>
        /// <returns></returns>
        public int Size()
        {
            return m_Cmds.Count;
        }

        /// <summary>
        /// Get the command from index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CmdBase GetCommand(int index)
        {
            if (index < 0 || index >= Size())
            {
                return null;
            }
            return m_Cmds[index];
        }

        /// <summary>
        /// Add Command Name abbreviation conversion list
        /// </summary>
        /// <param name="abbr"></param>
        /// <param name="legal"></param>
        public void AddAbbreviation(string abbr, string legal)
        {
            m_ABBRs.Add(new ABBR(abbr, legal));
        }

        /// <summary>
        /// Convert from abbreviation command name to legal command name
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        internal string ParseToAbbreviation(string cmd)
        {
            // Works per colon-separated node: ":SYSTem:MEASure" splits into "", "SYSTem",
            // "MEASure", and the leading empty node is kept so the rejoined string still starts
            // with ':'.
            string[] name = cmd.Split(':');

            for (int i = 0; i < name.Length; i++)
            {
                // The long-form match ignores case, so "system" and "SYSTEM" both become "SYST";
                // nodes with no entry are left unchanged.
                ABBR abbr = m_ABBRs.Find(a => (a.m_LegalName.ToUpper() == name[i].ToUpper()));
                if (abbr != null)
                {
                    name[i] = abbr.m_AbbreviationName;
                }
            }

            return String.Join(":", name);
        }

        /// <summary>
        /// Local setiing
        /// </summary>
        /// <returns></returns>
        static public bool SetLocal()
        {
            // These static members forward to ScpiElement, so they affect the shared remote
            // interface rather than this package.
            return ScpiElement.SetLocal();
        }

        /// <summary>
        /// Now Remote
        /// </summary>
        /// <returns></returns>
        static public bool IsRemote()
        {
            return ScpiElement.IsRemote();
        }

        /// <summary>
        /// Start Remote
        /// </summary>
        /// <param name="sif"></param>
        /// <param name="eport"></param>
        /// <param name="gport"></param>
        /// <returns></returns>
        static public bool Start(ScpiIf sif, ushort eport, ushort gport)
        {
            return ScpiElement.Start(sif, eport, gport);
        }
        /// <summary>
        /// Finish Remote
        /// </summary>
        static public void Finish()
        {
            ScpiElement.Finish();
        }
    }
}
