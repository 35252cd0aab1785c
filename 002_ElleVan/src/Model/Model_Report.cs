/*
 * Builds HTML and CSV jitter-tolerance reports from a snapshot of settings and results held in
 * this model. SaveMeasurementData copies settings from the SetSQA, Measure, PAMSet,
 * PAMSet_VthDelay, SeqPCIe and StateJtl models into string parameters, and copies three result
 * lists. It stamps EndTime as its last step. CreateReport then recalculates the estimate data,
 * fills placeholder tokens in a template file, writes a preview into the Tmp folder and keeps the
 * filled text in m_saveReportValue. SaveReport later writes that kept text to the user's file. A
 * non-empty EndTime marks report data as present, and emptying EndTime also drops the kept text
 * through a handler set up in the constructor.
 */
using System;
using System.Collections.Generic;
using static System.DateTime;
using static System.String;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Framework;
using Framework.Param;
using Framework.Transaction;
using ElleVan.Controller;
using ElleVan.Model.Param;

namespace ElleVan.Model
{
    //---[0]------定数/変数宣言-------------------------------------------------------
    internal class Model_Report : ModelBase
    {
        /// <summary>
        /// Both preview names are joined to TmpPath(). RemovePreview deletes both of them,
        /// whichever kind of report was built last.
        /// </summary>
        private const string PREVIEW_HTML = "PrintPreview.html";
        private const string PREVIEW_CSV  = "CSVPreviewOut.html";
        /// <summary>
        /// CreateReportGraph draws the graph into the Tmp folder under this name. ReplaceParamHTML
        /// refers to it by the literal "./ToleranceGraph.png", so the constant and that literal
        /// must stay the same.
        /// </summary>
        private const string GRAPH_IMG = "ToleranceGraph.png";

        // report Html保存値（なかったら保存しない）
        private string m_saveReportValue;

        //---[1]------コンストラクタ/デストラクタ------------------------------------
        public Model_Report(string key) : base(true, SyncType.Off, key)
        {
            // An empty string means no report text has been built. IsExistPreviewData tests this
            // field, and SaveReport writes whatever it holds.
            m_saveReportValue = string.Empty;

            // Dependency handler attached to EndTime below. When it is called for the SetSQA
            // model's JtlMeasTypeSelect, and model-with-unit synchronization is not running, it
            // returns the parameter to its default. For EndTime that default is empty, so
            // IsExistReportData reports no data until the next SaveMeasurementData. It returns
            // true only in the case where it made that reset.
            ParamBase.DependentParamChanged reset_reportDone = delegate(ParamBase pb, string method, string key2, string type)
                {
                    // All three conditions must hold. A notification for any other model or key,
                    // or one that arrives during synchronization, leaves the snapshot as it is and
                    // returns false.
                    if (method == "SetSQA" && key2 == "JtlMeasTypeSelect" && !Framework.Models.IsSynchronizingModelWithUnit())
                    {
                        pb.SetDefault();
                        return true;
                    }
                    return false;
                };

            // Every copied setting starts as "---". The templates show "---" for any value not yet
            // written by SaveMeasurementData.
            Add(new ParamString("Bitrate", "---"));
            Add(new ParamString("PatternGenerator", "---"));
            Add(new ParamString("SystemClock", "---"));
            Add(new ParamString("TestPattern", "---"));
            Add(new ParamString("SJSelect", "---"));
            Add(new ParamString("SJFrequency", "---"));
            Add(new ParamString("SJAmplitude", "---"));
            Add(new ParamString("SSC", "---"));
            Add(new ParamString("SSCType", "---"));
            Add(new ParamString("SSCFrequency", "---"));
            Add(new ParamString("SSCDeviation", "---"));
            Add(new ParamString("RJ", "---"));
            Add(new ParamString("RJFilter", "---"));
            Add(new ParamString("RJAmplitude", "---"));
            Add(new ParamString("RJAmplitudeLF", "---"));
            Add(new ParamString("RJAmplitudeHF", "---"));
            Add(new ParamString("RJHPF", "---"));
            Add(new ParamString("RJLPF", "---"));
            Add(new ParamString("BUJ", "---"));
            Add(new ParamString("BUJPRBS", "---"));
            Add(new ParamString("BUJAmplitude", "---"));
            Add(new ParamString("BUJBitrate", "---"));
            Add(new ParamString("BUJLPF", "---"));
            Add(new ParamString("ExtJ", "---"));
            Add(new ParamString("Waiting", "---"));
            Add(new ParamString("Settling", "---"));
            Add(new ParamString("Gaiting", "---"));
            Add(new ParamString("Unit", "---"));
            Add(new ParamString("ErrorThreshold", "---"));
            Add(new ParamString("ErrorCount", "---"));
            Add(new ParamString("DirectionSearch", "---"));
            Add(new ParamString("AutoSearch", "---"));
            Add(new ParamString("HighlightErrorRate", "---"));
            Add(new ParamString("MeasurementSequence", "---"));
            // Starts as "Normal", which sends ReplaceParamHTML to the normal template before any
            // snapshot exists. ReplaceCommon and ReplaceParamCSV also branch on the exact text
            // "PAM4" held here.
            Add(new ParamString("JtlMeasTypeSelect", "Normal"));

            // The PAM values are copied from PAMSet and PAMSet_VthDelay on every snapshot. They
            // reach the report only when JtlMeasTypeSelect reads "PAM4".
            Add(new ParamString("PAMPatternSelect", "---"));
            Add(new ParamString("PAMCurrentAmplifiersCond", "---"));
            Add(new ParamString("PAMCurrentAmplifiersData", "---"));
            Add(new ParamString("PAMUpperEyeThresholdData", "---"));
            Add(new ParamString("PAMMiddleEyeThresholdData", "---"));
            Add(new ParamString("PAMLowerEyeThresholdData", "---"));
            Add(new ParamString("PAMUpperEyeThresholdXData", "---"));
            Add(new ParamString("PAMMiddleEyeThresholdXData", "---"));
            Add(new ParamString("PAMLowerEyeThresholdXData", "---"));
            Add(new ParamString("PAMUpperEyeClockDelaymUI", "---"));
            Add(new ParamString("PAMMiddleEyeClockDelaymUI", "---"));
            Add(new ParamString("PAMLowerEyeClockDelaymUI", "---"));

            // These four start empty. SaveScpiMode is overwritten on every snapshot. The three
            // PCIe values are written only when that mode reads "PCI", and ReplaceCommon prints
            // them only in that mode.
            Add(new ParamString("SaveScpiMode", "")); 
            Add(new ParamString("PCIeBaseSpec", "")); 
            Add(new ParamString("DisableScrambling", "")); 
            Add(new ParamString("SKPInsert", "")); 

            //「測定時間」用文字列
            Add(new ParamString("StartTime", Empty));
            // IsExistReportData tests EndTime for a non-empty value. SaveMeasurementData sets
            // EndTime last, and ClearReportData empties it.
            ParamString endParam = new ParamString("EndTime", Empty);
            // Whenever EndTime's own text becomes null or empty, the kept report text is dropped
            // as well. A preview therefore cannot outlive the data it was built from.
            endParam.SetSelfDependentParamChanged(delegate(ParamBase pb, string text)
                {
                    if (text == null || text == string.Empty)
                    {
                        ClearPreviewData();
                    }
                });
            // Hooks the handler from the top of the constructor onto EndTime. EndTime is the
            // parameter that gets reset when the measurement type changes.
            endParam.SetDependentParamChanged(reset_reportDone);
            Add(endParam);
            // Overall pass/fail text, copied from StateJtl and printed into PARAM_ALL_JUDGE.
            Add(new ParamString("JtlMeasAllJudge", Empty));

            //「評価結果」パラメータ
            Add(new Param_JtlTable("JtlTable"));
            // CopyFreqlist refills JtlTable, JtlResultData and JtlDetailData from SetSQA.
            // SaveCurrentSettingData reloads Lst_TotalBERList from JtlDetailData. JtlDetailTable
            // is read only through its display list, in the CSV path.
            Add(new Param_JtlResultData("JtlResultData"));
            Add(new Param_JtlDetailData("JtlDetailData"));
            Add(new Param_JtlDetailTable("JtlDetailTable") {IsSelectCheck = false});

            Add(new Param_CalcTotalBERList("Lst_TotalBERList"));

            // 表示リストキー
            Add(new ParamString("dispReportKey", ""));

            // トランザクション間のインターフェース
            var saveMeasurementDataTransaction = new TransactionLogic(
                this,
                "SaveMeasurementDataForReport")
                {
                    Logic = delegate { SaveMeasurementData(); }
                };
            // SaveMeasurementDataForReport is the name under which the snapshot is triggered as a
            // transaction. The second transaction, SetStartTime, only stamps StartTime.
            AddTransaction(saveMeasurementDataTransaction);
            var setStartTimeTransaction = new TransactionLogic(
                this,
                "SetStartTime")
                {
                    Logic = delegate { _SetStartTime(); }
                };
            AddTransaction(setStartTimeTransaction);
        }

        //---[2]------Model設定/取得メソッド----------------------------------------
        /***********************************************************************
        * @brief    レポートデータ保存
        * @fn       SaveMeasurementData
        * @param    なし
        * @return   なし
        **********************************************************************/
        public void SaveMeasurementData()
        {
            // Bitrate
            Framework.Models.GetParamString("Report", "Bitrate").SetText(
                Framework.Models.GetParam("SetSQA", "PpgOpeBitrate").ToString());
            // PatternGenerator
            Framework.Models.GetParamString("Report", "PatternGenerator").SetText(
                Framework.Models.GetParamEnum("Measure", "Jitter_DataPatternGenerator").GetItemText());
            // SystemClock
            Framework.Models.GetParamString("Report", "SystemClock").SetText(
                Framework.Models.GetParamEnum("SetSQA", "InputClockSelection").GetItemText());

            // SJSelect
            Framework.Models.GetParamString("Report", "SJSelect").SetText(
                Framework.Models.GetParamEnum("SetSQA", "SjStateOnOff2").GetItemText());

            // SJFrequency
            Framework.Models.GetParamString("Report", "SJFrequency").SetText(
                Framework.Models.GetParamNum("SetSQA", "SjFrequency2").ToString());
            // SJAmplitude
            Framework.Models.GetParamString("Report", "SJAmplitude").SetText(
                Framework.Models.GetParamNum("SetSQA", "SjAmplitude2").ToString());

            // SSC
            Framework.Models.GetParamString("Report", "SSC").SetText(
                Framework.Models.GetParamEnum("SetSQA", "SscStateOnOff").GetItemText());
            // SSCType
            Framework.Models.GetParamString("Report", "SSCType").SetText(
                Framework.Models.GetParamEnum("SetSQA", "SscType").GetItemText());
            // SSCFrequency
            Framework.Models.GetParamString("Report", "SSCFrequency").SetText(
                Framework.Models.GetParamNum("SetSQA", "SscFrequency").ToString());
            // SSCDeviation
            Framework.Models.GetParamString("Report", "SSCDeviation").SetText(
                Framework.Models.GetParamNum("SetSQA", "SscDeviation").ToString());

            // RJ
            Framework.Models.GetParamString("Report", "RJ").SetText(
                Framework.Models.GetParamEnum("SetSQA", "RjStateOnOff").GetItemText());
            // RJFilter
            Framework.Models.GetParamString("Report", "RJFilter").SetText(
                Framework.Models.GetParamEnum("SetSQA", "RjFilter").GetItemText());
            // RJAmplitude
            Framework.Models.GetParamString("Report", "RJAmplitude").SetText(
                Framework.Models.GetParamNum("SetSQA", "RjAmplitude").ToString());
            // RJAmplitudeLF
            Framework.Models.GetParamString("Report", "RJAmplitudeLF").SetText(
                Framework.Models.GetParamNum("SetSQA", "RjAmplitudeLF").ToString());
            // RJAmplitudeHF
            Framework.Models.GetParamString("Report", "RJAmplitudeHF").SetText(
                Framework.Models.GetParamNum("SetSQA", "RjAmplitudeHF").ToString());
            // RJHPF
            Framework.Models.GetParamString("Report", "RJHPF").SetText(
                Framework.Models.GetParamEnum("SetSQA", "RjHpfFilter").GetItemText());
            // RJLPF
            Framework.Models.GetParamString("Report", "RJLPF").SetText(
                Framework.Models.GetParamEnum("SetSQA", "RjLpfFilter").GetItemText());

            // BUJ
            Framework.Models.GetParamString("Report", "BUJ").SetText(
                Framework.Models.GetParamEnum("SetSQA", "BujStateOnOff").GetItemText());
            // BUJPRBS
            Framework.Models.GetParamString("Report", "BUJPRBS").SetText(
                Framework.Models.GetParamEnum("SetSQA", "BujPrbs").GetItemText());
            // BUJAmplitude
            Framework.Models.GetParamString("Report", "BUJAmplitude").SetText(
                Framework.Models.GetParamNum("SetSQA", "BujAmplitude").ToString());
            // BUJBitrate
            Framework.Models.GetParamString("Report", "BUJBitrate").SetText(
                Framework.Models.GetParamNum("SetSQA", "BujBitrate").ToString());
            // BUJLPF
            Framework.Models.GetParamString("Report", "BUJLPF").SetText(
                Framework.Models.GetParamEnum("SetSQA", "BujLpf").GetItemText());

            // Only the on/off text is stored. ReplaceCommon turns exactly "ON" into "Enable" and
            // anything else into "Disable".
            Framework.Models.GetParamString("Report", "ExtJ").SetText(
                Framework.Models.GetParamEnum("SetSQA", "ExtJitter").GetItemText());


            // Waiting
            Framework.Models.GetParamString("Report", "Waiting").SetText(
                Framework.Models.GetParamNum("SetSQA", "JtlWaitingTimer").ToString());
            // Settling
            Framework.Models.GetParamString("Report", "Settling").SetText(
                Framework.Models.GetParamNum("SetSQA", "JtlSettlingTimer").ToString());
            // Gaiting
            Framework.Models.GetParamString("Report", "Gaiting").SetText(
                Framework.Models.GetParamNum("SetSQA", "JtlGaitingTimer").ToString());

            // Unit
            Framework.Models.GetParamString("Report", "Unit").SetText(
                Framework.Models.GetParamEnum("SetSQA", "JtlDetectionUnit").GetItemText());
            // ErrorThreshold
            Framework.Models.GetParamString("Report", "ErrorThreshold").SetText(
                Framework.Models.GetParamEnum("SetSQA", "JtlThresholdBer").GetItemText());
            // ErrorCount
            Framework.Models.GetParamString("Report", "ErrorCount").SetText(
                Framework.Models.GetParamNum("SetSQA", "JtlErrorCount").ToString());

            // This switch reads the Report model's Unit, which was copied a few lines above. That
            // copy must stay before the switch. With "Estimate" the direction comes from
            // JtlDirectionSearchForEstimate; any other unit text uses JtlDirectionSearch.
            switch (Framework.Models.GetParam("Report", "Unit").ToString())
            {
                case "Estimate":
                    // DirectionSearch
                    Framework.Models.GetParamString("Report", "DirectionSearch").SetText(
                        Framework.Models.GetParamEnum("SetSQA", "JtlDirectionSearchForEstimate").GetItemText());
                    break;
                default:
                    // DirectionSearch
                    Framework.Models.GetParamString("Report", "DirectionSearch").SetText(
                        Framework.Models.GetParamEnum("SetSQA", "JtlDirectionSearch").GetItemText());
                    break;
            }
            // AutoSearch
            Framework.Models.GetParamString("Report", "AutoSearch").SetText(
                Framework.Models.GetParamEnum("SetSQA", "JtlAutoSearchOnOff").GetItemText());
            // MeasurementSequence
            Framework.Models.GetParamString("Report", "MeasurementSequence").SetText(
                Framework.Models.GetParamEnum("SetSQA", "JtlTableSort").GetItemText());

            // Stores the enum's display text. Later code treats only the exact text "PAM4"
            // specially, so any other text gets the normal layout.
            Framework.Models.GetParamString("Report", "JtlMeasTypeSelect").SetText(
                Framework.Models.GetParamEnum("SetSQA", "JtlMeasTypeSelect").GetItemText());

            // PAMPatternSelect  
            Framework.Models.GetParamString("Report", "PAMPatternSelect").SetText(
                Framework.Models.GetParamEnum("PAMSet", "PAMPatternSelect").GetItemText());

            // PAMCurrentAmplifiersCond
            Framework.Models.GetParamString("Report", "PAMCurrentAmplifiersCond").SetText(
                Framework.Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersCond").GetItemText());
            // PAMCurrentAmplifiersData
            Framework.Models.GetParamString("Report", "PAMCurrentAmplifiersData").SetText(
                Framework.Models.GetParamEnum("PAMSet_VthDelay", "PAMCurrentAmplifiersData").GetItemText());
            // PAMUpperEyeThresholdData
            Framework.Models.GetParamString("Report", "PAMUpperEyeThresholdData").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeThresholdData").ToString());
            // PAMMiddleEyeThresholdData
            Framework.Models.GetParamString("Report", "PAMMiddleEyeThresholdData").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeThresholdData").ToString());
            // PAMLowerEyeThresholdData
            Framework.Models.GetParamString("Report", "PAMLowerEyeThresholdData").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeThresholdData").ToString());
            // PAMUpperEyeThresholdXData
            Framework.Models.GetParamString("Report", "PAMUpperEyeThresholdXData").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeThresholdXData").ToString());
            // PAMMiddleEyeThresholdXData
            Framework.Models.GetParamString("Report", "PAMMiddleEyeThresholdXData").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeThresholdXData").ToString());
            // PAMLowerEyeThresholdXData
            Framework.Models.GetParamString("Report", "PAMLowerEyeThresholdXData").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeThresholdXData").ToString());
            // PAMUpperEyeClockDelaymUI
            Framework.Models.GetParamString("Report", "PAMUpperEyeClockDelaymUI").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMUpperEyeClockDelaymUI").ToString());
            // PAMMiddleEyeClockDelaymUI
            Framework.Models.GetParamString("Report", "PAMMiddleEyeClockDelaymUI").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMMiddleEyeClockDelaymUI").ToString());
            // PAMLowerEyeClockDelaymUI
            Framework.Models.GetParamString("Report", "PAMLowerEyeClockDelaymUI").SetText(
                Framework.Models.GetParamNum("PAMSet_VthDelay", "PAMLowerEyeClockDelaymUI").ToString());
     
            // Stores the program's current SCPI mode. When it reads "PCI", the test pattern and
            // the three PCIe values come from the SeqPCIe model. Otherwise the pattern comes from
            // SetSQA and the PCIe values keep whatever they held before.
            var saveScpiMode = Framework.Models.GetParamString("Report", "SaveScpiMode");
            saveScpiMode.SetText(Framework.Models.GetCurrentScpiMode());
            if (saveScpiMode.ToString() == "PCI")
            {
                Framework.Models.GetParamString("Report", "PCIeBaseSpec").SetText(
                    Framework.Models.GetParamEnum("SeqPCIe", "OperationBitratePpg").GetItemText());
                Framework.Models.GetParamString("Report", "DisableScrambling").SetText(
                    Framework.Models.GetParamEnum("SeqPCIe", "DisableScrambling").GetItemText());
                Framework.Models.GetParamString("Report", "SKPInsert").SetText(
                    Framework.Models.GetParamEnum("SeqPCIe", "SkpInsert").GetItemText());
                // Picks which SeqPCIe parameter names the pattern. If LoopbackTestPtn reads
                // "PRBS", it is UserTestTxPtnPrbs; otherwise it is ComplianceTestPtnSel. The
                // chosen parameter's display text becomes TestPattern, with no length added.
                var patternSel = Framework.Models.GetParamEnum("SeqPCIe",
                    Framework.Models.GetParamEnum("SeqPCIe", "LoopbackTestPtn").GetItemText() == "PRBS" ?
                    "UserTestTxPtnPrbs" : "ComplianceTestPtnSel");
                Framework.Models.GetParamString("Report", "TestPattern").SetText(
                    patternSel.GetItemText());
            }
            else
            {
                // TestPattern
                var testPtn = Framework.Models.GetParamEnum("SetSQA", "Ppg_SelectTestPattern").GetItemText();
                // Adds the length to length-based patterns. "PRBS" with a length text L becomes
                // "PRBS L". "Zerosub" is renamed to "ZeroSubstitution L" using its own length
                // parameter. Every other pattern text is stored unchanged.
                switch (testPtn)
                {
                    case "PRBS":
                        testPtn = testPtn + " " + Framework.Models.GetParamEnum("SetSQA", "Ppg_PRBSLength").GetItemText();
                        break;
                    
                    case "Zerosub":
                        testPtn = "ZeroSubstitution " + Framework.Models.GetParamEnum("SetSQA", "Ppg_ZeroSubLength").GetItemText();
                        break;
                }
                Framework.Models.GetParamString("Report", "TestPattern").SetText(testPtn);
            }
            // 合否判定
            Framework.Models.GetParamString("Report", "JtlMeasAllJudge").SetText(
                Framework.Models.GetParamString("StateJtl", "JtlMeasAllJudge").ToString());
            
            // テーブル
            // 数が可変のパラメータは、リストを作り直す。
            CopyFreqlist(
                Framework.Models.GetParamList("Report", "JtlTable"),
                Framework.Models.GetParamList("SetSQA", "JtlTable"));
            // Only these three lists come from SetSQA. Each is rebuilt from scratch by
            // CopyFreqlist, so rows from an earlier, longer measurement do not survive.
            CopyFreqlist(
                Framework.Models.GetParamList("Report", "JtlResultData"),
                Framework.Models.GetParamList("SetSQA", "JtlResultData"));
            CopyFreqlist(
                Framework.Models.GetParamList("Report", "JtlDetailData"),
                Framework.Models.GetParamList("SetSQA", "JtlDetailData"));
            
            // EndTime is stamped after every value and list is copied, so a non-empty EndTime
            // always follows a complete copy. Setting a non-empty text does not meet the EndTime
            // handler's empty-text condition, so text kept from an earlier CreateReport stays
            // until the next report or clear.
            _SetEndTime();
        }

        /// <summary>
        /// Recomputes the estimate figures in the stored tables against the current highlight error
        /// settings, and records that rate for the report. CreateReport calls this before every
        /// report. The estimate columns therefore follow the settings at report time, while the
        /// other snapshot values keep their measurement-time values.
        /// </summary>
        public void SaveCurrentSettingData()
        {
            // HighlightErrorRate
            var baseBer = Framework.Models.GetParamNum("SetSQA", "JtlHighlightErrorBase");
            var rateBer = Framework.Models.GetParamNum("SetSQA", "JtlHighlightErrorRate");
            // Builds the rate as text and then parses it. If the two parameters print as 1 and 12,
            // the text is "1E-12" and double.Parse reads it as 0.000000000001. The same text is
            // shown in PARAM_HIGHLIGHT_ERROR_RATE.
            var strBer = Format("{0}E-{1}", baseBer, rateBer);
            Framework.Models.GetParamString("Report", "HighlightErrorRate").SetText(strBer);

            // The casts expect the concrete types added in the constructor under these keys. A
            // different type registered under one of these keys would make the cast throw.
            var reportJtlTable = (Param_JtlTable)Framework.Models.GetParamList("Report", "JtlTable");
            var reportJtlResultData = (Param_JtlResultData)Framework.Models.GetParamList("Report", "JtlResultData");
            var reportJtlDetailData = (Param_JtlDetailData)Framework.Models.GetParamList("Report", "JtlDetailData");
            var reportJtlDetailTable = (Param_JtlDetailTable)Framework.Models.GetParamList("Report", "JtlDetailTable");
            var lstTotalBERList = (Param_CalcTotalBERList)Framework.Models.GetParamList("Report", "Lst_TotalBERList");

            // The order of these three calls matters. The total BER list is reloaded from the
            // stored detail data first because both recalculations read it. The result data comes
            // after the table because it is also given the recalculated table.
            lstTotalBERList.ReloadDetailData(reportJtlDetailData);
            reportJtlTable.ReCalcurationEstimate(double.Parse(strBer), lstTotalBERList);
            reportJtlResultData.ReCalcurationEstimate(double.Parse(strBer), lstTotalBERList, reportJtlTable);
        }

        /// <summary>
        /// Empties destList, then adds one new entry for each index i below
        /// sourceList.GetItemsSize(). Each entry holds sourceList.GetItem(j, i) for every j below
        /// the count of GetListItems(). A source with 3 list items and an items size of 5 gives 5
        /// entries of 3 strings each, in index order. An empty source leaves destList empty.
        /// </summary>
        private void CopyFreqlist(ParamList destList, ParamList sourceList)
        {
            // クリア
            destList.RemoveAllItems();

            // リスト要素数
            var lstsize = sourceList.GetListItems().Count;
            // 周波数数を取得
            var freqcount = sourceList.GetItemsSize();

            // 周波数数分ループ
            for (var i = 0; i < freqcount; i++)
            {
                // 周波数分の１周波数を取得
                List<string> param = new List<string>();
                // The outer index i walks the frequencies and the inner index j walks the list
                // items. Swapping the two loops would change the shape of every copied entry.
                for (var j = 0; j < lstsize; j++)
                {
                    // Each value is copied as the string GetItem returns, so the destination holds
                    // text, not the source's objects.
                    param.Add(sourceList.GetItem(j, i));
                }
                // リストに追加
                destList.AddListItem(param);
            }
        }

        /// <summary>
        /// Stamps the local time in the current culture's default date-time format. PARAM_STARTTIME
        /// later prints this text as is.
        /// </summary>
        private void _SetStartTime()
        {
            // PdfStartTime
            Framework.Models.GetParamString("Report", "StartTime").SetText(DateTime.Now.ToString());
        }
        //付随処理（EndTime処理）
        private void _SetEndTime()
        {
            // PdfEndTime
            Framework.Models.GetParamString("Report", "EndTime").SetText(DateTime.Now.ToString());
        }

        /***********************************************************************
        * @brief    レポートファイル生成
        * @fn       CreateReport
        * @param    reportkey  HTML or CSV
        * @returns  保存ファイルパス(失敗したら空)
        **********************************************************************/
        public string CreateReport(string reportkey) // reportkey が CSV or HTML
        {
            // A report needs at least one stored tolerance row. With none, no file is deleted or
            // written and Empty is returned, so callers can tell "no report" from a path.
            var lstEvalResults = (ParamList)Framework.Models.GetParamList("Report", "JtlTable");
            if (lstEvalResults.GetItemsSize() == 0)
            {
                // eval結果がなかったら何もしない
                return Empty;
            }

            // Old preview files and the CSS copy are removed before building. The Tmp folder then
            // never mixes a new preview with leftovers from the other format.
            RemovePreview();
            // Records which kind of report is being built.
            Framework.Models.GetParamString("Report", "dispReportKey").SetText(reportkey);

            //-----------------------------------
            // レポートを作成する前に、保存してある設定から
            // エラー評価ラインの計算データを再更新する。
            SaveCurrentSettingData();

            // Any exception while building or writing is caught. Examples are a missing template,
            // an unknown Unit text thrown from ReplaceCommon, or a file error. The preview files
            // are removed again and Empty is returned instead of a path.
            try
            {
                string previewStr;
                if (reportkey == "HTML")
                {
                    // The graph must be drawn before the template is filled. ReplaceParamHTML
                    // chooses between the graph and the fallback image by checking whether this
                    // file exists.
                    CreateReportGraph();
                    // The preview shows exactly the HTML kept for SaveReport. SaveReport later
                    // swaps only the graph's image tag.
                    m_saveReportValue = ReplaceParamHTML();
                    previewStr = m_saveReportValue;
                    // CSSはそのまま
                    System.IO.File.Copy(
                        Framework.Models.ExePath("Template/conf.css"), TmpPath() + "conf.css", true);
                }
                else
                {
                    // CSV
                    m_saveReportValue = ReplaceParamCSV();
                    // For CSV the kept value is the raw CSV text, while the preview is that text
                    // embedded in an HTML page.
                    previewStr = ReplacePreviewCSV(m_saveReportValue);
                }
       
                // プレビュー作成
                var createFile = TmpPath() + (reportkey == "HTML" ? PREVIEW_HTML : PREVIEW_CSV);
                // The preview file name follows the same test as the branch above: "HTML" gives
                // PrintPreview.html, and any other key gives CSVPreviewOut.html.
                CreateFile(previewStr, createFile);

                // Returns the full preview path inside the Tmp folder, for example the Tmp folder
                // path followed by PrintPreview.html.
                return createFile;
            }
            catch
            {
                RemovePreview();
            }
            return Empty;
        }

        /// <summary>
        /// The old graph is removed first. If the controller writes no image, the HTML then gets
        /// the fallback picture instead of a graph left over from an earlier report.
        /// </summary>
        private void CreateReportGraph()
        {
            RemoveImage();
            // Drawing is handed to the Report controller, which receives the full target path in
            // the Tmp folder.
            var reportCont = (Cont_Report)Framework.Conts.GetCont("Report");
            reportCont.CreateReportGraph(TmpPath() + GRAPH_IMG);
        }


        /***********************************************************************
        * @brief    HTml変換メソッド
        * @fn       ReplaceParamHTML
        * @param    なし
        * @returns  変換後テキスト
        **********************************************************************/
        private string ReplaceParamHTML()
        {
            
            // Fills the HTML template in a fixed order: common settings, then the result stage,
            // then the estimate loop, then the image tag. When Unit is "Estimate", the result
            // stage deletes the result table; for any other unit it expands the result loop. The
            // order matters where placeholders overlap. PARAM_NOWDATE is replaced inside
            // ReplaceCommon before the loops replace PARAM_NO, which would otherwise match its
            // first eight characters.
            var jtlTable = (Param_JtlTable)Framework.Models.GetParamList("Report", "JtlTable");
            var resultData = (Param_JtlResultData)Framework.Models.GetParamList("Report", "JtlResultData");

            string replace;
            // WebClient.DownloadString is given the local template path from ExePath and returns
            // the file's text. The client is disposed right after reading.
            using (var wc = new System.Net.WebClient())
            {
                string templateFilePath;
                // Only "PAM4" selects the PAM4 template. "Normal" and any other text use the
                // normal template.
                switch (Framework.Models.GetParam("Report", "JtlMeasTypeSelect").ToString())
                {
                    case "Normal":
                        templateFilePath = "Template/HTML_01_Jitter_Tolerance_Normal.html";
                        break;
                    case "PAM4":
                        templateFilePath = "Template/HTML_02_Jitter_Tolerance_PAM4.html";
                        break;

                    default:
                        templateFilePath = "Template/HTML_01_Jitter_Tolerance_Normal.html";
                        break;
                }

                replace = wc.DownloadString(
                    Framework.Models.ExePath(templateFilePath));
            }
            // param置換 その１
            replace = ReplaceCommon(replace);
            // param置換 その２
            if (Framework.Models.GetParam("Report", "Unit").ToString() == "Estimate")
                replace = ReplaceParamDeleteResult(replace);
            else
                replace = ReplaceParamToleranceResult(replace, jtlTable, resultData);

            // param置換 その３（エラー評価パラメータ）
            replace = ReplaceParamEstimateResult(replace, jtlTable, resultData);
            // param置換 その４（推定画像）
            var gimg = TmpPath() + GRAPH_IMG;
            // The preview sits in the Tmp folder beside the graph, so "./ToleranceGraph.png"
            // resolves there. Without the file, the tag points one folder up to
            // Template/NoImage.GIF. Every PARAM_IMGLINE token gets the same tag.
            if (System.IO.File.Exists(gimg))
            {
                replace = replace.Replace(
                    "PARAM_IMGLINE",
                    "<IMG CLASS=\"Graph\" SRC=\"./ToleranceGraph.png\"></IMG>");
            }
            else
            {
                // "コンポーネントがありません"画像を掲示する場合
                replace = replace.Replace(
                    "PARAM_IMGLINE",
                    "<IMG CLASS=\"Graph\" SRC=\"../Template/NoImage.GIF\"></IMG>");
            }
            // 置換終了
            return replace;
        }

        /***********************************************************************
        * @brief    CSV変換メソッド
        * @fn       ReplaceParamCSV
        * @param    なし
        * @returns  変換後テキスト
        **********************************************************************/
        private string ReplaceParamCSV()
        {
            // Fills the CSV template with the common settings, one detail row per display-list
            // record, and the estimate loop. Unlike the HTML path it adds no image and never
            // deletes the result table.
            var jtlTable = (Param_JtlTable)Framework.Models.GetParamList("Report", "JtlTable");
            var resultData = (Param_JtlResultData)Framework.Models.GetParamList("Report", "JtlResultData");
            var detailTable = (Param_JtlDetailTable)Framework.Models.GetParamList("Report", "JtlDetailTable");

            // Chooses how the detail table builds its display list. "Error Count" uses
            // MakeDisplayListForEC, and every other unit uses MakeDisplayListForER. A PAM4
            // measurement then replaces either choice with MakeDisplayListForPAM4, so PAM4 wins
            // whatever the unit.
            if (Framework.Models.GetParam("Report", "Unit").ToString() == "Error Count")
            {
                detailTable.SetDisplayListMaker(Param_JtlDetailTable.MakeDisplayListForEC);
            }
            else
            {
                detailTable.SetDisplayListMaker(Param_JtlDetailTable.MakeDisplayListForER);
            }

            string templateFilePath;
            // The template file follows the same PAM4 test as the display list, so the template's
            // placeholders and the list's columns come from the same choice.
            if (Framework.Models.GetParam("Report", "JtlMeasTypeSelect").ToString() == "PAM4")
            {
                templateFilePath = "Template/CSV_02_Jitter_Tolerance_PAM4.txt";
                detailTable.SetDisplayListMaker(Param_JtlDetailTable.MakeDisplayListForPAM4);
            }
            else
            {
                templateFilePath = "Template/CSV_01_Jitter_Tolerance_Normal.txt";
            }

            string replace;
            // The template is read as text through StreamReader's default UTF-8 decoding. Both
            // streams are closed by the using blocks even if reading fails.
            using (System.IO.FileStream fs = System.IO.File.Open(
                Framework.Models.ExePath(templateFilePath), System.IO.FileMode.Open))
            {
                using (var sr = new System.IO.StreamReader(fs))
                {
                    replace = sr.ReadToEnd();
                }
            }
            // param置換 その１
            replace = ReplaceCommon(replace);
            // param置換 その２
            replace = ReplaceParamDetailResult(replace, detailTable);
            // param置換 その３（エラー評価パラメータ）
            replace = ReplaceParamEstimateResult(replace, jtlTable, resultData);
            // 置換終了
            return replace;
        }

        /***********************************************************************
        * @brief    CSVプレビュー変換メソッド
        * @fn       ReplacePreviewCSV
        * @param    csvBody  CSVの内容
        * @returns  変換後テキスト
        **********************************************************************/
        private string ReplacePreviewCSV(string csvBody)
        {
            // Loads the CSVPreview.html page the same way ReplaceParamHTML loads its template. The
            // CSV text is then inserted at every PARAM_CSVPREVIEW token unchanged.
            string previewStr;
            using (var wc = new System.Net.WebClient())
            {
                previewStr = wc.DownloadString(
                    Framework.Models.ExePath("Template/CSVPreview.html"));
            }
            return previewStr.Replace("PARAM_CSVPREVIEW", csvBody);
        }

        /// <summary>
        /// Replaces the setting placeholders shared by both templates, using the snapshot values in
        /// the Report model. string.Replace swaps every occurrence, and a placeholder missing from
        /// a template is skipped without error. When one placeholder begins another, the longer one
        /// must be replaced first.
        /// </summary>
        private string ReplaceCommon(string replace)
        {
            // param置換 その１
            // PARAM_NOWDATE
            replace = replace.Replace("PARAM_NOWDATE", Now.ToString());
            // PARAM_BITRATE
            replace = replace.Replace("PARAM_BITRATE", Framework.Models.GetParam("Report", "Bitrate").ToString());
            // PARAM_PATTERNGENERATOR
            replace = replace.Replace("PARAM_PATTERNGENERATOR", Framework.Models.GetParam("Report", "PatternGenerator").ToString());
            // PARAM_SYSTEM_CLOCK
            replace = replace.Replace("PARAM_SYSTEM_CLOCK", Framework.Models.GetParam("Report", "SystemClock").ToString());
            // PARAM_TEST_PATTERN
            replace = replace.Replace("PARAM_TEST_PATTERN", Framework.Models.GetParam("Report", "TestPattern").ToString());
            // PARAM_SJ_PJ_SELECT
            var pjselect = Framework.Models.GetParam("Report", "SJSelect").ToString();
            replace = replace.Replace("PARAM_SJ_PJ_SELECT", pjselect);
            // Only the exact text "OFF" hides the SJ frequency and amplitude as "---". Any other
            // text, including the "---" default, prints the stored values.
            if (pjselect == "OFF")
            {
                // オフの場合は—
                replace = replace.Replace("PARAM_SJ_FREQ", "---");
                replace = replace.Replace("PARAM_SJ_AMP", "---");
            }
            else
            {
                // PARAM_SJ_FREQ
                replace = replace.Replace("PARAM_SJ_FREQ", Framework.Models.GetParam("Report", "SJFrequency").ToString());
                // PARAM_SJ_AMP
                replace = replace.Replace("PARAM_SJ_AMP", Framework.Models.GetParam("Report", "SJAmplitude").ToString());
            }

            // PARAM_SSC_SSC
            var ssc = Framework.Models.GetParam("Report", "SSC").ToString();
            replace = replace.Replace("PARAM_SSC_SSC", ssc);
            // When SSC is "OFF", only the deviation is hidden. Type and frequency are printed in
            // every case.
            if (ssc == "OFF")
            {
                // オフの場合は—
                replace = replace.Replace("PARAM_SSC_DEV", "---");
            }
            else
            {
                // PARAM_SSC_DEV
                replace = replace.Replace("PARAM_SSC_DEV", Framework.Models.GetParam("Report", "SSCDeviation").ToString());
            }
            
            // PARAM_SSC_TYPE
            replace = replace.Replace("PARAM_SSC_TYPE", Framework.Models.GetParam("Report", "SSCType").ToString());
            // PARAM_SSC_FREQ
            replace = replace.Replace("PARAM_SSC_FREQ", Framework.Models.GetParam("Report", "SSCFrequency").ToString());

            // PARAM_RJ_RJ
            var rj = Framework.Models.GetParam("Report", "RJ").ToString();
            replace = replace.Replace("PARAM_RJ_RJ", rj);
            // RJ details are shown only when RJ reads exactly "ON". For any other text, filter and
            // amplitudes show "---", while HPF and LPF still print their stored values.
            if (rj == "ON")
            {
                // PARAM_RJ_FILTER
                var rjFilter = Framework.Models.GetParam("Report", "RJFilter").ToString();
                replace = replace.Replace("PARAM_RJ_FILTER", Framework.Models.GetParam("Report", "RJFilter").ToString());
                // A "User" filter shows the single amplitude with HPF and LPF; any other filter
                // shows the LF and HF amplitudes. In both branches PARAM_RJ_AMPLF and
                // PARAM_RJ_AMPHF are replaced before PARAM_RJ_AMP, which is the start of both.
                // Reversing that would leave the amplitude followed by "LF" or "HF".
                if (rjFilter == "User")
                {
                    // PARAM_RJ_AMPLF
                    replace = replace.Replace("PARAM_RJ_AMPLF", "---");
                    // PARAM_RJ_AMPHF
                    replace = replace.Replace("PARAM_RJ_AMPHF", "---");
                    // PARAM_RJ_AMP
                    replace = replace.Replace("PARAM_RJ_AMP", Framework.Models.GetParam("Report", "RJAmplitude").ToString());
                    // PARAM_RJ_HPF
                    replace = replace.Replace("PARAM_RJ_HPF", Framework.Models.GetParam("Report", "RJHPF").ToString());
                    // PARAM_RJ_LPF
                    replace = replace.Replace("PARAM_RJ_LPF", Framework.Models.GetParam("Report", "RJLPF").ToString());
                }
                else
                {
                    // PARAM_RJ_AMPLF
                    replace = replace.Replace("PARAM_RJ_AMPLF", Framework.Models.GetParam("Report", "RJAmplitudeLF").ToString());
                    // PARAM_RJ_AMPHF
                    replace = replace.Replace("PARAM_RJ_AMPHF", Framework.Models.GetParam("Report", "RJAmplitudeHF").ToString());
                    // PARAM_RJ_AMP
                    replace = replace.Replace("PARAM_RJ_AMP", "---");
                    // PARAM_RJ_HPF
                    replace = replace.Replace("PARAM_RJ_HPF", "---");
                    // PARAM_RJ_LPF
                    replace = replace.Replace("PARAM_RJ_LPF", "---");
                }
            }
            else
            {
                // PARAM_RJ_FILTER
                replace = replace.Replace("PARAM_RJ_FILTER", "---");
                // PARAM_RJ_AMPLF
                replace = replace.Replace("PARAM_RJ_AMPLF", "---");
                // PARAM_RJ_AMPHF
                replace = replace.Replace("PARAM_RJ_AMPHF", "---");
                // PARAM_RJ_AMP
                replace = replace.Replace("PARAM_RJ_AMP", "---");
                // PARAM_RJ_HPF
                replace = replace.Replace("PARAM_RJ_HPF", Framework.Models.GetParam("Report", "RJHPF").ToString());
                // PARAM_RJ_LPF
                replace = replace.Replace("PARAM_RJ_LPF", Framework.Models.GetParam("Report", "RJLPF").ToString());
            }

            // PARAM_BUJ_BUJ
            var buj = Framework.Models.GetParam("Report", "BUJ").ToString();
            replace = replace.Replace("PARAM_BUJ_BUJ", buj);
            // When BUJ is "OFF", only the amplitude is hidden. PRBS, bit rate and LPF are printed
            // in every case.
            if (buj == "OFF")
            {
                // オフの場合は—
                replace = replace.Replace("PARAM_BUJ_AMP", "---");
            }
            else
            {
                // PARAM_BUJ_AMP
                replace = replace.Replace("PARAM_BUJ_AMP", Framework.Models.GetParam("Report", "BUJAmplitude").ToString());
            }
            // PARAM_BUJ_PRBS
            replace = replace.Replace("PARAM_BUJ_PRBS", Framework.Models.GetParam("Report", "BUJPRBS").ToString());
            // PARAM_BUJ_BITRATE
            replace = replace.Replace("PARAM_BUJ_BITRATE", Framework.Models.GetParam("Report", "BUJBitrate").ToString());
            // PARAM_BUJ_LPF
            replace = replace.Replace("PARAM_BUJ_LPF", Framework.Models.GetParam("Report", "BUJLPF").ToString());

            //  PARAM_EXT_EXT
            if(Framework.Models.GetParam("Report", "ExtJ").ToString() == "ON") {
                // Any text other than exactly "ON" counts as disabled, the "---" default included.
                replace = replace.Replace("PARAM_EXT_EXT", "Enable");
            }
            else
            {
                replace = replace.Replace("PARAM_EXT_EXT", "Disable");
            }
            // PARAM_WAITINGTIME
            replace = replace.Replace("PARAM_WAITINGTIME", Framework.Models.GetParam("Report", "Waiting").ToString());
            // PARAM_SETTLINGTIME
            replace = replace.Replace("PARAM_SETTLINGTIME", Framework.Models.GetParam("Report", "Settling").ToString());
            // PARAM_GATINGTIME
            replace = replace.Replace("PARAM_GATINGTIME", Framework.Models.GetParam("Report", "Gaiting").ToString());
            // PARAM_UNIT
            // PARAM_UNIT_ITEM
            // PARAM_THRESHOLD
            switch (Framework.Models.GetParam("Report", "Unit").ToString())
            {
                // Unit decides the result label and the threshold source. "Error Rate" prints
                // ErrorThreshold, and "Error Count" prints ErrorCount. "Estimate" is labelled as a
                // rate with "---" for threshold. Any other text, such as "---" before a snapshot,
                // throws NotSupportedException, which CreateReport catches.
                case "Error Rate":
                    replace = replace.Replace("PARAM_RESULT_ERROR_TYPE", "Error Rate");
                    replace = replace.Replace("PARAM_UNIT_ITEM", "Error Rate");
                    replace = replace.Replace("PARAM_THRESHOLD", Framework.Models.GetParam("Report", "ErrorThreshold").ToString());
                    break;
                case "Error Count":
                    replace = replace.Replace("PARAM_RESULT_ERROR_TYPE", "Error Count");
                    replace = replace.Replace("PARAM_UNIT_ITEM", "Error Count");
                    replace = replace.Replace("PARAM_THRESHOLD", Framework.Models.GetParam("Report", "ErrorCount").ToString());
                    break;
                case "Estimate":
                    replace = replace.Replace("PARAM_RESULT_ERROR_TYPE", "Error Rate");
                    replace = replace.Replace("PARAM_UNIT_ITEM", "Error Rate");
                    replace = replace.Replace("PARAM_THRESHOLD", "---");
                    break;
                default:
                    throw new NotSupportedException();
            }
            // This runs after PARAM_UNIT_ITEM, which begins with this token. Reversing the order
            // would print the unit text followed by "_ITEM".
            replace = replace.Replace("PARAM_UNIT", Framework.Models.GetParam("Report", "Unit").ToString());
            // PARAM_SEARCH
            replace = replace.Replace("PARAM_SEARCH", Framework.Models.GetParam("Report", "DirectionSearch").ToString());
            // PARAM_AUTOSEARCH
            replace = replace.Replace("PARAM_AUTOSEARCH", Framework.Models.GetParam("Report", "AutoSearch").ToString());
            // PARAM_HIGHLIGHT_ERROR_RATE
            replace = replace.Replace("PARAM_HIGHLIGHT_ERROR_RATE", Framework.Models.GetParam("Report", "HighlightErrorRate").ToString());
            // PARAM_MEASSEQUENCE
            replace = replace.Replace("PARAM_MEASSEQUENCE", Framework.Models.GetParam("Report", "MeasurementSequence").ToString());

            // Test Configulation
            replace = replace.Replace("PARAM_MEAS_TYPE", Framework.Models.GetParam("Report", "JtlMeasTypeSelect").ToString());
            // Matches the PAM4 block from its start marker through its end marker and the
            // whitespace after it, capturing the inner text as pam4setting. [\s\S]* is greedy, so
            // two such blocks in one template would be taken as one span. The marker text,
            // including the two spaces before "-->", must match the template exactly.
            var pam4matchBlock = new System.Text.RegularExpressions.Regex("<!-- @PAM4_SETTING_PARAM_START@  -->\\s*\\n*(?<pam4setting>[\\s\\S]*)<!-- @PAM4_SETTING_PARAM_END@  -->\\s*\\n*");
            var pam4ConfigTable = "";

            // For a PAM4 measurement the captured block is filled and put back without its
            // markers. Otherwise pam4ConfigTable stays empty and the Replace below deletes the
            // whole block. If the markers are absent, the group is empty and nothing changes.
            if (Framework.Models.GetParam("Report", "JtlMeasTypeSelect").ToString() == "PAM4")
            {
                pam4ConfigTable = pam4matchBlock.Match(replace).Groups["pam4setting"].Value;

                pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_PATTERN_SELECT", Framework.Models.GetParam("Report", "PAMPatternSelect").ToString());

                bool
                    bDataXDataItemData_Enb = true,
                    bDataXDataItemXData_Enb = true;

                //PAMCurrentAmplifiersCond Single-Ended時の表示判定
                var pam_current_amp_selcond = Framework.Models.GetParam("Report", "PAMCurrentAmplifiersCond").ToString();
                // In "Single-Ended" mode only the chosen side's thresholds are shown. "Data"
                // blanks the XData thresholds, and "XData" blanks the Data thresholds. The label
                // becomes, for example, "Single-Ended Data". Any other mode, or another data text,
                // shows both sets.
                if (pam_current_amp_selcond == "Single-Ended")
                {
                    var pam_current_amp_seldata = Framework.Models.GetParam("Report", "PAMCurrentAmplifiersData").ToString();
                    switch (pam_current_amp_seldata)
                    {
                        case "Data":
                            bDataXDataItemXData_Enb = false;
                            break;

                        case "XData":
                            bDataXDataItemData_Enb = false;
                            break;
                    }
                    pam_current_amp_selcond += " " + pam_current_amp_seldata;
                }

                pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_CURRENT_AMPLIFIERS", pam_current_amp_selcond);
                if (bDataXDataItemData_Enb)
                {
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_UPPER_VTH_DATA", Framework.Models.GetParam("Report", "PAMUpperEyeThresholdData").ToString());
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_MIDDLE_VTH_DATA", Framework.Models.GetParam("Report", "PAMMiddleEyeThresholdData").ToString());
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_LOWER_VTH_DATA", Framework.Models.GetParam("Report", "PAMLowerEyeThresholdData").ToString());
                }
                else
                {
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_UPPER_VTH_DATA", "---");
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_MIDDLE_VTH_DATA", "---");
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_LOWER_VTH_DATA", "---");
                }
                if (bDataXDataItemXData_Enb)
                {
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_UPPER_VTH_XDATA", Framework.Models.GetParam("Report", "PAMUpperEyeThresholdXData").ToString());
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_MIDDLE_VTH_XDATA", Framework.Models.GetParam("Report", "PAMMiddleEyeThresholdXData").ToString());
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_LOWER_VTH_XDATA", Framework.Models.GetParam("Report", "PAMLowerEyeThresholdXData").ToString());
                }
                else
                {
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_UPPER_VTH_XDATA", "---");
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_MIDDLE_VTH_XDATA", "---");
                    pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_LOWER_VTH_XDATA", "---");
                }
                // Clock delays are printed for all three eyes whatever the amplifier mode.
                pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_UPPER_CLOCK_DELAY_MUI", Framework.Models.GetParam("Report", "PAMUpperEyeClockDelaymUI").ToString());
                pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_MIDDLE_CLOCK_DELAY_MUI", Framework.Models.GetParam("Report", "PAMMiddleEyeClockDelaymUI").ToString());
                pam4ConfigTable = pam4ConfigTable.Replace("PARAM_PAM_LOWER_CLOCK_DELAY_MUI", Framework.Models.GetParam("Report", "PAMLowerEyeClockDelaymUI").ToString());
            }
            // This runs in every mode. With a filled block it swaps that block in place of the
            // markers; with an empty string it removes block and markers together.
            replace = pam4matchBlock.Replace(replace, pam4ConfigTable);

            // PCI Option
            var compliMatchBlock = new System.Text.RegularExpressions.Regex("<!-- @COMPLIANCE_CONDITION_START@  -->\\s*\\n*(?<compliance>[\\s\\S]*)<!-- @COMPLIANCE_CONDITION_END@  -->\\s*\\n*");
            var note = "";
            var saveScpiMode = Framework.Models.GetParamString("Report", "SaveScpiMode");

            // The compliance section follows the same keep-or-delete pattern as the PAM4 block. It
            // is kept and filled only when the snapshot's SaveScpiMode reads "PCI".
            if (saveScpiMode.ToString() == "PCI")
            {
                note = compliMatchBlock.Match(replace).Groups["compliance"].Value;
                note = note.Replace("PARAM_PCIE_BASE_SPEC", Framework.Models.GetParam("Report", "PCIeBaseSpec").ToString());
                note = note.Replace("PARAM_DISABLE_SCRAMBLING", Framework.Models.GetParam("Report", "DisableScrambling").ToString());
                note = note.Replace("PARAM_SKP_INSERT", Framework.Models.GetParam("Report", "SKPInsert").ToString());
            }
            // Outside PCI mode, note is empty, so the compliance section and its markers vanish
            // from the report.
            replace = compliMatchBlock.Replace(replace, note);



            // PARAM_STARTTIME
            replace = replace.Replace("PARAM_STARTTIME", Framework.Models.GetParamString("Report", "StartTime").ToString());
            // PARAM_ENDTIME
            replace = replace.Replace("PARAM_ENDTIME", Framework.Models.GetParamString("Report", "EndTime").ToString());
            // PARAM_ALL_JUDGE
            replace = replace.Replace("PARAM_ALL_JUDGE", Framework.Models.GetParamString("Report", "JtlMeasAllJudge").ToString());
            // Start time, end time and the overall judge print the texts stored by the snapshot,
            // unchanged.
            return replace;
        }

        /// <summary>
        /// Used for HTML when Unit is "Estimate". It removes everything from the RESULT_TABLE start
        /// marker through the end marker and the whitespace after it.
        /// </summary>
        private string ReplaceParamDeleteResult(string replace)
        {
            // 中味を削除
            var matchBlock = new Regex("<!-- @RESULT_TABLE_START@  -->\\s*\\n*(?<result>[\\s\\S]*)<!-- @RESULT_TABLE_END@  -->\\s*\\n*");
            // Without the markers the template is returned unchanged.
            var deleteChanged = matchBlock.Replace(replace, Empty);
            return deleteChanged;
        }

        /// <summary>
        /// Expands the result loop. The text between the RESULT_LOOP markers is copied once per
        /// display-list record and filled with that record's values. The copies are joined in
        /// record order and replace the loop together with its markers. Three records give three
        /// filled copies, and no records give an empty loop.
        /// </summary>
        private string ReplaceParamToleranceResult(
            string replace,
            Param_JtlTable jtlTable,
            Param_JtlResultData resultData)
        {
            // 評価結果ループを抜く
            var matchBlock = new Regex("<!-- @RESULT_LOOP_START@  -->\\s*\\n*(?<result>[\\s\\S]*)<!-- @RESULT_LOOP_END@  -->\\s*\\n*");
            // Without loop markers the group is empty, every row copy is empty, and the final
            // Replace finds nothing to change.
            var result = matchBlock.Match(replace).Groups["result"].Value;  // 変更前
            var changedStr = Empty;                                         // 変更後

            // 評価結果ループ 
            var jt = jtlTable.GetDisplayList();
            // Column positions are looked up by name once. getFormatedItem then supplies each
            // cell's display text.
            var icolNo = jt.getColumnIndex("No.");
            var icolItemFreq = jt.getColumnIndex("Freq");
            var icolItemMask = jt.getColumnIndex("Mask");
            var icolItemUpperLimit = jt.getColumnIndex("UpperLimit");
            var icolItemLowerLimit = jt.getColumnIndex("LowerLimit");
            var icolItemMeasUi = jt.getColumnIndex("MeasUI");
            var icolItemJudge = jt.getColumnIndex("Judge");
            var icolItemFlow = jt.getColumnIndex("Flow");
            for (var i = 0; i < jt.m_Records.Length; i++)
            {
                var strResult = result;
                strResult = strResult.Replace("PARAM_NO", jt.getFormatedItem(icolNo, i));
                strResult = strResult.Replace("PARAM_RESULT_FREQ", jt.getFormatedItem(icolItemFreq, i));
                strResult = strResult.Replace("PARAM_RESULT_MASK", jt.getFormatedItem(icolItemMask, i));
                strResult = strResult.Replace("PARAM_RESULT_UPPERLIMIT", jt.getFormatedItem(icolItemUpperLimit, i));
                strResult = strResult.Replace("PARAM_RESULT_LOWERLIMIT", jt.getFormatedItem(icolItemLowerLimit, i));
                strResult = strResult.Replace("PARAM_RESULT_MEASUI_NORMAL", jt.getFormatedItem(icolItemMeasUi, i));
                strResult = strResult.Replace("PARAM_RESULT_JUDGE_NORMAL", jt.getFormatedItem(icolItemJudge, i));
                strResult = strResult.Replace("PARAM_RESULT_FL_NORMAL", jt.getFormatedItem(icolItemFlow, i));
                // The PAM rows for a frequency are looked up with the raw frequency item, not its
                // formatted text. Row j fills the placeholders ending in _j from its m_Items[1],
                // [2], [3] and [7].
                var putResult = resultData.GetResultDataFromFreq(jt.getItem(icolItemFreq, i));
                for (var j = 0; j < putResult.Length; j++)
                {
                    var pr = putResult[j];
                    strResult = strResult.Replace("PARAM_RESULT_POSITION_PAM_" + j, pr.m_Items[1]);
                    strResult = strResult.Replace("PARAM_RESULT_MEASUI_PAM_" + j, pr.m_Items[2]);
                    strResult = strResult.Replace("PARAM_RESULT_JUDGE_PAM_" + j, pr.m_Items[3]);
                    strResult = strResult.Replace("PARAM_RESULT_FL_PAM_" + j, pr.m_Items[7]);
                }
                changedStr += strResult;
            }

            var replaceResult = matchBlock.Replace(replace, changedStr);
            // Only the two RESULT_TABLE marker comments and their trailing whitespace are removed.
            // The table markup between them stays.
            replaceResult = new Regex("<!-- @RESULT_TABLE_START@  -->\\s*\\n*").Replace(replaceResult, Empty);
            replaceResult = new Regex("<!-- @RESULT_TABLE_END@  -->\\s*\\n*").Replace(replaceResult, Empty);
            return replaceResult;
        }

        /// <summary>
        /// CSV counterpart of the result loop, driven by the detail table's display list.
        /// ReplaceParamCSV has already chosen that list's maker through SetDisplayListMaker.
        /// </summary>
        private string ReplaceParamDetailResult(
            string replace, Param_JtlDetailTable jtlDetailTable)
        {
            // 評価結果ループを抜く
            var matchBlock = new Regex("<!-- @RESULT_LOOP_START@  -->\\s*\\n*(?<result>[\\s\\S]*)<!-- @RESULT_LOOP_END@  -->\\s*\\n*");
            var result = matchBlock.Match(replace).Groups["result"].Value;  // 変更前
            var changedStr = Empty;                                         // 変更後
            
            // 評価結果ループ 
            var jt = jtlDetailTable.GetDisplayList();
            int icolItemNo = jt.getColumnIndex("No.");
            int icolItemFreq = jt.getColumnIndex("Freq");
            int icolItemMask = jt.getColumnIndex("Mask");
            int icolItemUpperLimit = jt.getColumnIndex("UpperLimit");
            int icolItemLowerLimit = jt.getColumnIndex("LowerLimit");
            int icolItemMeasUi = jt.getColumnIndex("MeasUI");
            // Whether the error-rate and eye columns exist depends on the chosen display-list
            // maker. An index below zero means the column is absent, and its placeholder is left
            // in the text untouched.
            int icolItemNorBer = jt.getColumnIndex("ErrorRate");
            int icolItemJudge = jt.getColumnIndex("Judge");
            int icolItemFlow = jt.getColumnIndex("Flow");
            int icolItemUpperEye = jt.getColumnIndex("UpperEye");
            int icolItemMiddleEye = jt.getColumnIndex("MiddleEye");
            int icolItemLowerEye = jt.getColumnIndex("LowerEye");
            int icolItemTotalEye = jt.getColumnIndex("TotalEye");
            // Rows follow the display list's record order. With no records the loop body
            // disappears and only the surrounding text remains.
            for (var i = 0; i < jt.m_Records.Length; i++)
            {
                var strResult = result;
                strResult = strResult.Replace("PARAM_NO", jt.getFormatedItem(icolItemNo, i));
                strResult = strResult.Replace("PARAM_RESULT_FREQ", jt.getFormatedItem(icolItemFreq, i));
                strResult = strResult.Replace("PARAM_RESULT_MASK", jt.getFormatedItem(icolItemMask, i));
                strResult = strResult.Replace("PARAM_RESULT_UPPERLIMIT", jt.getFormatedItem(icolItemUpperLimit, i));
                strResult = strResult.Replace("PARAM_RESULT_LOWERLIMIT", jt.getFormatedItem(icolItemLowerLimit, i));
                strResult = strResult.Replace("PARAM_RESULT_DETAIL_MEASUI", jt.getFormatedItem(icolItemMeasUi, i));
                strResult = strResult.Replace("PARAM_RESULT_JUDGE", jt.getFormatedItem(icolItemJudge, i));
                strResult = strResult.Replace("PARAM_RESULT_FL", jt.getFormatedItem(icolItemFlow, i));
                // このへんは設定により可有無
                if (icolItemNorBer >= 0)
                    strResult = strResult.Replace("PARAM_RESULT_DETAIL_NORMALBER", jt.getFormatedItem(icolItemNorBer, i));
                if (icolItemUpperEye >= 0)
                    strResult = strResult.Replace("PARAM_RESULT_DETAIL_UPPERBER", jt.getFormatedItem(icolItemUpperEye, i));
                if (icolItemMiddleEye >= 0)
                    strResult = strResult.Replace("PARAM_RESULT_DETAIL_MIDDLEBER", jt.getFormatedItem(icolItemMiddleEye, i));
                if (icolItemLowerEye >= 0)
                    strResult = strResult.Replace("PARAM_RESULT_DETAIL_LOWERBER", jt.getFormatedItem(icolItemLowerEye, i));
                if (icolItemTotalEye >= 0)
                    strResult = strResult.Replace("PARAM_RESULT_DETAIL_TOTALBER", jt.getFormatedItem(icolItemTotalEye, i));
                changedStr += strResult;
            }

            var replaceResult = matchBlock.Replace(replace, changedStr);
            replaceResult = new Regex("<!-- @RESULT_TABLE_START@  -->\\s*\\n*").Replace(replaceResult, Empty);
            replaceResult = new Regex("<!-- @RESULT_TABLE_END@  -->\\s*\\n*").Replace(replaceResult, Empty);
            return replaceResult;
        }

        /// <summary>
        /// Expands the estimate loop in the same way, once per record of the tolerance table's
        /// display list. It uses the estimate columns and PAM items 1, 4, 5 and 6. It runs for both
        /// HTML and CSV after the result stage. It leaves the RESULT_TABLE markers alone because
        /// that stage has already removed or stripped them.
        /// </summary>
        private string ReplaceParamEstimateResult(string replace, Param_JtlTable jtlTable, Param_JtlResultData resultData)
        {
            // エラー評価パラメータループを抜く
            var matchBlock = new Regex("<!-- @RESULT_ESTIMATE_LOOP_START@  -->\\s*\\n*(?<estimate>[\\s\\S]*)<!-- @RESULT_ESTIMATE_LOOP_END@  -->\\s*\\n*");
            // Without the estimate markers the group is empty and the text is returned unchanged.
            var estimate = matchBlock.Match(replace).Groups["estimate"].Value;      // 変更前
            var changedStr = Empty;                                                 // 変更後

            // 評価結果ループ 
            var jt = jtlTable.GetDisplayList();
            var icolItemNo = jt.getColumnIndex("No.");
            var icolItemFreq = jt.getColumnIndex("Freq");
            var icolItemMask = jt.getColumnIndex("Mask");
            var icolItemUpperLimit = jt.getColumnIndex("UpperLimit");
            var icolItemLowerLimit = jt.getColumnIndex("LowerLimit");
            var icolEstimateUi = jt.getColumnIndex("EstimateUI");
            var icolEstimateR2 = jt.getColumnIndex("EstimateR2");
            var icolEstimateJudge = jt.getColumnIndex("EstimateJudge");
            for (var i = 0; i < jt.m_Records.Length; i++)
            {
                var strResult = estimate;
                strResult = strResult.Replace("PARAM_NO", jt.getFormatedItem(icolItemNo, i));
                strResult = strResult.Replace("PARAM_RESULT_FREQ", jt.getFormatedItem(icolItemFreq, i));
                strResult = strResult.Replace("PARAM_RESULT_MASK", jt.getFormatedItem(icolItemMask, i));
                strResult = strResult.Replace("PARAM_RESULT_UPPERLIMIT", jt.getFormatedItem(icolItemUpperLimit, i));
                strResult = strResult.Replace("PARAM_RESULT_LOWERLIMIT", jt.getFormatedItem(icolItemLowerLimit, i));
                strResult = strResult.Replace("PARAM_RESULT_ESTIMATE_UI_NORMAL", jt.getFormatedItem(icolEstimateUi, i));
                strResult = strResult.Replace("PARAM_RESULT_ESTIMATE_R2_NORMAL", jt.getFormatedItem(icolEstimateR2, i));
                strResult = strResult.Replace("PARAM_RESULT_ESTIMATE_JUDGE_NORMAL", jt.getFormatedItem(icolEstimateJudge, i));
                // As in the result loop, PAM rows are found by the raw frequency. Row j fills only
                // the placeholders ending in _j.
                var putResult = resultData.GetResultDataFromFreq(jt.getItem(icolItemFreq, i));
                for (var j = 0; j < putResult.Length; j++)
                {
                    var pr = putResult[j];
                    strResult = strResult.Replace(
                        "PARAM_RESULT_POSITION_PAM_" + j, pr.m_Items[1]);
                    strResult = strResult.Replace(
                        "PARAM_RESULT_ESTIMATE_UI_PAM_" + j, pr.m_Items[4]);
                    strResult = strResult.Replace(
                        "PARAM_RESULT_ESTIMATE_R2_PAM_" + j, pr.m_Items[5]);
                    strResult = strResult.Replace(
                        "PARAM_RESULT_ESTIMATE_JUDGE_PAM_" + j, pr.m_Items[6]);
                }

                changedStr += strResult;
            }

            // The joined rows replace the whole estimate block, markers included.
            var replaceResult = matchBlock.Replace(replace, changedStr);
            return replaceResult;
        }

        /***********************************************************************
        * @brief    一時ファイル削除メソッド(Preview/Image)
        * @fn       ClearFile
        * @param    なし
        * @returns  なし
        **********************************************************************/
        public void ClearFile()
        {
            // Deletes the preview pages, the CSS copy and the graph from the Tmp folder.
            // m_saveReportValue is left as it is.
            RemovePreview();
            RemoveImage();
        }

        private void RemovePreview()
        {
            DeleteFile(TmpPath() + PREVIEW_HTML);
            DeleteFile(TmpPath() + PREVIEW_CSV);
            DeleteFile(TmpPath() + "conf.css"); // HTMLからは参照のため念のため
        }

        private void RemoveImage()
        {
            DeleteFile(TmpPath() + GRAPH_IMG);
        }

        /***********************************************************************
        * @brief    削除メソッド
        * @fn       DeleteFile
        * @param    delFile  削除するファイル
        * @returns  なし
        **********************************************************************/
        private void DeleteFile(string delFile)
        {
            // A missing file is skipped silently. Other errors from Delete, such as a locked file,
            // pass to the caller.
            if (System.IO.File.Exists(delFile))
            {
                System.IO.File.Delete(delFile);
            }
        }

        /***********************************************************************
        * @brief    レポート保存メソッド
        * @fn       SaveReport
        * @param    fileName   保存ファイル名
        * @param    reportKey  HTML or CSV
        * @returns  なし
        **********************************************************************/
        public void SaveReport(string fileName, string reportKey)
        {
            // Writes the text kept by the last CreateReport, so reportKey should match the key
            // used there. "HTML" also writes the CSS and the graph beside the file. Any other key
            // writes the kept text alone.
            if (reportKey == "HTML")
            {
                var dir = System.IO.Path.GetDirectoryName(fileName);
                // m_saveReportValueから画像までのパスを保険のため直書きでやる
                var replace = m_saveReportValue;
                // The saved image is named after the report file. Saving to a folder D as
                // run1.html gives D\IMG\run1.png, and the tag points to ./IMG/run1.png.
                var img = System.IO.Path.GetFileNameWithoutExtension(fileName) + ".png";
                // The pattern has no Singleline option, so .* stays on one line. It matches the
                // graph tag that ReplaceParamHTML wrote, up to the last </IMG> on that line.
                var regex = new Regex("<IMG CLASS=\"Graph\".*</IMG>");
                replace = regex.Replace(replace, "<IMG CLASS=\"Graph\" SRC=\"./IMG/" + img + "\"></IMG>");
                CreateFile(replace, fileName);
                System.IO.File.Copy(
                    Framework.Models.ExePath("Template\\conf.css"), dir + "\\conf.css", true);
                // The IMG folder is created only when missing. The copy below overwrites an
                // earlier image of the same name.
                if(!System.IO.Directory.Exists(dir + "\\IMG\\"))
                {
                    System.IO.Directory.CreateDirectory(dir + "\\IMG\\");
                }
                System.IO.File.Copy(TmpPath() + GRAPH_IMG, dir + "\\IMG\\" + img, true);
            }
            else
            {
                // For CSV the raw CSV text is saved, not the HTML preview page.
                var fileBody = m_saveReportValue;
                CreateFile(fileBody, fileName);
            }
        }

        /***********************************************************************
        * @brief    ファイル生成メソッド
        * @fn       CreateFile
        * @param    fileBody    書き込む内容
        * @param    createPath  生成ファイルパス
        * @returns  なし
        **********************************************************************/
        public void CreateFile(string fileBody, string createPath)
        {
            // File.Create replaces any existing file at the path. StreamWriter writes the text as
            // UTF-8 without a byte order mark.
            using (System.IO.FileStream fs = System.IO.File.Create(createPath))
            {
                using (var writer = new System.IO.StreamWriter(fs))
                {
                    // 書き込む
                    writer.Write(fileBody);
                }
            }
        }

        /***********************************************************************
        * @brief    ファイル置き場取得メソッド
        * @fn       TmpPath
        * @param    なし
        * @returns  一時フォルダパス
        **********************************************************************/
        public string TmpPath()
        {
            // Resolves the Tmp folder under the executable's folder and creates it when missing,
            // so every caller can write into it. Callers append file names directly to the
            // returned text.
            string tmp = Framework.Models.ExePath("Tmp\\");
            if (!System.IO.Directory.Exists(tmp))
            {
                System.IO.Directory.CreateDirectory(tmp);
            }
            return tmp;
        }

        //付随処理（レポートデータ有無判定）
        public bool IsExistReportData()
        {
            // Report data counts as present exactly while EndTime is non-empty. That holds from
            // the end of SaveMeasurementData until ClearReportData or a measurement-type reset
            // empties it.
            return GetParamString("EndTime").ToString() != Empty;
        }

        public void ClearReportData()
        {
            // An empty EndTime meets the condition on which the constructor's EndTime handler
            // calls ClearPreviewData.
            GetParamString("EndTime").SetText("");
        }

        //付随処理（プレビューデータ有無判定）
        public bool IsExistPreviewData()
        {
            // Null and empty both mean no report text. CreateReport fills the field and
            // ClearPreviewData empties it.
            if (m_saveReportValue == null || m_saveReportValue == Empty)
            {
                return false;
            }
            return true;
        }

        //付随処理（プレビューデータ削除）
        public void ClearPreviewData()
        {
            // The Report controller's UpdateReportButtonEnable runs after the text is emptied, so
            // it observes the cleared state.
            m_saveReportValue = string.Empty;
            var reportCont = (Cont_Report)Framework.Conts.GetCont("Report");
            reportCont.UpdateReportButtonEnable();
        }

    }
}
