/*
 * Computes a mask value and its upper and lower limits for one frequency from a table whose column
 * 0 is frequency and whose columns 1 to 3 are Mask, UpperLimit and LowerLimit. CalcSlopeList
 * interpolates every non-frequency column, rounding up, and each result is then rounded up to the
 * shared jitter step. The two-argument overload also caps all three values at a given limit.
 */
using System.Collections.Generic;
using Framework;

namespace ElleVan.Model.Param
{
    /// <summary>
    /// マスク値用リスト 
    /// </summary>
    public class Param_CalcMaskDataList : Param_CalcSlopeList
    {
        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_CalcMaskDataList(string key)
            : base(key)
        {
            // アンプ列
            this.AddElementDouble("Mask", true, DEFAULT_AMP_MAX, 1.000e-003, 1.000, 3, 1.000e-003, false);
            // Added after the Freq column from the base constructor, so CalcSlopeList returns
            // values in the order Mask, UpperLimit, LowerLimit.
            this.AddElementDouble("UpperLimit", true, DEFAULT_AMP_MAX, 1.000e-003, 2.000, 3, 1.000e-003, false);
            this.AddElementDouble("LowerLimit", true, DEFAULT_AMP_MAX, 1.000e-003, 2.000, 3, 1.000e-003, false);
        }

        #endregion

        #region public method...

        /// <summary>
        /// マスク値を求める
        /// </summary>
        /// <param name="targetFrequency"></param>
        /// <returns></returns>
        public MaskData CalcMaskData(ulong targetFrequency)
        {
            // 切り上げで算出
            List<double> _ampList = this.CalcSlopeList(targetFrequency, RoundType.ROUNDUP);

            double jitterStep = GetJitterStep();

            // ジッター幅で丸め込み
            for (int i = 0; i < _ampList.Count; i++)
            {
                // ROUNDUP moves away from zero to a step multiple: 0.1234 with step 0.002 leaves a
                // remainder of 0.0014, so it becomes 0.122 + 0.002 = 0.124.
                _ampList[i] = Param_FreqList.RoundForStep(_ampList[i], jitterStep, RoundType.ROUNDUP);
            }

            MaskData ret = new MaskData();

            // Indices 0 to 2 match columns 1 to 3 in the order the constructor adds them.
            ret.mask        = _ampList[0];
            ret.upperLimit  = _ampList[1];
            ret.lowerLimit  = _ampList[2];

            return ret;
        }

        /// <summary>
        /// マスク値を求める
        /// </summary>
        /// <param name="targetFrequency"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public MaskData CalcMaskData(ulong targetFrequency, double limit)
        {
            MaskData data = this.CalcMaskData(targetFrequency);

            // Each value is capped on its own, so a mask of 2.5 with limit 2.0 becomes 2.0 while a
            // lower limit of 1.2 stays 1.2.
            if (data.mask > limit)
            {
                data.mask = limit;
            }

            if (data.upperLimit > limit)
            {
                data.upperLimit = limit;
            }

            if (data.lowerLimit > limit)
            {
                data.lowerLimit = limit;
            }

            return data;
        }

        #endregion

        #region public class...
        /// <summary>
        /// マスクデータ戻り値
        /// </summary>
        public class MaskData
        {
            #region public member...

            /// <summary>
            /// Mask.
            /// </summary>
            public double mask;

            /// <summary>
            /// upperLimit.
            /// </summary>
            public double upperLimit;

            /// <summary>
            /// lowerLimit.
            /// </summary>
            public double lowerLimit;

            #endregion
        }
        #endregion
    }
}
