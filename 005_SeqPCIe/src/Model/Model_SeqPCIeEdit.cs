/*
 * Serves as the shared base for SeqPCIe sequence-edit models. It holds the pattern-count bounds,
 * the generation codes and the state codes that subclasses splice into ":LTR:SEQ:DES" arguments.
 * It registers no parameters itself; subclasses add them in their own constructors after this base
 * constructor has run.
 */
using Framework;

namespace SeqPCIe.Model
{
    class Model_SeqPCIeEdit : ModelBase
    {
        /// <summary>
        /// Subclasses format counts with ToString("X5"). PTN_MAX, 1,000,000, is 0xF4240, so it fits
        /// in five hex digits. A maximum above 1,048,575 (0xFFFFF) would give arguments longer than
        /// five digits, since X5 pads but never truncates.
        /// </summary>
        protected ulong PTN_MIN = 1;
        protected ulong PTN_MAX = 1000000;

        /// <summary>
        /// GEN1 to GEN4 are "0" to "3" and fill the third field of each sequence step.
        /// </summary>
        protected string GEN1 = "0";
        protected string GEN2 = "1";
        protected string GEN3 = "2";
        protected string GEN4 = "3";

        protected string INITIAL = "#H00";

        /// <summary>
        /// The state codes are grouped by their high hex digit. Detect uses #H0x, polling #H1x,
        /// configuration #H2x, recovery #H3x, L0 #H41, disabled #H5x, loopback #H6x and hot reset
        /// #H71.
        /// </summary>
        protected string DETECT_QUIET        = "#H01";
        protected string DETECT_ACTIVE       = "#H02";

        protected string POLLING_ACTIVE_TS1  = "#H11";
        protected string POLLING_ACTIVE_EQTS1 = "#H12";
        protected string POLLING_COMPLIANCE_PATTERN_CP = "#H13";
        protected string POLLING_COMPLIANCE_CHANGE = "#H14";
        protected string POLLING_COMPLIANCE_EXIT = "#H15";
        protected string POLLING_CONFIGURATION = "#H16";
        protected string POLLING_COMPLIANCE_PATTERN_MCP = "#H1B";

        protected string CONFIGURATION_LINKWIDTH_START = "#H21";
        protected string CONFIGURATION_LINKWIDTH_ACCEPT = "#H22";
        protected string CONFIGURATION_LANE_WAIT = "#H23";
        protected string CONFIGURATION_LANE_ACCEPT = "#H24";
        protected string CONFIGURATION_COMPLETE = "#H25";
        protected string CONFIGURATION_IDLE = "#H26";

        protected string RECOVERY_RCVR_LOCK = "#H31";
        protected string RECOVERY_SPEED = "#H32";
        protected string RECOVERY_RCVR_CFG_TS2 = "#H33";
        protected string RECOVERY_RCVR_CFG_EQTS2 = "#H34";
        protected string RECOVERY_IDLE = "#H35";
        protected string RECOVERY_EQUALIZATION_PHASE0 = "#H38";
        protected string RECOVERY_EQUALIZATION_PHASE1 = "#H39";
        protected string RECOVERY_EQUALIZATION_PHASE2 = "#H3A";
        protected string RECOVERY_EQUALIZATION_PHASE3 = "#H3B";

        protected string L0 = "#H41";

        protected string DISABLED_TS1 = "#H51";
        protected string DISABLED_ELECTRICAL_IDLE = "#H52";
        protected string DISABLE_DONE = "#H53";

        protected string LOOPBACK_ENTRY_MASTER_TS1 = "#H61";
        protected string LOOPBACK_ENTRY_MASTER_EQTS1 = "#H62";
        protected string LOOPBACK_ENTRY_MASTER_CHANG = "#H63";
        protected string LOOPBACK_ACTIVE_MASTER = "#H64";
        protected string LOOPBACK_EXIT_MASTER = "#H65";
        protected string LOOPBACK_ENTRY_SLAVE = "#H69";
        protected string LOOPBACK_ACTIVE_SLAVE = "#H6A";
        protected string LOOPBACK_EXIT_SLAVE = "#H6B";

        protected string HOT_RESET = "#H71";

        // コンストラクタ
        public Model_SeqPCIeEdit(string key) : base(true, SyncType.On, key)
        {
        }

    } // Model_SeqPCIeEdit
}
