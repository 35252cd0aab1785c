/*
 * Defines the sequence-edit models for PCIe link training: a base class holding shared limits and
 * codes, and three subclasses that each register ULong parameters in their constructors. Each step
 * parameter uses the :LTR:SEQ:DES header with an argument its delegate builds as ordinal, state
 * code, generation code and the value in five hex digits, so one parameter describes one sequence
 * step. Some steps read enum choices from the model keyed "SeqPCIe" when the argument is
 * formatted, to pick the TS1 or EQTS1 state code or the bitrate field. Each subclass ends with a
 * SeqEndAddress parameter and then calls StoreEnableParams.
 */
using Framework;
using Framework.Param;

namespace SeqPCIe.Model
{
    /// <summary>
    /// Holds the limits, generation codes and state codes shared by the subclasses; it adds no
    /// params itself.
    /// </summary>
    class Model_SeqPCIeEdit : ModelBase
    {
        protected ulong PTN_MIN = 1;
        /// <summary>
        /// PTN_MAX, 1000000, is 0xF4240, so any value up to it fits the five hex digits the step
        /// delegates format with X5.
        /// </summary>
        protected ulong PTN_MAX = 1000000;

        /// <summary>
        /// Generation codes are decimal strings "0" to "3" placed in the third field of a step
        /// argument.
        /// </summary>
        protected string GEN1  = "0";
        protected string GEN2  = "1";
        protected string GEN3  = "2";
        protected string GEN4  = "3";

        //LTSSM Pattern
        protected string INITIAL                          = "#H00";
        /// <summary>
        /// State codes are kept as "#H"-prefixed hex strings and are inserted into the argument as
        /// they are, with no further formatting.
        /// </summary>
        protected string DETECT_QUITE                     = "#H01";
        protected string DETECT_ACTIVE                    = "#H02";
        protected string POLLING_ACTIVE_TS1               = "#H11";
        protected string POLLING_ACTIVE_EQTS1             = "#H12";
        protected string POLLING_COMPLIANCE_PATTERN_CP    = "#H13";
        protected string POLLING_COMPLIANCE_CHANGE        = "#H14";
        protected string POLLING_COMPLIANCE_EXIT          = "#H15";
        protected string POLLING_CONFIGURATION            = "#H16";
        protected string POLLING_COMPLIANCE_PATTERN_MCP   = "#H1B";

        protected string CONFIGURATION_LINKWIDTH_START    = "#H21";
        protected string CONFIGURATION_LINKWIDTH_ACCEPT   = "#H22";
        protected string CONFIGURATIONS_LANE_WAIT         = "#H23";
        protected string CONFIGURATIONS_LANE_ACCEPT       = "#H24";
        protected string CONFIGURATION_COMPLETE           = "#H25";
        protected string CONFIGURATION_IDLE               = "#H26";
        
        protected string RECOVERY_RCVR_LOCK               = "#H31";
        protected string RECOVERY_SPEED                   = "#H32";
        protected string RECOVERY_RCVR_CFG_TS2            = "#H33";
        protected string RECOVERY_RCVR_CFG_EQTS2          = "#H34";
        protected string RECOVERY_IDLE                    = "#H35";
                           
        protected string RECOVERY_EQUALIZATION_PHASE0     = "#H38";
        protected string RECOVERY_EQUALIZATION_PHASE1     = "#H39";
        protected string RECOVERY_EQUALIZATION_PHASE2     = "#H3A";
        protected string RECOVERY_EQUALIZATION_PHASE3     = "#H3B";
                           
        protected string L0                               = "#H41";

        protected string DISABLED_TS1                     = "#H51";
        protected string DISABLED_ELECTRICAL_IDLE         = "#H52";
        protected string DISABLE_DONE                     = "#H53";

        protected string LOOPBACK_ENTRY_MASTER_TS1        = "#H61";
        protected string LOOPBACK_ENTRY_MASTER_EQTS1      = "#H62";
        protected string LOOPBACK_ENTRY_MASTER_CHANG      = "#H63";
        protected string LOOPBACK_ACTIVE_MASTER           = "#H64";
        protected string LOOPBACK_EXIT_MASTER             = "#H65";

        protected string LOOPBACK_ENTRY_SLAVE             = "#H69";
        protected string LOOPBACK_ACTIVE_SLAVE            = "#H6A";
        protected string LOOPBACK_EXIT_SLAVE              = "#H6B";

        protected string HOT_RESET                        = "#H71";



        /// <summary>
        /// Only passes the key and fixed settings to ModelBase; the subclasses do all parameter
        /// registration.
        /// </summary>
        public Model_SeqPCIeEdit(string key) :
        base(true, SyncType.Sync, key)
        {
        }
    }


    /// <summary>
    /// Single-step variant: one pattern step plus an end address.
    /// </summary>
    class Model_SeqPCIeEdit_PtnOnly : Model_SeqPCIeEdit
    {
        public Model_SeqPCIeEdit_PtnOnly(string key)
            : base(key)
        {
            // PTN_MAX is an instance field of the base class, so its initializer has already run
            // by the time this subclass constructor body uses it.
            ParamULong SeqTestPattern = new ParamULong("SeqTestPattern", 1, PTN_MAX, 1, 1);
                       SeqTestPattern.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       // The delegate runs whenever the argument is formatted, not here, so it
                       // reads the current OperationBitrate selection each time.
                       SeqTestPattern.SetScpiSetCommandArgFormat(delegate(double x)
                                                                 {
                                                                     // The third field is OperationBitrate's item index
                                                                     // rather than a fixed GEN constant. Example: index 2
                                                                     // and x = 1000 give "1,#H64,2,#H003E8"; the cast to
                                                                     // int drops any fraction of x.
                                                                     return "1" + "," + LOOPBACK_ACTIVE_MASTER + "," + Models.GetParamEnum("SeqPCIe", "OperationBitrate").GetItemIndex().ToString() + ",#H" + ((int)x).ToString("X5");
                                                                 });
            base.Add(SeqTestPattern);

            // The end address goes out under its own :LTR:SEQ:END:ADDR header instead of as a step
            // descriptor; its limit is 508.
            ParamULong SeqEndAddress = new ParamULong("SeqEndAddress", 0, 508, 0, 1);
                       SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:END:ADDR");
                       SeqEndAddress.SetScpiSetCommandArgFormat(delegate(double x)
                                                                {
                                                                    // X3 pads to three hex digits, so 508 becomes
                                                                    // "#H1FC" and 0 becomes "#H000".
                                                                    return "#H" + ((int)x).ToString("X3");
                                                                });
            base.Add(SeqEndAddress);
            

            // Called last, once the parameter list is complete.
            base.StoreEnableParams();
        }
    }

    /// <summary>
    /// Builds six steps, numbered 1 to 6, all with the GEN1 code "0", followed by an end address.
    /// </summary>
    class Model_SeqPCIeEdit_G1Cfg : Model_SeqPCIeEdit
    {
        public Model_SeqPCIeEdit_G1Cfg(string key)
            : base(key)
        {
            ParamULong SeqG1DQuite = new ParamULong("SeqG1DQuite", 1000, PTN_MAX, 1, 1);
                       SeqG1DQuite.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG1DQuite.SetScpiSetCommandArgFormat(delegate(double x)
                                                              {
                                                                  // Example: the value 1000 formats as
                                                                  // "1,#H01,0,#H003E8".
                                                                  return "1" + "," + DETECT_QUITE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                              });
            base.Add(SeqG1DQuite);

            // 12000 is 0x2EE0, which X5 pads to "#H02EE0" in the last field.
            ParamULong SeqG1DActive = new ParamULong("SeqG1DActive", 12000, PTN_MAX, 1, 1);
                       SeqG1DActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG1DActive.SetScpiSetCommandArgFormat(delegate(double x)
                                                              {
                                                                  return "2" + "," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                              });
                       
            base.Add(SeqG1DActive);

            ParamULong SeqG1PActive = new ParamULong("SeqG1PActive", 1100, PTN_MAX, 1, 1);
                       SeqG1PActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG1PActive.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   // Any PollingActiveTsPtn text other than exactly
                                                                   // "TS1" selects the EQTS1 code; the two branches
                                                                   // differ only in the state field.
                                                                   return (Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1") ?
                                                                    "3" + "," + POLLING_ACTIVE_TS1   + "," + GEN1 + ",#H" + ((int)x).ToString("X5"):
                                                                    "3" + "," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                               });

            base.Add(SeqG1PActive);

            // 49152 is 0xC000, giving "#H0C000" in the last field.
            ParamULong SeqG1PConfig = new ParamULong("SeqG1PConfig", 49152, PTN_MAX, 1, 1);
                       SeqG1PConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG1PConfig.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   return "4" + "," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                               });
            base.Add(SeqG1PConfig);

            ParamULong SeqG1LEntry = new ParamULong("SeqG1LEntry", 20, PTN_MAX, 1, 1);
                       SeqG1LEntry.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG1LEntry.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   // Same TS1/EQTS1 choice as step 3, but driven by
                                                                   // LoopbackEntryTsPtn.
                                                                   return (Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1") ?
                                                                    "5" + "," + LOOPBACK_ENTRY_MASTER_TS1   + "," + GEN1 + ",#H" + ((int)x).ToString("X5"):
                                                                    "5" + "," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                               });
            base.Add(SeqG1LEntry);

            ParamULong SeqG1LActive = new ParamULong("SeqG1LActive", 1000, PTN_MAX, 1, 1);
                       SeqG1LActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG1LActive.SetScpiSetCommandArgFormat(delegate(double x)
                                                                {
                                                                    // Step 6 uses the same state code that the
                                                                    // single-step model sends as its step 1, here with
                                                                    // the fixed GEN1 code.
                                                                    return "6" + "," + LOOPBACK_ACTIVE_MASTER + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                                });
            base.Add(SeqG1LActive);

            // Unlike the single-step model, this end address is constructed with 20 instead of 0;
            // 20 formats as "#H014".
            ParamULong SeqEndAddress = new ParamULong("SeqEndAddress", 20, 508, 0, 1);
                       SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:END:ADDR");
                       SeqEndAddress.SetScpiSetCommandArgFormat(delegate(double x)
                                                                {
                                                                    return "#H" + ((int)x).ToString("X3");
                                                                });
            base.Add(SeqEndAddress);


            // As in the other subclasses, runs after every Add.
            base.StoreEnableParams();
        }
    }

    /// <summary>
    /// Builds eight steps: steps 1 to 6 use GEN1 and steps 7 and 8 use GEN2, followed by an end
    /// address.
    /// </summary>
    class Model_SeqPCIeEdit_G2Cfg : Model_SeqPCIeEdit
    {
        public Model_SeqPCIeEdit_G2Cfg(string key)
            : base(key)
        {
            // Steps 1 to 5 build the same arguments as the G1 model's steps 1 to 5, under
            // G2-prefixed parameter names.
            ParamULong SeqG2DQuite = new ParamULong("SeqG2DQuite", 1000, PTN_MAX, 1, 1);
                       SeqG2DQuite.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2DQuite.SetScpiSetCommandArgFormat(delegate(double x)
                                                              {
                                                                  return "1" + "," + DETECT_QUITE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                              });
            base.Add(SeqG2DQuite);

            ParamULong SeqG2DActive = new ParamULong("SeqG2DActive", 12000, PTN_MAX, 1, 1);
                       SeqG2DActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2DActive.SetScpiSetCommandArgFormat(delegate(double x)
                                                              {
                                                                  return "2" + "," + DETECT_ACTIVE + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                              });
                       
            base.Add(SeqG2DActive);

            ParamULong SeqG2PActive = new ParamULong("SeqG2PActive", 1100, PTN_MAX, 1, 1);
                       SeqG2PActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2PActive.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   // Reads the same PollingActiveTsPtn enum as the G1
                                                                   // model, so both models follow one shared selection.
                                                                   return (Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1") ?
                                                                    "3" + "," + POLLING_ACTIVE_TS1   + "," + GEN1 + ",#H" + ((int)x).ToString("X5"):
                                                                    "3" + "," + POLLING_ACTIVE_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                               });

            base.Add(SeqG2PActive);

            ParamULong SeqG2PConfig = new ParamULong("SeqG2PConfig", 49152, PTN_MAX, 1, 1);
                       SeqG2PConfig.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2PConfig.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   return "4" + "," + POLLING_CONFIGURATION + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                               });
            base.Add(SeqG2PConfig);

            ParamULong SeqG2LEntry = new ParamULong("SeqG2LEntry", 20, PTN_MAX, 1, 1);
                       SeqG2LEntry.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2LEntry.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   return (Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1") ?
                                                                    "5" + "," + LOOPBACK_ENTRY_MASTER_TS1   + "," + GEN1 + ",#H" + ((int)x).ToString("X5"):
                                                                    "5" + "," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                               });
            base.Add(SeqG2LEntry);

            // Step 6 here is the master loopback change state rather than loopback active, still
            // with GEN1.
            ParamULong SeqG2LEChange = new ParamULong("SeqG2LEChange", 1000, PTN_MAX, 1, 1);
                       SeqG2LEChange.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2LEChange.SetScpiSetCommandArgFormat(delegate(double x)
                                                                {
                                                                    return "6" + "," + LOOPBACK_ENTRY_MASTER_CHANG + "," + GEN1 + ",#H" + ((int)x).ToString("X5");
                                                                });
            base.Add(SeqG2LEChange);

            // Step 7 repeats the loopback entry TS choice from step 5 but with the GEN2 code "1";
            // with TS1 selected, 35000 gives "7,#H61,1,#H088B8".
            ParamULong SeqG2LEntry5G = new ParamULong("SeqG2LEntry5G", 35000, PTN_MAX, 1, 1);
                       SeqG2LEntry5G.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2LEntry5G.SetScpiSetCommandArgFormat(delegate(double x)
                                                               {
                                                                   return (Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1") ?
                                                                    "7" + "," + LOOPBACK_ENTRY_MASTER_TS1   + "," + GEN2 + ",#H" + ((int)x).ToString("X5"):
                                                                    "7" + "," + LOOPBACK_ENTRY_MASTER_EQTS1 + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                                                               });
            base.Add(SeqG2LEntry5G);

            ParamULong SeqG2LActive = new ParamULong("SeqG2LActive", 1000, PTN_MAX, 1, 1);
                       SeqG2LActive.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:DES");
                       SeqG2LActive.SetScpiSetCommandArgFormat(delegate(double x)
                                                                {
                                                                    // Step 8 ends the sequence in master loopback active
                                                                    // on GEN2.
                                                                    return "8" + "," + LOOPBACK_ACTIVE_MASTER + "," + GEN2 + ",#H" + ((int)x).ToString("X5");
                                                                });
            base.Add(SeqG2LActive);

            // The end address is constructed with 28 here, which formats as "#H01C".
            ParamULong SeqEndAddress = new ParamULong("SeqEndAddress", 28, 508, 0, 1);
                       SeqEndAddress.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NoborrowNaked, ParamBase.ModType.Value, ":LTR:SEQ:END:ADDR");
                       SeqEndAddress.SetScpiSetCommandArgFormat(delegate(double x)
                                                                {
                                                                    return "#H" + ((int)x).ToString("X3");
                                                                });
            base.Add(SeqEndAddress);


            base.StoreEnableParams();
        }
    }
}
