/*
 * Keeps the jitter tolerance table: one row per frequency holding the mask, the upper and lower
 * limits, the measured and estimated results and the Select flag for measuring that line. Rows are
 * read and written by column index through the base list, so the TABLE_INDEX order must match the
 * element order added in the constructor. Estimates are computed from the model's total BER list,
 * and the static SetEstimateResult helper is shared with Param_JtlResultData. Two display builders
 * turn rows into records: one record per row, or one per eye result taken from JtlResultData.
 * Display building and clearing run under m_Lock.
 */
using System;
using System.Collections.Generic;
using Framework.Param;

#region List
//  0列目:Freq
//  1列目:Mask
//  2列目:UpperLimit
//  3列目:LowerLimit
//  4列目:MeasUI
//  5列目:Judge
//  6列目:EstimateUI
//  7列目:EstimateR2
//  8列目:EstimateJudge
//  9列目:Flow
// 10列目:Select (measure this line)
#endregion

namespace ElleVan.Model.Param
{
    /// <summary>
    /// ジッタトレランス表
    /// </summary>
    public class Param_JtlTable : Param_FreqList
    {
        #region 定数

        /// <summary>
        /// Column order of the table.
        /// </summary>
        public enum TABLE_INDEX
        {
            /// <summary>
            /// Entries map one to one onto the constructor's AddElement calls, so index 10 is the
            /// "Select" bool even though the enum name differs.
            /// </summary>
            FREQ,
            LIMIT,
            UPPER_LIMIT,
            LOWER_LIMIT,
            ERROR_MEASUI,
            RESULT,
            ESTIMATE_UI,
            ESTIMATE_R2,
            ESTIMATE_JUDGE,
            FLOW,
            REPLICA_MASK_RESULT,
        }

        /// <summary>
        /// Shown for a result that is not measured.
        /// </summary>
        internal const string NO_RESULT = "----";

        #endregion

        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_JtlTable(string key)
            : base(key)
        {
            // UpdateElmFreqAndMask later replaces the maximum of this column, and the minimum and
            // step of the three columns that follow, with values from the SJ range.
            this.AddElementULong("Freq", false, DEFAULT_FREQ_MAX, 10, 10, 1, true);
            this.AddElementDouble("Mask", true, DEFAULT_AMP_MAX, 1.000e-003, 1.000, 3, 1.000e-003, false);
            this.AddElementDouble("UpperLimit", true, DEFAULT_AMP_MAX, 1.000e-003, 2.000, 3, 1.000e-003, false);
            this.AddElementDouble("LowerLimit", true, DEFAULT_AMP_MAX, 1.000e-003, 1.000, 3, 1.000e-003, false);
            // The result columns start as NO_RESULT and Flow as empty; ClearResultAll restores
            // these defaults.
            this.AddElementString("MeasUI", true, NO_RESULT, 18);
            this.AddElementString("Judge", true, NO_RESULT, 18);
            this.AddElementString("EstimateUI", true, NO_RESULT, 18);
            this.AddElementString("EstimateR2", true, NO_RESULT, 18);
            this.AddElementString("EstimateJudge", true, NO_RESULT, 18);
            this.AddElementString("Flow", true, string.Empty, 18);
            this.AddElementBool("Select", true, true);

            // Normal display is the default maker; DisplayListMakeFuncForPAM4 has the same
            // signature and can be assigned in its place.
            this.m_CurrentDisplayListMaker = DisplayListMakeFuncForNormal;
        }

        #endregion

        #region public method...

        /// <summary>
        /// Sets every result column back to its default, and drops the result data and BER items
        /// of this model.
        /// </summary>
        public void ClearResultAll()
        {
            // The BER list is fetched once, before the lock, and used for every row inside the
            // loop.
            Param_CalcTotalBERList totalBERList = (Param_CalcTotalBERList)this.m_Model.GetParamList("Lst_TotalBERList");
            lock (this.m_Lock)
            {
                this.ForEach(i =>
                {
                    // Columns 4 to 9 (MeasUI to Flow) are reset; Freq, Mask, the limits and Select
                    // at index 10 keep their values.
                    for (int col = (int)TABLE_INDEX.ERROR_MEASUI; col <= (int)TABLE_INDEX.FLOW; col++)
                    {
                        this.SetItem(col, i, this.m_ListElm[col].m_Default);
                    }
                    // BER items are removed per frequency, so only frequencies that are still in
                    // the table lose their BER data.
                    totalBERList.RemoveFreqBERItems(this.GetItem((int)TABLE_INDEX.FREQ, i));
                });
            }
            // The per-eye result list is emptied after the lock is released.
            this.m_Model.GetParamList("JtlResultData").RemoveAllItems();
        }

        /// <summary>
        /// Row of the frequency, or -1.
        /// </summary>
        public int GetIndexFromFreq(string freq)
        {
            double f;
            // Comparing parsed doubles lets "1000" and "1000.0" find the same row; text that is
            // not a number returns -1 without searching.
            if (!double.TryParse(freq, out f))
            {
                return -1;
            }
            return this.Find(i => double.Parse(this.GetItem((int)TABLE_INDEX.FREQ, i)) == f);
        }

        /// <summary>
        /// True when the line is selected for measurement.
        /// </summary>
        public bool IsEnabledMeasureLine(int index)
        {
            // The Select column holds a bool as text; bool.Parse throws if it holds anything other
            // than True or False.
            return bool.Parse(this.GetItem((int)TABLE_INDEX.REPLICA_MASK_RESULT, index));
        }

        /// <summary>
        /// Stores a UI value with three decimals.
        /// </summary>
        public void SetAndFormatItem(int col, int index, double value)
        {
            // For example, 0.4567 is stored as "0.457"; the decimal separator follows the current
            // culture.
            this.SetItem(col, index, value.ToString("F3"));
        }

        /// <summary>
        /// Stores the estimated UI, its adjusted R2 and the judge against the mask. Without a
        /// usable slope the columns are reset.
        /// </summary>
        public void SetEstimateResult(int index, double mask, double highlightErrRate, Param_CalcEstimateBERList estimateList)
        {
            // This table's estimate columns 6, 7 and 8 are handed to the shared helper.
            SetEstimateResult(this, index, (int)TABLE_INDEX.ESTIMATE_UI, (int)TABLE_INDEX.ESTIMATE_R2, (int)TABLE_INDEX.ESTIMATE_JUDGE,
                mask, highlightErrRate, estimateList);
        }

        /// <summary>
        /// Recalculates the estimates of every row for another highlight BER.
        /// </summary>
        public void ReCalcurationEstimate(double highlightErrRate, Param_CalcTotalBERList totalBERList)
        {
            this.ForEach(i =>
            {
                Param_CalcEstimateBERList estimateList = new Param_CalcEstimateBERList("Jtl_ReCalc_EstimateList");
                // Unlike the per-eye version in Param_JtlResultData, which looks up each row's
                // Position, the table always uses the Error_Rate BER position.
                estimateList.SetEstimateList(this.GetItem((int)TABLE_INDEX.FREQ, i), totalBERList, Param_CalcTotalBERList.BER_POSITION.Error_Rate);
                estimateList.CalcurationSlope();
                // Each row is judged against its own Mask column (TABLE_INDEX.LIMIT).
                this.SetEstimateResult(i, double.Parse(this.GetItem((int)TABLE_INDEX.LIMIT, i)), highlightErrRate, estimateList);
            });
        }

        /// <summary>
        /// Takes the frequency maximum and the jitter step of the SJ range into the limits of the
        /// frequency and UI columns.
        /// </summary>
        public void UpdateElmFreqAndMask()
        {
            // The jitter step becomes both the minimum and the increment of Mask, UpperLimit and
            // LowerLimit (columns 1 to 3).
            double step = this.GetJitterStep();
            this.SetMax((int)TABLE_INDEX.FREQ, this.GetFreqMax());
            for (int col = (int)TABLE_INDEX.LIMIT; col <= (int)TABLE_INDEX.LOWER_LIMIT; col++)
            {
                this.SetMin(col, step);
                this.SetStep(col, step);
            }
        }

        /// <summary>
        /// Upper and lower limits become the mask times the ratio parameters, on the jitter step
        /// and within the tester limit.
        /// </summary>
        public void UpdateJtlTableLimitFromRatioParameter()
        {
            // The numeric parameters are turned into text and parsed back to double.
            double upperRatio = double.Parse(this.m_Model.GetParamNum("JtlUpperRatio").ToString());
            double lowerRatio = double.Parse(this.m_Model.GetParamNum("JtlLowerRatio").ToString());
            Param_CalcTesterLimitList testerLimit = (Param_CalcTesterLimitList)this.m_Model.GetParamList("Lst_TesterLimitTable");
            double step = this.GetJitterStep();

            this.ForEach(i =>
            {
                double mask = double.Parse(this.GetItem((int)TABLE_INDEX.LIMIT, i));
                double limit = testerLimit.CalcTesterLimit(ulong.Parse(this.GetItem((int)TABLE_INDEX.FREQ, i)));
                // Worked example: mask 0.500, upper ratio 2.0, tester limit 0.800 gives min(1.000,
                // 0.800) = 0.800, so the tester limit caps the upper limit.
                double upper = Math.Min(RoundForStep(mask * upperRatio, step, RoundType.ROUNDDOWN), limit);
                // With lower ratio 0.5 the same mask gives 0.250; the Math.Max keeps the lower
                // limit from going below one jitter step.
                double lower = Math.Max(RoundForStep(mask * lowerRatio, step, RoundType.ROUNDUP), step);
                this.SetItem((int)TABLE_INDEX.UPPER_LIMIT, i, upper.ToString("F3"));
                this.SetItem((int)TABLE_INDEX.LOWER_LIMIT, i, lower.ToString("F3"));
            });
        }

        #endregion

        #region DisplayList

        /// <summary>
        /// One record per row.
        /// </summary>
        public static DisplayList DisplayListMakeFuncForNormal(ParamList plist, int startIndex, int endIndex)
        {
            Param_JtlTable jtlTable = (Param_JtlTable)plist;
            lock (jtlTable.m_Lock)
            {
                // Headers are built without the Position column, matching the six result items
                // given below.
                DisplayList displayList = NewDisplayList(jtlTable, false);
                List<DisplayList.DisplayRecord> records = new List<DisplayList.DisplayRecord>();
                // The range is inclusive of endIndex and is clipped to the item count, so an end
                // past the table stops at the last row.
                for (int i = startIndex; i <= endIndex && i < jtlTable.GetItemsSize(); i++)
                {
                    // Result items go in display order (MeasUI, Judge, Flow, then the estimates),
                    // which differs from column order and must match NewDisplayList's headers.
                    records.Add(jtlTable.NewRecord(i, true, new string[] {
                        jtlTable.GetItem((int)TABLE_INDEX.ERROR_MEASUI, i),
                        jtlTable.GetItem((int)TABLE_INDEX.RESULT, i),
                        jtlTable.GetItem((int)TABLE_INDEX.FLOW, i),
                        jtlTable.GetItem((int)TABLE_INDEX.ESTIMATE_UI, i),
                        jtlTable.GetItem((int)TABLE_INDEX.ESTIMATE_R2, i),
                        jtlTable.GetItem((int)TABLE_INDEX.ESTIMATE_JUDGE, i) }));
                }
                displayList.m_Records = records.ToArray();
                return displayList;
            }
        }

        /// <summary>
        /// One record per eye result of a row (Position column added); a row without results keeps
        /// one record of its own values.
        /// </summary>
        public static DisplayList DisplayListMakeFuncForPAM4(ParamList plist, int startIndex, int endIndex)
        {
            Param_JtlTable jtlTable = (Param_JtlTable)plist;
            // Result rows are looked up by this table's frequency text, so they match only if both
            // lists hold the frequency as the same string.
            Param_JtlResultData resultData = (Param_JtlResultData)jtlTable.m_Model.GetParamList("JtlResultData");
            lock (jtlTable.m_Lock)
            {
                DisplayList displayList = NewDisplayList(jtlTable, true);
                List<DisplayList.DisplayRecord> records = new List<DisplayList.DisplayRecord>();
                for (int i = startIndex; i <= endIndex && i < jtlTable.GetItemsSize(); i++)
                {
                    DisplayList.DisplayRecord[] results = resultData.GetResultDataFromFreq(jtlTable.GetItem((int)TABLE_INDEX.FREQ, i));
                    // A frequency with no eye results still gets one record, with an empty
                    // Position, so every table row stays visible.
                    if (results.Length == 0)
                    {
                        records.Add(jtlTable.NewRecord(i, true, new string[] {
                            string.Empty,
                            jtlTable.GetItem((int)TABLE_INDEX.ERROR_MEASUI, i),
                            jtlTable.GetItem((int)TABLE_INDEX.RESULT, i),
                            jtlTable.GetItem((int)TABLE_INDEX.FLOW, i),
                            jtlTable.GetItem((int)TABLE_INDEX.ESTIMATE_UI, i),
                            jtlTable.GetItem((int)TABLE_INDEX.ESTIMATE_R2, i),
                            jtlTable.GetItem((int)TABLE_INDEX.ESTIMATE_JUDGE, i) }));
                    }
                    for (int j = 0; j < results.Length; j++)
                    {
                        string[] r = results[j].m_Items;
                        // Only the first eye record of a row shows No., Freq, Mask and the limits;
                        // for example, two eyes at one frequency give two records, the second with
                        // those five cells blank. Both records point to row i and share its check
                        // state.
                        records.Add(jtlTable.NewRecord(i, j == 0, new string[] {
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION],
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI],
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE],
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.ERROR],
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_UI],
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_R2],
                            r[(int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_JUDGE] }));
                    }
                }
                displayList.m_Records = records.ToArray();
                return displayList;
            }
        }

        #endregion

        #region private method...

        private static DisplayList NewDisplayList(Param_JtlTable jtlTable, bool withPosition)
        {
            DisplayList displayList = new DisplayList();
            // The master key and each record's m_MasterIndex tie a displayed record back to this
            // table and row.
            displayList.m_MasterListKey = jtlTable.m_Key;

            List<DisplayList.DisplayElement> elements = new List<DisplayList.DisplayElement>();
            elements.Add(new DisplayList.DisplayElement("No."));
            elements.Add(new DisplayList.DisplayElement("Freq", true));
            elements.Add(new DisplayList.DisplayElement("Mask"));
            elements.Add(new DisplayList.DisplayElement("UpperLimit"));
            elements.Add(new DisplayList.DisplayElement("LowerLimit"));
            // Position is inserted between the limits and MeasUI, the same place the PAM4 builder
            // puts it in each record.
            if (withPosition)
            {
                elements.Add(new DisplayList.DisplayElement("Position"));
            }
            elements.Add(new DisplayList.DisplayElement("MeasUI"));
            elements.Add(new DisplayList.DisplayElement("Judge"));
            elements.Add(new DisplayList.DisplayElement("Flow"));
            elements.Add(new DisplayList.DisplayElement("EstimateUI"));
            elements.Add(new DisplayList.DisplayElement("EstimateR2"));
            elements.Add(new DisplayList.DisplayElement("EstimateJudge"));
            displayList.m_Elm = elements.ToArray();
            return displayList;
        }

        /// <summary>
        /// No., Freq, Mask and the limits (blank unless withLine), then the result items.
        /// </summary>
        private DisplayList.DisplayRecord NewRecord(int index, bool withLine, string[] results)
        {
            List<string> items = new List<string>();
            if (withLine)
            {
                // No. is one-based: row 0 is shown as 1.
                items.Add((index + 1).ToString());
                // Columns 0 to 3 give Freq, Mask, UpperLimit and LowerLimit, so with No. there are
                // five leading cells.
                for (int col = (int)TABLE_INDEX.FREQ; col <= (int)TABLE_INDEX.LOWER_LIMIT; col++)
                {
                    items.Add(this.GetItem(col, index));
                }
            }
            else
            {
                // Five blanks stand in for No. and the four line columns, keeping the result items
                // under their headers.
                items.AddRange(new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
            }
            items.AddRange(results);

            DisplayList.DisplayRecord record = new DisplayList.DisplayRecord();
            record.m_MasterIndex = index;
            // The check box of every record reflects the line's Select column, including the extra
            // eye records.
            record.m_Checked = this.IsEnabledMeasureLine(index);
            record.AddItem(items.ToArray());
            return record;
        }

        /// <summary>
        /// Shared by the table and the result data, whose estimate columns differ.
        /// </summary>
        internal static void SetEstimateResult(ParamList plist, int index, int uiCol, int r2Col, int judgeCol,
            double mask, double highlightErrRate, Param_CalcEstimateBERList estimateList)
        {
            // Without a usable slope, all three estimate columns go back to NO_RESULT rather than
            // keeping older values.
            if (!estimateList.isExistCalcurationSlope())
            {
                plist.SetItem(uiCol, index, NO_RESULT);
                plist.SetItem(r2Col, index, NO_RESULT);
                plist.SetItem(judgeCol, index, NO_RESULT);
                return;
            }

            double estimateUI = estimateList.CalcurationEstimateUI(highlightErrRate);
            plist.SetItem(uiCol, index, estimateUI.ToString("F3"));
            plist.SetItem(r2Col, index, estimateList.CalcurationAdjusted_R2().ToString("F3"));
            // Equal counts as a pass: an estimated 0.500 against a mask of 0.500 gives PASS, and
            // 0.499 gives FAIL.
            plist.SetItem(judgeCol, index, (estimateUI >= mask) ? "PASS" : "FAIL");
        }

        #endregion
    }
}
