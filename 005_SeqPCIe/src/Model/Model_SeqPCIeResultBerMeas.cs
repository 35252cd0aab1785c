/*
 * Builds the result model behind the BER measurement display: progress, pass/fail judge, running
 * and final error counts, bit counts and error rates, sync and clock-loss lamps, elapsed time and
 * alarm counts. Most string values are query-only reads from the ED module, and each starts as a
 * dashed placeholder. Static delegates attached in the constructor react when another model's
 * parameter changes. A change of SeqPCIe OperationBitrate puts the counters back to placeholders
 * or zero, and a change of OperationBitratePpg turns both lamps off. Self-change delegates
 * recolour the judge cell and pass lamp states to the controller registered as "SeqPCIeBerMeas".
 */
using Framework;

using Framework.Param;

using SeqPCIe.Controller;
using System.Drawing;




namespace SeqPCIe.Model

{
    class Model_SeqPCIeResultBerMeas : ModelBase

    {

        /// <summary>
        /// A plain flag that is read and written only through GetjudgeBERMonitorMode and
        /// SetjudgeBERMonitorMode; nothing in this class ties it to the BERMonitorMode parameter
        /// created in the constructor.
        /// </summary>
        private bool judgeBERMonitorMode;


        /// <summary>
        /// Puts progress back to 0 when SeqPCIe OperationBitrate changes. Unlike the other bitrate
        /// handlers, it does this even while the model is being synchronized with the unit. It
        /// returns true only when it has acted, and false for any other module or key.
        /// </summary>
        private static ParamBase.DependentParamChanged ChangeProgressBERMeas = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                // The cast relies on this delegate being attached only to a ParamULong, as the
                // constructor does for ProgressBerMeasurement.
                ParamULong p = (ParamULong)pb;

                p.SetValue(0);

                return true;

            }

            return false;

        };



        private static ParamBase.DependentParamChanged ChangeBERMeasJudge = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                // While values are being synchronized from the unit, the bitrate change is ignored
                // and false is returned, so the judge keeps the result it is showing.
                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                ParamString p = (ParamString)pb;

                // The white background goes with the "---" text, which is the same colour
                // ChangeBERMeasJudgeColor gives any text other than PASS or FAIL.
                p.SetBackgroundColor(Color.White);

                p.SetText("---"); 



                return true;

            }

            return false;

        };



        /// <summary>
        /// Chooses the judge cell colour from the parameter's own string form (pb.ToString(), not
        /// the text argument). The PASS name gives light green, the FAIL name gives red, and
        /// anything else, including "---", gives white.
        /// </summary>
        private static ParamBase.SelfDependentParamChanged ChangeBERMeasJudgeColor = delegate(ParamBase pb, string text)

        {

            if (pb.ToString() == StateBase.BERResultPassFail.PASS.ToString())

                ((ParamString)pb).SetBackgroundColor(Color.LightGreen);

            else if (pb.ToString() == StateBase.BERResultPassFail.FAIL.ToString())

                ((ParamString)pb).SetBackgroundColor(Color.Red);

            else

                ((ParamString)pb).SetBackgroundColor(Color.White);

        };



        /// <summary>
        /// Follows the same pattern as ChangeBERMeasJudge but resets only the text. On an
        /// OperationBitrate change outside unit synchronization, the value returns to its
        /// seven-dash initial placeholder and true is returned; the next two handlers do the same
        /// for CurrentBits and CurrentBer.
        /// </summary>
        private static ParamBase.DependentParamChanged ChangeCurrentEC = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                pb.SetText("-------");

                return true;

            }

            return false;

        };



        private static ParamBase.DependentParamChanged ChangeCurrentBits = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                pb.SetText("-------");

                return true;

            }

            return false;

        };



        private static ParamBase.DependentParamChanged ChangeCurrentBer = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                pb.SetText("-------");

                return true;

            }

            return false;

        };



        /// <summary>
        /// The three BerMeasurement handlers apply the same reset to the PROG-calculated values, so
        /// the current values and the measurement values clear together after a bitrate change.
        /// </summary>
        private static ParamBase.DependentParamChanged ChangeBerMeasurementBer = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                pb.SetText("-------");

                return true;

            }

            return false;

        };



        private static ParamBase.DependentParamChanged ChangeBerMeasurementEc = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                pb.SetText("-------");

                return true;

            }

            return false;

        };



        private static ParamBase.DependentParamChanged ChangeBerMeasurementBits = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                pb.SetText("-------");

                

                return true;

            }

            return false;

        };
        /// <summary>
        /// Puts the sync lamp back to "0", the value of its OFF item, whenever SeqPCIe
        /// OperationBitratePpg changes. There is no unit-synchronization check here, so it also
        /// acts during synchronization.
        /// </summary>
        private static ParamBase.DependentParamChanged ChangeSyncChecker1OnOff = delegate(ParamBase pb, string m, string k, string t)
        {
            if (m == "SeqPCIe" && k == "OperationBitratePpg")
            {
                pb.SetText("0");
                return true;
            }
            return false;
        };

        private static ParamBase.SelfDependentParamChanged ChangeSyncChecker1Color = delegate(ParamBase pb, string text)
        {
            // Any text other than "0" counts as on. The cast requires "SeqPCIeBerMeas" to resolve
            // to a Cont_SeqPCIeResultBerMeas instance.
            if (text == "0")
            {
                ((Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas")).SetSyncCheckerColor(false);
            }
            else
            {
                ((Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas")).SetSyncCheckerColor(true);
            }
        };


        /// <summary>
        /// Resets the clock loss lamp when OperationBitratePpg of SeqPCIe changes.
        /// </summary>
        private static ParamBase.DependentParamChanged ChangeClockLossCheckerOnOff = delegate(ParamBase pb, string m, string k, string t)
        {
            // Like the sync lamp, this reacts to OperationBitratePpg rather than OperationBitrate
            // and resets without checking unit synchronization.
            if (m == "SeqPCIe" && k == "OperationBitratePpg")
            {
                pb.SetText("0");
                return true;
            }
            return false;
        };


        private static ParamBase.SelfDependentParamChanged ChangeClockLossCheckerColor = delegate(ParamBase pb, string text)
        {
            // Works the same way as ChangeSyncChecker1Color, but for the clock-loss lamp: "0"
            // passes false to the controller and any other text passes true.
            if (text == "0")
            {
                ((Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas")).SetClockLossCheckerColor(false);
            }
            else
            {
                ((Cont_SeqPCIeResultBerMeas)Conts.GetCont("SeqPCIeBerMeas")).SetClockLossCheckerColor(true);
            }
        };



        private static ParamBase.DependentParamChanged ChangeBerMeasElapsedTime = delegate(ParamBase pb, string m, string k, string t)

        {

            if (m == "SeqPCIe" && k == "OperationBitrate")

            {

                if (Models.IsSynchronizingModelWithUnit())

                    return false;



                // Elapsed time resets to "0" rather than to dashes, which matches its initial
                // value.
                pb.SetText("0");

                return true;

            }

            return false;

        };


        /// <summary>
        /// Returns the field last stored by SetjudgeBERMonitorMode; it is false until that is
        /// called.
        /// </summary>
        public bool GetjudgeBERMonitorMode()
        {
            return this.judgeBERMonitorMode;
        }

        public void SetjudgeBERMonitorMode(bool bl)
        {
            this.judgeBERMonitorMode = bl;
        }

        public Model_SeqPCIeResultBerMeas(string key) : base(true, SyncType.Off, key)
        {
            // Progress is the only numeric parameter in this model, and ChangeProgressBERMeas
            // casts to ParamULong on that basis.
            ParamULong lr = new ParamULong("ProgressBerMeasurement", 0, 100, 0, 1);
            lr.SetDependentParamChanged(ChangeProgressBERMeas);
            Add(lr);
            ParamString ls = new ParamString("BerMeasurementJudge", "---");
            ls.SetDependentParamChanged(ChangeBERMeasJudge);
            ls.SetSelfDependentParamChanged(ChangeBERMeasJudgeColor);
            Add(ls);
            ParamString lt = new ParamString("CurrentEC", "-------");
            // The three current values share one command text, in which IMM calculation is
            // selected before :CALC:DATA:EAL. They differ only in the quoted argument set on the
            // next line: EC, CC or ER total.
            lt.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":DISP:RES:EAL:CALC IMM;:CALC:DATA:EAL");
            lt.SetScpiQueryCommandArg("\"CURR:EC:TOT\"");
            lt.SetDependentParamChanged(ChangeCurrentEC);
            Add(lt);
            ParamString lu = new ParamString("CurrentBits", "-------");
            lu.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":DISP:RES:EAL:CALC IMM;:CALC:DATA:EAL");
            lu.SetScpiQueryCommandArg("\"CURR:CC:TOT\"");
            lu.SetDependentParamChanged(ChangeCurrentBits);
            Add(lu);
            ParamString lv = new ParamString("CurrentBer", "-------");
            lv.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":DISP:RES:EAL:CALC IMM;:CALC:DATA:EAL");
            lv.SetScpiQueryCommandArg("\"CURR:ER:TOT\"");
            lv.SetDependentParamChanged(ChangeCurrentBer);
            Add(lv);
            ParamString lw = new ParamString("BerMeasurementBer", "-------");
            // The measurement values send the same arguments as the current ones but select PROG
            // calculation first. For example, CurrentBer and BerMeasurementBer both pass
            // "CURR:ER:TOT", one after IMM and the other after PROG.
            lw.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":DISP:RES:EAL:CALC PROG;:CALC:DATA:EAL");
            lw.SetScpiQueryCommandArg("\"CURR:ER:TOT\"");
            lw.SetDependentParamChanged(ChangeBerMeasurementBer);
            Add(lw);
            ParamString lx = new ParamString("BerMeasurementEc", "-------");
            lx.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":DISP:RES:EAL:CALC PROG;:CALC:DATA:EAL");
            lx.SetScpiQueryCommandArg("\"CURR:EC:TOT\"");
            lx.SetDependentParamChanged(ChangeBerMeasurementEc);
            Add(lx);
            ParamString ly = new ParamString("BerMeasurementBits", "-------");
            ly.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":DISP:RES:EAL:CALC PROG;:CALC:DATA:EAL");
            ly.SetScpiQueryCommandArg("\"CURR:CC:TOT\"");
            ly.SetDependentParamChanged(ChangeBerMeasurementBits);
            Add(ly);

            // Initial index 0 is the OFF item, whose value "0" is the text that the reset handler
            // writes and the colour handler tests.
            ParamEnum lz = new ParamEnum("SyncCheckerOnOff", 0);

            lz.AddItem("OFF", "0");

            lz.AddItem("ON", "1");

            lz.SetSelfDependentParamChanged(ChangeSyncChecker1Color);
            lz.SetDependentParamChanged(ChangeSyncChecker1OnOff);
            Add(lz);
            ParamEnum la = new ParamEnum("ClockLossCheckerOnOff", 0);

            la.AddItem("OFF", "0");

            la.AddItem("ON", "1");

            la.SetSelfDependentParamChanged(ChangeClockLossCheckerColor);
            la.SetDependentParamChanged(ChangeClockLossCheckerOnOff);


            Add(la);
            ParamString lb = new ParamString("BerMeasElapsedTime", "0");
            // No query argument is set for elapsed time, unlike the other queried values.
            lb.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":SENS:MEAS:EAL:ELAP");

            lb.SetDependentParamChanged(ChangeBerMeasElapsedTime);

            Add(lb);

            // BERMonitorMode has no handlers, so neither bitrate change resets it.
            ParamEnum lc = new ParamEnum("BERMonitorMode", 0);

            lc.AddItem("OFF", "0");

            lc.AddItem("ON", "1");

            Add(lc);
            // The sync-loss and clock-loss counts have no dependent handler, so a bitrate change
            // leaves their last value in place. They query :CALC:DATA:EAL without a
            // calculation-mode command in front.
            ParamString ld = new ParamString("BerMeasurementSyncLoss", "-------");
            ld.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":CALC:DATA:EAL");
            ld.SetScpiQueryCommandArg("\"CURR:AINT:PSL\"");
            Add(ld);
            ParamString le = new ParamString("BerMeasurementClockLoss", "-------");
            le.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.Q_ONLY, ParamBase.ModType.ED, ":CALC:DATA:EAL");
            le.SetScpiQueryCommandArg("\"CURR:AINT:CLOS\"");
            Add(le);

        }

    }

}
