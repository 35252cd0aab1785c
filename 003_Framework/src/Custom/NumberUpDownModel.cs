/*
 * Holds a number together with its range, decimal places, increment, hex flag and a focused digit
 * (Place), and maps between Place and character indices in the formatted text. FormatValue pads
 * the integer part to DigitPlaces and adds fill characters and group separators.
 * CharacterPositionOf and NearestPlaceOf convert between Place and an index while skipping every
 * non-digit character. MoveDigit changes Value by the base raised to Place, rounded to a multiple
 * of Increment and clamped to the range. Static fields hold the sign, point and separator
 * characters shared by all instances.
 */
using System;
using System.Globalization;

namespace Framework.Custom
{
    /// <summary>
    /// 数値入力枠のモデル。ぐりぐり入力や、ほかの入力手段用
    /// </summary>
    partial class NumberUpDownModel
    {
        #region NumericUpDownから引き継いだステータス

        /// <summary>
        /// インスタンスの生成時のValue値
        /// </summary>
        public decimal BackupValue
        {
            // Keeps the value exactly as passed in, before any clamping; a cancelled edit restores
            // it.
            get;
            private set;
        }

        /// <summary>
        /// 現在値の最小値。
        /// </summary>
        public decimal Minimum { get; private set; }
        /// <summary>
        /// 現在値の最大値。
        /// </summary>
        public decimal Maximum { get; private set; }

        /// <summary>
        /// 小数点以下の桁数
        /// </summary>
        public int DecimalPlaces { get; private set; }
        /// <summary>
        /// 増減する現在値
        /// </summary>
        public decimal Increment { get; private set; }

        /// <summary>
        /// 判別3桁ごとに区切りが表示される
        /// </summary>
        /// <remarks>
        /// NumericUpDownの設定がTrueでも、特定区切り文字設定の
        /// アスキー半角文字区切りでなければここには反映しない
        /// </remarks>
        public bool ThousandsSeparator { get; private set; }

        /// <summary>
        /// Selects base 16, groups of four, and acceptance of a–f and A–F as digits when positions
        /// are searched.
        /// </summary>
        public bool Hexadecimal { get; private set; }

        /// <summary>
        /// 小数点以下3桁を超えた場合に、３の倍数に満たない場合の空白を埋める
        /// </summary>
        /// <remarks>
        /// NumericUpDownに含まれる通商の設定を確認する手段がないのと、この動作が欲しかったので、
        /// ここには存在していて
        /// このモジュールのオブジェクトを生成する時に指示する
        /// 
        /// </remarks>
        public bool FillTripletDecimalPlaces { get; private set; }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value">初期値</param>
        /// <param name="minimum">最小値</param>
        /// <param name="maximum">最大値</param>
        /// <param name="decimal_places">小数点以下の桁数</param>
        /// <param name="increment">増減の単位</param>
        /// <param name="thousands_separator">桁区切りを表示するならtrue</param>
        /// <param name="hexadecimal">16進表示ならtrue</param>
        /// <param name="fill_triplets">小数点以下の桁を埋めるならtrue</param>
        public NumberUpDownModel(decimal value, decimal minimum, decimal maximum, int decimal_places, decimal increment, bool thousands_separator, bool hexadecimal, bool fill_triplets)
        {
            // BackupValue is stored before clamping, so it may lie outside the range that Value is
            // held to.
            BackupValue = value;
            // 16進では負の範囲を扱わない
            Minimum = hexadecimal ? Math.Max(0m, minimum) : minimum;
            // In hex mode, both bounds below zero are raised to 0.
            Maximum = hexadecimal ? Math.Max(0m, maximum) : maximum;
            // Value is assigned after the bounds because its setter clamps into them. For example,
            // hex with range -10 to 10 and value -5 gives the range 0 to 10 and Value 0.
            Value = value;
            // Hex display has no fraction part, so any requested decimal places are dropped.
            DecimalPlaces = hexadecimal ? 0 : decimal_places;
            Increment = increment;
            ThousandsSeparator = thousands_separator;
            Hexadecimal = hexadecimal;
            FillTripletDecimalPlaces = fill_triplets;

            // Invalid settings throw InvalidOperationException before anything derived from them
            // is computed.
            checkConstraints();

            DigitPlaces = CalcDigitPlaces(Minimum, Maximum, NumberBase);
            // DigitPlaces must be set first, because the Place setter clamps against MaxPlace.
            // Place then starts at the least significant shown digit, for example -2 with two
            // decimals or 0 for integers.
            Place = MinPlace;
        }
        /// <summary>
        /// コンストラクタ（小数点以下の埋めはデフォルト値）
        /// </summary>
        public NumberUpDownModel(decimal value, decimal minimum, decimal maximum, int decimal_places, decimal increment, bool thousands_separator, bool hexadecimal)
            : this(value, minimum, maximum, decimal_places, increment, thousands_separator, hexadecimal, DefaultFillTripletDecimalPlaces)
        {
        }

        /// <summary>
        /// 設定値の整合性を確認する
        /// </summary>
        void checkConstraints()
        {
            // The checks run in order, so the first rule broken decides the message.
            if (Minimum > Maximum)
            {
                throw new InvalidOperationException("Minimum cannot be greater than Maximum.");
            }
            if (Value < Minimum || Value > Maximum)
            {
                throw new InvalidOperationException("Value is out of range.");
            }
            if (DecimalPlaces < 0)
            {
                throw new InvalidOperationException("DecimalPlaces cannot be a negative number.");
            }
            if (Increment <= 0)
            {
                throw new InvalidOperationException("Increment cannot be equal to or less than zero.");
            }
        }

        public static bool ForceThousandsSeparator = true;

        /// <summary>
        /// this.FillTripletDecimalPlacesのデフォルト値
        /// </summary>
        public static bool DefaultFillTripletDecimalPlaces = true;
        static char firstChar(string str, char default_value)
        {
            // Gives the first character of the string, or the default when it is null or empty.
            return (!string.IsNullOrEmpty(str)) ? str[0] : default_value;
        }
        /// <summary>
        /// 符号
        /// </summary>
        public static char NegativeSignChar = firstChar(CultureInfo.CurrentCulture.NumberFormat.NegativeSign, '-');
        /// <summary>
        /// 文字入力上の小数点
        /// </summary>
        public static char DecimalPointChar = firstChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, '.');
        /// <summary>
        /// 表示上のisThousandsSeparator値。デフォルトはスペース
        /// </summary>
        public static char DigitsSeparatorChar = ' ';
        /// <summary>
        /// 表示上の小数点。デフォルトはスペース
        /// </summary>
        public static char DecimalSeparatorChar = ' ';
        /// <summary>
        /// 小数点以下で、桁数を増やして表示させたとき、
        /// 本来要求している桁数に足りないときに埋める文字
        /// </summary>
        public static char DecimalFillChar = '*';

        /// <summary>
        /// 数値の基数
        /// </summary>
        public int NumberBase
        {
            // Also serves as the base for Math.Pow in MoveDigit and for the digit count in
            // CalcDigitPlaces.
            get
            {
                if (Hexadecimal)
                {
                    return 16;
                }

                return 10;
            }
        }

        public int GroupDigits
        {
            // Group size used both for the separators and for the fill.
            get
            {
                if (Hexadecimal)
                {
                    return 4;
                }

                return 3;
            }
        }

        /// <summary>
        /// thousandsSeparatorを除く総数値文字列の長さ
        /// </summary>
        /// <remarks>
        /// 15,70の数値であれば、thousandsSeparator以降は大胆に離して「  1570」とすれば
        /// 表示がそろうから、一定でなければ具合が悪い。
        /// 理想的には 0011570 または 0000157.00 という表示にしたいから、8とか、13桁になる
        /// </remarks>
        public int DigitPlaces { get; private set; }

        /// <summary>
        /// DigitPlacesを算出する（無駄にgetを使ったら汚かったので）
        /// </summary>
        public static int CalcDigitPlaces(decimal minimum, decimal maximum, int number_base)
        {
            // The larger magnitude of the two bounds decides the width. For example, -1500 and 999
            // give 1500, intLog gives 3 and the result is 4 digits. Any range within (-1, 1) gives
            // 1.
            decimal mostSignificant = Math.Max(Math.Abs(maximum), Math.Abs(minimum));

            if (mostSignificant < 1)
            {
                return 1;
            }
            else
            {
                return intLog(mostSignificant, number_base) + 1;
            }
        }
        /// <summary>
        /// Gives the floor of the logarithm by counting divisions until the value drops below the
        /// base. For 255 in base 16: 255 becomes 15.94 after one division, so the result is 1.
        /// </summary>
        static int intLog(decimal value, int number_base)
        {
            int result = 0;

            while (value >= number_base)
            {
                value /= number_base;
                result++;
            }
            return result;
        }

        int m_Place;

        /// <summary>
        /// 着目位置。
        /// </summary>
        /// <remarks>
        /// ドットの位置が着目になる。ドットが-2ならば右へ2桁目、2ならば左へ3桁目が
        /// 着目位置になる。ドットより左側は正、右側は負になる。
        /// また、両方thousands Separatorによる補間があるので、その分ずれる
        /// e.g.  ... sep 3 2 sep 1 0 . 7 sep...
        /// </remarks>
        public int Place
        {
            get { return m_Place; }
            set
            {
                // Clamped to the range MinPlace to MaxPlace. With DigitPlaces 4 and DecimalPlaces
                // 2 the range is -2 to 3, so setting 7 stores 3.
                m_Place = Math.Min(MaxPlace, Math.Max(MinPlace, value));
            }
        }
        /// <summary>
        /// 着目位置に設定できる最上位の桁
        /// </summary>
        public int MaxPlace
        {
            get { return DigitPlaces - 1; }
        }
        /// <summary>
        /// 着目位置に設定できる最下位の桁
        /// </summary>
        public int MinPlace
        {
            get { return -DecimalPlaces; }
        }

        /// <summary>
        /// 着目位置を移動する
        /// </summary>
        /// <param name="amount">移動桁数。正は左、負は右</param>
        public void MovePlace(int amount)
        {
            Place += amount;
        }
        /// <summary>
        /// 着目位置を左へずらす
        /// </summary>
        public void MovePlaceLeft()
        {
            MovePlace(1);
        }
        /// <summary>
        /// 着目位置を右へずらす
        /// </summary>
        public void MovePlaceRight()
        {
            MovePlace(-1);
        }

        decimal m_Value;
        /// <summary>
        /// 値
        /// </summary>
        public decimal Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // Clamped into Minimum and Maximum, so those must be set before Value.
                m_Value = Math.Min(Maximum, Math.Max(Minimum, value));
            }
        }
        /// <summary>
        /// 現在着目している桁の値を増減する
        /// </summary>
        /// <param name="amount">増減値。正は値の増加、負は値の減少</param>
        public void MoveDigit(int amount)
        {
            // 単位が1のIncrement、2のBaseの、3なら、2^3で8、8を単位にして増減する
            // 測定器でIncrementが2の配数なら、ビットを扱う目的である場合が多く
            // その時は便利なはず
            decimal raw_shift = (decimal)Math.Pow(NumberBase, Place) * amount;
            // For example, with Place -1, amount -2 and Increment 0.25, the raw step -0.2 is
            // rounded away from zero to -0.25. With Place 0 and Increment 5, a step of 1 becomes
            // 5. The setter then clamps the result.
            Value += RoundToMultiple(raw_shift, Increment);
        }
        /// <summary>
        /// 着目している桁をたぐり上げる（値が増加する）
        /// </summary>
        public void MoveDigitUp ()
        {
            MoveDigit(1);
        }
        /// <summary>
        /// 着目している桁をたぐり下げる（値が減少する）
        /// </summary>
        public void MoveDigitDown ()
        {
            MoveDigit(-1);
        }

        /// <summary>
        /// 値を単位の倍数に丸める（絶対値が大きくなる方向）
        /// </summary>
        /// <param name="amount">丸める値</param>
        /// <param name="unit">単位。正の数</param>
        /// <returns>丸めた結果の値</returns>
        public static decimal RoundToMultiple(decimal amount, decimal unit)
        {
            if (unit <= 0) { throw new ArgumentException("単位は正の数でなくてはいけません", "unit"); }

            // The remainder is taken on the magnitude so that negative amounts round the same way.
            // For example, 7 with unit 5 has remainder 2 and becomes 10, and -7 becomes -10. Zero
            // stays zero.
            decimal abs_amount = Math.Abs(amount) % unit;

            if (abs_amount != 0)
            {
                amount += (unit - abs_amount) * Math.Sign(amount);
            }

            return amount;
        }

        /// <summary>
        /// 表示するテキストを得る
        /// </summary>
        public string Text { get { return FormatValue(Value); } }

        /// <summary>
        /// 与えられた値を数値表示する場合の文字列に変換する
        /// </summary>
        /// <param name="value">変換する値</param>
        /// <returns>数値表示文字列</returns>
        public string FormatValue(decimal value)
        {
            // Formats the magnitude and adds the sign at the end, so padding and separators work
            // the same for negative values.
            decimal absolute = Math.Abs(value);

            // 絶対値の文字列を得る
            string text;

            if (Hexadecimal)
            {
                // Uppercase hex digits; any fraction is cut off by the cast.
                text = ((UInt64)absolute).ToString("X");
            }
            else
            {
                string type = string.Format("F{0}", DecimalPlaces);
                // The F format gives exactly DecimalPlaces fraction digits and no group
                // separators.
                text = absolute.ToString(type);
            }

            // 小数点以下の桁数調整
            if (DecimalPlaces > 0)
            {
                // PlaceWidthが末尾sperator付き3桁でない場合、特定の文字を補完する（このクラスのオプション機能）
                if (FillTripletDecimalPlaces && (DecimalPlaces % GroupDigits) != 0)
                {
                    // For example, DecimalPlaces 2 gives 1 fill character, so "1234.50" becomes
                    // "1234.50*".
                    int fill = GroupDigits - (DecimalPlaces % GroupDigits);
                    text += new string(DecimalFillChar, fill);
                }

                // 小数点以下を3桁ごとにスペースで区切る（NumericUpDownのオプション機能）
                if (ThousandsSeparator)
                {
                    // A separator is inserted after each full group of fraction digits, except at
                    // the end. With five places, "0.12345*" becomes "0.123 45*".
                    int sep_pos = decimalPos(text) + 1;
                    int sep_cnt = 0;
                    while ((sep_cnt += GroupDigits) < DecimalPlaces)
                    {
                        sep_pos += GroupDigits;
                        text = text.Insert(sep_pos, DecimalSeparatorChar.ToString());
                        sep_pos++;  // 追加した空白文字の分余計にカウントされてしまうので、補正
                    }
                }
            }

            // 整数部が桁数に満たない場合は0で埋める
            int original_pos = decimalPos(text);
            // The integer part is padded to exactly DigitPlaces characters, so the separator
            // indices below can be counted from the start of the text.
            if (original_pos < DigitPlaces)
            {
                text = new string('0', DigitPlaces - original_pos) + text;
            }

            // 整数部3桁ごとにスペースで区切る
            if (ThousandsSeparator)
            {
                // Inserting at falling indices leaves the earlier insertion points unmoved. For
                // -1234.5 with DigitPlaces 5, "01234.50*" gets a separator at index 2 and then
                // gains its sign: "-01 234.50*".
                for (int sep = DigitPlaces; (sep -= GroupDigits) > 0; )
                {
                    text = text.Insert(sep, DigitsSeparatorChar.ToString());
                }
            }

            // 値が0未満の場合符号を付与する
            if (value < 0)
            {
                text = NegativeSignChar + text;
            }

            return text;
        }

        /// <summary>
        /// text中の小数点の位置を得る
        /// </summary>
        static int decimalPos(string text)
        {
            int pos = text.IndexOf(DecimalPointChar);
            // Text without a point is treated as if the point sat just past its end.
            return (pos >= 0) ? pos : text.Length;
        }

        /// <summary>
        /// 着目位置がtext中の何文字目になるかを探索する
        /// </summary>
        /// <returns>文字位置。文字位置は小数点込みのためインデックスとは異なる</returns>
        public int CharacterPosition(string text)
        {
            return CharacterPositionOf(text, Place, this.Hexadecimal);
        }

        /// <summary>
        /// 指定した着目位置がtext中の何文字目になるかを探索する
        /// </summary>
        /// <returns>文字位置。文字位置は小数点込みのためインデックスとは異なる</returns>
        public static int CharacterPositionOf(string text, int place, bool hexadecimal = false)
        {
            // Place 0 and up counts digits leftward from the point; negative places count
            // rightward. Separators, fill characters and the sign are skipped because only digits
            // are counted.
            int dec_pos = decimalPos(text);

            if (place >= 0)
            {
                // 整数部
                // 桁のカウント
                int cnt = 0;
                // 着目位置に数値がなかった場合に、その手前にあった数値の位置
                int last_hit = 0;

                // 桁数揃え等を全部無視して、文字列の右から接触する数値だけを手繰る
                for (int i = dec_pos - 1; i >= 0; i--)
                {
                    // For example, in "-01 234.50*" with place 3, the digits 4, 3 and 2 are
                    // counted first and index 2 (the "1") is returned.
                    if (isDigit(text[i], hexadecimal))
                    {
                        // 桁が着目位置に達したか確認
                        if (cnt++ >= place)
                        {
                            return i;
                        }

                        // 見つかった数値を確認
                        last_hit = i;
                    }
                }
                // 対象桁数の数値が見つからなかったのであれば、最後に見つかった数値
                return last_hit;
            }
            else
            {
                // 小数部
                // マイナス表現する桁
                int minus_cnt = 0;
                // 着目位置に数値がなかった場合に、その手前にあった数値の位置
                int last_hit = dec_pos + 1;
                for (int i = dec_pos + 1; i < text.Length; i++)
                {
                    if (isDigit(text[i], hexadecimal))
                    {
                        minus_cnt--;
                        if (minus_cnt <= place)
                        {
                            // In "-01 234.50*", place -2 returns index 9, the "0"; the fill
                            // character that follows is never counted.
                            return i;
                        }
                        last_hit = i;
                    }
                }
                // With no fraction digits, the result is the index just after the point, which may
                // equal the text length.
                return last_hit;
            }
        }

        /// <summary>
        /// シフト操作の基点となる文字に近い着目位置を得る
        /// </summary>
        /// <remarks>
        /// 文字起こしの単純な近接で着目位置を属詞できる
        /// </remarks>
        public int NearestPlace(string text, int sel_start)
        {
            return NearestPlaceOf(text, sel_start, this.Hexadecimal);
        }
        /// <summary>
        /// シフト操作の基点となる文字に近い着目位置を得る
        /// </summary>
        /// <remarks>
        /// 文字起こしの単純な近接で着目位置を属詞できる
        /// </remarks>
        public static int NearestPlaceOf(string text, int sel_start, bool hexadecimal = false)
        {
            int dec_pos = decimalPos(text);

            // A caret placed just before a digit selects that digit.
            if (sel_start <= dec_pos)
            {
                // 整数位置
                int core = countDigitsOf(text, sel_start, dec_pos - 1, hexadecimal);
                // Digits from the caret up to the point are counted, and the caret's own digit is
                // the highest of them. For example, in "01 234.50" a caret at index 1 counts 1, 2,
                // 3 and 4 and gives place 3. A caret at the point counts none and gives 0.
                return (core > 0) ? (core - 1) : 0;
            }
            else
            {
                // 小数位置
                int core = countDigitsOf(text, dec_pos + 1, sel_start, hexadecimal);
                // For example, in "01 234.50" a caret at index 8 counts "5" and "0" and gives
                // place -2.
                return -core;
            }
        }

        /// <summary>
        /// 選択開始位置に近い位置を着目位置にする
        /// </summary>
        public void MoveToNearest(string text, int sel_start)
        {
            // The Place setter clamps the result to the allowed range.
            Place = NearestPlace(text, sel_start);
        }

        private static int countDigitsOf(string text, int start, int end, bool hexadecimal = false)
        {
            int core = 0;

            // Both ends are inclusive, and indices outside the text are ignored, so a caret past
            // the end is handled.
            for (int i = start; i <= end; i++)
            {
                if (i >= 0 && i < text.Length)
                {
                    if (isDigit(text[i], hexadecimal))
                    {
                        core++;
                    }
                }
            }

            return core;
        }

        bool isDigit(char c)
        {
            return isDigit(c, this.Hexadecimal);
        }

        static bool isDigit(char c, bool hexadecimal)
        {
            // Plain 0–9 always count as digits; letters a–f count only in hex mode.
            return isDecimalDigit(c) || (hexadecimal && isHexDigit(c));
        }

        static bool isDecimalDigit(char c)
        {
            return '0' <= c && c <= '9';
        }

        static bool isHexDigit(char c)
        {
            return ('a' <= c && c <= 'f') || ('A' <= c && c <= 'F');
        }
    }
}
