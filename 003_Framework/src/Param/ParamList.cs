/*
 * Holds a table of string rows whose columns, called elements, are declared first with the
 * AddElement calls, each with its own type, limits, default and duplication rule. Rows enter
 * through AddItem or AddListItem, which validate them with CheckItems and CheckItem, drop older
 * rows that clash on non-duplicable elements, normalize numeric text, fill missing columns with
 * defaults and re-sort when a pivot is set. Each element keeps its own m_Items list, and these
 * lists are kept at equal length so one row index reads one value per element. Members take
 * m_Lock, which the lock statement makes reentrant, so methods call each other while holding it.
 * The table is written to XML and CSV, rebuilt by SetDefault and exported as DisplayList snapshots
 * through a replaceable maker delegate.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace Framework.Param
{
    public class ParamList : ParamBase
    {
        #region Inner class
        /// <summary>
        /// One column of the table: its type, limits, default text and duplication rule, plus the
        /// column's stored values in m_Items, where item i belongs to row i.
        /// </summary>
        protected class Elm
        {
            //----------------------------------------- Members -----------------------------------------
            //--- Element Settings ---
            /// <summary> Type of element </summary>
            public ElmType m_Type;

            /// <summary> Element key </summary>
            public string m_Key;

            /// <summary> Maximum value </summary>
            public double m_MaxValue;

            /// <summary> Minimum Value </summary>
            public double m_MinValue;

            /// <summary> Number of decimal place </summary>
            public int m_Decimals;

            /// <summary> Step value </summary>
            public double m_Step;

            /// <summary> Default value </summary>
            public string m_Default;

            /// <summary> Maximum length on string type element </summary>
            public int m_MaxLen;

            //--- Each element items ---
            /// <summary> List items </summary>
            public List<string> m_Items;

            //--- Extra Setting ---
            /// <summary> Duplication enable </summary>
            public bool m_Duplication;

            /// <summary>
            /// When true, DefaultDisplayListMakeFunc passes the flag to the DisplayElement it
            /// builds for this column, and DecodeXml strips commas from values read for this
            /// column.
            /// </summary>
            public bool m_ThousandsSeparator;

            //----------------------------------------- Methods -----------------------------------------
            public Elm(string key, bool dup, string defstring, int maxlen)
            {
                // String elements carry no numeric limits; only m_MaxLen is checked by CheckItem,
                // so the numeric fields are zeroed.
                m_Type = ElmType.E_STRING;
                m_Key = key;
                m_Duplication = dup;
                m_MaxValue = 0;
                m_MinValue = 0;
                m_Decimals = 0;
                m_Step = 0;
                m_Default = defstring;
                m_MaxLen = maxlen;
                m_Items = new List<string>();
                m_ThousandsSeparator = false;
            }

            public Elm(ElmType type, string key, bool dup, double max, double min, double def, int dec, double step, bool separator)
            {
                m_Type = type;
                m_Key = key;
                m_Duplication = dup;
                m_MaxValue = max;
                m_MinValue = min;

                m_Decimals = dec;
                m_Step = step;
                // The default is kept as text in the element's display format. For example, def
                // 1.5 with dec 2 becomes "1.50", and GetDefault parses it back to a double.
                m_Default = def.ToString("F" + dec);

                // Zero length is never read for numeric elements, because CheckItem tests m_MaxLen
                // only on E_STRING.
                m_MaxLen = 0;

                m_Items = new List<string>();

                m_ThousandsSeparator = separator;
            }
        }
        #endregion Inner class

        #region Inner enum
        /// <summary>
        /// Only E_STRING is compared as text in SortItems and skipped by the numeric getters; every
        /// other value is parsed as a number.
        /// </summary>
        protected enum ElmType
        {
            E_STRING,
            E_DOUBLE,
            E_LONG,
            E_ULONG,
        }
        #endregion Inner enum

        #region Delegate
        /// <summary>
        /// Builds a DisplayList for rows startIndex through endIndex, both inclusive;
        /// GetDisplayList supplies these bounds.
        /// </summary>
        public delegate DisplayList DisplayListMaker(ParamList plist, int startIndex, int endIndex);
        #endregion Delegate

        #region Members
        /// <summary>List element </summary>
        protected List<Elm> m_ListElm;

        /// <summary>Number of element which is sort pivot. -1 means sorting is disable </summary>
        protected int m_SortElmNo;

        /// <summary>Sorting order is descending while this members is true </summary>
        protected bool m_SortDescendingOrder;

        /// <summary>
        /// Upper limit on the number of rows, enforced by CheckItems before an add; the constructor
        /// sets the default.
        /// </summary>
        protected int m_MaxElmNum;

        /// <summary>Items for initialization</summary>
        protected List<List<string>> m_ListInit;

        /// <summary>Delegate member of pointing to current DisplayList maker function which could be changed </summary>
        protected DisplayListMaker m_CurrentDisplayListMaker;
        #endregion Members

        #region Methods
        public ParamList(string key)
            : base(PType.LIST, key)
        {
            this.m_ListElm = new List<Elm>();
            this.m_SortElmNo = -1;
            this.m_SortDescendingOrder = true;
            // Sort is off (-1) and descending is preselected, so only SortEnable or Sortable is
            // needed to turn sorting on.
            this.m_MaxElmNum = 1048575;

            // Assign default display list maker function
            this.m_CurrentDisplayListMaker = DefaultDisplayListMakeFunc;
        }

        /// <summary>
        /// The element list is rebuilt, but the Elm objects inside are the same instances as in
        /// src, so both ParamLists share element settings and stored items. m_MaxElmNum and
        /// m_ListInit of this instance are left as they were.
        /// </summary>
        internal override void Copy(ParamBase src)
        {
            base.Copy(src);
            ParamList src2 = (ParamList)src;

            lock (this.m_Lock)
            {
                this.m_ListElm = new List<Elm>(src2.m_ListElm);
            }
            this.m_SortElmNo = src2.m_SortElmNo;
            this.m_SortDescendingOrder = src2.m_SortDescendingOrder;
            this.m_CurrentDisplayListMaker = src2.m_CurrentDisplayListMaker;
        }

        internal override ParamBase DeepClone()
        {
            // MemberwiseClone copies every field, including the m_ListInit reference and the maker
            // delegate; only the element list is replaced below.
            ParamList clone = (ParamList)this.MemberwiseClone();

            lock (this.m_Lock)
            {
                // The new list holds the same Elm references, so items added to the clone also
                // appear in this instance.
                clone.m_ListElm = new List<Elm>(this.m_ListElm);
            }

            // Clone flag
            clone.m_Clone = true;

            return clone;
        }

        /// <summary>
        /// Get element number from element key.
        /// </summary>
        /// <param name="elmKey"> specified element key name </param>
        public int GetElmNo(string elmKey)
        {
            lock (this.m_Lock)
            {
                // Keys are not checked for uniqueness when added, so with duplicate keys the first
                // declared element wins.
                int index = this.m_ListElm.FindIndex(elm => elm.m_Key == elmKey);
                if (index < 0)
                {
                    throw new KeyNotFoundException(String.Format("No such a Element key in ParamList[{0}].GetElmNo({1})", this.m_Key, elmKey));
                }
                return index;
            }
        }

        /// <summary>
        /// Get element key from element number.
        /// </summary>
        /// <param name="elmNo"> Element number </param>
        /// <returns>Element key</returns>
        public string GetElmKey(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException(String.Format("Specified element number is out of range in ParamList[{0}].GetElmKey({1})", this.m_Key, elmNo));
                }
                return this.m_ListElm[elmNo].m_Key;
            }
        }

        /// <summary>
        /// Sets the sort pivot element; a negative value disables sorting. The number is not
        /// checked here; AddListItem throws if it is not below the element count when a row is
        /// added.
        /// </summary>
        public void SortEnable(int elmNo)
        {
            this.m_SortElmNo = elmNo;
        }

        /// <summary>
        /// Same effect as SortEnable.
        /// </summary>
        public void Sortable(int elmNo)
        {
            this.m_SortElmNo = elmNo;
        }

        public void SortDescendingOrder(bool order)
        {
            this.m_SortDescendingOrder = order;
        }

        /// <summary>
        /// Lowering the limit below the current row count removes nothing; it only makes CheckItems
        /// refuse further rows that do not replace an existing one.
        /// </summary>
        public void SetMaxElmNum(int num)
        {
            this.m_MaxElmNum = num;
        }

        public int GetMaxElmNum()
        {
            return this.m_MaxElmNum;
        }

        /// <summary>
        /// Add element in ParamList ans Element type is String.
        /// </summary>
        /// <param name="key"> Element key, which should be unique.</param>
        /// <param name="dup"> Duplicatability. At the time of false, old item is deleted </param>
        /// <param name="defstring"> Default string </param>
        /// <param name="maxlen"> Maximum length of string </param>
        public void AddElementString(string key, bool dup, string defstring, int maxlen)
        {
            lock (this.m_Lock)
            {
                this.m_ListElm.Add(new Elm(key, dup, defstring, maxlen));
            }
        }

        public void AddElementBool(string key, bool dup, bool defvalue)
        {
            lock (this.m_Lock)
            {
                // A bool element is stored as a string element whose maximum length fits both
                // "True" and "False", so CheckItem accepts either text and rejects longer strings.
                int len = Math.Max(true.ToString().Length, false.ToString().Length);
                this.m_ListElm.Add(new Elm(key, dup, defvalue.ToString(), len));
            }
        }


        /// <summary>
        /// Add element in ParamList and element type is Double.
        /// </summary>
        /// <param name="key"> Element key, which should be unique </param>
        /// <param name="dup"> Duplicatability. At the time of false, old item is deleted </param>
        /// <param name="max">Maximum value</param>
        /// <param name="min">Minimum value</param>
        /// <param name="def"> Default value </param>
        /// <param name="dec"> Decimal numbers </param>
        /// <param name="step"> Step value </param>
        public void AddElementDouble(string key, bool dup, double max, double min, double def, int dec, double step,
                                    bool separator = false)
        {
            lock (this.m_Lock)
            {
                this.m_ListElm.Add(new Elm(ElmType.E_DOUBLE, key, dup, max, min, def, dec, step, separator));
            }
        }

        /// <summary>
        /// The long bounds, default and step are widened to double, and zero decimals makes the
        /// stored text an integer form, for example def 7 becomes "7".
        /// </summary>
        public void AddElementLong(string key, bool dup, long max, long min, long def, long step,
                                    bool separator = false)
        {
            lock (this.m_Lock)
            {
                this.m_ListElm.Add(new Elm(ElmType.E_DOUBLE, key, dup, max, min, def, 0, step, separator));
            }
        }

        public void AddElementULong(string key, bool dup, ulong max, ulong min, ulong def, ulong step,
                                    bool separator = false)
        {
            lock (this.m_Lock)
            {
                this.m_ListElm.Add(new Elm(ElmType.E_DOUBLE, key, dup, max, min, def, 0, step, separator));
            }
        }

        /// <summary>
        /// Produces one command per item of element 0 only, as "&lt;command&gt; &lt;item&gt;". When
        /// eb is assigned, each item is passed through eb before being appended. Other elements are
        /// not sent.
        /// </summary>
        public override List<string> GetScpiCommandList()
        {
            lock (this.m_Lock)
            {
                List<string> strs = new List<string>();
                // A list with no declared elements has no element 0 to read, so this is treated as
                // a setup error.
                if (this.m_ListElm.Count < 1)
                    throw new IndexOutOfRangeException("At least, one or more element sholud be added.");

                // If stringToWrite method of scpi command conversion is assigned...
                if (this.eb == null)
                {
                    this.m_ListElm[0].m_Items.ForEach(s => { strs.Add(this.m_ScpiCommand + " " + s); });
                }
                else
                {
                    this.m_ListElm[0].m_Items.ForEach(s => { strs.Add(this.m_ScpiCommand + " " + this.eb(s)); });
                }

                return strs;
            }
        }

        /// <summary>
        /// Always returns an empty string; the list is sent through GetScpiCommandList instead.
        /// </summary>
        public override string GetScpiCommand()
        {
            lock (this.m_Lock)
            {
                string strs = "";
                return strs;
            }
        }

        public override string GetScpiQueryCommand()
        {
            lock (this.m_Lock)
            {
                // Without an argument the query is "<command>?"; with one, a space separates it,
                // as in "<command>? <arg>".
                if (this.m_ScpiQueryCmdArg == null)
                    return this.m_ScpiCommand + "?";
                else
                    return this.m_ScpiCommand + "? " + this.m_ScpiQueryCmdArg;
            }
        }

        public override string SetText(string a)
        {
            lock (this.m_Lock)
            {
                throw new NotSupportedException("SetText() is not supported on this class.");
            }
        }



        public override string ToString()
        {
            lock (this.m_Lock)
            {
                // Anything that converts this object to text implicitly, such as string
                // concatenation or a debugger display, will also throw.
                throw new NotSupportedException("ToString is not supported on this class");
            }
        }

        public List<List<string>> GetListItems()
        {
            lock (this.m_Lock)
            {
                // Returns copies of each element's item list in element order, so callers can
                // modify the result without touching the stored table.
                List<List<string>> strs = new List<List<string>>(this.m_ListElm.Count);
                foreach (Elm elm in this.m_ListElm)
                {
                    strs.Add(new List<string>(elm.m_Items));
                }
                return strs;
            }
        }

        /// <summary>
        /// Reads one row as a list with one entry per element, through GetItem, so an element with
        /// fewer items contributes its default.
        /// </summary>
        public List<string> GetListItem(int index)
        {
            List<string> liststr = new List<string>(this.m_ListElm.Count);

            for (int elmNo = 0; elmNo < this.m_ListElm.Count; elmNo++)
            {
                liststr.Add(GetItem(elmNo, index));
            }
            return liststr;
        }

        public string GetItem(int elmNo, int index)
        {
            string ret;
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                // An index past this element's items is not an error: the element's default is
                // returned instead, so shorter columns read as padded.
                if (index < this.m_ListElm[elmNo].m_Items.Count)
                {
                    ret = this.m_ListElm[elmNo].m_Items[index];
                }
                else
                {
                    ret = this.m_ListElm[elmNo].m_Default;
                }
            }
            return ret;
        }

        /// <summary>
        /// Get list item size
        /// </summary>
        /// <param name="elmNo"> Element number </param>
        /// <returns> Item size</returns>
        public int GetItemSize(int elmNo)
        {
            lock (this.m_Lock)
            {
                // Nothing checks the range here; an invalid elmNo throws from the list indexer.
                return this.m_ListElm[elmNo].m_Items.Count;
            }
        }

        /// <summary>
        /// Get item string
        /// </summary>
        /// <param name="elmKey"> Element key </param>
        /// <param name="index"> Item index </param>
        /// <returns> Item string </returns>
        public string GetItem(string elmKey, int index)
        {
            lock (this.m_Lock)
            {
                // GetElmNo takes m_Lock again; the lock is reentrant, so the nested call does not
                // block.
                return GetItem(GetElmNo(elmKey), index);
            }
        }

        /// <summary>
        /// Set item string
        /// </summary>
        /// <param name="elmNo"> Element number </param>
        /// <param name="index"> Item index </param>
        /// <param name="txt"> Item string </param>
        public void SetItem(int elmNo, int index, string txt)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                // SetItem only overwrites an existing value. It does not pad, run CheckItem or
                // re-sort, so the caller must supply text valid for the element.
                if (index < this.m_ListElm[elmNo].m_Items.Count)
                {
                    this.m_ListElm[elmNo].m_Items[index] = txt;
                }
                else
                {
                    throw new IndexOutOfRangeException("Specified index number is out of range.");
                }
            }
        }

        public void SetItem(string elmKey, int index, string txt)
        {
            lock (this.m_Lock)
            {
                SetItem(GetElmNo(elmKey), index, txt);
            }
        }

        /// <summary>
        /// The row count is the length of the longest element list, which equals every element's
        /// count while rows are only added through AddListItem.
        /// </summary>
        public int GetItemsSize()
        {
            lock (this.m_Lock)
            {
                int maxsize = 0;
                for (int elmNo = 0; elmNo < this.m_ListElm.Count; elmNo++)
                {
                    if (maxsize < this.m_ListElm[elmNo].m_Items.Count)
                    {
                        maxsize = this.m_ListElm[elmNo].m_Items.Count;
                    }
                }
                return maxsize;
            }
        }

        public bool AddItem(params object[] items)
        {
            List<string> lst = new List<string>(items.Length);
            for (int j = 0; j < items.Length; j++)
            {
                // Each argument becomes text with its own ToString before validation, so a number
                // and its string form are treated the same; a null argument throws here.
                lst.Add(items[j].ToString());
            }
            return AddListItem(lst);
        }

        /// <summary>
        /// Validates the row before anything changes, so a rejected row leaves the table untouched
        /// and returns false. A caller may pass fewer values than elements; the remaining columns
        /// receive defaults.
        /// </summary>
        public virtual bool AddListItem(List<string> items)
        {
            lock (this.m_Lock)
            {
                if (!IsCheckedConditionItems(items))
                {
                    return false;
                }
                for (int elmNo = 0; elmNo < m_ListElm.Count; elmNo++)
                {
                    // Duplication disable
                    if (elmNo < items.Count)
                    {
                        // For a non-duplicable element, the first existing row with the same text
                        // is removed from every element, so the new row replaces it instead of
                        // adding a second copy.
                        if (!m_ListElm[elmNo].m_Duplication)
                        {
                            string searchItem = items[elmNo].ToString();
                            if (this.m_ListElm[elmNo].m_Items.Find(s => s == searchItem) != null)
                            {
                                RemoveItem(this.m_ListElm[elmNo].m_Items.FindIndex(s => s == searchItem));
                            }
                        }
                    }
                }
                for (int elmNo = 0; elmNo < this.m_ListElm.Count; elmNo++)
                {
                    if (elmNo < items.Count)
                    {
                        string item;
                        if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                        {
                            item = items[elmNo].ToString();
                        }
                        else
                        {
                            // Numeric values are parsed and rewritten with the element's decimals.
                            // For example "2" with 3 decimals is stored as "2.000", so stored
                            // numbers share one format.
                            double d = double.Parse(items[elmNo].ToString());
                            item = d.ToString("F" + this.m_ListElm[elmNo].m_Decimals);
                        }
                        this.m_ListElm[elmNo].m_Items.Add(item);
                    }
                    else
                    {
                        this.m_ListElm[elmNo].m_Items.Add(this.m_ListElm[elmNo].m_Default);
                    }
                }

                // Rows keep their insertion order when sorting is off.
                if (this.m_SortElmNo < 0)
                {
                    // Not sort if m_SortElmNo is less than zero.
                    return true;
                }

                if (this.m_SortElmNo >= this.m_ListElm.Count)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }

                // The whole table is re-sorted on every add, so the new row moves to its sorted
                // position.
                SortItems();

                return true;
            }
        }

        public virtual void RemoveItem(int index)
        {
            lock (this.m_Lock)
            {
                // Removes the row at index from every element, keeping the columns aligned; an
                // index past any element's count throws from RemoveAt.
                this.m_ListElm.ForEach(e => e.m_Items.RemoveAt(index));
            }
        }

        public virtual void RemoveAllItems()
        {
            lock (this.m_Lock)
            {
                this.m_ListElm.ForEach(e => e.m_Items.Clear());
            }
        }

        /// <summary>
        /// Regroups the column lists into rows, sorts the rows by the pivot element and writes them
        /// back. m_SortElmNo must be a valid element number; AddListItem checks this before it
        /// calls.
        /// </summary>
        public void SortItems()
        {
            lock (this.m_Lock)
            {
                List<List<string>> itemlist = new List<List<string>>();
                int itemmax = 0;

                // Get the items count in the longest list.
                for (int elmNo = 0; elmNo < m_ListElm.Count; elmNo++)
                {
                    if (itemmax < this.m_ListElm[elmNo].m_Items.Count)
                    {
                        itemmax = this.m_ListElm[elmNo].m_Items.Count;
                    }
                }

                // All list is adjusted the same items count in the longest list.And make sorting list.
                for (int listIdx = 0; listIdx < itemmax; listIdx++)
                {
                    itemlist.Add(new List<string>());
                    for (int elmNo = 0; elmNo < m_ListElm.Count; elmNo++)
                    {
                        if (listIdx < this.m_ListElm[elmNo].m_Items.Count)
                        {
                            itemlist[listIdx].Add(this.m_ListElm[elmNo].m_Items[listIdx]);
                        }
                        else
                        {
                            itemlist[listIdx].Add(this.m_ListElm[elmNo].m_Default);
                        }
                    }
                }

                // Clear Item
                this.m_ListElm.ForEach(e => e.m_Items.Clear());

                // Sorting with List by List
                if (this.m_ListElm[this.m_SortElmNo].m_Type == ElmType.E_STRING)
                {
                    if (this.m_SortDescendingOrder)
                    {
                        // String pivots are compared with string.CompareTo, which is
                        // culture-sensitive. Descending swaps the operands, so "b" comes before
                        // "a".
                        itemlist.Sort((a, b) => b[this.m_SortElmNo].CompareTo(a[this.m_SortElmNo]));
                    }
                    else
                    {
                        itemlist.Sort((a, b) => a[this.m_SortElmNo].CompareTo(b[this.m_SortElmNo]));
                    }
                }
                else if (this.m_SortDescendingOrder)
                {
                    // Numeric pivots are parsed on every comparison, so "10" sorts after "9"
                    // ascending, unlike a text compare. List.Sort is not stable, so rows with
                    // equal keys may change order.
                    itemlist.Sort((a, b) => double.Parse(b[this.m_SortElmNo]).CompareTo(double.Parse(a[this.m_SortElmNo])));
                }
                else
                {
                    itemlist.Sort((a, b) => (double.Parse(a[this.m_SortElmNo]).CompareTo(double.Parse(b[this.m_SortElmNo]))));
                }

                // Create ParamList with sorted List
                for (int listIdx = 0; listIdx < itemlist.Count; listIdx++)
                {
                    for (int elmNo = 0; elmNo < itemlist[listIdx].Count; elmNo++)
                    {
                        this.m_ListElm[elmNo].m_Items.Add(itemlist[listIdx][elmNo]);
                    }
                }
            }
        }

        /// <summary>
        /// The numeric getters and setters below reject string elements, which have no limits,
        /// decimals or step.
        /// </summary>
        public double GetMax(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                return this.m_ListElm[elmNo].m_MaxValue;
            }
        }

        public double GetMin(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                return this.m_ListElm[elmNo].m_MinValue;
            }
        }

        public double GetDefault(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                // The default was stored as formatted text, so it is parsed back here, for example
                // "1.50" returns 1.5.
                return double.Parse(this.m_ListElm[elmNo].m_Default);
            }
        }

        public int GetDecimals(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                return this.m_ListElm[elmNo].m_Decimals;
            }
        }

        public double GetStep(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                return this.m_ListElm[elmNo].m_Step;
            }
        }

        public bool GetThousandsSeparator(int elmNo)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                return this.m_ListElm[elmNo].m_ThousandsSeparator;
            }
        }

        public void SetMax(int elmNo, double val)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                // Changing a limit affects later checks only; values already stored are not
                // rechecked.
                this.m_ListElm[elmNo].m_MaxValue = val;
            }
        }

        public void SetMin(int elmNo, double val)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                this.m_ListElm[elmNo].m_MinValue = val;
            }
        }

        public void SetStep(int elmNo, double val)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                if (this.m_ListElm[elmNo].m_Type == ElmType.E_STRING)
                {
                    throw new NotSupportedException("E_STRING is not supported on this class.");
                }
                this.m_ListElm[elmNo].m_Step = val;
            }
        }

        /// <summary>
        /// Get a error string on checking from the element condition, which is setting at AddElement****s[].
        /// </summary>
        /// <returns> At the time of error, the error is string. If it succeeds, there will be null character. </returns>
        public override string Check()
        {
            lock (this.m_Lock)
            {
                // Each stored row is rebuilt through GetListItem and run through the same checks
                // used for adds, and the first failure message is returned.
                for (int index = 0; index < this.GetItemsSize(); index++)
                {
                    List<string> items = this.GetListItem(index);
                    string msg = CheckItems(items);
                    // An empty string means the row passed.
                    if (msg != String.Empty)
                    {
                        return msg;
                    }
                }
                return string.Empty;
            }
        }

        public virtual string CheckItems(List<string> items)
        {
            lock (this.m_Lock)
            {
                // Set when a non-duplicable element already holds this value, meaning AddListItem
                // would replace a row rather than add one, so the row count would not grow.
                bool listdup = false;
                for (int elmNo = 0; elmNo < items.Count; elmNo++)
                {
                    // Each supplied value is checked against its own element; values beyond the
                    // element count would throw inside CheckItem.
                    string strcommon = CheckItem(elmNo, items[elmNo]);
                    if (strcommon != String.Empty)
                    {
                        return strcommon;
                    }

                    // Duplication means in the case of just same one element.
                    if (!this.m_ListElm[elmNo].m_Duplication)
                    {
                        string searchItem = items[elmNo].ToString();
                        if (this.m_ListElm[elmNo].m_Items.Find(s => s == searchItem) != null)
                        {
                            listdup = true;  // Support items of list to which key string is duplicate
                        }
                    }
                }

                // m_MaxElmNum is the maximum number of items. When it is reached, no item is added.
                if (!listdup && (GetItemsSize() >= this.GetMaxElmNum()))
                {
                    return string.Format("Number upper limit is {0}.", this.GetMaxElmNum());
                }

                return String.Empty;
            }
        }

        public virtual string CheckItem(int elmNo, string item)
        {
            lock (this.m_Lock)
            {
                if (elmNo >= this.m_ListElm.Count || elmNo < 0)
                {
                    throw new IndexOutOfRangeException("Specified element number is out of range.");
                }
                Elm elm = this.m_ListElm[elmNo];

                if (elm.m_Type == ElmType.E_STRING)
                {
                    string s = item.ToString();
                    // Only the length is limited; any characters are accepted for string elements.
                    if (s.Length > elm.m_MaxLen)
                    {
                        return "String length should be with in " + elm.m_MaxLen + ".";
                    }
                    return String.Empty;
                }

                double val;
                if (m_ListElm[elmNo].m_Type == ElmType.E_DOUBLE)
                {
                    val = double.Parse(item.ToString());
                }
                else if (m_ListElm[elmNo].m_Type == ElmType.E_LONG)
                {
                    // The parse follows the element type, so text with a fraction fails to parse
                    // for long and ulong types and throws FormatException instead of returning a
                    // message.
                    val = long.Parse(item.ToString());
                }
                else
                {
                    val = ulong.Parse(item.ToString());
                }


                // For example, with min 0, max 10 and 1 decimal, 12 returns "Value should be in
                // following range.\n0.0 - 10.0".
                if (val > elm.m_MaxValue || val < elm.m_MinValue)
                {
                    string msg = "Value should be in following range.\n";
                    msg += elm.m_MinValue.ToString("F" + elm.m_Decimals) + " - " + elm.m_MaxValue.ToString("F" + elm.m_Decimals);
                    return msg;
                }

                // The value must equal its own rounding by ParamNum.RoundTo with the element's
                // limits, decimals and step. Otherwise the message suggests the rounded value and
                // the next step above it.
                double rounded = ParamNum.RoundTo(val, elm.m_MaxValue, elm.m_MinValue, elm.m_Decimals, elm.m_Step);
                if (rounded != val)
                {
                    string msg = "Value should be like followings.\n";
                    msg += rounded.ToString("F" + elm.m_Decimals) + " or " + (rounded + elm.m_Step).ToString("F" + elm.m_Decimals);
                    return msg;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Kept virtual so a subclass can change the acceptance rule used by AddListItem and
        /// SetDefault.
        /// </summary>
        protected virtual bool IsCheckedConditionItems(List<string> items)
        {
            return CheckItems(items) == String.Empty;
        }

        public override void SetValueAsDefault()
        {
            // Don't use.
        }

        /// <summary>
        /// Rebuilds the table from the rows stored by SetDefaultList, unless m_IgnoreInitialize is
        /// set. The table is cleared first, so with no initial rows it ends up empty.
        /// </summary>
        public override void SetDefault()
        {
            lock (this.m_Lock)
            {
                if (this.m_IgnoreInitialize)
                    return;

                Models.Log.WriteLine("ParamList#SetDefault()", "Initialize: " + GetParamKey());
                RemoveAllItems();

                if (this.m_ListInit == null || this.m_ListInit.Count == 0)
                {
                    return;
                }

                for (int itemIndex = 0; itemIndex < this.m_ListInit.Count; itemIndex++)
                {
                    // A row failing the checks is rounded with RoundListItems and offered again;
                    // if it still fails, AddListItem returns false and that row is not added.
                    if (this.IsCheckedConditionItems(this.m_ListInit[itemIndex]))
                    {
                        this.AddListItem(this.m_ListInit[itemIndex]);
                    }
                    else
                    {
                        //To call AddListItem function after change the data which violates to target
                        List<string> newData = RoundListItems(this.m_ListInit[itemIndex]);
                        AddListItem(newData);
                    }
                }


                // After the rows are rebuilt, the container found by the model name is asked to
                // refresh its numeric up-down controls for this key; without a container this step
                // is skipped.
                string name = this.m_Model.GetModelName();
                this.m_Cont = Conts.GetCont(name);
                if (this.m_Cont == null)
                {
                    return;
                }

                this.m_Cont.InitNumUpDownForParamList(this.GetParamKey());
            }
        }

        /// <summary>
        /// Stores a private copy of the initial rows used by SetDefault; null clears them. If rows
        /// differ in length, an assert is logged and the earlier initial rows stay in place.
        /// </summary>
        public void SetDefaultList(List<List<string>> llist)
        {
            lock (this.m_Lock)
            {
                if (llist == null)
                {
                    this.m_ListInit = null;
                    return;
                }

                // Check item number
                int itemnum = 0;
                foreach (List<string> l in llist)
                {
                    // The first row sets the expected length, but a row with zero values leaves it
                    // at zero, so the next row sets it instead. For example, counts 0, 2, 2 are
                    // accepted, while counts 2, 3 are refused.
                    if (itemnum == 0)
                    {
                        itemnum = l.Count;
                    }
                    else
                    {
                        if (itemnum != l.Count)
                        {
                            Models.Log.WriteLine("Assert", "ParamList#SetDefault: Invalid List");
                            return;
                        }
                    }
                }

                // Copy setup List
                this.m_ListInit = new List<List<string>>();
                // Each inner list is copied so later changes to the caller's lists do not alter
                // the stored initial rows.
                foreach (List<string> l1 in llist)
                {
                    List<string> l = new List<string>();

                    foreach (string str in l1)
                    {
                        l.Add(str);
                    }

                    this.m_ListInit.Add(l);
                }
            }
        }

        // -------------- Round process with step --------------
        public double RoundTo(double val, double max, double min, int dec, double step)
        {
            return ParamNum.RoundTo(val, max, min, dec, step);
        }

        /// <summary>
        /// elmNo is not range-checked here; an invalid number throws from the list indexer.
        /// </summary>
        public virtual double RoundTo(int elmNo, double val)
        {
            lock (this.m_Lock)
            {
                Elm elm = this.m_ListElm[elmNo];
                return this.RoundTo(val, elm.m_MaxValue, elm.m_MinValue, elm.m_Decimals, elm.m_Step);
            }
        }

        /// <summary>
        /// Rounds each value to its element's limits and step, dropping values past the element
        /// count. Every value is parsed as a double, so non-numeric text in a string element
        /// throws. Results use the default double ToString; AddListItem later rewrites them with
        /// the element's decimals.
        /// </summary>
        public virtual List<string> RoundListItems(List<string> items)
        {
            lock (this.m_Lock)
            {
                List<string> newData = new List<string>(items.Count);
                int listnum = items.Count;
                if (listnum > this.m_ListElm.Count)
                {
                    listnum = this.m_ListElm.Count;
                }
                for (int itemIndex = 0; itemIndex < listnum; itemIndex++)
                {
                    Elm elm = this.m_ListElm[itemIndex];
                    double val = double.Parse(items[itemIndex]);
                    double rounded = RoundTo(val, elm.m_MaxValue, elm.m_MinValue, elm.m_Decimals, elm.m_Step);
                    newData.Add(rounded.ToString());
                }
                return newData;
            }
        }
        // -----------------------------------------------------------

        public void SetDisplayListMaker(DisplayListMaker listMaker)
        {
            lock (this.m_Lock)
            {
                this.m_CurrentDisplayListMaker = listMaker;
            }
        }

        /// <summary>
        /// Generates and returns a DisplayList using registered delegate. The default delegate is DefaultDisplayListMakeFunc.
        /// </summary>
        /// <returns>generated DisplayList</returns>
        public virtual DisplayList GetDisplayList()
        {
            lock (this.m_Lock)
            {
                // For an empty table last is -1, so the default maker produces a list with columns
                // and no records.
                int last = GetItemsSize() - 1;
                return this.m_CurrentDisplayListMaker(this, 0, last);
            }
        }

        /// <summary>
        /// Generates and returns a DisplayList using registered delegate. The default delegate is DefaultDisplayListMakeFunc.
        /// </summary>
        /// <returns>generated DisplayList</returns>
        public virtual DisplayList GetDisplayList(int masterIndex)
        {
            lock (this.m_Lock)
            {
                // Asks the maker for a single row; an index past the last row gives no records
                // with the default maker.
                return this.m_CurrentDisplayListMaker(this, masterIndex, masterIndex);
            }
        }

        /// <summary>
        /// Default DisplayList maker function. Just a copy of item strings from the ParamList is made.
        /// </summary>
        /// <param name="plist"> a source ParamList </param>
        /// <param name="startIndex"> a start index of ParamList items</param>
        /// <param name="endIndex"> a end index of ParamList items</param>
        public static DisplayList DefaultDisplayListMakeFunc(ParamList plist, int startIndex, int endIndex)
        {
            if (plist == null)
            {
                return null;
            }

            // The lock is taken on the source list, since this static method can be given any
            // ParamList.
            lock (plist.m_Lock)
            {
                DisplayList dlist = new DisplayList();

                // Generate MasterListKey
                dlist.m_MasterListKey = plist.m_Key;

                // Generate DisplayElements
                List<DisplayList.DisplayElement> elmlist = new List<DisplayList.DisplayElement>(plist.m_ListElm.Count);
                foreach (Elm eplist in plist.m_ListElm)
                {
                    DisplayList.DisplayElement delm = new DisplayList.DisplayElement(eplist.m_Key, eplist.m_ThousandsSeparator);
                    elmlist.Add(delm);
                }
                dlist.m_Elm = elmlist.ToArray();

                // Generate DisplayRecords
                int len = plist.GetItemsSize();
                List<DisplayList.DisplayRecord> recordlist = new List<DisplayList.DisplayRecord>();
                for (int i = startIndex; i <= endIndex; i++)
                {
                    // endIndex is clamped to the row count here, so callers may pass a range
                    // longer than the table.
                    if (i >= len) break;

                    DisplayList.DisplayRecord drecord = new DisplayList.DisplayRecord();
                    drecord.m_MasterIndex = i;
                    List<string> items = new List<string>(plist.m_ListElm.Count);
                    foreach (Elm eplist in plist.m_ListElm)
                    {
                        // Reads m_Items[i] directly rather than through GetItem, relying on every
                        // element holding the same number of items, which AddListItem and
                        // DecodeXml maintain.
                        items.Add(eplist.m_Items[i]);
                    }
                    drecord.m_Items = items.ToArray();
                    recordlist.Add(drecord);
                }
                dlist.m_Records = recordlist.ToArray();

                return dlist;
            }
        }
        #endregion Methods

        #region override Methods

        /// <summary>
        /// Encode to Xml format
        /// </summary>
        internal override XmlElement EncodeXml(XmlDocument xml)
        {
            lock (this.m_Lock)
            {
                // Output is written element by element. For example, element "A" with items "x"
                // and "y" gives two Value nodes, with ElmKey="A", Item="0" and Item="1", before
                // any node of the next element.
                XmlElement elem = xml.CreateElement(this.m_Key);

                // All element item is stored in this.
                for (int elmNo = 0; elmNo < m_ListElm.Count; elmNo++)
                {
                    for (int itemNo = 0; itemNo < m_ListElm[elmNo].m_Items.Count; itemNo++)
                    {
                        XmlElement item = xml.CreateElement("Value");
                        XmlNode valueText = xml.CreateNode(XmlNodeType.Text, "", "");
                        valueText.Value = m_ListElm[elmNo].m_Items[itemNo];
                        item.AppendChild(valueText);
                        item.SetAttribute("ElmKey", m_ListElm[elmNo].m_Key);
                        item.SetAttribute("Item", itemNo.ToString());
                        elem.AppendChild(item);
                    }
                }
                return elem;
            }
        }

        /// <summary>
        /// Decode from XmlElement format
        /// </summary>
        internal override bool DecodeXml(XmlElement elem)
        {
            lock (this.m_Lock)
            {
                // The table is cleared before the ignore and empty checks, so even a false return
                // leaves the list empty.
                this.RemoveAllItems();

                if (this.m_IgnoreDecode)
                    return false;

                if (!elem.HasChildNodes)
                {
                    return false;
                }

                for (XmlElement valuenode = (XmlElement)elem.FirstChild;
                     valuenode != null;
                     valuenode = (XmlElement)valuenode.NextSibling)
                {
                    if (valuenode.Name == "Value")
                    {
                        string elmStr = valuenode.GetAttribute("ElmKey");
                        int elmNo = this.m_ListElm.FindIndex(elm => elm.m_Key == elmStr);
                        int itemNo;
                        // Nodes naming an unknown element or lacking an integer Item attribute are
                        // skipped. Because Item gives the position, nodes may arrive in any order.
                        if (elmNo >= 0 && elmNo < this.m_ListElm.Count && int.TryParse(valuenode.GetAttribute("Item"), out itemNo))
                        {
                            if (itemNo >= m_ListElm[elmNo].m_Items.Count)
                            {
                                // The list is grown with null entries up to itemNo, so an item can
                                // be placed before earlier positions are read. Positions no node
                                // fills stay null.
                                m_ListElm[elmNo].m_Items.AddRange(new List<string>(new string[itemNo - m_ListElm[elmNo].m_Items.Count + 1]));
                            }

                            if (m_ListElm[elmNo].m_ThousandsSeparator)
                            {
                                // Commas are removed so values shown with thousands separators are
                                // stored as plain numbers, for example "1,000" becomes "1000".
                                m_ListElm[elmNo].m_Items[itemNo] = valuenode.InnerText.Replace(",", "");
                            }
                            else
                            {
                                m_ListElm[elmNo].m_Items[itemNo] = valuenode.InnerText;
                            }
                        }
                    }
                }

                // Elements shorter than the longest are padded at the end with their defaults,
                // restoring equal column lengths.
                int maxsize = this.GetItemsSize();
                for (int itemNo = 0; itemNo < m_ListElm.Count; itemNo++)
                {
                    for (int index = this.m_ListElm[itemNo].m_Items.Count; index < maxsize; index++)
                    {
                        this.m_ListElm[itemNo].m_Items.Add(this.m_ListElm[itemNo].m_Default);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Encode to Csv expression
        /// </summary>
        internal override string EncodeCsv()
        {
            lock (this.m_Lock)
            {
                // The key line is framed by line breaks, and each row line below starts with a
                // comma, leaving the first cell empty. For example, two rows of two elements give
                // "\r\n" + ToCsv(key) + "\r\n,a,1\r\n,b,2\r\n\r\n" when ToCsv returns the values
                // unchanged.
                string str = "\r\n" + ToCsv(this.m_Key) + "\r\n";
                int maxsize = 0;
                for (int elmNo = 0; elmNo < this.m_ListElm.Count; elmNo++)
                {
                    if (maxsize < this.m_ListElm[elmNo].m_Items.Count)
                    {
                        maxsize = this.m_ListElm[elmNo].m_Items.Count;
                    }
                }
                for (int itemNo = 0; itemNo < maxsize; itemNo++)
                {
                    for (int elmNo = 0; elmNo < this.m_ListElm.Count; elmNo++)
                    {
                        str += ",";
                        if (itemNo < this.m_ListElm[elmNo].m_Items.Count)
                        {
                            str += ToCsv(this.m_ListElm[elmNo].m_Items[itemNo]);
                        }
                        else
                        {
                            // A missing item in a shorter element is written as that element's
                            // default, so every line has one cell per element.
                            str += ToCsv(this.m_ListElm[elmNo].m_Default);
                        }
                    }
                    str += "\r\n";
                }

                str += "\r\n";
                return str;
            }
        }
        #endregion
    }
}
