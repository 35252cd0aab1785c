/*
 * Registers, for two PCIe link-training sequence variants, the editable per-step parameters and
 * the SCPI set commands that load them into an instrument sequence. Each subclass constructor adds
 * one unsigned parameter per sequence step with its default and bounds. It attaches a formatter
 * that turns the value into the :LTR:SEQ:DES argument: step number, state constant, generation
 * constant and the value in hex. Some formatters read the SeqPCIe model's TS-pattern enums when
 * the command text is built, so the state sent for those steps follows the current enum selection,
 * not the one at construction. Each constructor ends with a SeqEndAddress parameter and then
 * StoreEnableParams.
 */
using System.Collections.Generic;

using Jtl;

using Framework.Param;
using Framework.Form;
using Framework.Scpi;
using Framework.Model;
using Framework.Exceptions;
using Framework.Mask;
using Dictionary_Param = System.Collections.Generic.Dictionary<string, Framework.Param.ParamBase>;

namespace SeqPCIe.Model
{
	/// <summary>
	/// PCIe Sequence Edit Model Class
	/// </summary>
	class Model_SeqPCIeEdit_G2Rcvy : Model_SeqPCIeEdit
	{
		/// <summary>
		/// Builds seventeen sequence steps numbered 1 to 17. Steps 1 to 13 use GEN1 and steps 14 to
		/// 17 use GEN2, so the descriptor index and the generation must stay in step with the
		/// parameter name when a step is inserted or removed.
		/// </summary>
		public Model_SeqPCIeEdit_G2Rcvy(string key)
			: base(key)
		{
			// The value is cast to int and written with the X5 format, which pads to at least five
			// hex digits and gives more digits for larger values. The default 1000 becomes
			// #H003E8, so the argument reads 1,DETECT_QUITE,GEN1,#H003E8 with each constant
			// replaced by its text.
			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyDQuite", 1000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "1"
					+ "," + DETECT_QUITE
					+ "," + GEN1
					+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyDActive", 12000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "2"
					+ "," + DETECT_ACTIVE
					+ "," + GEN1
					+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// Default 4000 is sent as #H00FA0.
			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyPActive", 4000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					// The comparison runs each time the argument is built. Only the exact item
					// text TS1 selects POLLING_ACTIVE_TS1, and any other text selects
					// POLLING_ACTIVE_EQTS1. Both branches keep the same GEN1 and hex value, so
					// only the state field changes.
					return "3"
						+ (Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1"
						? "," + (POLLING_ACTIVE_TS1
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5"))
						: "," + (POLLING_ACTIVE_EQTS1
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5")));
				}));

			// Default 49152 is 0xC000, sent as #H0C000.
			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyPConfig", 49152, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "4"
						+ "," + POLLING_CONFIGURATION
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyCLinkwStart", 40, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "5"
						+ "," + CONFIGURATION_LINKWIDTH_START
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyCLinkwAccept", 2, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "6"
						+ "," + CONFIGURATION_LINKWIDTH_ACCEPT
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyCLaneWait", 40, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "7"
						+ "," + CONFIGURATIONS_LANE_WAIT
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyCLaneAccept", 2, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "8"
						+ "," + CONFIGURATIONS_LANE_ACCEPT
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyCComplete", 48, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "9"
						+ "," + CONFIGURATION_COMPLETE
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyCIdle", 5, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "10"
						+ "," + CONFIGURATION_IDLE
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// RECOVERY_RCVR_LOCK appears twice in this sequence, here as step 11 at GEN1 and again
			// as step 14 at GEN2. The _1 and _2 suffixes keep the two parameter names distinct.
			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyRRLock_1", 60, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "11"
						+ "," + RECOVERY_RCVR_LOCK
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyRRCfgEqts2", 60, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "12"
						+ "," + RECOVERY_RCVR_CFG_EQTS2
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// Step 13 is the last GEN1 step; its default 363 is sent as #H0016B.
			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyRSpeed", 363, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "13"
						+ "," + RECOVERY_SPEED
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// From this step on, the generation field is GEN2; default 40960 is sent as #H0A000.
			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyRRLock_2", 40960, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "14"
						+ "," + RECOVERY_RCVR_LOCK
						+ "," + GEN2
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyRRCfgTs2", 32, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "15"
						+ "," + RECOVERY_RCVR_CFG_TS2
						+ "," + GEN2
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyLEMasterTs1", 35000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					// Same TS1 test as step 3, but on LoopbackEntryTsPtn, choosing between the
					// master TS1 and EQTS1 loopback-entry states.
					return "16"
						+ (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1"
						? "," + (LOOPBACK_ENTRY_MASTER_TS1
						+ "," + GEN2
						+ "," + "#H" + ((int)x).ToString("X5"))
						: "," + (LOOPBACK_ENTRY_MASTER_EQTS1
						+ "," + GEN2
						+ "," + "#H" + ((int)x).ToString("X5")));
				}));

			Add(new Framework.Param.ParamULong("SeqG2ThrRcvyLAMaster", 1000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "17"
						+ "," + LOOPBACK_ACTIVE_MASTER
						+ "," + GEN2
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// Unlike the step parameters, this one passes 508 and 0 where they pass PTN_MAX and
			// PTN_MIN, and it uses its own command :LTR:SEQ:END:ADDR.
			Add(new Framework.Param.ParamULong("SeqEndAddress", 64, 508, 0, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:END:ADDR")
				.SetScpiSetCommandArgFormat(x =>
				{
					// Formats with X3, at least three hex digits, so the default 64 becomes #H040
					// and 508 becomes #H1FC.
					return "#H" + ((int)x).ToString("X3");
				}));

			// Called only after every parameter of this model has been added, as in the other
			// constructor.
			StoreEnableParams();
		}
	}
	/// <summary>
	/// Variant with eight steps whose generation field is GEN1 for steps 1 to 6 and GEN3 for steps
	/// 7 and 8, with no GEN2 step. It uses the same base-class constants and descriptor format as
	/// the class above.
	/// </summary>
	class Model_SeqPCIeEdit_G3Cfg : Model_SeqPCIeEdit
	{
		public Model_SeqPCIeEdit_G3Cfg(string key)
			: base(key)
		{
			// Steps 1 to 4 repeat the first four steps of Model_SeqPCIeEdit_G2Rcvy with the same
			// states and generation. Only step 3's default differs, 1100 instead of 4000.
			Add(new Framework.Param.ParamULong("SeqG3ThrCfgDQuite", 1000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "1"
					+ "," + DETECT_QUITE
					+ "," + GEN1
					+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG3ThrCfgDActive", 12000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "2"
					+ "," + DETECT_ACTIVE
					+ "," + GEN1
					+ "," + "#H" + ((int)x).ToString("X5");
				}));

			Add(new Framework.Param.ParamULong("SeqG3ThrCfgPActive", 1100, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "3"
						+ (Framework.Models.GetParamEnum("SeqPCIe", "PollingActiveTsPtn").GetItemText() == "TS1"
						? "," + (POLLING_ACTIVE_TS1
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5"))
						: "," + (POLLING_ACTIVE_EQTS1
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5")));
				}));

			Add(new Framework.Param.ParamULong("SeqG3ThrCfgPConfig", 49152, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "4"
						+ "," + POLLING_CONFIGURATION
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// Step 5 applies the LoopbackEntryTsPtn choice at GEN1, while step 7 applies the same
			// choice at GEN3.
			Add(new Framework.Param.ParamULong("SeqG3ThrCfgLEntry", 20, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "5"
						+ (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1"
						? "," + (LOOPBACK_ENTRY_MASTER_TS1
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5"))
						: "," + (LOOPBACK_ENTRY_MASTER_EQTS1
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5")));
				}));

			Add(new Framework.Param.ParamULong("SeqG3ThrCfgLEChange", 1000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "6"
						+ "," + LOOPBACK_ENTRY_MASTER_CHANG
						+ "," + GEN1
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// Default 200000 is 0x30D40, which fills all five hex digits: #H30D40.
			Add(new Framework.Param.ParamULong("SeqG3ThrCfgLEntry8G", 200000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "7"
						+ (Framework.Models.GetParamEnum("SeqPCIe", "LoopbackEntryTsPtn").GetItemText() == "TS1"
						? "," + (LOOPBACK_ENTRY_MASTER_TS1
						+ "," + GEN3
						+ "," + "#H" + ((int)x).ToString("X5"))
						: "," + (LOOPBACK_ENTRY_MASTER_EQTS1
						+ "," + GEN3
						+ "," + "#H" + ((int)x).ToString("X5")));
				}));

			Add(new Framework.Param.ParamULong("SeqG3ThrCfgLActive", 1000, PTN_MAX, PTN_MIN, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:DES")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "8"
						+ "," + LOOPBACK_ACTIVE_MASTER
						+ "," + GEN3
						+ "," + "#H" + ((int)x).ToString("X5");
				}));

			// The default end address here is 28 rather than 64, with the same bounds as in the
			// class above; 28 is sent as #H01C.
			Add(new Framework.Param.ParamULong("SeqEndAddress", 28, 508, 0, 1)
				.SetScpiSetCommandFormat(ParamBase.ScpiCmdType.NORMAL, ParamBase.ModType.SET, ":LTR:SEQ:END:ADDR")
				.SetScpiSetCommandArgFormat(x =>
				{
					return "#H" + ((int)x).ToString("X3");
				}));

			// As in the class above, this follows the last Add.
			StoreEnableParams();
		}
	}
}
