/*
 * Builds the parameter set of a PCIe link-sequence model. The constructor creates enum, unsigned
 * and signed numeric parameters and gives each a list of items, where each item pairs display text
 * with SCPI argument text. Each parameter also gets the SCPI header it sets on a PHYSICAL_UI_OUT,
 * ERROR_DETECTOR or SQ_OSZ module, plus optional delegates that decide whether the command is
 * sent, build a user message, or rewrite the value when another parameter changes. Values move
 * along dependency chains: OperationBitratePpg drives PpgOutputBitrateSel, which makes
 * OperationBitrate copy the PPG rate position, and OperationBitrate then updates the
 * loopback-through, subrate-clock and BER-time parameters. Many delegates read the Measure model
 * through Framework.Models, so their results depend on that model's current state.
 * StoreEnableParams runs after every Add, and SyncWithUnit re-applies OperationBitratePpg after
 * the base synchronisation.
 */
using System;

using Framework;
using Framework.Param;
using Framework.Misc;
using Framework.DllBridge;
using ModType = Framework.Param.ParamBase.ModType;

namespace SeqPCIe.Model
{
   /// <summary>
   /// Model class whose constructor registers all parameters in a fixed order and whose
   /// SyncWithUnit override re-applies one of them. The dependency callbacks find parameters by the
   /// name strings given to each constructor, so renaming a parameter breaks every callback here,
   /// or in the Measure model, that matches on that name.
   /// </summary>
   internal class Model_SeqPCIe : ModelBase
   {
      /// <summary>
      /// The key is handed to the base together with SyncType.AutoSync. Every block below follows
      /// one pattern: create the parameter with its name and default, add items as display/argument
      /// pairs, set the SCPI header and target module, attach any delegates, then Add. Item order
      /// matters because the callbacks compare ToString() with item positions written as text ("0",
      /// "1", ...) and set values by position. Inserting or reordering items therefore changes
      /// which item a callback selects.
      /// </summary>
      public Model_SeqPCIe(string key)
         : base(true, SyncType.AutoSync, key)
      {
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KBitrateStandard = new ParamEnum("BitrateStandard", (int)ENUM_M_KBitrateStandard.Variable);
			// With only one item, the argument sent is the quoted text 'Variable' whenever this
			// command goes out.
			param_ModTypeEnum_M_KBitrateStandard.AddItem("Variable", "'Variable'");
			param_ModTypeEnum_M_KBitrateStandard.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":OUTP:DATA:STAN" + ""
			);
			// The command is sent only while Measure's Ppg_CombinationCondition is at position 2
			// or 3 and is skipped at positions 0 and 1. The other model is looked up by name on
			// every evaluation, so the condition always follows that model's live value.
			param_ModTypeEnum_M_KBitrateStandard.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						Framework.Param.ParamEnum param1 = Framework.Models.GetParamEnum("Measure", "Ppg_CombinationCondition");
						string combination = param1.ToString();
						return (combination == "2") || (combination == "3");
					}
			);
			Add(param_ModTypeEnum_M_KBitrateStandard);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSelectPciUsb = new ParamEnum("SelectPciUsb", (int)ENUM_M_KUsePciExp.PciExp);
			// PCIe is position 0 and USB is position 1, and the argument sent matches the position
			// number.
			param_ModTypeEnum_M_KSelectPciUsb.AddItem("PCIe", "0");
			param_ModTypeEnum_M_KSelectPciUsb.AddItem("USB", "1");
			param_ModTypeEnum_M_KSelectPciUsb.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SYST:SEL:COMP" + ""
			);
			Add(param_ModTypeEnum_M_KSelectPciUsb);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KLinkNumber = new ParamULong("LinkNumber", 1, 255, 0, 1);
			param_ModTypeULLong_M_KLinkNumber.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:LNKN" + ""
			);
			Add(param_ModTypeULLong_M_KLinkNumber);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KLaneNumber = new ParamULong("LaneNumber", 0, 255, 0, 1);
			param_ModTypeULLong_M_KLaneNumber.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:LANN" + ""
			);
			Add(param_ModTypeULLong_M_KLaneNumber);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KOperationBitratePpg = new ParamEnum("OperationBitratePpg", (int)ENUM_M_KOperationBitrateFrep.GEN3);
			param_ModTypeEnum_M_KOperationBitratePpg.AddItem("1.0/1.1(2.5 GT/s)", "2.5");
			param_ModTypeEnum_M_KOperationBitratePpg.AddItem("2.0(5.0 GT/s)", "5.0");
			param_ModTypeEnum_M_KOperationBitratePpg.AddItem("3.0/3.1(8.0 GT/s)", "8.0");
			param_ModTypeEnum_M_KOperationBitratePpg.AddItem("4.0(16.0 GT/s)", "16.0");
			// Because framework sync is switched off here, the SyncWithUnit override at the end of
			// the class handles this parameter itself by clearing and then restoring its text.
			param_ModTypeEnum_M_KOperationBitratePpg.SetSyncEnabled(false);	// 'false' is not recommended. 
			
			param_ModTypeEnum_M_KOperationBitratePpg.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":OUTP:DATA:BITR" + ""
			);
			// This uses the same combination test as BitrateStandard, so at combination positions
			// 0 and 1 no rate command goes to the module. The message delegate below covers
			// exactly those two positions.
			param_ModTypeEnum_M_KOperationBitratePpg.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						Framework.Param.ParamEnum param1 = Framework.Models.GetParamEnum("Measure", "Ppg_CombinationCondition");
						string combination = param1.ToString();
						return (combination == "2") || (combination == "3");
					}
			);
			// Builds the text shown when the PPG rate changes, or returns null when no text is
			// wanted. It tells the user which external clock to feed in. This happens only in the
			// combination modes where this parameter sends no SCPI command of its own.
			param_ModTypeEnum_M_KOperationBitratePpg.SetMessage(
					delegate(string txt)
					{
						// txt : ppg current value

						if (Framework.Models.IsInitializing())
						{
							// The null returns come before any parsing, so during initialisation,
							// or while dependencies are disabled, txt is never read.
							return null;
						}
						if (Framework.Models.GetDisableDependency())
						{
							return null;
						}
						
						// txt must be numeric text. Int32.Parse throws on anything else, and a
						// value outside 0 to 3 leaves the clock part of the message empty.
						int val = Int32.Parse(txt);
						
						string inputClockMessage1 = "Set clock as follows when changing specification:\n";
						string inputClockMessage2 = "1. Input ";
						string inputClockMessage3 = "";
						string inputClockMessage4 = "";
						string inputClockMessage5 = "2. Click [OK] button in this dialog after inputting clock.\n";
						string inputClockMessage6 = "If [OK] button in this dialog clicked before inputting clock, repeat steps 1 and 2 over.\n";

						// Both Measure values are read again each time the message is built.
						// Nothing is cached between rate changes.
						string ppgClockCondition = Framework.Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
						string ppgClockSel = Framework.Models.GetParamEnum("Measure", "PpgClockOutputSel").ToString();
						// Combination positions 2 and 3 fall through to the final null, so no
						// message appears there. Those are the modes where the rate is sent by
						// SCPI instead.
						if((ppgClockCondition == "0") || (ppgClockCondition == "1"))
						{
							// With PpgClockOutputSel at "0" this table is used; any other value
							// uses the second table. Example: for rate position 0 this table
							// yields "1.25 GHz clock " and the other yields "2.5 GHz clock ". For
							// position 3 both tables yield "8.0 GHz clock ".
							if (ppgClockSel == "0")
							{
								switch(val)
								{
								    case 0:
									inputClockMessage3 = "1.25 GHz clock ";
									break;
								    case 1:
									inputClockMessage3 = "2.5 GHz clock ";
									break;
								    case 2:
									inputClockMessage3 = "4.0 GHz clock ";
									break;
								    case 3:
									inputClockMessage3 = "8.0 GHz clock ";
									break;
								    default:
									break;
								}
							}
							else
							{
								// In this table positions 2 and 3 give the same clock text, so
								// choosing between the top two rates produces identical messages.
								switch(val)
								{
								    case 0:
									inputClockMessage3 = "2.5 GHz clock ";
									break;
								    case 1:
									inputClockMessage3 = "5.0 GHz clock ";
									break;
								    case 2:
									inputClockMessage3 = "8.0 GHz clock ";
									break;
								    case 3:
									inputClockMessage3 = "8.0 GHz clock ";
									break;
								    default:
									break;
								}
							}
							// The connector named in the message depends only on whether the
							// combination is at position 0 or at position 1.
							if (ppgClockCondition == "0")
							{
								inputClockMessage4 = "to MU183020A Ext Clock Input Connector.\n";
							}
							else
							{
								inputClockMessage4 = "to MU181500B Ext Clock Input Connector.\n";
							}
							// Example: with combination "0", clock select "0" and txt "2", the
							// result is the header line, then "1. Input 4.0 GHz clock " followed
							// by the connector sentence for position 0, then the two step lines.
							return inputClockMessage1 + inputClockMessage2 + inputClockMessage3 + inputClockMessage4 + inputClockMessage5 + inputClockMessage6;
						}
						else
						{
							return null;
						}	
					}
			);
			Add(param_ModTypeEnum_M_KOperationBitratePpg);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KOperationBitrate = new ParamEnum("OperationBitrate", (int)ENUM_M_KOperationBitrateFrep.GEN3);
			// The arguments REV1 to REV4 line up with positions 0 to 3 of OperationBitratePpg.
			// This is what makes the plain position copy in the dependency below correct.
			param_ModTypeEnum_M_KOperationBitrate.AddItem("1.0/1.1(2.5 GT/s)", "REV1");
			param_ModTypeEnum_M_KOperationBitrate.AddItem("2.0(5.0 GT/s)", "REV2");
			param_ModTypeEnum_M_KOperationBitrate.AddItem("3.0/3.1(8.0 GT/s)", "REV3");
			param_ModTypeEnum_M_KOperationBitrate.AddItem("4.0(16.0 GT/s)", "REV4");
			param_ModTypeEnum_M_KOperationBitrate.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:TARG:DRAT" + ""
			);
			// This reacts only to a change of PpgOutputBitrateSel in this model. When that happens
			// it copies OperationBitratePpg's current position, so the chain goes from the PPG
			// rate, to the output bitrate select, to this rate.
			param_ModTypeEnum_M_KOperationBitrate.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "PpgOutputBitrateSel")
						{
							// This is the instance GetParamEnum on this model. It reads the
							// sibling parameter directly instead of going through
							// Framework.Models.
							Framework.Param.ParamEnum paramOutputBitrate = GetParamEnum("OperationBitratePpg");
							pb.SetText(paramOutputBitrate.ToString());
							return true;
						}
						// For any other trigger it returns false and leaves the value unchanged.
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KOperationBitrate);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KPpgOutputBitrateSel = new ParamEnum("PpgOutputBitrateSel", 0);
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("LOW", "LOW");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("MIDD", "MIDD");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("MIDD1", "MIDD1");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("MIDD2", "MIDD2");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("HALF", "HALF");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("HALF1", "HALF1");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("HALF2", "HALF2");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("HIGH", "HIGH");
			param_ModTypeEnum_M_KPpgOutputBitrateSel.AddItem("HIGH1", "HIGH1");
			
			// A SCPI wait value of 1000 is attached to this parameter's set command. It is the
			// only parameter in this model given one.
			param_ModTypeEnum_M_KPpgOutputBitrateSel.SetScpiWait(1000);
			
			param_ModTypeEnum_M_KPpgOutputBitrateSel.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":SYST:OUTP:BITR" + ""
			);
			// This parameter is excluded from initialisation and from framework sync. Its value is
			// driven by the dependency callback below.
			param_ModTypeEnum_M_KPpgOutputBitrateSel.SetIgnoreInitialize(true);
			param_ModTypeEnum_M_KPpgOutputBitrateSel.SetSyncEnabled(false);	// 'false' is not recommended. 

			param_ModTypeEnum_M_KPpgOutputBitrateSel.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						// Measure.Ppg_CombinationCondition = 0,1 && Measure.SQASelectJitter = 1 で実行
						
						Framework.Param.ParamEnum paramChangePpg = Framework.Models.GetParamEnum("Measure", "Ppg_CombinationCondition");
						string paraChgPgb = paramChangePpg.ToString();
						
						Framework.Param.ParamEnum param = Framework.Models.GetParamEnum("Measure", "SQASelectJitter");
						string paraTxt = param.ToString();
						
						// The command is sent only at combination positions 0 or 1, which is the
						// opposite of BitrateStandard and OperationBitratePpg, and only when
						// SQASelectJitter is "1" as well.
						return ((paraChgPgb == "0") || (paraChgPgb == "1")) && (paraTxt == "1");
					}
			);
			
			// This handles two triggers: Measure.PpgClockOutputSel and this model's
			// OperationBitratePpg. The value it sets then triggers OperationBitrate's copy of the
			// PPG rate.
			param_ModTypeEnum_M_KPpgOutputBitrateSel.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						// A clock-select change sets HALF (position 4) for "0" and LOW (position
						// 0) otherwise. This branch does not return, so it ends at the final
						// return false even though the text was changed.
						if (ModuleName == "Measure" && ParameterKey == "PpgClockOutputSel")
						{
							if(paramText == "0")
							{
								pb.SetText("4");
							}
							else
							{
								pb.SetText("0");
							}
						}
						
						// Both Measure values are read fresh, and paramText is
						// OperationBitratePpg's new position.
						if (ModuleName == "SeqPCIe" && ParameterKey == "OperationBitratePpg")
						{
							string paraChgPgb = Framework.Models.GetParamEnum("Measure", "Ppg_CombinationCondition").ToString();
							string paraPpgCls = Framework.Models.GetParamEnum("Measure", "PpgClockOutputSel").ToString();
							// With clock select at "0", combination 0 picks HALF (position 4) and
							// combination 1 picks HALF2 (position 6). At combinations 2 or 3 no
							// text is set, but the callback still returns true below.
							if (paraPpgCls == "0")
							{
								if (paraChgPgb == "0")
								{
									pb.SetText("4");
									return true;
								}
								else if (paraChgPgb == "1")
								{
									pb.SetText("6");
									return true;
								}
							}
							else if (paramText == "3")	// 16 GT/s
							{
								// This case is reached only when clock select is not "0" and the
								// PPG rate is at position 3. Combination 0 then picks MIDD
								// (position 1) and combination 1 picks MIDD2 (position 3). Other
								// combinations set nothing.
								if (paraChgPgb == "0")
								{
									pb.SetText("1");
									return true;
								}
								else if (paraChgPgb == "1")
								{
									pb.SetText("3");
									return true;
								}
							}
							else
							{
								// Any other PPG rate with clock select not "0" falls back to LOW,
								// whatever the combination.
								pb.SetText("0");
							}
							return true;
						}
						
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KPpgOutputBitrateSel);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KLoopbackThrough = new ParamEnum("LoopbackThrough", (int)ENUM_M_KLoopbackThrough.LINK_AND_LOOBBACK);
			param_ModTypeEnum_M_KLoopbackThrough.AddItem("Configuration", "CONF");
			param_ModTypeEnum_M_KLoopbackThrough.AddItem("Recovery", "REC");
			param_ModTypeEnum_M_KLoopbackThrough.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:STAT:LPBK:THRU" + ""
			);
			// OperationBitrate position 0 forces the LINK_AND_LOOBBACK position, and position 3
			// forces the LOOBBACK_ONLY position.
			param_ModTypeEnum_M_KLoopbackThrough.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "OperationBitrate")
						{
							if (paramText == "0")		// 2.5 GT/s
							{
								pb.SetText(((int)ENUM_M_KLoopbackThrough.LINK_AND_LOOBBACK).ToString());
							}
							else if (paramText == "3")		// 16 GT/s
							{
								pb.SetText(((int)ENUM_M_KLoopbackThrough.LOOBBACK_ONLY).ToString());
							}
							else
							{
								// At the middle rates (positions 1 and 2) the user's choice is
								// kept and false is returned.
								return false;
							}
							return true;
						}
						return false;
					}
			);
			// This runs when this parameter itself changes. It undoes a choice that conflicts with
			// the current OperationBitrate by forcing back the position the rate requires. Any
			// other combination is left as chosen.
			param_ModTypeEnum_M_KLoopbackThrough.SetSelfDependentParamChanged(
					delegate(ParamBase pb, String paramText)
					{
						// The value is read through Framework.Models by model name, not through
						// the instance GetParamEnum used elsewhere in this model.
						Framework.Param.ParamEnum paramOperationBitrate = Framework.Models.GetParamEnum("SeqPCIe", "OperationBitrate");
						string operationBitrate = paramOperationBitrate.ToString();
						if ((operationBitrate == "0") && (paramText == "1"))		// Operation Bitrate = 2.5 GT/s & par = LOOBBACK_ONLY
						{
							pb.SetText(((int)ENUM_M_KLoopbackThrough.LINK_AND_LOOBBACK).ToString());
						}
						else if ((operationBitrate == "3") && (paramText == "0"))	// Operation Bitrate = 16 GT/s & par = LINK_AND_LOOBBACK
						{
							pb.SetText(((int)ENUM_M_KLoopbackThrough.LOOBBACK_ONLY).ToString());
						}
						return;
					}
			);
			Add(param_ModTypeEnum_M_KLoopbackThrough);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KTransLtssmState = new ParamEnum("TransLtssmState", (int)ENUM_M_KTransLtssmState.LPBK);
			param_ModTypeEnum_M_KTransLtssmState.AddItem("Loopback", "LPBK");
			// For every item except Loopback, the argument carries a second command after a
			// semicolon. One set therefore sends the state request and also turns loopback-through
			// OFF. L0 sends the same LPBK request as Loopback, plus that extra command.
			param_ModTypeEnum_M_KTransLtssmState.AddItem("L0", "LPBK" +";:LTR:STAT:LPBK:THRU OFF");
			param_ModTypeEnum_M_KTransLtssmState.AddItem("HotReset", "HOTR" +";:LTR:STAT:LPBK:THRU OFF");
			param_ModTypeEnum_M_KTransLtssmState.AddItem("Disabled", "DIS" +";:LTR:STAT:LPBK:THRU OFF");
			param_ModTypeEnum_M_KTransLtssmState.AddItem("PollingComliance", "PCOM" +";:LTR:STAT:LPBK:THRU OFF");
			param_ModTypeEnum_M_KTransLtssmState.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:STAT:REQ" + ""
			);
			Add(param_ModTypeEnum_M_KTransLtssmState);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDisableScrambling = new ParamEnum("DisableScrambling", (int)ENUM_M_KDisableScrambling.De_Asserted);
			// De-asserted is position 0 and sends "0"; Asserted is position 1 and sends "1".
			param_ModTypeEnum_M_KDisableScrambling.AddItem("De-asserted", "0");
			param_ModTypeEnum_M_KDisableScrambling.AddItem("Asserted", "1");
			param_ModTypeEnum_M_KDisableScrambling.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:SCR:GEN1_2" + ""
			);
			Add(param_ModTypeEnum_M_KDisableScrambling);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KFtsNumber = new ParamULong("FtsNumber", 127, 255, 0, 1);
			param_ModTypeULLong_M_KFtsNumber.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SEQ:FTS" + ""
			);
			Add(param_ModTypeULLong_M_KFtsNumber);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KFullSwing = new ParamULong("FullSwing", 30, 63, 12, 1);
			param_ModTypeULLong_M_KFullSwing.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:FSW" + ""
			);
			Add(param_ModTypeULLong_M_KFullSwing);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KLowFrequency = new ParamULong("LowFrequency", 12, 63, 12, 1);
			param_ModTypeULLong_M_KLowFrequency.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:LFR" + ""
			);
			Add(param_ModTypeULLong_M_KLowFrequency);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSrisOnOff = new ParamEnum("SrisOnOff", (int)ENUM_M_KSrisOnOff.Disable);
			param_ModTypeEnum_M_KSrisOnOff.AddItem("Disable", "0");
			param_ModTypeEnum_M_KSrisOnOff.AddItem("Enable", "1");
			param_ModTypeEnum_M_KSrisOnOff.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:TRAN:LPBK:MCPS" + ""
			);
			Add(param_ModTypeEnum_M_KSrisOnOff);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSkpInsert = new ParamEnum("SkpInsert", (int)ENUM_M_KSkpInsert.Enable);
			// The argument runs opposite to the item names: Enable sends "0" and Disable sends "1"
			// to a header that ends in OFF.
			param_ModTypeEnum_M_KSkpInsert.AddItem("Enable", "0");
			param_ModTypeEnum_M_KSkpInsert.AddItem("Disable", "1");
			param_ModTypeEnum_M_KSkpInsert.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:SKP:OFF" + ""
			);
			Add(param_ModTypeEnum_M_KSkpInsert);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSkpLengthG3_4 = new ParamEnum("SkpLengthG3_4", (int)ENUM_M_KSkpLength.Sym16);
			// The arguments "0" to "4" are positions, not symbol counts. The display text is the
			// only place the counts appear.
			param_ModTypeEnum_M_KSkpLengthG3_4.AddItem("8 Symbols", "0");
			param_ModTypeEnum_M_KSkpLengthG3_4.AddItem("12 Symbols", "1");
			param_ModTypeEnum_M_KSkpLengthG3_4.AddItem("16 Symbols", "2");
			param_ModTypeEnum_M_KSkpLengthG3_4.AddItem("20 Symbols", "3");
			param_ModTypeEnum_M_KSkpLengthG3_4.AddItem("24 Symbols", "4");
			param_ModTypeEnum_M_KSkpLengthG3_4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:SKP:LENG:GEN3_4" + ""
			);
			Add(param_ModTypeEnum_M_KSkpLengthG3_4);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KSkpIntervalG3_4 = new ParamULong("SkpIntervalG3_4", 375, 750, 187, 1);
			param_ModTypeULLong_M_KSkpIntervalG3_4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:SKP:INTV:GEN3_4" + ""
			);
			Add(param_ModTypeULLong_M_KSkpIntervalG3_4);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSkpLengthG1_2 = new ParamEnum("SkpLengthG1_2", (int)ENUM_M_KSkpLengthG1_2.COM_Plus_3);
			// As with the Gen3/4 length, the argument is the position, from "0" for COM + 1 up to
			// "4" for COM + 5.
			param_ModTypeEnum_M_KSkpLengthG1_2.AddItem("COM + 1", "0");
			param_ModTypeEnum_M_KSkpLengthG1_2.AddItem("COM + 2", "1");
			param_ModTypeEnum_M_KSkpLengthG1_2.AddItem("COM + 3", "2");
			param_ModTypeEnum_M_KSkpLengthG1_2.AddItem("COM + 4", "3");
			param_ModTypeEnum_M_KSkpLengthG1_2.AddItem("COM + 5", "4");
			param_ModTypeEnum_M_KSkpLengthG1_2.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:SKP:LENG:GEN1_2" + ""
			);
			Add(param_ModTypeEnum_M_KSkpLengthG1_2);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KSkpIntervalG1_2 = new ParamULong("SkpIntervalG1_2", 1538, 3076, 768, 2);
			param_ModTypeULLong_M_KSkpIntervalG1_2.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:SKP:INTV:GEN1_2" +""
			);
			// The SCPI argument is half the stored value, using integer division after truncating
			// to int. Example: 1538 is sent as "769" and 3076 as "1538". An odd value would lose
			// its remainder.
			param_ModTypeULLong_M_KSkpIntervalG1_2.SetScpiSetCommandArgFormat(
					delegate(double dValue)
					{
						int s = (int)dValue;
						return (s / 2).ToString();
					}
			);
			Add(param_ModTypeULLong_M_KSkpIntervalG1_2);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KLoopbackTestPtn = new ParamEnum("LoopbackTestPtn", (int)ENUM_M_KLoopbackTestPtn.Compliance);
			param_ModTypeEnum_M_KLoopbackTestPtn.AddItem("Compliance", "COMP");
			param_ModTypeEnum_M_KLoopbackTestPtn.AddItem("PRBS", "PRBS");
			param_ModTypeEnum_M_KLoopbackTestPtn.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:TRAN:LPBK:ACT:PATT" + ""
			);
			// On an OperationBitrate change this returns true without altering its own value.
			param_ModTypeEnum_M_KLoopbackTestPtn.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "OperationBitrate")
						{
							return true;
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KLoopbackTestPtn);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KInsertDelaySymbolCPtn = new ParamEnum("InsertDelaySymbolCPtn", (int)ENUM_M_KInsertDelaySymbolCPtn.Disable);
			param_ModTypeEnum_M_KInsertDelaySymbolCPtn.AddItem("Disable", "0");
			param_ModTypeEnum_M_KInsertDelaySymbolCPtn.AddItem("Enable", "1");
			param_ModTypeEnum_M_KInsertDelaySymbolCPtn.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:TRAN:LPBK:DEL" + ""
			);
			Add(param_ModTypeEnum_M_KInsertDelaySymbolCPtn);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KComplianceTestPtnSel = new ParamEnum("ComplianceTestPtnSel", (int)ENUM_M_KComplianceTestPtnSel.MCP);
			param_ModTypeEnum_M_KComplianceTestPtnSel.AddItem("CP", "CP");
			param_ModTypeEnum_M_KComplianceTestPtnSel.AddItem("MCP", "MCP");
			// This returns true only when LoopbackTestPtn changes and is now at position 0
			// (Compliance). It never sets its own text.
			param_ModTypeEnum_M_KComplianceTestPtnSel.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "LoopbackTestPtn")
						{
							Framework.Param.ParamEnum paramOperationBitrate = Framework.Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn");
							if (paramOperationBitrate.ToString() == "0")		// Loopback Test Pattern = Compliance の場合
							{
								return true;
							}
						}
						return false;
					}
			);
			param_ModTypeEnum_M_KComplianceTestPtnSel.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					":LTR:TRAN:PCOM:PATT"
			);
			Add(param_ModTypeEnum_M_KComplianceTestPtnSel);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSeqAutoSearch = new ParamEnum("SeqAutoSearch", (int)ENUM_M_KSeqAutoSearch.YES);
			param_ModTypeEnum_M_KSeqAutoSearch.AddItem("false", "0");
			param_ModTypeEnum_M_KSeqAutoSearch.AddItem("true", "1");
			Add(param_ModTypeEnum_M_KSeqAutoSearch);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KBerMeasurement = new ParamEnum("BerMeasurement", (int)ENUM_M_KBerMeasurement.YES);
			param_ModTypeEnum_M_KBerMeasurement.AddItem("false", "0");
			param_ModTypeEnum_M_KBerMeasurement.AddItem("true", "1");
			Add(param_ModTypeEnum_M_KBerMeasurement);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KUserTestTxPtn = new ParamEnum("UserTestTxPtn", (int)ENUM_M_KUserTestTxPtn.PRBS);
			// The positions are PRBS 0, ZSUB 1, DATA 2 and MIXD 3. UserTestRxPtn repeats this list
			// and uses the same enum for its default and for the values it sets.
			param_ModTypeEnum_M_KUserTestTxPtn.AddItem("PRBS", "PRBS");
			param_ModTypeEnum_M_KUserTestTxPtn.AddItem("ZSUB", "ZSUB");
			param_ModTypeEnum_M_KUserTestTxPtn.AddItem("DATA", "DATA");
			param_ModTypeEnum_M_KUserTestTxPtn.AddItem("MIXD", "MIXD");
			param_ModTypeEnum_M_KUserTestTxPtn.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":SOUR:PATT:TYPE" + ""
			);
			Add(param_ModTypeEnum_M_KUserTestTxPtn);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KUserTestTxPtnPrbs = new ParamEnum("UserTestTxPtnPrbs", (int)ENUM_M_KUserTestTxPtnPrbs.PRBS23);
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS7", "7");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS9", "9");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS10", "10");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS11", "11");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS15", "15");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS20", "20");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS23", "23");
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.AddItem("PRBS31", "31");
			// This returns true only when LoopbackTestPtn changes to position 1 (PRBS), and it
			// never sets its own text. UserTestRxPtnPrbs copies this parameter's position whenever
			// this parameter changes.
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "LoopbackTestPtn")
						{
							Framework.Param.ParamEnum paramOperationBitrate = Framework.Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn");
							if (paramOperationBitrate.ToString() == "1")		// Loopback Test Pattern = PRBS の場合
							{
								return true;
							}
						}
						return false;
					}
			);
			param_ModTypeEnum_M_KUserTestTxPtnPrbs.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":SOUR:PATT:PRBS:LENG" + ""
			);
			Add(param_ModTypeEnum_M_KUserTestTxPtnPrbs);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KUserTestRxPtn = new ParamEnum("UserTestRxPtn", (int)ENUM_M_KUserTestTxPtn.DATA);
			param_ModTypeEnum_M_KUserTestRxPtn.AddItem("PRBS", "PRBS");
			param_ModTypeEnum_M_KUserTestRxPtn.AddItem("ZSUB", "ZSUB");
			param_ModTypeEnum_M_KUserTestRxPtn.AddItem("DATA", "DATA");
			param_ModTypeEnum_M_KUserTestRxPtn.AddItem("MIXD", "MIXD");
			// This parameter and the other receive-side ones target the ERROR_DETECTOR module
			// instead of PHYSICAL_UI_OUT.
			param_ModTypeEnum_M_KUserTestRxPtn.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.ERROR_DETECTOR,
					"" + ":SENS:PATT:TYPE" + ""
			);
			param_ModTypeEnum_M_KUserTestRxPtn.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						// The command is sent only when an ERROR_DETECTOR module element is
						// present, so these parameters do nothing on setups without one.
						return !(Framework.Models.ModuleManager.GetModuleElement(ModType.ERROR_DETECTOR) == null);
					}
			);
			param_ModTypeEnum_M_KUserTestRxPtn.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "LoopbackTestPtn")
						{
							// Compliance selects the DATA position and any other loopback pattern
							// selects PRBS. This decides which of the two receive-side pattern
							// parameters below passes its send condition.
							if (paramText == "0")	// Loopback Test Pattern = Compliance の場合
							{
								pb.SetText(((int)ENUM_M_KUserTestTxPtn.DATA).ToString());
							}
							else	// LoopbackTestPtn = PRBS の場合
							{
								pb.SetText(((int)ENUM_M_KUserTestTxPtn.PRBS).ToString());
							}
							return true;
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KUserTestRxPtn);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KUserTestRxPtnCP = new ParamEnum("UserTestRxPtnCP", (int)ENUM_M_KComplianceTestPtn.Ptn_128b130b_MCP);
			// Each argument is a quoted pattern-file path followed by ",BIN". The path separators
			// are written as escaped backslashes.
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("8b10b_CP", "'Pattern Files" + "\\PCIe\\8b10b_CP_L0',BIN");
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("8b10b_CP_DELAY", "'Pattern Files" + "\\PCIe\\8b10b_CP_L0_DELAY',BIN");
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("8b10b_MCP", "'Pattern Files" + "\\PCIe\\8b10b_MCP_L0',BIN");
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("8b10b_MCP_DELAY", "'Pattern Files" + "\\PCIe\\8b10b_MCP_L0_DELAY',BIN");
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("128b130b_CP", "'Pattern Files" + "\\PCIe\\128b130b_CP_L0',BIN");
			// This item loads the same file as 128b130b_CP; only its display name differs.
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("128b130b_CP_xxxxx", "'Pattern Files" + "\\PCIe\\128b130b_CP_L0',BIN");	// xx xx xx xxh 
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("128b130b_MCP", "'Pattern Files" + "\\PCIe\\128b130b_MCP_L0',BIN");
			param_ModTypeEnum_M_KUserTestRxPtnCP.AddItem("128b130b_MCP_GEN3_SRIS", "'Pattern Files" + "\\PCIe\\128b130b_MCP_L0_GEN3_SRIS',BIN");
			param_ModTypeEnum_M_KUserTestRxPtnCP.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.ERROR_DETECTOR,
					"" + ":SYST:MMEM:PATT:REC" + ""
			);
			param_ModTypeEnum_M_KUserTestRxPtnCP.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						// The command is sent only when an ERROR_DETECTOR is present and
						// UserTestRxPtn is at the DATA position, which is what Compliance selects.
						return (!(Framework.Models.ModuleManager.GetModuleElement(ModType.ERROR_DETECTOR) == null)) && (GetParamEnum("UserTestRxPtn").ToString() == ((int)ENUM_M_KUserTestTxPtn.DATA).ToString());
					}
			);
			param_ModTypeEnum_M_KUserTestRxPtnCP.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						// The cast assumes the callback is always given this parameter, which is a
						// ParamEnum.
						Framework.Param.ParamEnum note = (Framework.Param.ParamEnum)pb;
						if (ModuleName == "SeqPCIe")
						{
							// Only these three parameters trigger a recompute. A change of
							// OperationBitrate alone does not re-pick the file until one of them
							// changes.
							if ((ParameterKey == "ComplianceTestPtnSel") || (ParameterKey == "InsertDelaySymbolCPtn") || (ParameterKey == "SrisOnOff"))
							{
								Framework.Param.ParamEnum paramLoopbackTestPtn = Framework.Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn");
								Framework.Param.ParamEnum paramOperationBitrate = Framework.Models.GetParamEnum("SeqPCIe", "OperationBitrate");
								Framework.Param.ParamEnum paramComplianceTestPtn = Framework.Models.GetParamEnum("SeqPCIe", "ComplianceTestPtnSel");
								Framework.Param.ParamEnum paramTestInsertDelaySymbol = Framework.Models.GetParamEnum("SeqPCIe", "InsertDelaySymbolCPtn");
								Framework.Param.ParamEnum paramTestSrisOnOff = Framework.Models.GetParamEnum("SeqPCIe", "SrisOnOff");
								
								string setValue = "";
								// These branches compare display text from GetItemText, not
								// positions. Changing an item's display name in the blocks above
								// would silently send the choice into a different branch.
								if (paramLoopbackTestPtn.GetItemText() == "Compliance")
								{
									// Rates at 2.5 or 5.0 GT/s use the 8b10b files, and the delay
									// symbol setting picks the _DELAY variant. Any other rate uses
									// the 128b130b files.
									if((paramOperationBitrate.GetItemText() == "1.0/1.1(2.5 GT/s)") || (paramOperationBitrate.GetItemText() == "2.0(5.0 GT/s)"))
									{
										if (paramComplianceTestPtn.GetItemText() == "CP")
										{
											setValue = (paramTestInsertDelaySymbol.GetItemText() == "Disable") ?
											((int)ENUM_M_KComplianceTestPtn.Ptn_8b10b_CP).ToString() : ((int)ENUM_M_KComplianceTestPtn.Ptn_8b10b_CP_DELAY).ToString();
										}
										else	// "MCP"
										{
											setValue = (paramTestInsertDelaySymbol.GetItemText() == "Disable") ?
											((int)ENUM_M_KComplianceTestPtn.Ptn_8b10b_MCP).ToString() : ((int)ENUM_M_KComplianceTestPtn.Ptn_8b10b_MCP_DELAY).ToString();
										}
									}
									else
									{
										// For 128b130b, CP has one file. MCP picks the SRIS
										// variant unless SrisOnOff shows Disable. Example: 8.0
										// GT/s, MCP and SRIS Enable give
										// Ptn_128b130b_MCP_GEN3_SRIS.
										if (paramComplianceTestPtn.GetItemText() == "CP")
										{
											setValue = ((int)ENUM_M_KComplianceTestPtn.Ptn_128b130b_CP).ToString();
										}
										else	// "MCP"
										{
											setValue = (paramTestSrisOnOff.GetItemText() == "Disable") ?
											((int)ENUM_M_KComplianceTestPtn.Ptn_128b130b_MCP).ToString() : ((int)ENUM_M_KComplianceTestPtn.Ptn_128b130b_MCP_GEN3_SRIS).ToString();
										}
									}
									// The value is set and true is returned only when the loopback
									// pattern is Compliance. In every other case the value is left
									// alone and false is returned.
									note.SetText(setValue);
									return true;
								}
							}
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KUserTestRxPtnCP);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KUserTestRxPtnPrbs = new ParamEnum("UserTestRxPtnPrbs", (int)ENUM_M_KUserTestTxPtnPrbs.PRBS23);
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS7", "7");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS9", "9");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS10", "10");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS11", "11");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS15", "15");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS20", "20");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS23", "23");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.AddItem("PRBS31", "31");
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.ERROR_DETECTOR,
					"" + ":SENS:PATT:PRBS:LENG" + ""
			);
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						// The command is sent only when an ERROR_DETECTOR is present and
						// UserTestRxPtn is at the PRBS position, so at most one of the two
						// receive-pattern commands passes.
						return (!(Framework.Models.ModuleManager.GetModuleElement(ModType.ERROR_DETECTOR) == null)) && (GetParamEnum("UserTestRxPtn").ToString() == ((int)ENUM_M_KUserTestTxPtn.PRBS).ToString());
					}
			);
			param_ModTypeEnum_M_KUserTestRxPtnPrbs.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						Framework.Param.ParamEnum note = (Framework.Param.ParamEnum)pb;
						// This copies the transmit PRBS position as text. It relies on both
						// parameters listing the same eight lengths in the same order.
						if (ModuleName == "SeqPCIe" && ParameterKey == "UserTestTxPtnPrbs")
						{
							note.SetText(paramText);
							return true;
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KUserTestRxPtnPrbs);
		// --------------------------------------

		ParamEnum param_ModTypeEnum_M_KLoopbackEntryTsPtn = new ParamEnum("LoopbackEntryTsPtn", (int)ENUM_M_KTsPtn.TS1);
			// TS1 is position 0 and EQTS1 is position 1. PollingActiveTsPtn below uses the same
			// pair with its own header.
			param_ModTypeEnum_M_KLoopbackEntryTsPtn.AddItem("TS1", "0");
			param_ModTypeEnum_M_KLoopbackEntryTsPtn.AddItem("EQTS1", "1");
			param_ModTypeEnum_M_KLoopbackEntryTsPtn.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:TRAN:LPBK:ENTR:PATT" + ""
			);
			Add(param_ModTypeEnum_M_KLoopbackEntryTsPtn);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KPollingActiveTsPtn = new ParamEnum("PollingActiveTsPtn", (int)ENUM_M_KTsPtn.TS1);
			param_ModTypeEnum_M_KPollingActiveTsPtn.AddItem("TS1", "0");
			param_ModTypeEnum_M_KPollingActiveTsPtn.AddItem("EQTS1", "1");
			param_ModTypeEnum_M_KPollingActiveTsPtn.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:TRAN:POLL:ACT:PATT" + ""
			);
			Add(param_ModTypeEnum_M_KPollingActiveTsPtn);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KResetEieosInterval = new ParamEnum("ResetEieosInterval", (int)ENUM_M_KResetEieosInterval.Disable);
			// Disable sends "0" and Enable sends "1".
			param_ModTypeEnum_M_KResetEieosInterval.AddItem("Disable", "0");
			param_ModTypeEnum_M_KResetEieosInterval.AddItem("Enable", "1");
			param_ModTypeEnum_M_KResetEieosInterval.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:RES:INTV:EIE" + ""
			);
			Add(param_ModTypeEnum_M_KResetEieosInterval);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSequenceSel = new ParamEnum("SequenceSel", (int)ENUM_M_KSequenceSel.ON);
			// The default comes from the ON member of the enum, and the argument sent equals the
			// position.
			param_ModTypeEnum_M_KSequenceSel.AddItem("OFF", "0");
			param_ModTypeEnum_M_KSequenceSel.AddItem("ON", "1");
			param_ModTypeEnum_M_KSequenceSel.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SEQ:SEL" + ""
			);
			Add(param_ModTypeEnum_M_KSequenceSel);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSequenceStartSel = new ParamEnum("SequenceStartSel", 0);
			param_ModTypeEnum_M_KSequenceStartSel.AddItem("Device", "0");
			param_ModTypeEnum_M_KSequenceStartSel.AddItem("Host", "1");
			param_ModTypeEnum_M_KSequenceStartSel.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SEQ:STAR:SEL" + ""
			);
			Add(param_ModTypeEnum_M_KSequenceStartSel);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KSequenceState = new ParamEnum("SequenceState", (int)ENUM_M_KSequenceState.Off);
			param_ModTypeEnum_M_KSequenceState.AddItem("OFF", "0");
			param_ModTypeEnum_M_KSequenceState.AddItem("ON", "1");
			// This is the only parameter in this model registered with ScpiCmdType.CMD; all the
			// others use SET.
			param_ModTypeEnum_M_KSequenceState.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.CMD,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SEQ:TRY" + ""
			);
			Add(param_ModTypeEnum_M_KSequenceState);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KLinkTryCnt = new ParamEnum("LinkTryCnt", (int)ENUM_M_KLinkTryCnt.Repeat);
			// With a single item the only argument ever sent is "0".
			param_ModTypeEnum_M_KLinkTryCnt.AddItem("Repeat", "0");
			param_ModTypeEnum_M_KLinkTryCnt.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:LINK:TRYC" + ""
			);
			Add(param_ModTypeEnum_M_KLinkTryCnt);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KSeqLoopCnt = new ParamULong("SeqLoopCnt", 0, 4294967295, 0, 1);
			param_ModTypeULLong_M_KSeqLoopCnt.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SEQ:LOOP" + ""	// #Hxxxxxxxx for Set code, Number for Get code
			);
			param_ModTypeULLong_M_KSeqLoopCnt.SetScpiSetCommandArgFormat(
					delegate(double dValue)
					{
						// The value is sent as "#H" followed by eight upper-case hexadecimal
						// digits. Example: 255 becomes "#H000000FF".
						return "#H" + ((int)dValue).ToString("X8");
					}
			);
			Add(param_ModTypeULLong_M_KSeqLoopCnt);
		// ------------------------------------
		ParamULong param_ModTypeULLong_M_KSeqReset = new ParamULong("SeqReset", 63, 128, 0, 1);
			param_ModTypeULLong_M_KSeqReset.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LTR:SEQ:DES" + ""
			);
			param_ModTypeULLong_M_KSeqReset.SetScpiSetCommandArgFormat(
					delegate(double dValue)
					{
						// The decimal value comes first and the hexadecimal value last, with two
						// fixed fields between them. Example: 63 gives "63,#H00,0,#H0003F".
						return dValue.ToString() + ",#H00,0,#H" +((int)dValue).ToString("X5");
					}
			);
			Add(param_ModTypeULLong_M_KSeqReset);
		// --------------------------------------
		ParamEnum param_ModTypeEnum_M_KJitterSubrateClock = new ParamEnum("JitterSubrateClock", (int)ENUM_M_KBitrate.REV3);
			param_ModTypeEnum_M_KJitterSubrateClock.AddItem("Gen1", "25");
			param_ModTypeEnum_M_KJitterSubrateClock.AddItem("Gen2", "50");
			param_ModTypeEnum_M_KJitterSubrateClock.AddItem("Gen3", "80");
			param_ModTypeEnum_M_KJitterSubrateClock.AddItem("Gen4", "80");
			param_ModTypeEnum_M_KJitterSubrateClock.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.SQ_OSZ,
					"" + ":OUTP:AUX:SUBR" + ""
			);
			// This is sent only when an SQ_OSZ module is present and Measure.PpgClockOutputSel is
			// "1". JitterSubrateClockHalf requires "0", so for a given clock selection at most one
			// of the two commands sharing this header goes out.
			param_ModTypeEnum_M_KJitterSubrateClock.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						Framework.Param.ParamEnum paramPpgClockOutputSel = Framework.Models.GetParamEnum("Measure", "PpgClockOutputSel");
						string paraText = paramPpgClockOutputSel.ToString();
						return (!(Framework.Models.ModuleManager.GetModuleElement(ModType.SQ_OSZ) == null)) && (paraText == "1");
					}
			);
			param_ModTypeEnum_M_KJitterSubrateClock.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						Framework.Param.ParamEnum paramOSJitterSubrateClock = (Framework.Param.ParamEnum)pb;
						// On an OperationBitrate change the new position is copied unchanged. The
						// local cast is not used.
						if (ModuleName == "SeqPCIe" && ParameterKey == "OperationBitrate")
						{
							pb.SetText(paramText);
							return true;
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KJitterSubrateClock);
		// --------------------------------------
		ParamEnum param_ModTypeEnum_M_KSJitterSubrateClockHalf = new ParamEnum("JitterSubrateClockHalf", (int)ENUM_M_KBitrate.REV3);
			// This has the same header and positions as JitterSubrateClock but a different
			// argument list, chosen when clock select is "0".
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.AddItem("Gen1", "25");
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.AddItem("Gen2", "25");
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.AddItem("Gen3", "40");
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.AddItem("Gen4", "80");
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.SQ_OSZ,
					"" + ":OUTP:AUX:SUBR" + ""
			);
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.SetScpiSetCommandCondition(
					delegate(ParamBase pb, Framework.ModuleElements.ModuleElement moduleElement)
					{
						Framework.Param.ParamEnum paramPpgClockOutputSel = Framework.Models.GetParamEnum("Measure", "PpgClockOutputSel");
						string paraText = paramPpgClockOutputSel.ToString();
						return (!(Framework.Models.ModuleManager.GetModuleElement(ModType.SQ_OSZ) == null)) && (paraText == "0");
					}
			);
			param_ModTypeEnum_M_KSJitterSubrateClockHalf.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						Framework.Param.ParamEnum paramOSJitterSubrateClock = (Framework.Param.ParamEnum)pb;
						if (ModuleName == "SeqPCIe" && ParameterKey == "OperationBitrate")
						{
							pb.SetText(paramText);
							return true;
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KSJitterSubrateClockHalf);
		// --------------------------------------
		ParamEnum param_ModTypeEnum_M_KBerMeasTime = new ParamEnum("BerMeasTime", (int)ENUM_M_KBitrate.REV3);
			param_ModTypeEnum_M_KBerMeasTime.AddItem("400", "0,0,6,40");
			param_ModTypeEnum_M_KBerMeasTime.AddItem("200", "0,0,3,20");
			param_ModTypeEnum_M_KBerMeasTime.AddItem("125", "0,0,2,05");
			param_ModTypeEnum_M_KBerMeasTime.AddItem("63", "0,0,1,03");
			param_ModTypeEnum_M_KBerMeasTime.SetDependentParamChanged(
					delegate(ParamBase pb, String ModuleName, String ParameterKey, String paramText)
					{
						if (ModuleName == "SeqPCIe" && ParameterKey == "OperationBitrate")
						{
							pb.SetText(paramText);
							return true;
						}
						return false;
					}
			);
			Add(param_ModTypeEnum_M_KBerMeasTime);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KHostTxPresetGen3 = new ParamEnum("HostTxPresetGen3", (int)ENUM_M_KLinkTxPreset.PRESET_7);
			// The display text shows two numbers after each preset name, but only the name, P0 to
			// P10, is sent as the argument.
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P0 : -6.0, 0.0", "P0");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P1 : -3.5, 0.0", "P1");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P2 : -4.4, 0.0", "P2");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P3 : -2.5, 0.0", "P3");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P4 : 0.0, 0.0", "P4");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P5 : 0.0, 1.9", "P5");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P6 : 0.0, 2.5", "P6");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P7 : -6.0, 3.5", "P7");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P8 : -3.5, 3.5", "P8");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P9 : 0.0, 3.5", "P9");
			param_ModTypeEnum_M_KHostTxPresetGen3.AddItem("P10 : 0.0, 0.0", "P10");
			param_ModTypeEnum_M_KHostTxPresetGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:PRES:GEN3" + ""
			);
			// This equalisation parameter and every one after it in this model starts disabled.
			param_ModTypeEnum_M_KHostTxPresetGen3.SetEnable(false);
			Add(param_ModTypeEnum_M_KHostTxPresetGen3);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KHostRxPresetHintGen3 = new ParamEnum("HostRxPresetHintGen3", (int)ENUM_M_KLinkRxPresetHint.Hit_6dB);
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-6 dB", "-6dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-7 dB", "-7dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-8 dB", "-8dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-9 dB", "-9dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-10 dB", "-10dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-11 dB", "-11dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.AddItem("-12 dB", "-12dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:PREH:GEN3" + ""
			);
			param_ModTypeEnum_M_KHostRxPresetHintGen3.SetEnable(false);
			Add(param_ModTypeEnum_M_KHostRxPresetHintGen3);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KHostTxPrecursorGen3 = new ParamLong("HostTxPrecursorGen3", 0, 127, 0, 1);
			param_ModTypeLong_M_KHostTxPrecursorGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:PREC:GEN3" + ""
			);
			param_ModTypeLong_M_KHostTxPrecursorGen3.SetEnable(false);
			Add(param_ModTypeLong_M_KHostTxPrecursorGen3);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KHostTxCursorGen3 = new ParamLong("HostTxCursorGen3", 0, 127, 0, 1);
			param_ModTypeLong_M_KHostTxCursorGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:CURS:GEN3" + ""
			);
			param_ModTypeLong_M_KHostTxCursorGen3.SetEnable(false);
			Add(param_ModTypeLong_M_KHostTxCursorGen3);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KHostTxPostcursorGen3 = new ParamLong("HostTxPostcursorGen3", 0, 127, 0, 1);
			param_ModTypeLong_M_KHostTxPostcursorGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:POST:GEN3" + ""
			);
			param_ModTypeLong_M_KHostTxPostcursorGen3.SetEnable(false);
			Add(param_ModTypeLong_M_KHostTxPostcursorGen3);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDUTUsePresetGen3 = new ParamEnum("DUTUsePresetGen3", (int)ENUM_M_KReqValueSelect.Preset);
			// Cursor is position 0 and Preset is position 1, and the default comes from the enum's
			// Preset member.
			param_ModTypeEnum_M_KDUTUsePresetGen3.AddItem("Cursor", "0");
			param_ModTypeEnum_M_KDUTUsePresetGen3.AddItem("Preset", "1");
			param_ModTypeEnum_M_KDUTUsePresetGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:USEP:GEN3" + ""
			);
			param_ModTypeEnum_M_KDUTUsePresetGen3.SetEnable(false);
			Add(param_ModTypeEnum_M_KDUTUsePresetGen3);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDUTTxPresetGen3 = new ParamEnum("DUTTxPresetGen3", (int)ENUM_M_KLinkTxPreset.PRESET_7);
			// These have the same items as the host Gen3 presets, but the header is the REQ branch
			// instead of SET.
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P0 : -6.0, 0.0", "P0");				// Gen3 Preset 0
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P1 : -3.5, 0.0", "P1");				// Gen3 Preset 1
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P2 : -4.4, 0.0", "P2");				// Gen3 Preset 2
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P3 : -2.5, 0.0", "P3");				// Gen3 Preset 3
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P4 : 0.0, 0.0", "P4");				// Gen3 Preset 4
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P5 : 0.0, 1.9", "P5");				// Gen3 Preset 5
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P6 : 0.0, 2.5", "P6");				// Gen3 Preset 6
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P7 : -6.0, 3.5", "P7");				// Gen3 Preset 7
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P8 : -3.5, 3.5", "P8");				// Gen3 Preset 8
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P9 : 0.0, 3.5", "P9");				// Gen3 Preset 9
			param_ModTypeEnum_M_KDUTTxPresetGen3.AddItem("P10 : 0.0, 0.0", "P10");				// Gen3 Preset 10
			param_ModTypeEnum_M_KDUTTxPresetGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:PRES:GEN3" + ""
			);
			param_ModTypeEnum_M_KDUTTxPresetGen3.SetEnable(false);
			Add(param_ModTypeEnum_M_KDUTTxPresetGen3);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDUTRxPresetHintGen3 = new ParamEnum("DUTRxPresetHintGen3", (int)ENUM_M_KLinkRxPresetHint.Hit_6dB);
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-6 dB", "-6dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-7 dB", "-7dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-8 dB", "-8dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-9 dB", "-9dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-10 dB", "-10dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-11 dB", "-11dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.AddItem("-12 dB", "-12dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:PREH:GEN3" + ""
			);
			param_ModTypeEnum_M_KDUTRxPresetHintGen3.SetEnable(false);
			Add(param_ModTypeEnum_M_KDUTRxPresetHintGen3);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KDUTTxPrecursorGen3 = new ParamLong("DUTTxPrecursorGen3", 0, 127, 0, 1);
			param_ModTypeLong_M_KDUTTxPrecursorGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:PREC:GEN3" + ""
			);
			param_ModTypeLong_M_KDUTTxPrecursorGen3.SetEnable(false);
			Add(param_ModTypeLong_M_KDUTTxPrecursorGen3);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KDUTTxCursorGen3 = new ParamLong("DUTTxCursorGen3", 0, 127, 0, 1);
			param_ModTypeLong_M_KDUTTxCursorGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:CURS:GEN3" + ""
			);
			param_ModTypeLong_M_KDUTTxCursorGen3.SetEnable(false);
			Add(param_ModTypeLong_M_KDUTTxCursorGen3);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KDUTTxPostcursorGen3 = new ParamLong("DUTTxPostcursorGen3", 0, 127, 0, 1);
			param_ModTypeLong_M_KDUTTxPostcursorGen3.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:POST:GEN3" + ""
			);
			param_ModTypeLong_M_KDUTTxPostcursorGen3.SetEnable(false);
			Add(param_ModTypeLong_M_KDUTTxPostcursorGen3);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KHostTxPresetGen4 = new ParamEnum("HostTxPresetGen4", (int)ENUM_M_KLinkTxPreset.PRESET_7);
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P0 : -6.0, 0.0", "P0");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P1 : -3.5, 0.0", "P1");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P2 : -4.4, 0.0", "P2");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P3 : -2.5, 0.0", "P3");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P4 : 0.0, 0.0", "P4");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P5 : 0.0, 1.9", "P5");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P6 : 0.0, 2.5", "P6");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P7 : -6.0, 3.5", "P7");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P8 : -3.5, 3.5", "P8");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P9 : 0.0, 3.5", "P9");
			param_ModTypeEnum_M_KHostTxPresetGen4.AddItem("P10 : 0.0, 0.0", "P10");
			param_ModTypeEnum_M_KHostTxPresetGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:PRES:GEN4" + ""
			);
			param_ModTypeEnum_M_KHostTxPresetGen4.SetEnable(false);
			Add(param_ModTypeEnum_M_KHostTxPresetGen4);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KHostRxPresetHintGen4 = new ParamEnum("HostRxPresetHintGen4", (int)ENUM_M_KLinkRxPresetHint.Hit_6dB);
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-6 dB", "-6dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-7 dB", "-7dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-8 dB", "-8dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-9 dB", "-9dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-10 dB", "-10dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-11 dB", "-11dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.AddItem("-12 dB", "-12dB");
			param_ModTypeEnum_M_KHostRxPresetHintGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:PREH:GEN4" + ""
			);
			param_ModTypeEnum_M_KHostRxPresetHintGen4.SetEnable(false);
			Add(param_ModTypeEnum_M_KHostRxPresetHintGen4);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KHostTxPrecursorGen4 = new ParamLong("HostTxPrecursorGen4", 0, 127, 0, 1);
			param_ModTypeLong_M_KHostTxPrecursorGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:PREC:GEN4" + ""
			);
			param_ModTypeLong_M_KHostTxPrecursorGen4.SetEnable(false);
			Add(param_ModTypeLong_M_KHostTxPrecursorGen4);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KHostTxCursorGen4 = new ParamLong("HostTxCursorGen4", 0, 127, 0, 1);
			param_ModTypeLong_M_KHostTxCursorGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:CURS:GEN4" + ""
			);
			param_ModTypeLong_M_KHostTxCursorGen4.SetEnable(false);
			Add(param_ModTypeLong_M_KHostTxCursorGen4);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KHostTxPostcursorGen4 = new ParamLong("HostTxPostcursorGen4", 0, 127, 0, 1);
			param_ModTypeLong_M_KHostTxPostcursorGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:SET:POST:GEN4" + ""
			);
			param_ModTypeLong_M_KHostTxPostcursorGen4.SetEnable(false);
			Add(param_ModTypeLong_M_KHostTxPostcursorGen4);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDUTUsePresetGen4 = new ParamEnum("DUTUsePresetGen4", (int)ENUM_M_KReqValueSelect.Preset);
			param_ModTypeEnum_M_KDUTUsePresetGen4.AddItem("Cursor", "0");
			param_ModTypeEnum_M_KDUTUsePresetGen4.AddItem("Preset", "1");
			param_ModTypeEnum_M_KDUTUsePresetGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:USEP:GEN4" + ""
			);
			param_ModTypeEnum_M_KDUTUsePresetGen4.SetEnable(false);
			Add(param_ModTypeEnum_M_KDUTUsePresetGen4);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDUTTxPresetGen4 = new ParamEnum("DUTTxPresetGen4", (int)ENUM_M_KLinkTxPreset.PRESET_7);
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P0 : -6.0, 0.0", "P0");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P1 : -3.5, 0.0", "P1");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P2 : -4.4, 0.0", "P2");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P3 : -2.5, 0.0", "P3");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P4 : 0.0, 0.0", "P4");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P5 : 0.0, 1.9", "P5");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P6 : 0.0, 2.5", "P6");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P7 : -6.0, 3.5", "P7");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P8 : -3.5, 3.5", "P8");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P9 : 0.0, 3.5", "P9");
			param_ModTypeEnum_M_KDUTTxPresetGen4.AddItem("P10 : 0.0, 0.0", "P10");
			param_ModTypeEnum_M_KDUTTxPresetGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:PRES:GEN4" + ""
			);
			param_ModTypeEnum_M_KDUTTxPresetGen4.SetEnable(false);
			Add(param_ModTypeEnum_M_KDUTTxPresetGen4);
		// ------------------------------------
		ParamEnum param_ModTypeEnum_M_KDUTRxPresetHintGen4 = new ParamEnum("DUTRxPresetHintGen4", (int)ENUM_M_KLinkRxPresetHint.Hit_6dB);
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-6 dB", "-6dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-7 dB", "-7dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-8 dB", "-8dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-9 dB", "-9dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-10 dB", "-10dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-11 dB", "-11dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.AddItem("-12 dB", "-12dB");
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:PREH:GEN4" + ""
			);
			param_ModTypeEnum_M_KDUTRxPresetHintGen4.SetEnable(false);
			Add(param_ModTypeEnum_M_KDUTRxPresetHintGen4);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KDUTTxPrecursorGen4 = new ParamLong("DUTTxPrecursorGen4", 0, 127, 0, 1);
			param_ModTypeLong_M_KDUTTxPrecursorGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:PREC:GEN4" + ""
			);
			param_ModTypeLong_M_KDUTTxPrecursorGen4.SetEnable(false);
						Add(param_ModTypeLong_M_KDUTTxPrecursorGen4);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KDUTTxCursorGen4 = new ParamLong("DUTTxCursorGen4", 0, 127, 0, 1);
			param_ModTypeLong_M_KDUTTxCursorGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:CURS:GEN4" + ""
			);
			param_ModTypeLong_M_KDUTTxCursorGen4.SetEnable(false);
			Add(param_ModTypeLong_M_KDUTTxCursorGen4);
		// ------------------------------------
		ParamLong param_ModTypeLong_M_KDUTTxPostcursorGen4 = new ParamLong("DUTTxPostcursorGen4", 0, 127, 0, 1);
			param_ModTypeLong_M_KDUTTxPostcursorGen4.SetScpiSetCommandFormat(
					ParamBase.ScpiCmdType.SET,
					ModType.PHYSICAL_UI_OUT,
					"" + ":LEQ:REQ:POST:GEN4" + ""
			);
			param_ModTypeLong_M_KDUTTxPostcursorGen4.SetEnable(false);
			Add(param_ModTypeLong_M_KDUTTxPostcursorGen4);
			
			// This is called last, once every parameter has been added and each equalisation
			// parameter has been disabled.
			StoreEnableParams();
		}

		/// <summary>
		/// Runs the base synchronisation and then re-applies OperationBitratePpg. That parameter
		/// has framework sync turned off in the constructor, so it is handled here instead.
		/// </summary>
		public override void SyncWithUnit()
		{
			base.SyncWithUnit();
			Framework.Param.ParamEnum param = GetParamEnum("OperationBitratePpg");
			// The text is read after base.SyncWithUnit returns, so the value restored below is the
			// one present once the base sync has finished.
			string text = param.ToString();
			param.SetTextWithoutDependency("");     // ""をセットすると、MessageDelegateされない。
			// The saved text is written back with SetText, which, unlike the call above, runs the
			// parameter's dependency handling. Because the value was just cleared, this restores
			// it from an empty value rather than re-setting an identical one.
			param.SetText(text);
		}
   }
}
