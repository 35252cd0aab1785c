/*
 * Keeps per-frequency tables of BER rows, builds display tables from them, and supplies parameter
 * classes for emphasis limits and frequency rounding. Param_CalcTotalBERList maps each frequency
 * string to an ordered set of seven-slot BERItem rows, using -1 for empty slots, and
 * ReloadDetailData rebuilds that map from the records of a Param_JtlDetailData list. The static
 * display makers of Param_JtlDetailTable walk the rows of the "JtlTable" list. For each row they
 * fetch that frequency's BER rows from "Lst_TotalBERList" and emit one record per BER row, or a
 * single "----" record when there are none. Param_EmphasisLmt converts dB cursor values to linear
 * ratios to derive cursor and eye amplitude limits, and Param_Freq rounds with a step that grows
 * by decade. Shared state in the list classes is read and written only while holding the class's
 * m_Lock through Monitor.Enter with a lockTaken flag.
 */
using Framework.Param;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;

namespace ElleVan.Model.Param
{
    /// <summary>
    /// Rows added by SetBER are keyed by the boxed decimal MeasUI, so repeated calls for one MeasUI
    /// merge into a single row. Rows added by SetNormalBER are keyed by an Int32 insertion count,
    /// so every call adds a new row.
    /// </summary>
    public class Param_CalcTotalBERList : ParamList
    {
        /// <summary>
        /// OrderedDictionary keeps insertion order, which GetBERItems and the display makers rely
        /// on to list rows in the order they were added.
        /// </summary>
        private Dictionary<String, OrderedDictionary> m_FreqMap_BERItemDictionary = null;


        public Param_CalcTotalBERList(String key)
            : base(key)
        {
            m_FreqMap_BERItemDictionary = new Dictionary<string, OrderedDictionary>();
        }

        #region "ParamList"

        /// <summary>
        /// Clears every frequency at once. Monitor is reentrant, so ReloadDetailData can call this
        /// while it already holds m_Lock.
        /// </summary>
        public override void SetDefault()
        {
            // The flag is set only if Enter actually takes the lock, so the finally block never
            // exits a lock it does not hold.
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                this.m_FreqMap_BERItemDictionary.Clear();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }

        public override void RemoveAllItems()
        {
            this.SetDefault();
        }

        #endregion

        /// <summary>
        /// An unknown frequency is ignored, and the whole table for that frequency goes at once.
        /// </summary>
        public void RemoveFreqBERItems(String freq)
        {
            OrderedDictionary orderedDictionary;
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                if (this.m_FreqMap_BERItemDictionary.TryGetValue(freq, out orderedDictionary))
                {
                    this.m_FreqMap_BERItemDictionary.Remove(freq);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }

        /// <summary>
        /// Merges one value into the row for (freq, measui), creating the frequency table and the
        /// row on first use. Example: calling Upper with 1e-6 and then Total with 2e-6 at MeasUI
        /// 0.5 gives [0.5, 2e-6, -1, 1e-6, -1, -1, 2e-6].
        /// </summary>
        public void SetBER(String freq, Decimal measui, BER_POSITION position, Decimal ber)
        {
            OrderedDictionary orderedDictionary;

            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                if (!this.m_FreqMap_BERItemDictionary.TryGetValue(freq, out orderedDictionary))
                {
                    orderedDictionary = new OrderedDictionary();
                    m_FreqMap_BERItemDictionary.Add(freq, orderedDictionary);
                }

                Decimal[] items;
                // Looks up the row once and reuses the result, both to choose between copying and
                // creating the slots and to choose between replacing and adding the entry.
                Boolean contains = orderedDictionary.Contains(measui);
                if (contains)
                {
                    BERItem item = (BERItem)orderedDictionary[measui];
                    // GetItems returns a clone, so the old BERItem is left unchanged and is then
                    // swapped for a new one. Arrays handed out earlier therefore never change.
                    items = item.GetItems();
                }
                else
                {
                    // A new row starts with -1 in every slot; GetFormatedBER shows -1 as blank and
                    // IsExist3EyeBER reads it as missing.
                    items = new Decimal[] { Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne };
                    items[0] = measui;
                }

                // The enum value is the array index. END (7) equals the array length and would
                // throw IndexOutOfRangeException.
                items[(Int32)position] = ber;
                if (position == BER_POSITION.Total)
                {
                    // The total is also copied into the Error_Rate slot, so the ER display and
                    // FindPassUI with Error_Rate see the total eye value for PAM4 rows.
                    items[1] = ber;
                }

                BERItem tmpItem = new BERItem(items);
                if (contains)
                {
                    orderedDictionary[measui] = tmpItem;
                }
                else
                {
                    orderedDictionary.Add(measui, tmpItem);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }

        /// <summary>
        /// Adds a new row on every call, even when the same measui is given again, with slots 3 to
        /// 6 left at -1.
        /// </summary>
        public void SetNormalBER(String freq, Decimal measui, Decimal errorRate, Decimal errorCount)
        {
            OrderedDictionary orderedDictionary;
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                if (!this.m_FreqMap_BERItemDictionary.TryGetValue(freq, out orderedDictionary))
                {
                    orderedDictionary = new OrderedDictionary();
                    m_FreqMap_BERItemDictionary.Add(freq, orderedDictionary);
                }

                BERItem tmpItem = new BERItem(new Decimal[] { measui, errorRate, errorCount, Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne, Decimal.MinusOne });
                // The key is the current count (0, 1, 2, ...), a boxed Int32. GetBERItem looks up
                // a decimal measui, and a boxed decimal never equals a boxed Int32, so these rows
                // cannot be found that way.
                orderedDictionary.Add(orderedDictionary.Count, tmpItem);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }

        /// <summary>
        /// Returns a copy of the rows in insertion order, so callers can enumerate it after the
        /// lock is released. An unknown frequency gives an empty array, not null.
        /// </summary>
        public ICollection GetBERItems(String freq)
        {
            Boolean lockTaken = false; ;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                OrderedDictionary orderedDictionary;
                if (!this.m_FreqMap_BERItemDictionary.TryGetValue(freq, out orderedDictionary))
                {
                    return new BERItem[0];
                }
                var tmpBERItems = new BERItem[orderedDictionary.Count];
                orderedDictionary.Values.CopyTo(tmpBERItems, 0);
                return tmpBERItems;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }

        }

        /// <summary>
        /// Returns null when either the frequency or the measui is unknown. Only rows added through
        /// SetBER are keyed by measui.
        /// </summary>
        public BERItem GetBERItem(String freq, Decimal measui)
        {
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                OrderedDictionary orderedDictionary;
                if (!this.m_FreqMap_BERItemDictionary.TryGetValue(freq, out orderedDictionary))
                {
                    return null;
                }
                if (orderedDictionary.Contains(measui))
                {
                    return (BERItem)orderedDictionary[measui];
                }
                return null;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }

        }

        /// <summary>
        /// Returns the largest MeasUI among the rows whose value at position is at or below
        /// threshold, or 0 when the frequency is unknown or no row passes. Example: rows (0.2,
        /// 1e-7), (0.4, 1e-5) and (0.3, 1e-8) with threshold 1e-6 give 0.3; the rows need not be
        /// sorted.
        /// </summary>
        public Decimal FindPassUI(String freq, BER_POSITION position, Decimal threshold)
        {
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);

                OrderedDictionary orderedDictionary;
                if (!this.m_FreqMap_BERItemDictionary.TryGetValue(freq, out orderedDictionary))
                {
                    return 0;
                }

                Decimal passUI = 0;
                foreach (BERItem item in orderedDictionary.Values)
                {
                    Decimal ber = item.GetBER(position);
                    // A slot still holding -1 is below any non-negative threshold, so a row
                    // missing that value counts as passing.
                    if (ber <= threshold)
                    {
                        passUI = passUI < item.GetBER(BER_POSITION.MeasUI) ? item.GetBER(BER_POSITION.MeasUI) : passUI;
                    }
                }

                return passUI;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }

        /// <summary>
        /// Holding m_Lock across both the clear and the refill means readers see either the old
        /// table or the complete new one. The nested calls take the same Monitor again.
        /// </summary>
        public void ReloadDetailData(Param_JtlDetailData detailData)
        {
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);
                //リストをクリア
                this.SetDefault();

                //更新
                DisplayList displayList = detailData.GetDisplayList();
                foreach (DisplayList.DisplayRecord rec in displayList.m_Records)
                {
                    String strfreq = rec.m_Items[(Int32)Param_JtlDetailData.JTLDETAIL_DATA_INDEX.Freq];
                    // Text is parsed as double, using the current culture, and then converted to
                    // decimal. If a parse fails, the exception escapes and leaves the table only
                    // partly refilled, although finally still releases the lock.
                    Decimal measui = (Decimal)Double.Parse(rec.m_Items[(Int32)Param_JtlDetailData.JTLDETAIL_DATA_INDEX.MeasUI]);
                    Decimal errorRate = (Decimal)Double.Parse(rec.m_Items[(Int32)Param_JtlDetailData.JTLDETAIL_DATA_INDEX.ErrorRate]);
                    Decimal errorCount = (Decimal)Double.Parse(rec.m_Items[(Int32)Param_JtlDetailData.JTLDETAIL_DATA_INDEX.ErrorCount]);

                    String positionTxt = rec.m_Items[(Int32)Param_JtlDetailData.JTLDETAIL_DATA_INDEX.Position];
                    BER_POSITION positionType = this.GetBERPosition(positionTxt);
                    // An empty Position stores rate and count through SetNormalBER. Any other
                    // text, even an unrecognised one that maps to Error_Rate, goes through SetBER,
                    // which keeps the error rate but drops the error count.
                    if (positionTxt == "")
                    {
                        this.SetNormalBER(strfreq, measui, errorRate, errorCount);
                    }
                    else
                    {
                        this.SetBER(strfreq, measui, positionType, errorRate);
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }

        }

        /// <summary>
        /// Unrecognised text and empty text both map to Error_Rate. ReloadDetailData tests the
        /// empty case separately before using the result.
        /// </summary>
        public BER_POSITION GetBERPosition(String resultPosition)
        {
            switch (resultPosition)
            {
                case "":
                    return Param_CalcTotalBERList.BER_POSITION.Error_Rate;
                case "Upper Eye":
                    return Param_CalcTotalBERList.BER_POSITION.Upper;
                case "Middle Eye":
                    return Param_CalcTotalBERList.BER_POSITION.Middle;
                case "Lower Eye":
                    return Param_CalcTotalBERList.BER_POSITION.Lower;
                case "Total Eye":
                    return Param_CalcTotalBERList.BER_POSITION.Total;
                default:
                    return Param_CalcTotalBERList.BER_POSITION.Error_Rate;
            }
        }

        /// <summary>
        /// The reverse of GetBERPosition for the four eye positions; MeasUI, Error_Rate,
        /// Error_Count and END all give an empty string.
        /// </summary>
        public String GetResultEyePosition(BER_POSITION berPosition)
        {
            switch (berPosition)
            {
                case Param_CalcTotalBERList.BER_POSITION.Upper:
                    return "Upper Eye";
                case Param_CalcTotalBERList.BER_POSITION.Middle:
                    return "Middle Eye";
                case Param_CalcTotalBERList.BER_POSITION.Lower:
                    return "Lower Eye";
                case Param_CalcTotalBERList.BER_POSITION.Total:
                    return "Total Eye";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Each value is an index into BERItem's seven-slot array. END equals the slot count and is
        /// not a valid index.
        /// </summary>
        public enum BER_POSITION
        {
            MeasUI = 0,
            //Normal
            Error_Rate = 1,
            Error_Count = 2,

            //Pam4 3eye
            Upper = 3,
            Middle = 4,
            Lower = 5,
            Total = 6,

            END,
        }

        /// <summary>
        /// One measurement row of exactly seven decimals ordered as BER_POSITION, where -1 means
        /// the value was never set.
        /// </summary>
        public class BERItem
        {
            #region "Field"
            /// <summary>
            /// The array passed to the constructor is stored without a copy. Readonly fixes only
            /// the reference, not the contents.
            /// </summary>
            private readonly Decimal[] m_Items = null;
            #endregion

            public Decimal GetBER(BER_POSITION position)
            {
                return m_Items[(Int32)position];
            }

            public Decimal[] GetItems()
            {
                // Hands out a clone so callers such as SetBER can change the copy without altering
                // this row.
                return (Decimal[])m_Items.Clone();
            }

            public Boolean IsExist3EyeBER()
            {
                // True only when upper, middle and lower are all set. The Total slot is not
                // checked.
                return !(
                    m_Items[(Int32)BER_POSITION.Upper] == Decimal.MinusOne ||
                    m_Items[(Int32)BER_POSITION.Middle] == Decimal.MinusOne ||
                    m_Items[(Int32)BER_POSITION.Lower] == Decimal.MinusOne
                    );
            }

            /// <summary>
            /// Missing eye values count as 0 before the sum is halved. Example: upper 2e-6, middle
            /// 4e-6 and lower unset (-1) give (2e-6 + 4e-6 + 0) / 2 = 3e-6.
            /// </summary>
            public Decimal CalcTotalBER()
            {
                Decimal upper = this.GetBER(BER_POSITION.Upper), middle = this.GetBER(BER_POSITION.Middle), lower = this.GetBER(BER_POSITION.Lower);
                upper = upper == Decimal.MinusOne ? 0 : upper;
                middle = middle == Decimal.MinusOne ? 0 : middle;
                lower = lower == Decimal.MinusOne ? 0 : lower;

                return (upper + middle + lower) / 2;
            }

            public BERItem(Decimal[] items)
            {
                // Any array length other than seven is rejected, which keeps every BER_POSITION
                // index below END in range.
                if (items.Length != 7)
                {
                    throw new NotSupportedException();
                }
                this.m_Items = items;
            }
        }
    }

    /// <summary>
    /// Cursor inputs are dB values turned into linear ratios with 10^(dB/20). Each cursor limit is
    /// cut to one decimal by (Int64)(x*10)/10, which truncates toward zero, and each eye amplitude
    /// limit is cut to an even number of thousandths.
    /// </summary>
    internal class Param_EmphasisLmt : ParamDouble
    {
        public Param_EmphasisLmt(String key, Double defval, Double maxval, Double minval, int decimals, double step)
            : base(key, defval, maxval, minval, decimals, step)
        {
            //none
        }

        /// <summary>
        /// Example: cursor2 0 gives gamma 1, and eyeamp 1.5 gives tmp 1.5. Then 20·log10(1/1.5) is
        /// -3.52, subtracting 0.09 gives -3.61, and truncation gives -3.6. A tmp below 1 gives a
        /// positive dB that is clipped to 0, and -0.09 then truncates back to 0.0.
        /// </summary>
        public double GetCursor1MaxLimit(double cursor2, double eyeamp)
        {
            double a = eyeamp;
            double b = 1;         // SJDmx [UIPP]

            double gamma = Math.Pow(10.0, cursor2 / 20.0);

            //計算

            double tmp;

            tmp = a + b - gamma * b;

            if(tmp > 0)
            {
                tmp = 20.0 * Math.Log10(1/tmp);
                tmp = Math.Min(tmp, 0);    //上限クリップ
                //誤差対策
                tmp = tmp - 0.09;    //0.1の位で切り捨てる。
                
            }
            else
            {
                tmp = 0;
            }

            return (Int64)(tmp * 10) / 10.0;
        }

        /// <summary>
        /// Uses 0.1 in place of the 1 used by the max limit. Example: cursor2 0 and eyeamp 0.5 give
        /// tmp 0.5 and 20·log10(0.2) = -13.98, which truncates to -13.9. Eyeamp 1.0 gives exactly
        /// -20.
        /// </summary>
        public double GetCursor1MinLimit(double cursor2, double eyeamp)
        {
            double a = eyeamp;
            double b = 0.1;         // SJDmx [UIPP]

            double gamma = Math.Pow(10.0, cursor2 / 20.0);

            //計算

            double tmp;

            // A tmp at or below 0 has no logarithm, so the method falls back to the -20 floor.
            tmp = a + b - gamma * b;

            if(tmp > 0)
            {
                tmp = 20.0 * Math.Log10(0.1 / tmp);
                tmp = Math.Max(tmp, -20);    //下限クリップ
            }
            else
            {
                tmp = -20;
            }

            return (Int64)(tmp * 10) / 10.0;
        }

        /// <summary>
        /// Example: cursor1 0 gives alpha 1. Eyeamp 0.5 gives tmp 0.5 and 20·log10(0.5/0.1) =
        /// 13.98, which truncates to 13.9. The result is capped at 20, and 20 is also returned when
        /// tmp is not positive.
        /// </summary>
        public double GetCursor2MaxLimit(double cursor1, double eyeamp)
        {
            double a = eyeamp;
            double b = 0.1;         // SJDmx [UIPP]

            double alpha = Math.Pow(10.0, cursor1 / 20.0);

            //計算

            double tmp;

            tmp = alpha * a + alpha * b - b;

            if(tmp > 0)
            {
                tmp = 20.0 * Math.Log10(tmp / (alpha * b));
                tmp = Math.Min(tmp, 20);    //上限クリップ
            }
            else
            {
                tmp = 20;
            }

            return (Int64)(tmp * 10) / 10.0;
        }

        /// <summary>
        /// Example: cursor1 0 and eyeamp 1.5 give tmp 1.5 and 20·log10(1.5) = 3.52, so adding 0.09
        /// gives 3.61, which truncates to 3.6. With cursor1 -6.02 (alpha about 0.5), tmp is 0.25,
        /// so the dB is negative and is clipped to 0.
        /// </summary>
        public double GetCursor2MinLimit(double cursor1, double eyeamp)
        {
            double a = eyeamp;
            double b = 1;         // SJDmx [UIPP]

            double alpha = Math.Pow(10.0, cursor1 / 20.0);

            //計算

            double tmp;

            tmp = alpha * a + alpha * b - 1;

            if(tmp > 0)
            {
                tmp = 20.0 * Math.Log10(tmp / (alpha * 1));
                tmp = Math.Max(tmp, 0);    //下限クリップ
                // Adding 0.09 before truncation moves most positive results up one tenth, the
                // mirror of the -0.09 used in GetCursor1MaxLimit.
                tmp = tmp + 0.09;    // 統一のため誤差クリップ
            }
            else
            {
                tmp = 0d;
            }

            return (Int64)(tmp * 10) / 10.0;
        }

        /// <summary>
        /// Eye amplitude limit from both cursors, capped at 1.5, cut to whole thousandths and then
        /// down to an even count. Example: cursor1 -0.5 (alpha 0.94406) and cursor2 0 give 1.05925,
        /// which becomes 1059, then 1058, so 1.058 is returned.
        /// </summary>
        public double GetEyeAmpMaxLimit(double cursor1, double cursor2)
        {
            double eyeamp = 1.5;

            double alpha = Math.Pow(10.0, cursor1 / 20.0);
            double gamma = Math.Pow(10.0, cursor2 / 20.0);

            double tmp;

            // 2015/09/28 #18537 EyeAmp max算出
            tmp = Math.Min((1 - alpha + alpha * gamma) * 1 / alpha, eyeamp);

            // The (Int64) cast truncates, so this rounds down to 0.001 before the even-step
            // rounding.
            Int64 round = (Int64)(tmp * Math.Pow(10, 3));
            if((round % 2) != 0)
            {
                round = round - 1;      //2で割る数以下（端数）は切り捨て
            }

            return round * Math.Pow(10, -3);
        }

        /// <summary>
        /// Floored at 0.1, then raised by 0.001 before being cut to thousandths and rounded up to
        /// an even count. Example: cursor1 0 and cursor2 0 give max(0.1, 0.1) + 0.001 = 0.101,
        /// which becomes 101, then 102, so 0.102 is returned.
        /// </summary>
        public double GetEyeAmpMinLimit(double cursor1, double cursor2)
        {
            double eyeamp = 0.1;

            double alpha = Math.Pow(10.0, cursor1 / 20.0);
            double gamma = Math.Pow(10.0, cursor2 / 20.0);

            double tmp;

            // 2015/09/28 #18537 EyeAmp min算出
            tmp = Math.Max((1 - alpha + alpha * gamma) * 0.1 / alpha, eyeamp) + 0.001;


            Int64 round = (Int64)(tmp * Math.Pow(10, 3));
            if((round % 2) != 0)
            {
                round = round + 1;  //2で割る数以下（端数）は切り上げ
            }

            return round * Math.Pow(10, -3);
        }

        /// <summary>
        /// Both limits are inclusive. If the derived minimum is above the maximum, no eyeamp
        /// passes.
        /// </summary>
        public Boolean LimitJudgement(double cursor1, double cursor2, double eyeamp)
        {
            Boolean ret = true;

            double minLimit = this.GetEyeAmpMinLimit(cursor1, cursor2);
            double maxLimit = this.GetEyeAmpMaxLimit(cursor1, cursor2);

            if(eyeamp < minLimit || maxLimit < eyeamp)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// int.Parse throws on text that is not an integer. Presets not listed give 0.
        /// </summary>
        public double GetDeemphasisFromPreset(String txt)
        {
            double ret = 0;
            switch(int.Parse(txt))
            {
                // Tx NRZ...
                case 0:     // 27.958G NRZ1
                    ret = -6.00;
                    break;
                case 1:     // 13.98G NRZ1
                    ret = -3.50;
                    break;
                case 2:     // 6.99G NRZ1
                    ret = -4.40;
                    break;
                case 3:     // 3.49G NRZ1
                    ret = -2.50;
                    break;
                case 7:
                    ret = -6.00;
                    break;
                case 8:
                    ret = -3.50;
                    break;
                default:     // Others
                    ret = 0;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Presets 0 to 4, 10 and any other unlisted number give 0; only 5 to 9 give a non-zero
        /// preshoot.
        /// </summary>
        public double GetPreshootFromPreset(String txt)
        {
            double ret = 0;

            switch(int.Parse(txt))
            {
                // Tx NRZ...
                case 0:     // 27.958G NRZ1
                case 1:     // 13.98G NRZ1
                case 2:     // 6.99G NRZ1
                case 3:     // 3.49G NRZ1
                case 4:
                default:     // Others
                    ret = 0;
                    break;

                case 5:
                    ret = 1.9;
                    break;
                case 6:
                    ret = 2.5;
                    break;
                case 7:
                    ret = 3.5;
                    break;
                case 8:
                    ret = 3.5;
                    break;
                case 9:
                    ret = 3.5;
                    break;

                case 10:     // USER
                    ret = 0;
                    break;
            }

            return ret;
        }
    }

    /// <summary>
    /// Unsigned frequency parameter whose rounding step depends on the value's size.
    /// </summary>
    internal class Param_Freq : ParamULong
    {
        public Param_Freq(string key, UInt64 defval, UInt64 maxval, UInt64 minval, UInt64 step) : base(key, defval, maxval, minval, step) { }
        /// <summary>
        /// m_Value and m_Text are updated under the same lock, so readers never see a rounded value
        /// paired with stale text.
        /// </summary>
        public override Double RoundTo(Double val)
        {
            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(m_Lock, ref lockTaken);
                m_Value = ParamNum.RoundTo(val, 250000000.0, 10, 0, GetStepSjFreq(val));
                // The text is rebuilt with the parameter's own decimal count so it matches the new
                // value.
                m_Text = m_Value.ToString("F" + m_Decimals);    //text再計算
                return m_Value;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(m_Lock);
                }
            }
        }
        /// <summary>
        /// The step grows tenfold per decade: below 10,000 it is 1, and at 100,000,000 or more it
        /// is 100,000. Example: 2,345,678 falls in [1,000,000, 10,000,000) and gets a step of 1000.
        /// The new modifier hides a base member of the same name.
        /// </summary>
        public static new Double GetStepSjFreq(Double val)    //サイン波周波数のステップ固定
        {
		    if(val < 10000){
                return 1;
            }
		    else if (10000 <= val && val < 100000){
                return 10;
            }
		    else if(100000 <= val && val < 1000000){
                return 100;
            }
            else if (1000000 <= val && val < 10000000){
                return 1000;
            }
            else if (10000000 <= val && val < 100000000){
                return 10000;
            }
		    else{
                return 100000;
            }
        }
    }

    /// <summary>
    /// The element order must match JTLDETAIL_DATA_INDEX, because ReloadDetailData reads record
    /// items by those indexes.
    /// </summary>
    public class Param_JtlDetailData : Param_FreqList
    {
        public enum JTLDETAIL_DATA_INDEX
        {
            Freq,
            MeasUI,
            Position,
            ErrorRate,
            ErrorCount,
        }

        public Param_JtlDetailData(String key)
            : base(key)
        {
            AddElementString("Freq", true, String.Empty, 18);
            // Element 0 is the Freq column added just above; only that column gets thousands
            // separators.
            m_ListElm[0].m_ThousandsSeparator = true;
            AddElementString("MeasUI", true, String.Empty, 9);
            AddElementString("Position", true, "", 12);
            AddElementString("ErrorRate", true, String.Empty, 18);
            AddElementString("ErrorCount", true, String.Empty, 18);
        }
    }

    /// <summary>
    /// Detail table shown for the rows of the "JtlTable" list, merging each row with the BER rows
    /// for its frequency.
    /// </summary>
    public class Param_JtlDetailTable : Param_FreqList
    {
        const String MEASUI_NON_BAR = "----";
        /// <summary>
        /// When true, which the constructor sets, rows whose REPLICA_MASK_RESULT is false are left
        /// out of the detail lists.
        /// </summary>
        private Boolean m_IsSelectCheck = false;

        public Boolean IsSelectCheck
        {
            get{return m_IsSelectCheck;}
            set{m_IsSelectCheck = value;}
        }

        public Param_JtlDetailTable(String key) : base(key)
        {
            this.m_IsSelectCheck = true;
        }


        public override DisplayList GetDisplayList()
        {
            // Delegate equality compares target and method, so this is true when the default maker
            // is still selected, and the base list is then used. Otherwise the selected ER, EC or
            // PAM4 maker runs over every JtlTable row.
            if (m_CurrentDisplayListMaker == new DisplayListMaker(DefaultDisplayListMakeFunc))
            {
                return base.GetDisplayList();
            }

            Param_JtlTable jtlTable = (Param_JtlTable)m_Model.GetParamList("JtlTable");
            // An empty JtlTable gives -1, so the maker's loop runs zero times.
            Int32 endIndex = jtlTable.GetItemsSize() - 1;

            return m_CurrentDisplayListMaker(this, 0, endIndex);
        }

        /// <summary>
        /// Detail list with the Error_Rate slot as the ErrorRate column.
        /// </summary>
        public static DisplayList MakeDisplayListForER(ParamList plist, Int32 startIndex, Int32 endIndex)
        {
            DisplayList displayList = MakeDisplayListForDetail(plist, startIndex, endIndex, Param_CalcTotalBERList.BER_POSITION.Error_Rate);

            return displayList;
        }

        /// <summary>
        /// Same layout as the ER list, but the ErrorRate column shows the Error_Count slot.
        /// </summary>
        public static DisplayList MakeDisplayListForEC(ParamList plist, Int32 startIndex, Int32 endIndex)
        {
            DisplayList displayList = MakeDisplayListForDetail(plist, startIndex, endIndex, Param_CalcTotalBERList.BER_POSITION.Error_Count);
            
            return displayList;
        }

        /// <summary>
        /// Returns null when plist is not this type or either source list is missing. Only this
        /// table's lock is held here; GetBERItems takes the BER list's own lock and returns a copy.
        /// </summary>
        private static DisplayList MakeDisplayListForDetail(ParamList plist, Int32 startIndex, Int32 endIndex, Param_CalcTotalBERList.BER_POSITION position)
        {
            Param_JtlDetailTable jtlDetailTable = plist as Param_JtlDetailTable;
            if (jtlDetailTable == null)
            {
                return null;
            }
            Param_JtlTable jtlTable = (Param_JtlTable)jtlDetailTable.m_Model.GetParamList("JtlTable");
            if (jtlTable == null)
            {
                return null;
            }
            Param_CalcTotalBERList totalBERList = (Param_CalcTotalBERList)jtlDetailTable.m_Model.GetParamList("Lst_TotalBERList");
            if (totalBERList == null)
            {
                return null;
            }

            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(jtlDetailTable.m_Lock, ref lockTaken);

                DisplayList displayList = new DisplayList();
                displayList.m_MasterListKey = jtlDetailTable.m_Key;


                List<DisplayList.DisplayElement> lst_ele = new List<DisplayList.DisplayElement>();
                lst_ele.Add(new DisplayList.DisplayElement("No."));
                lst_ele.Add(new DisplayList.DisplayElement("Freq", true));
                lst_ele.Add(new DisplayList.DisplayElement("Mask"));
                lst_ele.Add(new DisplayList.DisplayElement("UpperLimit"));
                lst_ele.Add(new DisplayList.DisplayElement("LowerLimit"));
                lst_ele.Add(new DisplayList.DisplayElement("MeasUI"));
                lst_ele.Add(new DisplayList.DisplayElement("ErrorRate"));
                lst_ele.Add(new DisplayList.DisplayElement("Judge"));
                lst_ele.Add(new DisplayList.DisplayElement("Flow"));
                displayList.m_Elm = lst_ele.ToArray();


                List<DisplayList.DisplayRecord> lst_rec = new List<DisplayList.DisplayRecord>();

                // Each JtlTable row becomes one group of records. Example: row 2 with BER rows at
                // MeasUI 0.100, 0.200 and 0.300 and ERROR_MEASUI "0.200" gives three records. No.
                // "3", Freq and the limits go on the first record, and Judge and Flow go on the
                // second.
                for (Int32 i = startIndex; i <= endIndex; i++)
                {
                    // Boolean.Parse accepts only "True" or "False" (case-insensitive, trimmed) and
                    // throws FormatException on other text.
                    Boolean isMask = Boolean.Parse(jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.REPLICA_MASK_RESULT, i));
                    if (jtlDetailTable.m_IsSelectCheck && isMask == false)
                    {
                        continue;
                    }

                    String strNo = (i + 1).ToString();
                    String strFreq = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.FREQ, i);
                    String strLimit = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.LIMIT, i);
                    String strUpperLimit = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.UPPER_LIMIT, i);
                    String strLowerLimit = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.LOWER_LIMIT, i);
                    String strerrMeasUI = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, i);
                    String strNonBar = MEASUI_NON_BAR;
                    String strResult = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.RESULT, i);
                    String strFlow = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.FLOW, i);
                    Int32 targetIndex = lst_rec.Count;
                    Int32 tobeFilled = -1;
                    Int32 forResult = -1;
                    // The lookup key is the JtlTable's Freq text, so it must match exactly the
                    // Freq string stored by ReloadDetailData.
                    foreach (Param_CalcTotalBERList.BERItem berItem in totalBERList.GetBERItems(strFreq))
                    {
                        Decimal ber = berItem.GetBER(position);
                        Decimal BERMearsUI = berItem.GetBER(Param_CalcTotalBERList.BER_POSITION.MeasUI);
                        // Three decimals so the text can be compared as a string with the
                        // ERROR_MEASUI column.
                        String strMeasUI = BERMearsUI.ToString("F3");
                        String strBER = GetFormatedBER(berItem.GetBER(position));

                        if (strerrMeasUI == strMeasUI)
                        {
                            forResult = lst_rec.Count;
                        }
                        // Once the loop ends this is the index of the group's last record, which
                        // takes Judge and Flow when no MeasUI matched.
                        tobeFilled = lst_rec.Count;

                        DisplayList.DisplayRecord tmpRec = new DisplayList.DisplayRecord();
                        tmpRec.AddItem(new String[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, strMeasUI, strBER, String.Empty, String.Empty }); //for erromeasUI
                        lst_rec.Add(tmpRec);
                    }
                    // No BER rows for this frequency, so a single full record is added with "----"
                    // as the BER value.
                    if (tobeFilled == -1)
                    {
                        DisplayList.DisplayRecord tmpRec = new DisplayList.DisplayRecord();
                        tmpRec.AddItem(new String[] { strNo, strFreq, strLimit, strUpperLimit, strLowerLimit, strerrMeasUI, strNonBar, strResult, strFlow }); //for no BERdata
                        lst_rec.Add(tmpRec);
                    }
                    else
                    {
                        if (forResult == -1)
                        {
                            forResult = tobeFilled;
                        }
                        // targetIndex is the group's first record, because it was taken from the
                        // count before any record of this row was added.
                        lst_rec[targetIndex].m_Items[0] = strNo;
                        lst_rec[targetIndex].m_Items[1] = strFreq;
                        lst_rec[targetIndex].m_Items[2] = strLimit;
                        lst_rec[targetIndex].m_Items[3] = strUpperLimit;
                        lst_rec[targetIndex].m_Items[4] = strLowerLimit;
                        lst_rec[forResult].m_Items[7] = strResult;
                        lst_rec[forResult].m_Items[8] = strFlow;
                    }
                }
                displayList.m_Records = lst_rec.ToArray();

                return displayList;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(jtlDetailTable.m_Lock);
                }
            }
        }

        /// <summary>
        /// PAM4 layout with four eye columns. Judge and Flow sit at indexes 10 and 11, and the
        /// grouping rules follow MakeDisplayListForDetail.
        /// </summary>
        public static DisplayList MakeDisplayListForPAM4(ParamList plist, Int32 startIndex, Int32 endIndex)
        {
            Param_JtlDetailTable jtlDetailTable = plist as Param_JtlDetailTable;
            if (jtlDetailTable == null)
            {
                return null;
            }
            Param_JtlTable jtlTable = (Param_JtlTable)jtlDetailTable.m_Model.GetParamList("JtlTable");
            if (jtlTable == null)
            {
                return null;
            }
            Param_CalcTotalBERList totalBERList = (Param_CalcTotalBERList)jtlDetailTable.m_Model.GetParamList("Lst_TotalBERList");
            if (totalBERList == null)
            {
                return null;
            }

            Boolean lockTaken = false;
            try
            {
                Monitor.Enter(jtlDetailTable.m_Lock, ref lockTaken);

                DisplayList displayList = new DisplayList();
                displayList.m_MasterListKey = jtlDetailTable.m_Key;


                List<DisplayList.DisplayElement> lst_ele = new List<DisplayList.DisplayElement>();
                lst_ele.Add(new DisplayList.DisplayElement("No."));
                lst_ele.Add(new DisplayList.DisplayElement("Freq", true));
                lst_ele.Add(new DisplayList.DisplayElement("Mask"));
                lst_ele.Add(new DisplayList.DisplayElement("UpperLimit"));
                lst_ele.Add(new DisplayList.DisplayElement("LowerLimit"));
                lst_ele.Add(new DisplayList.DisplayElement("MeasUI"));
                lst_ele.Add(new DisplayList.DisplayElement("UpperEye"));
                lst_ele.Add(new DisplayList.DisplayElement("MiddleEye"));
                lst_ele.Add(new DisplayList.DisplayElement("LowerEye"));
                lst_ele.Add(new DisplayList.DisplayElement("TotalEye"));
                lst_ele.Add(new DisplayList.DisplayElement("Judge"));
                lst_ele.Add(new DisplayList.DisplayElement("Flow"));
                displayList.m_Elm = lst_ele.ToArray();


                List<DisplayList.DisplayRecord> lst_rec = new List<DisplayList.DisplayRecord>();

                for (Int32 i = startIndex; i <= endIndex; i++)
                {
                    Boolean isMask = Boolean.Parse(jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.REPLICA_MASK_RESULT, i));
                    if (jtlDetailTable.m_IsSelectCheck && isMask == false)
                    {
                        continue;
                    }

                    String strNo = (i + 1).ToString();
                    String strFreq = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.FREQ, i);
                    String strLimit = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.LIMIT, i);
                    String strUpperLimit = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.UPPER_LIMIT, i);
                    String strLowerLimit = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.LOWER_LIMIT, i);
                    String strerrMeasUI = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, i);
                    String strNonBar = MEASUI_NON_BAR;
                    String strResult = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.RESULT, i);
                    String strFlow = jtlTable.GetItem((Int32)Param_JtlTable.TABLE_INDEX.FLOW, i);

                    Int32 targetIndex = lst_rec.Count;
                    Int32 tobeFilled = -1;
                    Int32 forResult = -1;
                    foreach (Param_CalcTotalBERList.BERItem berItem in totalBERList.GetBERItems(strFreq))
                    {
                        Decimal BERMearsUI = berItem.GetBER(Param_CalcTotalBERList.BER_POSITION.MeasUI);
                        String strMeasUI = BERMearsUI.ToString("F3");
                        String strUpperBER = GetFormatedBER(berItem.GetBER(Param_CalcTotalBERList.BER_POSITION.Upper));
                        String strMiddleBER = GetFormatedBER(berItem.GetBER(Param_CalcTotalBERList.BER_POSITION.Middle));
                        String strLowerBER = GetFormatedBER(berItem.GetBER(Param_CalcTotalBERList.BER_POSITION.Lower));
                        String strTotalBER = GetFormatedBER(berItem.GetBER(Param_CalcTotalBERList.BER_POSITION.Total));

                        if (strerrMeasUI == strMeasUI)
                        {
                            forResult = lst_rec.Count;
                        }
                        tobeFilled = lst_rec.Count;

                        DisplayList.DisplayRecord tmpRec = new DisplayList.DisplayRecord();
                        // Twelve items, matching the twelve display elements above.
                        tmpRec.AddItem(new String[] {
							String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, strMeasUI, 
							strUpperBER, strMiddleBER, strLowerBER, strTotalBER, String.Empty, String.Empty }); //forerrorMeasUI
                        lst_rec.Add(tmpRec);
                    }
                    if (tobeFilled == -1)
                    {
                        DisplayList.DisplayRecord tmpRec = new DisplayList.DisplayRecord();
                        tmpRec.AddItem(new String[] {
							strNo, strFreq, strLimit, strUpperLimit, strLowerLimit, strerrMeasUI, 
							strNonBar, strNonBar, strNonBar, strNonBar, strResult, strFlow }); //for no BERdata
                        lst_rec.Add(tmpRec);
                    }
                    else
                    {
                        if (forResult == -1)
                        {
                            forResult = tobeFilled;
                        }

                        lst_rec[targetIndex].m_Items[0] = strNo;
                        lst_rec[targetIndex].m_Items[1] = strFreq;
                        lst_rec[targetIndex].m_Items[2] = strLimit;
                        lst_rec[targetIndex].m_Items[3] = strUpperLimit;
                        lst_rec[targetIndex].m_Items[4] = strLowerLimit;
                        lst_rec[forResult].m_Items[10] = strResult;
                        lst_rec[forResult].m_Items[11] = strFlow;
                    }
                }
                displayList.m_Records = lst_rec.ToArray();

                return displayList;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(jtlDetailTable.m_Lock);
                }
            }
        }

        /// <summary>
        /// -1 becomes blank. Values strictly between 0.0 and 1.0 (the Decimal constructor scales 0
        /// and 10 by 10^1) use scientific format, so 0.0000123 gives "1.2300E-05". Zero, one,
        /// larger values and other negatives use the default text.
        /// </summary>
        private static String GetFormatedBER(Decimal ber)
        {
            if (ber == Decimal.MinusOne)
            {
                return String.Empty;
            }

            if (ber > new Decimal(0,0,0,false,1) && ber < new Decimal(10,0,0,false,1))
            {
                return ber.ToString("0.0000E-00");
            }
            else
            {
                return ber.ToString();
            }
        }
    }
}
