/*
 * Registers the system-level SCPI commands under the package key "System": the identity query,
 * selection of the active measurement plug-in, and the interface terminator setting. Each command
 * is a CmdBase with query and set callbacks, and the abbreviations added first map long header
 * words such as SYSTem to their short forms. The selection callback drives Models and Conts to
 * stop the running plug-in, start another and switch views. The terminator callback passes the
 * value to ScpiElement and keeps a copy in m_Term for the query.
 */
using System;
using System.Collections.Generic;
using Framework.Command;

namespace Framework
{
    /// <summary>
    /// SCPI Package System
    /// </summary>
    class ScpiPackSystem:ScpiPackBase
    {
        /// <summary>
        /// Last terminator value accepted by :SYST:TERM, either 0 or 1. It starts at 0 and is what
        /// the query reports.
        /// </summary>
        private ushort m_Term;

        public ScpiPackSystem()
            :base("System")
        {
            CmdBase cb;

            base.AddAbbreviation("SYST", "SYSTem");
            base.AddAbbreviation("TERM", "TERMination");
            base.AddAbbreviation("MEAS", "MEASure");
            base.AddAbbreviation("SEL",  "SELect");

            //! *IDN
            cb = new CmdBase("*IDN");
            cb.SetalwaysAccept(true);
            cb.Set_QueryCallBack(new CmdBase.QueryCallback(On_SystemVersion_Query) );
            base.AddCommand(cb);

            //! :SYSTem:MEAMsure:SELect?
            cb = new CmdBase(":SYST:MEAS:SEL");
            cb.SetalwaysAccept(true);
            cb.SetLinkLimit(new CmdBase.L_LIM[] { CmdBase.L_LIM.LIM_TRAINING, CmdBase.L_LIM.LIM_LINKED });
            cb.SetJtolLimit(new CmdBase.J_LIM[] { CmdBase.J_LIM.LIM_MEASURE });
            cb.Set_QueryCallBack(new CmdBase.QueryCallback(On_SystemMeas_Query));
            cb.Set_SetCallBack(new CmdBase.SetCallback((arg) =>
            {
                const int NONE = -1;
                int newIndex = -2;

                // Exactly one argument is required. Selecting the current mode again returns OK at
                // once, so the running plug-in is not restarted.
                if (arg.Count != 1) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }

                if (arg[0] == Models.GetCurrentScpiMode())
                {
                    return CmdBase.RET.RT_OK;
                }

                if (arg[0] == "NONE")
                {
                    newIndex = NONE;
                }
                else
                {
                    // Search Index
                    for (int i = 0; i < Models.GetPlugInCount(); ++i)
                    {
                        // The loop has no break, so if two plug-ins share a SCPI name the last
                        // matching index is used. If newIndex is still -2 afterwards, nothing
                        // matched.
                        if (Models.GetPlugInScpiName(i) == arg[0])
                        {
                            newIndex = i;
                        }
                    }
                }

                if (newIndex == -2)
                {
                    return CmdBase.RET.RT_E_PARAMNOTALLOWED;
                }

                // The running plug-in is stopped before anything new starts. NONE therefore leaves
                // no plug-in active, and a failed start below also leaves none running.
                Models.StopPlugIn(true);

                if (newIndex == NONE)
                {
                    return CmdBase.RET.RT_OK;
                }

                try
                {
                    // Selector OFF, New PlugIn On
                    Models.StartPlugIn(newIndex);
                }
                catch (Models.NonLicensePlugInException) {
                    // A missing licence and any other start failure both map to a system error.
                    return CmdBase.RET.RT_E_SYSTEMERROR;
                }
                catch (Exception) {
                    return CmdBase.RET.RT_E_SYSTEMERROR;
                }

                // View changes happen only after a successful start: the main view is shown, the
                // remote state is entered, and then the selector is hidden.
                Conts.ShowMainView();
                Conts.IntoRemote();

                // PlugIn Selector OFF
                Conts.HideSelectorView();

                return CmdBase.RET.RT_OK;
                
            }));

            // The argument and reply conversions for this command pair TOL with JTOL.
            cb.AddArgConvert("TOL", "JTOL");
            cb.AddArgConvert("JTOL", "---");
            cb.AddRepConvert("JTOL", "TOL");
            base.AddCommand(cb);

            //! :SYSTem:TERMination
            m_Term = 0;
            cb = new CmdBase(":SYST:TERM");
            cb.SetalwaysAccept(true);
            cb.Set_QueryCallBack(new CmdBase.QueryCallback(On_Terminator_Query));
            cb.Set_SetCallBack(new CmdBase.SetCallback(
                (arg) =>
                {
                    ushort value;
                    if (arg.Count != 1) { return CmdBase.RET.RT_E_PARAMNOTALLOWED; }
                    // The value must parse as an unsigned 16-bit number and be 0 or 1. Both "2"
                    // and "-1" give a parameter error rather than not-allowed.
                    if (!ushort.TryParse(arg[0], out value)) { return CmdBase.RET.RT_E_PARAMERROR; }
                    if (value != 0 && value != 1) { return CmdBase.RET.RT_E_PARAMERROR; }
                    // The interface is updated before m_Term, so the query reports only values
                    // that were passed on.
                    ScpiElement.ScpiIfSetTerminator(value);
                    m_Term = value;
                    return CmdBase.RET.RT_OK;
                })
            );
            base.AddCommand(cb);
        }

        /// <summary>
        /// Version informatin query
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="reply"></param>
        /// <returns></returns>
        static private CmdBase.RET On_SystemVersion_Query(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }
            // The identity reply is a fixed string and does not depend on the current plug-in.
            reply = "RENDALOR,MX183000A,0000000000";
            return CmdBase.RET.RT_OK;
        }

        /// <summary>
        /// Measurement mode query
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="reply"></param>
        /// <returns></returns>
        static private CmdBase.RET On_SystemMeas_Query(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }
            // Reports the same mode string that the set callback compares its argument against.
            reply = Models.GetCurrentScpiMode();
            return CmdBase.RET.RT_OK;
        }

        /// <summary>
        /// Terminator Query Callback
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="reply"></param>
        /// <returns></returns>
        private CmdBase.RET On_Terminator_Query(List<string> arg, out string reply)
        {
            if (arg.Count != 0)
            {
                reply = "";
                return CmdBase.RET.RT_E_PARAMNOTALLOWED;
            }
            reply = m_Term.ToString();
            return CmdBase.RET.RT_OK;
        }
    }
}
