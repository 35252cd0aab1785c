using System.Collections.Generic;
using Framework.Param;

#region List
//  0列目:Freq
//  1列目:Position (eye)
//  2列目:MeasUI
//  3列目:Judge
//  4列目:EstimateUI
//  5列目:EstimateR2
//  6列目:EstimateJudge
//  7列目:Flow
#endregion

namespace ElleVan.Model.Param
{
    /// <summary>
    /// ジッタトレランス測定結果 (one row per frequency and eye)
    /// </summary>
    public class Param_JtlResultData : Param_FreqList
    {
        #region 定数

        /// <summary>
        /// Column order of the result rows. ERROR holds the flow (OVF/UNF).
        /// </summary>
        public enum JTL_RESULT_COLUMN
        {
            FREQ,
            POSITION,
            MEASURE_UI,
            JUDGE,
            ESTIMATE_UI,
            ESTIMATE_R2,
            ESTIMATE_JUDGE,
            ERROR,
        }

        #endregion

        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_JtlResultData(string key)
            : base(key)
        {
            this.AddElementULong("Freq", true, DEFAULT_FREQ_MAX, 10, 10, 1, true);
            this.AddElementString("Position", true, RESULT_POSITION_EYE_NONE, 18);
            this.AddElementString("MeasUI", true, Param_JtlTable.NO_RESULT, 18);
            this.AddElementString("Judge", true, Param_JtlTable.NO_RESULT, 18);
            this.AddElementString("EstimateUI", true, Param_JtlTable.NO_RESULT, 18);
            this.AddElementString("EstimateR2", true, Param_JtlTable.NO_RESULT, 18);
            this.AddElementString("EstimateJudge", true, Param_JtlTable.NO_RESULT, 18);
            this.AddElementString("Flow", true, string.Empty, 18);
        }

        #endregion

        #region public method...

        /// <summary>
        /// Row of the frequency and eye, or -1.
        /// </summary>
        public int GetIndexFromPosition(string freq, string position)
        {
            return this.Find(i => this.GetItem((int)JTL_RESULT_COLUMN.FREQ, i) == freq &&
                                  this.GetItem((int)JTL_RESULT_COLUMN.POSITION, i) == position);
        }

        /// <summary>
        /// The rows of one frequency, items in column order.
        /// </summary>
        public DisplayList.DisplayRecord[] GetResultDataFromFreq(string freq)
        {
            List<DisplayList.DisplayRecord> records = new List<DisplayList.DisplayRecord>();
            this.ForEach(i =>
            {
                if (this.GetItem((int)JTL_RESULT_COLUMN.FREQ, i) == freq)
                {
                    DisplayList.DisplayRecord record = new DisplayList.DisplayRecord();
                    record.m_MasterIndex = i;
                    record.AddItem(this.GetListItem(i).ToArray());
                    records.Add(record);
                }
            });
            return records.ToArray();
        }

        /// <summary>
        /// Stores a UI value with three decimals.
        /// </summary>
        public void SetAndFormatItem(int col, int index, double value)
        {
            this.SetItem(col, index, value.ToString("F3"));
        }

        /// <summary>
        /// Stores the estimated UI, its adjusted R2 and the judge against the mask.
        /// </summary>
        public void SetEstimateResult(int index, double mask, double highlightErrRate, Param_CalcEstimateBERList estimateList)
        {
            Param_JtlTable.SetEstimateResult(this, index, (int)JTL_RESULT_COLUMN.ESTIMATE_UI, (int)JTL_RESULT_COLUMN.ESTIMATE_R2,
                (int)JTL_RESULT_COLUMN.ESTIMATE_JUDGE, mask, highlightErrRate, estimateList);
        }

        /// <summary>
        /// Recalculates the estimates of every row for another highlight BER, each against the mask
        /// of its frequency in the table.
        /// </summary>
        public void ReCalcurationEstimate(double highlightErrRate, Param_CalcTotalBERList totalBERList, Param_JtlTable jtlTable)
        {
            this.ForEach(i =>
            {
                string freq = this.GetItem((int)JTL_RESULT_COLUMN.FREQ, i);
                int tableIndex = jtlTable.GetIndexFromFreq(freq);
                if (tableIndex < 0)
                {
                    return;
                }
                Param_CalcEstimateBERList estimateList = new Param_CalcEstimateBERList("Jtl_ReCalc_EstimateList");
                estimateList.SetEstimateList(freq, totalBERList,
                    totalBERList.GetBERPosition(this.GetItem((int)JTL_RESULT_COLUMN.POSITION, i)));
                estimateList.CalcurationSlope();
                this.SetEstimateResult(i, double.Parse(jtlTable.GetItem((int)Param_JtlTable.TABLE_INDEX.LIMIT, tableIndex)),
                    highlightErrRate, estimateList);
            });
        }

        #endregion
    }
}
