/*
 * Adds a check before connecting: the PPG is asked for its pattern type, and a reply of exactly
 * "SEQ" stops the connection. Outside remote control a warning dialog is shown first. In both
 * cases a ModuleBadConditionException for the PPG is then thrown.
 */
using System;
using System.Windows.Forms;
using Framework;
using Framework.Param;
using static Framework.Remotes;

namespace SeqPCIe.Model.Transaction
{
    class SeqPCIe_ConnectTransaction : ElleVan.Model.Transaction.ConnectTransaction 
    {
        public SeqPCIe_ConnectTransaction()
            : base(Models.GetModel("Measure"), "ConnectFunction", true)
        {
        }

        /// <summary>
        /// MX190000A が Sequence に設定されていた場合はエラーとします。
        /// _ConnectCustomFunction()
        /// (用途) 入力機器に要求される条件の確認を行います。
        /// </summary>

        protected override void _ConnectCustomFunction()
        {
            try
            {
                string caution = "When Test Pattern of MX190000A is set to Sequence, a connection cannot be established from MX183000A to MX190000A. Please change Test pattern to PRBS on the SI PPG - Pattern tab.";

                String patternType = this.Model.Query(":SOURce:PATTern:TYPE?", ParamBase.ModType.PPG, 30000);

                // The comparison is exact and case-sensitive, so any other reply lets the
                // connection continue.
                if (patternType == "SEQ")
                {
                    // Under remote control the dialog is skipped, and the exception alone reports
                    // the condition.
                    if (!ScpiPackBase.IsRemote())
                    {
                        Conts.ShowMessageBox(caution, "caution", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, null);
                    }
                    throw new Models.ModuleManager.ModuleBadConditionException(ParamBase.ModType.PPG, "Failed Sequence Editor Setting.");
                }
            }
            catch (ScpiCommandException)
            {
                // The bare throw rethrows the ScpiCommandException from the query with its
                // original stack trace.
                throw;
            }
            return;
        }
    }
}
