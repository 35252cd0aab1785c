/*
 * Fits a straight line to measured (UI, BER) pairs so that a UI value can be estimated for any
 * target BER. Pairs arrive through SetEstimateList or SetEstimateData, which keep only BERs
 * between 1E-09 and 1E-06 and store both numbers as list text. CalcurationSlope parses them back,
 * maps each BER through a quadratic in log10(BER), and stores the least-squares slope, intercept
 * and two deviation sums in fields. CalcurationAdjusted_R2 and CalcurationEstimateUI read those
 * fields and throw unless a valid slope exists. Clear resets fields and rows for the next run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Framework.Param;

#region List
//  0列目:UI
//  1列目:BER
#endregion

namespace ElleVan.Model.Param
{
    /// <summary>
    /// 推定BER用Tbl値変換クラス
    /// </summary>
    public class Param_CalcEstimateBERList : ParamList
    {

        #region 定数

        /// <summary>
        /// Column : ParamList Column define.
        /// </summary>
        private enum EstimateTable_Index
        {
            /// <summary>
            /// Enum values double as column indices: MeasUI is column 0 and ErrorRate is column 1,
            /// cast to int in GetUI and GetBER.
            /// </summary>
            MeasUI,
            ErrorRate,
        }

        /// <summary>
        /// 誤差
        /// </summary>
        const double DEFcloseEnough = 0.000001;

        /// <summary>
        /// GUIにBERの傾きをあらわす文字
        /// </summary>
        public double MaxBERRange
        {
            get
            {
                // The upper range bound reuses the slope tolerance constant, so changing
                // DEFcloseEnough also moves the 1E-06 limit used to accept pairs.
                return DEFcloseEnough;     // "1E-06"
            }
        }

        /// <summary>
        /// GUIにBERの傾きをあらわす文字
        /// </summary>
        public double MinBERRange
        {
            get
            {
                return 0.000000001;     // "1E-09"
            }
        }

        #endregion

        #region member

        /// <summary>
        /// 回帰直線の傾き
        /// </summary>
        private double m_slopeB = 0.0;

        /// <summary>
        /// 回帰直線の切片
        /// </summary>
        private double m_interceptA = 0.0;

        /// <summary>
        /// 全平均偏差平方
        /// </summary>
        private double m_allDevsq = 0.0;

        /// <summary>
        /// Σ(yiの計算値-yiの平均値)^2
        /// </summary>
        private double m_retDevsq = 0.0;

        /// <summary>
        /// 算出対象数(Judge == true)
        /// </summary>
        private int m_targetCount = 0;

        #endregion

        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_CalcEstimateBERList(string key) : base(key)
        {
            // テーブル列定義
            this.AddElementString(EstimateTable_Index.MeasUI.ToString(), true, string.Empty, 9);
            this.AddElementString(EstimateTable_Index.ErrorRate.ToString(), true, string.Empty, 18);

            this.Clear();
        }

        #endregion

        #region public method...

        /// <summary>
        /// Clear Information.
        /// </summary>
        public void Clear()
        {
            this.m_slopeB = 0.0;            // slopeB = 0;
            this.m_interceptA = 0.0;        // interceptA = 0;
            this.m_allDevsq = 0.0;          // allDevsq = 0;
            this.m_retDevsq = 0.0;          // retDevsq= 0;
            this.m_targetCount = 0;

            // Rows are removed together with the fit results, so isExistCalcurationSlope reports
            // false (m_targetCount is zero) until CalcurationSlope runs again.
            this.RemoveAllItems();
        }

        #endregion

        #region private method...

        private double GetUI(int index)
        {
            return double.Parse(this.GetItem((int)EstimateTable_Index.MeasUI, index));
        }
        /// <summary>
        /// Returns the transformed value rather than the stored BER, so the fit works on the
        /// quadratic-in-log scale.
        /// </summary>
        private double GetBER(int index)
        {
            double r = double.Parse(this.GetItem((int)EstimateTable_Index.ErrorRate, index));
            return GetErfc(r);
        }

        /// <summary>
        /// With L = log10(BER), returns 1.192 - 0.6681*L - 0.0162*L*L; for BER 1E-06, L = -6 gives
        /// 1.192 + 4.0086 - 0.5832 = 4.6174, and for 1E-09 the result is 5.8927.
        /// </summary>
        private double GetErfc(double targetBER)
        {
            double ret = Math.Log10(targetBER);
            return 1.192 - 0.6681 * ret - 0.0162 * ret * ret;
        }

        /// <summary>
        /// Sums func over row indices 0 to GetItemsSize() - 1, so the lambdas passed in must be
        /// able to index that many entries.
        /// </summary>
        private double Sigma(Func<int, double> func)
        {
            double ret = 0.0;
            for (int i = 0; i < this.GetItemsSize(); i++)
            {
                ret += func.Invoke(i);
            }
            return ret;
        }

        /// <summary>
        /// Sum of squared deviations from the mean: values 1, 2, 3 have mean 2 and give 1 + 0 + 1 =
        /// 2. With no rows the mean is 0/0, which is NaN.
        /// </summary>
        private double Devsq(Func<int, double> func)
        {
            double average = Sigma(func) / this.GetItemsSize();

            return Sigma((i) =>
            {
                return Math.Pow(func.Invoke(i) - average, 2);
            });
        }

        /// <summary>
        /// Both bounds are inclusive: 1E-06, 5E-07 and 1E-09 pass, while 1E-05 and 0 are rejected,
        /// which also keeps zero away from log10 in GetErfc.
        /// </summary>
        private bool isEstimateRange(double targetBER)
        {
            return ((targetBER <= this.MaxBERRange) && (targetBER >= this.MinBERRange));
        }

        public bool isExistData()
        {
            // Three rows are the minimum because the adjusted R2 divides by count - 2.
            return this.GetItemsSize() >= 3;
        }
        public bool isExistCalcurationSlope()
        {
            // m_targetCount stays zero until CalcurationSlope succeeds, so this reports false
            // before any fit.
            if (this.m_targetCount == 0)
            {
                return false;
            }

            if ((this.m_slopeB == 0.0) || (this.m_allDevsq == 0.0))
            {
                return false;
            }
            if ((double.IsInfinity(m_slopeB)) || (double.IsNaN(m_slopeB)))
            {
                return false;
            }
            if ((double.IsInfinity(m_allDevsq)) || (double.IsNaN(m_allDevsq)))
            {
                return false;
            }
            // Slopes flatter than 1E-06 count as no slope, which keeps the division by the slope
            // in CalcurationEstimateUI from producing huge values.
            if (Math.Abs(this.m_slopeB) < DEFcloseEnough)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// setEstimateList.
        /// </summary>
        /// <param name="targetFreq">target hz.</param>
        /// <param name="totalBERList">total ber list.</param>
        /// <param name="position">current or last.</param>
        public void SetEstimateList(string targetFreq, Param_CalcTotalBERList totalBERList, Param_CalcTotalBERList.BER_POSITION position)
        {
            double mes_ui;
            double ber;

            // UI comes from the item's MeasUI entry and BER from the requested position; pairs
            // rejected by SetEstimateData are dropped without notice.
            foreach (Param_CalcTotalBERList.BERItem _item in totalBERList.GetBERItems(targetFreq))
            {
                mes_ui = (double)_item.GetBER(Param_CalcTotalBERList.BER_POSITION.MeasUI);
                ber = (double)_item.GetBER(position);

                this.SetEstimateData(mes_ui, ber);
            }
        }

        public bool SetEstimateData(double targetUIpp, double targetBERRate)
        {
            // BER範囲 外の値で外れ値になる値を除外する処理
            if (!this.isEstimateRange(targetBERRate))
            {
                return false;
            }

            // UIpp推定Listに入力
            this.AddItem(new object[]
            {
                targetUIpp,
                targetBERRate,
            });

            return true;
        }

        /// <summary>
        /// 傾き算出
        /// </summary>
        /// <returns></returns>
        public bool CalcurationSlope()
        {
            if (!isExistData())
            {
                return false;
            }
            m_targetCount = this.GetItemsSize();

            System.Collections.Generic.List<double> listUIpp = new System.Collections.Generic.List<double>(m_targetCount);
            System.Collections.Generic.List<double> listBER = new System.Collections.Generic.List<double>(m_targetCount);

            // Each value is parsed and transformed once into the lists, so the four sums below do
            // not re-parse the text.
            for (int i = 0; i < m_targetCount; i++)
            {
                listUIpp.Add(this.GetUI(i));
                listBER.Add(this.GetBER(i));
            }

            double A = Sigma((i) =>
            {
                return listUIpp[i];
            });
            double B = Sigma((i) =>
            {
                return listBER[i];
            });
            double C = Sigma((i) =>
            {
                return listUIpp[i] * listBER[i];
            });
            double D = Sigma((i) =>
            {
                return listUIpp[i] * listUIpp[i];
            });
            
            // Least squares with x = UI and y = transformed BER: slope = (Sxy - Sx*Sy/n)/(Sxx -
            // Sx*Sx/n). For x = 1, 2, 3 and y = 2, 4, 6: A = 6, B = 12, C = 28, D = 14, giving (28
            // - 24)/(14 - 12) = 2 and intercept 4 - 2*2 = 0. Equal UIs make the denominator zero,
            // and the infinite or NaN slope that results is caught by isExistCalcurationSlope.
            this.m_slopeB = (C - A * B / m_targetCount) / (D - A * A / m_targetCount);              // slopeB
            this.m_interceptA = B / m_targetCount - this.m_slopeB * A / m_targetCount;              // interceptA = allY/count - slopeB * allX / count;
            this.m_allDevsq = Devsq((i) =>
            {
                return listBER[i]; 
            });

            // Spread of the fitted values about their mean; for a perfect fit it equals
            // m_allDevsq, giving R2 = 1.
            this.m_retDevsq = Devsq((i) =>
            {
                return (listUIpp[i] * this.m_slopeB + this.m_interceptA);
            });
            return true;
        }

        /// <summary>
        /// 調整済み決定係数
        /// </summary>
        /// <returns></returns>
        public double CalcurationAdjusted_R2()
        {
            if (!this.isExistCalcurationSlope())
            {
                throw new NotSupportedException("Not Calcuration Slope and Intercept.");
            }

            double R2 = this.m_retDevsq / this.m_allDevsq;
            // Adjusted R2 = 1 - (n - 1)/(n - 2)*(1 - R2), and the double in the divisor makes the
            // division floating-point. With n = 3 and R2 = 0.9 this gives 1 - 2*0.1 = 0.8.
            double Ra2 = 1.0 - ((m_targetCount - 1) / ((m_targetCount - 1.0) - 1.0)) * (1.0 - R2);

            return Ra2;
        }

        /// <summary>
        /// BER値からUIppを計算する
        /// </summary>
        /// <param name="HighlightBER"></param>
        /// <returns></returns>
        public double CalcurationEstimateUI(double HighlightBER)
        {
            if (!this.isExistCalcurationSlope())
            {
                throw new NotSupportedException("Not Calcuration Slope and Intercept.");
            }

            double e = this.GetErfc(HighlightBER);
            // Inverts the fitted line, UI = (f(BER) - intercept)/slope; with slope 2 and intercept
            // 0, a BER of 1E-06 gives 4.6174/2, about 2.3087.
            double UIpp = (e - this.m_interceptA) / this.m_slopeB;

            return UIpp;
        }

        #endregion

    }

}
