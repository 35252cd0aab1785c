/*
 * Provides frequency-indexed amplitude tables and the rounding and limit helpers they share.
 * Param_FreqList keeps a lazily created static SqaLimit object holding frequency breakpoints,
 * amplitude safety limits, a maximum frequency and a jitter step, so every instance and subclass
 * reads and writes the same values. Param_CalcSlopeList adds frequency column 0 and interpolates
 * every other column at a target frequency on a log-log scale between the two bracketing rows,
 * copying the first or last row outside the table. Param_CalcTesterLimitList adds one Mask column
 * and turns its interpolated value into a limit rounded down to the jitter step and capped by the
 * band's safety amplitude.
 */
using System;
using Framework;
using Framework.Param;

#region List
//  0列目:Freq
//  1列目:vlow
//  2列目:low
//  3列目:mid
//  4列目:high
#endregion

namespace ElleVan.Model.Param
{
    /// <summary>
    /// 周波数リスト
    /// </summary>
    public class Param_FreqList : ParamList
    {
        #region 定数

        internal const string RESULT_POSITION_EYE_NONE = "";
        internal const string RESULT_POSITION_EYE_UPPER = "Upper Eye";
        internal const string RESULT_POSITION_EYE_MIDDLE = "Middle Eye";
        internal const string RESULT_POSITION_EYE_LOWER = "Lower Eye";
        internal const string RESULT_POSITION_EYE_TOTAL = "Total Eye";

        /// <summary>
        /// デフォルトの周波数MAX値
        /// </summary>
        internal const ulong DEFAULT_FREQ_MAX = 250000000;      // 250M

        /// <summary>
        /// デフォルトのAmpMAX値
        /// </summary>
        internal const double DEFAULT_AMP_MAX = 2000;

        #endregion

        #region 

        #region SqaLimit

        /// <summary>
        /// Holds the band breakpoints and per-band amplitude limits read by GetAmpLimitFromFreq,
        /// plus the maximum frequency and the jitter step used for rounding.
        /// </summary>
        private class SqaLimit
        {
            // 安全リミットの周波数デフォルト値
            public ulong m_SqaLmtFreqVLow = 100000;          // Safety limit Freq - 100K
            public ulong m_SqaLmtFreqLow  = 1000000;         // Safety limit Freq - 1M
            public ulong m_SqaLmtFreqMid  = 10000000;        // Safety limit Freq - 10M
            /// <summary>
            /// Read only through GetFreqHigh; GetAmpLimitFromFreq does not compare against it,
            /// because every frequency above the Mid breakpoint already falls into the high band.
            /// </summary>
            public ulong m_SqaLmtFreqHigh = 250000000;       // Safety limit Freq - 250M
            
            // 安全リミットのAmpデフォルト値
            public double m_SqaLmtAmpVLow = 2000;            // Safety limit Amp -  2000mVpp
            public double m_SqaLmtAmpLow  = 200;             // Safety limit Amp -  200mVpp
            public double m_SqaLmtAmpMid  = 16;              // Safety limit Amp -  16mVpp
            public double m_SqaLmtAmpHigh = 1;               // Safety limit Amp -  1mVpp

            // 上限値
            public ulong m_FreqMax        = DEFAULT_FREQ_MAX;
            /// <summary>
            /// Default step that the mask and tester-limit lists pass to RoundForStep through
            /// GetJitterStep.
            /// </summary>
            public double m_JitterStep    = 0.002;
        }
        /// <summary>
        /// Static, so one SqaLimit is shared by all Param_FreqList objects and subclasses; a setter
        /// called on any list changes what every other list reads.
        /// </summary>
        private static SqaLimit m_Instance;
        private static SqaLimit _Instance()
        {
            // Created on first access, so the defaults apply until a setter runs.
            if (Param_FreqList.m_Instance == null)
            {
                Param_FreqList.m_Instance = new SqaLimit();
            }

            return Param_FreqList.m_Instance;
        }
        #endregion
        #endregion

        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_FreqList(string key)
            : base(key)
        {
        }

        #endregion

        #region public method...

        /// <summary>
        /// FreqVLow取得.
        /// </summary>
        /// <returns>FreqVLow val.</returns>
        public ulong GetFreqVLow()
        {
            // These getters read the shared object, never per-instance data.
            return _Instance().m_SqaLmtFreqVLow;
        }

        /// <summary>
        /// 固定周波数Low取得.
        /// </summary>
        /// <returns>FreqLow val.</returns>
        public ulong GetFreqLow()
        {
            return _Instance().m_SqaLmtFreqLow;
        }

        /// <summary>
        /// 固定周波数Mid取得.
        /// </summary>
        /// <returns>FreqMid val.</returns>
        public ulong GetFreqMid()
        {
            return _Instance().m_SqaLmtFreqMid;
        }

        /// <summary>
        /// 固定周波数High取得.
        /// </summary>
        /// <returns>FreqHigh val.</returns>
        public ulong GetFreqHigh()
        {
            return _Instance().m_SqaLmtFreqHigh;
        }

        /// <summary>
        /// 固定周波数AmpVLow取得.
        /// </summary>
        /// <returns>AmpVLow val.</returns>
        public double GetAmpVLow()
        {
            return _Instance().m_SqaLmtAmpVLow;
        }

        /// <summary>
        /// 固定周波数AmpLow取得.
        /// </summary>
        /// <returns>AmpLow val.</returns>
        public double GetAmpLow()
        {
            return _Instance().m_SqaLmtAmpLow;
        }

        /// <summary>
        /// 固定周波数AmpMid取得.
        /// </summary>
        /// <returns>AmpMid val.</returns>
        public double GetAmpMid()
        {
            return _Instance().m_SqaLmtAmpMid;
        }

        /// <summary>
        /// 固定周波数AmpHigh取得.
        /// </summary>
        /// <returns>AmpHigh val.</returns>
        public double GetAmpHigh()
        {
            return _Instance().m_SqaLmtAmpHigh;
        }

        /// <summary>
        /// 周波数最大値取得.
        /// </summary>
        /// <returns>FreqMax val.</returns>
        public ulong GetFreqMax()
        {
            return _Instance().m_FreqMax;
        }

        /// <summary>
        /// Jitter幅取得.
        /// </summary>
        /// <returns>JitterStep val.</returns>
        public double GetJitterStep()
        {
            return _Instance().m_JitterStep;
        }

        #region Set

        /// <summary>
        /// 固定周波数AmpVLow設定
        /// </summary>
        /// <param name="value">アンプ</param>
        public void SetAmpVLow(double value)
        {
            // Values are stored as given with no range check. Only amplitudes, the maximum
            // frequency and the jitter step have setters, so the frequency breakpoints keep their
            // initial values.
            _Instance().m_SqaLmtAmpVLow = value;
        }

        /// <summary>
        /// 固定周波数AmpLow設定
        /// </summary>
        /// <param name="value">アンプ</param>
        public void SetAmpLow(double value)
        {
            _Instance().m_SqaLmtAmpLow = value;
        }

        /// <summary>
        /// 固定周波数AmpMid設定
        /// </summary>
        /// <param name="value">アンプ</param>
        public void SetAmpMid(double value)
        {
            _Instance().m_SqaLmtAmpMid = value;
        }

        /// <summary>
        /// 固定周波数AmpHigh設定
        /// </summary>
        /// <param name="value">アンプ</param>
        public void SetAmpHigh(double value)
        {
            _Instance().m_SqaLmtAmpHigh = value;
        }

        /// <summary>
        /// 周波数最大値
        /// </summary>
        /// <param name="value">周波数最大値</param>
        public void SetFreqMax(ulong value)
        {
            _Instance().m_FreqMax = value;
        }

        /// <summary>
        /// Jitter幅
        /// </summary>
        /// <param name="value">Jitter幅</param>
        public void SetJitterStep(double value)
        {
            // A zero step makes RoundForStep throw DivideByZeroException from the decimal
            // remainder.
            _Instance().m_JitterStep = value;
        }

        #endregion

        /// <summary>
        /// Step単位で丸め込み
        /// </summary>
        /// <param name="val"></param>
        /// <param name="step"></param>
        /// <param name="roundType"></param>
        /// <returns></returns>
        public static double RoundForStep(double val, double step, RoundType roundType)
        {
            #region Exception

            // Round処理無し
            if (roundType == RoundType.NONE_ROUND)
            {
                // NONE_ROUND returns the input untouched, skipping the decimal conversion.
                return val;
            }

            #endregion

            // Decimal arithmetic keeps step multiples such as 0.124 and 0.002 exact, so an exact
            // multiple yields remainder 0 and is not pushed up by a step; a double too large for
            // decimal throws OverflowException here.
            decimal d_val = (decimal)val;
            decimal d_step = (decimal)step;

            // The decimal remainder takes the sign of the dividend: 0.1234 % 0.002 = 0.0014 and
            // -0.1234 % 0.002 = -0.0014.
            decimal d_mod = d_val % d_step;

            // 割り切れた値がStepに対して余りが出た場合
            if (d_mod != 0)
            {
                // StepのMODで割り切れ無い丸めを行う
                d_val = d_val - d_mod;

                // Subtracting the remainder truncates toward zero, which is the whole ROUNDDOWN
                // result (0.1234 to 0.122). ROUNDUP then adds one step away from zero: 0.1234
                // becomes 0.124 and -0.1234 becomes -0.124.
                if (roundType == RoundType.ROUNDUP)
                {
                    if (val > 0)
                    {
                        d_val = d_val + d_step;
                    }
                    else
                    {
                        d_val = d_val - d_step;
                    }
                }
            }

            return (double)d_val;
        }

        /// <summary>
        /// 安全リミットの周波数取得
        /// </summary>
        /// <param name="freq">周波数</param>
        /// <returns>Amp</returns>
        protected double GetAmpLimitFromFreq(double freq)
        {
            // Bands are closed on their upper side. With the default limits, up to 100000 gives
            // 2000, above that up to 1000000 gives 200, up to 10000000 gives 16, and anything
            // higher gives 1; for example 5000000 returns 16.
            if (freq <= GetFreqVLow())
            {
                return GetAmpVLow();
            }

            if ((GetFreqVLow() < freq) &&
                (freq <= GetFreqLow()))
            {
                return GetAmpLow();
            }

            if ((GetFreqLow() < freq) &&
                (freq <= GetFreqMid()))
            {
                return GetAmpMid();
            }

            return GetAmpHigh();
        }

        /// <summary>
        /// ListItem探すための関数
        /// </summary>
        /// <param name="match">列位置index用delegate</param>
        /// <returns>Find position index.</returns>
        public int Find(Predicate<int> match)
        {
            // Starts at row 0 and returns the first row index for which match is true, or -1.
            return this.Find(match, 0);
        }

        /// <summary>
        /// ListItem探すための関数.
        /// </summary>
        /// <param name="match">列位置index用delegate</param>
        /// <param name="startIndex">開始位置.</param>
        /// <returns>Find position index.</returns>
        public int Find(Predicate<int> match, int startIndex)
        {
            // The list lock is held for the whole scan, including every call to match.
            lock (this.m_Lock)
            {
                // Negative starts are clamped to 0; a start at or past the row count returns -1
                // without calling match.
                if (startIndex < 0)
                {
                    startIndex = 0;
                }

                int size = this.GetItemsSize();
                for (int i = startIndex; i < size; i++)
                {
                    if (match.Invoke(i))
                    {
                        return i;
                    }
                }

                return -1;
            }
        }

        /// <summary>
        /// 処理発動
        /// </summary>
        /// <param name="action"></param>
        public void ForEach(Action<int> action)
        {
            // The lock is held across all callbacks and the row count is read once, so the action
            // runs for each index that existed when the loop began.
            lock (this.m_Lock)
            {
                int size = this.GetItemsSize();

                for (int i = 0; i < size; i++)
                {
                    action.Invoke(i);
                }
            }
        }

        /// <summary>
        /// 値チェンジの依存関係なしで処理発動
        /// </summary>
        /// <param name="calltxt"></param>
        public void CallDependentTextChange(string calltxt)
        {
            // m_Text is replaced before SetTextWithoutDependency is called, so that call receives
            // the previous text as its argument while the field already holds calltxt.
            string oldTxt = this.m_Text;
            this.m_Text = calltxt;
            this.SetTextWithoutDependency(oldTxt);
        }

        #endregion

        /// <summary>
        /// 丸め型設定
        /// </summary>
        public enum RoundType
        {
            /// <summary>
            /// NONE_ROUND is 0, so default(RoundType) means no rounding in both RoundForStep and
            /// ToRoundSpecifiedDecimal.
            /// </summary>
            NONE_ROUND = 0,                 // 丸めなし
            ROUNDUP,                        // 小数点以下切り上げ
            ROUNDDOWN,                      // 小数点以下切り捨て
        };
    }

    /// <summary>
    /// 傾き算出リスト
    /// </summary>
    public class Param_CalcSlopeList : Param_FreqList
    {
        #region 定数
        #endregion

        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_CalcSlopeList(string key)
            : base(key)
        {
            // 最終行
            this.AddElementULong("Freq", true, DEFAULT_FREQ_MAX, 10, 10, 1, true);
        }

        #endregion

        #region public method...

        /// <summary>
        /// 傾き算出
        /// </summary>
        /// <param name="targetFrequency"></param>
        /// <param name="roundType"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<double> CalcSlopeList(ulong targetFrequency, RoundType roundType)
        {
            // Null チェック
            #region Exception

            if ((this.m_ListElm == null) ||
                (this.m_ListElm.Count < 1) ||
                (this.m_ListElm[0].m_Items.Count < 1))
            {
                // Requires at least one column and at least one row in column 0; an empty table
                // throws instead of returning an empty list.
                throw new ArgumentOutOfRangeException("CalcSlopeList");
            }

            #endregion

            // 要素数を取得
            int count = this.m_ListElm[0].m_Items.Count;
            // Comparing the first and last frequency decides whether the table is walked as
            // ascending or descending; a single row, or equal ends, takes the descending path.
            ulong topFreq = ulong.Parse(this.GetItem(0, 0));
            ulong endFreq = ulong.Parse(this.GetItem(0, this.m_ListElm[0].m_Items.Count - 1));
            int i;
            int k;

            // ListItemが昇順か降順による
            // 0Hz -> 2Hz ->4Hzの昇順の場合
            if (topFreq < endFreq)
            {
                // In the ascending case, count becomes the first row whose frequency exceeds the
                // target, or stays at the row count. With rows 10, 100, 1000: target 5 gives 0, 50
                // gives 1, 100 gives 2 and 2000 gives 3.
                for (i = 0; i < count; i++)
                {
                    // 位置がわかるまでループ
                    if (targetFrequency < ulong.Parse(this.GetItem(0, i)))
                    {
                        count = i;  // 丁度範囲内になるポイントに更新
                        break;
                    }
                }
            }
            // 4Hz -> 2Hz ->0Hzの降順の場合
            else
            {
                // In the descending case, count becomes the first row whose frequency is below the
                // target. With rows 1000, 100, 10: target 2000 gives 0, 50 gives 2, and 5 leaves
                // it at 3.
                for (k = 0; k < count; k++)
                {
                    // 位置がわかるまでループ
                    if (targetFrequency > ulong.Parse(this.GetItem(0, k)))
                    {
                        count = k;  // 丁度範囲内になるポイントに更新
                        break;
                    }
                }
            }


            // 戻値用リスト
            System.Collections.Generic.List<double> returnList = new System.Collections.Generic.List<double>();

            // 最小値or最大値であるじょうたい
            Action<int> _CopyItemMax = (int point) =>
            {
                // 丁度範囲外の値(最大値or最小値)
                for (int j = 1; j < this.m_ListElm.Count; j++)
                {
                    // Copies columns 1 onward of one row without rounding, so the result holds one
                    // value per non-frequency column in column order.
                    double val = double.Parse(this.GetItem(j, point));
                    returnList.Add(val);
                }
            };

            
            // Targets beyond either end are not extrapolated. Count 0 copies row 0, and count
            // equal to the row count copies the last row, which also covers a target equal to the
            // last frequency of an ascending table.
            if (count == 0)
            {
                // 最小値である状態
                _CopyItemMax(0);
            }
            else if (count == this.m_ListElm[0].m_Items.Count)
            {
                // 最大値である状態
                _CopyItemMax(this.m_ListElm[0].m_Items.Count - 1);
            }
            else if (targetFrequency == ulong.Parse(this.GetItem(0, count - 1)))
            {
                // 丁度Pointに合致した場合
                if (topFreq < endFreq)
                {
                    // Row count - 1 matches the target exactly. This search from row 0 returns the
                    // first row with that frequency, which differs from count - 1 only when
                    // frequencies repeat.
                    for (int j = 0; j < count; j++)
                    {
                        // Frequency位置がわかるまでループ
                        if (targetFrequency == ulong.Parse(this.GetItem(0, j)))
                        {
                            _CopyItemMax(j);
                            break;
                        }
                    }
                }
                else
                {
                    // When descending, count - 1 is the last row not below the target, and in this
                    // branch it equals the target.
                    _CopyItemMax(count - 1);
                }
            }
            else
            {
                // 丁度周波数Pointに合致してない場合
                ulong lFreq = ulong.Parse(this.GetItem(0, count - 1));
                // In ascending order, row count - 1 lies below the target and row count lies above
                // it (the reverse when descending), and each column is interpolated between these
                // two rows.
                ulong rFreq = ulong.Parse(this.GetItem(0, count));

                for (int j = 1; j < this.m_ListElm.Count; j++)
                {
                    double lAmp = double.Parse(this.GetItem(j, count - 1));
                    double rAmp = double.Parse(this.GetItem(j, count));

                    double slope = CalcSlopePoint(targetFrequency, lFreq, lAmp, rFreq, rAmp);
                    // Each column is rounded at its own decimals: near-exact values are snapped
                    // first, then the value is rounded in the requested direction.
                    int d = this.GetDecimals(j);

                    // 丸め込み
                    slope = _ToRoundDifference(slope, d);
                    slope = ToRoundSpecifiedDecimal(slope, d, roundType);                   // GUIの表示側と同じに切り上げ値で渡す(Max方向)

                    returnList.Add(slope);
                }
            }

            return returnList;
        }

        /// <summary>
        /// 丸め込み
        /// </summary>
        /// <param name="targetFrequency"></param>
        /// <param name="leftFrequency"></param>
        /// <param name="leftAmplitude"></param>
        /// <param name="rightFrequency"></param>
        /// <param name="rightAmplitude"></param>
        /// <returns></returns>
        private static double CalcSlopePoint(ulong targetFrequency, ulong leftFrequency, double leftAmplitude, ulong rightFrequency, double rightAmplitude)
        {
            // 完全に一致している場合戻り値が0になるToleranceを防ぐ
            if (leftAmplitude == rightAmplitude)
            {
                // Equal amplitudes return directly; this also covers a pair of zeros, whose
                // logarithms would otherwise make the result NaN and throw.
                return leftAmplitude;
            }

            // Interpolates on a log-log line through both points: between (100000, 1000) and
            // (1000000, 100) the slope is -1, and a target of 316228 (log 5.5) gives 10^2.5, about
            // 316.2.
            double swFreqLog = Math.Log10((double)targetFrequency);
            double lFreqLog = Math.Log10((double)leftFrequency);
            double lAmpLog = Math.Log10((double)leftAmplitude);
            double rFreqLog = Math.Log10((double)rightFrequency);
            double rAmpLog = Math.Log10((double)rightAmplitude);

            double slope = (rAmpLog - lAmpLog) / (rFreqLog - lFreqLog);
            double intercept = rAmpLog - slope * (rFreqLog);

            double yAxisAmp = slope * (swFreqLog) + intercept;

            double retData = Math.Pow(10, yAxisAmp);

            #region Exception
            // A zero or negative amplitude in an unequal pair can make the logarithms infinite or
            // NaN, which is reported as NotFiniteNumberException.
            if (double.IsInfinity(retData) ||
                double.IsNaN(retData))
            {
                throw new NotFiniteNumberException("CalcSlopePoint");
            }
            #endregion

            return retData;
        }

        /// <summary>
        /// Round
        /// </summary>
        /// <param name="targetValue"></param>
        /// <param name="targetDecimals"></param>
        /// <returns></returns>
        private static double _ToRoundDifference(double targetValue, int targetDecimals)
        {
            // Snaps to the nearest value at targetDecimals only when within 1E-10, so
            // 0.1240000000001 at 3 decimals becomes 0.124 and the later ceiling does not push it
            // to 0.125; a value like 0.1234 comes back unchanged.
            double roundVal = Math.Round(targetValue, targetDecimals, MidpointRounding.AwayFromZero);                         // 0.5丸め(四捨五入) A=小さい方向に丸める B=大きい方向に丸める
            double diff = Math.Abs(roundVal - targetValue);

            // 1.000e-010 より小さい誤差は無視する
            if (diff <= 1.000e-010)
            {
                return roundVal;
            }

            return targetValue;
        }

        /// <summary>
        /// 指定小数点に切り上げて表示する(桁あふれを考慮していない)
        /// </summary>
        /// <param name="targetValue"></param>
        /// <param name="targetDecimals"></param>
        /// <param name="roundType"></param>
        /// <returns></returns>
        private static double ToRoundSpecifiedDecimal(double targetValue, int targetDecimals, RoundType roundType)
        {
            bool isTruncate;

            switch (roundType)
            {
                case RoundType.ROUNDUP:
                    isTruncate = false;
                    break;
                case RoundType.ROUNDDOWN:
                    isTruncate = true;
                    break;
                default:
                    return targetValue;
            }

            // 負の値の場合は、切り上げと切り捨てが反転するので
            if (targetValue < 0.0)
            {
                // Flipping for negatives makes both directions act on the magnitude: -0.1234 with
                // ROUNDUP and 3 decimals becomes -123.4, floor gives -124, and the result is
                // -0.124.
                isTruncate = !isTruncate;
            }

            // 少数点表示位置を繰り上げて、整数にして切り上げor切り捨てする
            targetValue = targetValue * (Math.Pow(10, targetDecimals));
            
            // 演算方法切り替え1
            if (isTruncate == true)
            {
                targetValue = Math.Floor(targetValue);
            }
            else
            {
                targetValue = Math.Ceiling(targetValue);
            }

            // 少数点表示位置を繰り下げる
            targetValue = targetValue / (Math.Pow(10, targetDecimals));

            return targetValue;
        }

        #endregion
    }

    /// <summary>
    /// 傾き算出リスト
    /// </summary>
    public class Param_CalcTesterLimitList : Param_CalcSlopeList
    {
        #region 定数
        #endregion

        #region consutructor・destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Retrival name.</param>
        public Param_CalcTesterLimitList(string key)
            : base(key)
        {
            // 最終行
            this.AddElementDouble("Mask", true, DEFAULT_AMP_MAX, 1.000e-003, 1.000, 3, 1.000e-003, false);     // Mask : "###.###" (MAX Deficml 3)
        }

        #endregion

        #region public method...

        /// <summary>
        /// マスク値を求める
        /// </summary>
        /// <param name="targetFrequency"></param>
        /// <returns></returns>
        public double CalcTesterLimit(ulong targetFrequency)
        {
            // The interpolated mask is rounded toward zero at its column decimals and then again
            // to the jitter step, so a positive limit ends no higher than the interpolated value:
            // 0.1239 becomes 0.123, then 0.122 with step 0.002.
            System.Collections.Generic.List<double> ampList = this.CalcSlopeList(targetFrequency, RoundType.ROUNDDOWN);

            // Mask is the first non-frequency column, so it is the first value returned.
            double mask = ampList[0];

            // ジッター幅で丸め込み
            double jitterStep = GetJitterStep();
            mask = Param_FreqList.RoundForStep(mask, jitterStep, RoundType.ROUNDDOWN);         // UpperでもLowerでも安全になる

            // Amp Limit値にmaskが入ってなければおかしい
            double ampLmt = GetAmpLimitFromFreq(targetFrequency);

            #region Exception

            // Caps the result at the band's safety amplitude: with the default limits, a mask of
            // 20 at 5000000 Hz is returned as 16.
            if (mask > ampLmt)
            {
                mask = ampLmt;
            }

            #endregion

            return mask;
        }

        #endregion
    }
}
