/*
 * Stores jitter mask tables in INI files through IniFileHandler's private-profile calls, and
 * expands a mask list into a fixed 20-point frequency table. WriteIniFile writes a Summary section
 * (title, row count, version marker), then one section per column with keys Data0, Data1 and so
 * on; every column except frequency is stored times 1000 as an integer. ReadIniFile reverses this
 * and picks a layout. With no version key, limits are derived from ratio parameters; otherwise
 * they are read back when the MinLimitUIpp section exists. Make_FrequencyTable_From_MX181500A_file
 * interpolates frequencies log-wise, then asks the mask list and tester limit table for each row's
 * values.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Framework;
using Framework.Param;
using ElleVan.Model.Param;

namespace ElleVan.Model
{
    class ModelFileUtil
    {
        /// <summary>
        /// Column positions in the table that WriteIniFile takes and ReadIniFile returns;
        /// getSectionName maps each one to its INI section.
        /// </summary>
        public enum MaskFileIndex
        {
            Freq = 0,
            Mask,
            UpperLimit,
            LowerLimit,
        };

        /// <summary>
        /// NONE marks a file without the Summary Version key; FOR_MX183000A_VER1 marks any file
        /// that has one, whatever its value.
        /// </summary>
        public enum MaskFileVersion
        {
            NONE = 0,
            FOR_MX183000A_VER1,
        };

        const string SECTION_SUMMARY = "Summary";
        const string SECTION_MASK_FREQ = "MaskFreq";
        const string SECTION_MASK_UIPP = "MaskUIpp";
        const string SECTION_MAXLIMIT_UIPP = "MaxLimitUIpp";
        const string SECTION_MINLIMIT_UIPP = "MinLimitUIpp";
        const string SECTION_MEAS_UIPP = "MeasUIpp";
        const string SECTION_JUDGE = "Judge";
        const string SECTION_FL = "FL";

        const string KEY_TITLE = "Title";
        const string KEY_COUNT = "ListCountMask";
        const string KEY_HEADER = "Data";
        const string KEY_VERSION = "Version";
        const string KEY_VALUE_VERSION = "MX183000A";

        /// <summary>
        /// Uses the file name without directory or extension as the title, so "mask1.ini" is titled
        /// "mask1".
        /// </summary>
        public static bool WriteIniFile(string fileName, List<List<string>> jtlTable)
        {
            string title = Path.GetFileNameWithoutExtension(fileName);
            return WriteIniFile(fileName, jtlTable, title);
        }

        public static bool WriteIniFile(string fileName, List<List<string>> jtlTable, string title)
        {
            // Private-profile writes merge into an existing file, so deleting first keeps keys
            // from an older, longer table from surviving.
            File.Delete(fileName);

            if (IniFileHandler.WritePrivateProfileString(SECTION_SUMMARY, KEY_TITLE, title, fileName) == 0)
            {
                return false;
            }

            int size = 0;
            // Only the first four columns are written (Freq, Mask, UpperLimit, LowerLimit), so
            // jtlTable needs at least four lists; sections for indices 4 to 6 are never produced
            // here.
            for (int cCount = 0; cCount < 4; ++cCount)
            {
                List<string> rows = jtlTable[cCount];
                string strSection = getSectionName(cCount);
                for (int index = 0; index < rows.Count; ++index)
                {
                    string key = KEY_HEADER + index;

                    if (strSection == SECTION_MASK_FREQ)
                    {
                        if (IniFileHandler.WritePrivateProfileString(strSection, key, rows[index], fileName) == 0)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Converts to integer thousandths: "0.15" becomes 150, and "0.1234"
                        // becomes 123.4, which "f0" rounds to "123". A value that does not parse
                        // makes decimal.Parse throw rather than return false.
                        decimal value = decimal.Parse(rows[index]) * 1000;
                        string newRow = value.ToString("f0");
                        if (IniFileHandler.WritePrivateProfileString(strSection, key, newRow, fileName) == 0)
                        {
                            return false;
                        }
                    }
                }

                // The count written as ListCountMask is the row count of the last column written,
                // the LowerLimit list.
                size = rows.Count;
            }

            if (IniFileHandler.WritePrivateProfileString(SECTION_SUMMARY, KEY_COUNT,
                size.ToString(), fileName) == 0)
            {
                return false;
            }

            if (IniFileHandler.WritePrivateProfileString(SECTION_SUMMARY, KEY_VERSION,
                KEY_VALUE_VERSION, fileName) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlisted indices give an empty string.
        /// </summary>
        static string getSectionName(int colIndex)
        {
            string strSection = string.Empty;

            switch (colIndex)
            {
                case (int)MaskFileIndex.Freq:
                    strSection = SECTION_MASK_FREQ;
                    break;
                case (int)MaskFileIndex.Mask:
                    strSection = SECTION_MASK_UIPP;
                    break;
                case (int)MaskFileIndex.UpperLimit:
                    strSection = SECTION_MAXLIMIT_UIPP;
                    break;
                case (int)MaskFileIndex.LowerLimit:
                    strSection = SECTION_MINLIMIT_UIPP;
                    break;
                case 4:
                    strSection = SECTION_MEAS_UIPP;
                    break;
                case 5:
                    strSection = SECTION_JUDGE;
                    break;
                case 6:
                    strSection = SECTION_FL;
                    break;
            }

            return strSection;
        }

        public static string GetTitle(string fileName)
        {
            // The title is read into a 256-character buffer, so a longer title comes back cut
            // short; a missing key gives "".
            StringBuilder buf = new StringBuilder(256);
            IniFileHandler.GetPrivateProfileString(SECTION_SUMMARY, KEY_TITLE,
                "", buf, (uint)buf.Capacity, fileName);

            return buf.ToString();
        }

        public static void ReadIniFile(string fileName, out MaskFileVersion fileVersion,
            out List<List<string>> maskList)
        {
            fileVersion = MaskFileVersion.NONE;

            bool isNewFile = isNewIniFile(fileName);

            StringBuilder buf = new StringBuilder(128);

            IniFileHandler.GetPrivateProfileString(SECTION_SUMMARY, KEY_COUNT, "",
                buf, (uint)buf.Capacity, fileName);

            int listCountMask = 0;
            // A missing or unparsable count leaves listCountMask at 0, so either loop below runs
            // zero times and an empty list is returned.
            int.TryParse(buf.ToString(), out listCountMask);

            buf.Clear();
            IniFileHandler.GetPrivateProfileString(SECTION_SUMMARY, KEY_VERSION, "",
                buf, (uint)buf.Capacity, fileName);
            string version = buf.ToString();

            // No version key means the older layout, where only frequency and mask are stored and
            // both limits are computed from the SetSQA ratio defaults.
            if (version == "")
            {
                ParamNum pMask = Models.GetParamNum("SetSQA", "JtlUpperRatio");
                ParamNum pLimit = Models.GetParamNum("SetSQA", "JtlLowerRatio");

                maskList = new List<List<string>>();

                for (int ct = 0; ct < listCountMask; ++ct)
                {
                    List<string> mask = new List<string>();
                    string key = KEY_HEADER + ct;
                    buf.Clear();
                    IniFileHandler.GetPrivateProfileString(SECTION_MASK_FREQ, key, "",
                        buf, (uint)buf.Capacity, fileName);
                    string freq = buf.ToString();
                    // An empty entry and a "0" entry both end reading, and both keep the rows
                    // gathered so far.
                    if (freq == "")
                    {
                        break;
                    }

                    if (freq == "0")
                    {
                        return;
                    }

                    mask.Add(freq);

                    buf.Clear();
                    IniFileHandler.GetPrivateProfileString(SECTION_MASK_UIPP, key, "",
                        buf, (uint)buf.Capacity, fileName);
                    string tmp = buf.ToString();
                    if (tmp == "")
                    {
                        break;
                    }

                    if (tmp == "0")
                    {
                        return;
                    }

                    // Example: a stored 150 becomes 0.15; if the upper ratio default were 2, the
                    // upper limit string would be 0.3.
                    double value = (double.Parse(tmp) / 1000);
                    mask.Add(value.ToString());
                    mask.Add((value * pMask.GetDefault()).ToString());
                    mask.Add((value * pLimit.GetDefault()).ToString());
                    maskList.Add(mask);
                }

                return;
            }

            // Any non-empty version string is treated as the current layout.
            fileVersion = MaskFileVersion.FOR_MX183000A_VER1;
            maskList = new List<List<string>>();

            for (int ct = 0; ct < listCountMask; ++ct)
            {
                List<string> mask = new List<string>();
                string key = KEY_HEADER + ct;

                buf.Clear();
                IniFileHandler.GetPrivateProfileString(SECTION_MASK_FREQ, key, "",
                    buf, (uint)buf.Capacity, fileName);
                string freq = buf.ToString();
                if (freq == "")
                {
                    return;
                }

                buf.Clear();
                IniFileHandler.GetPrivateProfileString(SECTION_MASK_UIPP, key, "",
                    buf, (uint)buf.Capacity, fileName);
                string tmp = buf.ToString();
                if (tmp == "")
                {
                    return;
                }

                // Uses decimal so that 150 divides back to exactly 0.15, matching the thousandths
                // written by WriteIniFile.
                decimal value = decimal.Parse(tmp) / 1000;
                string strValue = value.ToString();

                mask.Add(freq);
                mask.Add(strValue);

                // Without limit sections each row holds only frequency and mask (two entries);
                // with them it holds four, in MaskFileIndex order.
                if (isNewFile == true)
                {
                    buf.Clear();
                    IniFileHandler.GetPrivateProfileString(SECTION_MAXLIMIT_UIPP, key, "",
                        buf, (uint)buf.Capacity, fileName);
                    string tmpMax = buf.ToString();
                    if (tmpMax == "")
                    {
                        return;
                    }

                    decimal valueMax = decimal.Parse(tmpMax) / 1000;
                    string valueMax_str = valueMax.ToString();

                    buf.Clear();
                    IniFileHandler.GetPrivateProfileString(SECTION_MINLIMIT_UIPP, key, "",
                        buf, (uint)buf.Capacity, fileName);
                    string tmpMin = buf.ToString();
                    if (tmpMin == "")
                    {
                        return;
                    }

                    decimal valueMin = decimal.Parse(tmpMin) / 1000;
                    string valueMin_str = valueMin.ToString();

                    mask.Add(valueMax_str);
                    mask.Add(valueMin_str);
                }

                maskList.Add(mask);
            }

            return;
        }

        /// <summary>
        /// Treats a file as having stored limits when MinLimitUIpp has a Data0 entry.
        /// </summary>
        private static bool isNewIniFile(string fileName)
        {
            StringBuilder buf = new StringBuilder(128);

            IniFileHandler.GetPrivateProfileString(SECTION_MINLIMIT_UIPP, "Data0", "",
                buf, (uint)buf.Capacity, fileName);

            return (buf.ToString() != "");
        }

        public static List<List<string>> Make_FrequencyTable_From_MX181500A_file(Param_CalcMaskDataList maskList)
        {
            List<List<string>> newMasklist = new List<List<string>>(20);
            List<string> tbl = new List<string>(new string[20]);

            // At least two points are needed to interpolate between, so a null or single-row list
            // returns an empty table.
            if (maskList == null || maskList.GetItemsSize() <= 1)
            {
                return newMasklist;
            }

            for (int sc = 0; sc < maskList.GetItemsSize(); sc++)
            {
                List<string> maskQ = maskList.GetListItem(sc);
                tbl[sc] = maskQ[0];
            }

            double[] workarray = new double[20];

            // Each pass inserts one frequency, growing the table from the input row count to 20.
            for (int loopCount = maskList.GetItemsSize(); loopCount < 20; ++loopCount)
            {
                int max = 0;
                // workarray holds the log10 gap between neighbours; max ends at the earliest
                // widest gap, since it starts at 0 and only a strictly larger gap replaces it.
                for (int index = 0; index < (loopCount - 1); ++index)
                {
                    workarray[index] = Math.Log(double.Parse(tbl[index + 1]))/Math.Log(10) 
                        - Math.Log(double.Parse(tbl[index]))/Math.Log(10);

                    if ((index != 0) && (workarray[max] < workarray[index]))
                    {
                        max = index;
                    }
                }
                // This is 10^(log10(a) + gap/2), the geometric mean of the two neighbours: between
                // 1000 and 2000 it gives 1414.21, rounded to 1414.
                decimal value = (decimal)Math.Pow(10,
                    Math.Log(double.Parse(tbl[max])) / Math.Log(10)
                    + (workarray[max] / 2));
                value = Math.Round(value, MidpointRounding.AwayFromZero);

                // The integer part of log10(value/1000), clamped at 0, sets the step the value is
                // truncated to. For 141421, log10(141.421) is 2.15, the step is 100, and the
                // result is 141400. For 1414 the step is 1 and the value is kept.
                double width = Math.Log((double)value / 1000) / Math.Log(10);
                long width2;
                if (width.ToString().Contains(".") == false)
                {
                    width2 = long.Parse(width.ToString());
                }
                else
                {
                    width2 = (long)width;
                }
                if (width2 < 0)
                {
                    width2 = 0;
                }


                width2 = (long)Math.Pow(10, (double)width2);

                value = (long)(value / (decimal)width2) * width2;

                // Shifts entries max+1 through loopCount-1 up by one slot, opening tbl[max+1] for
                // the new frequency while keeping ascending order.
                for (int count = 0; count < loopCount - max - 1; count++)
                {
                    tbl[loopCount - count] = tbl[loopCount - count - 1];
                }
                tbl[max + 1] = value.ToString();
            }

            Param_CalcTesterLimitList pTesterLimit
                = (Param_CalcTesterLimitList)Models.GetParamList("SetSQA", "Lst_TesterLimitTable");

            for (int sc2 = 0; sc2 < 20; sc2++)
            {
                List<string> newMask = new List<string>();
                double freq = double.Parse(tbl[sc2]);
                // Each frequency is rounded down to the step that Param_Freq gives for it. The
                // rounded string is then parsed as ulong, so it must come out as a whole number.
                double fre = Param_FreqList.RoundForStep(freq, Param_Freq.GetStepSjFreq(freq), Param_FreqList.RoundType.ROUNDDOWN);
                tbl[sc2] = fre.ToString();
                newMask.Add(tbl[sc2]);

                // The tester limit at this frequency is passed to CalcMaskData, which supplies the
                // mask, upper and lower values for the row.
                double limitPpValue = pTesterLimit.CalcTesterLimit(ulong.Parse(tbl[sc2]));
                Param_CalcMaskDataList.MaskData datum
                    = maskList.CalcMaskData(ulong.Parse(tbl[sc2]), limitPpValue);

                newMask.Add(datum.mask.ToString());
                newMask.Add(datum.upperLimit.ToString());
                newMask.Add(datum.lowerLimit.ToString());
                newMasklist.Add(newMask);
            }

            return newMasklist;
        }
    }
}
