/*
 * Models a choice parameter as a list of ITEM entries (index, display text, SCPI argument,
 * visibility) plus a selected index whose text form is kept in m_Text. SetText parses an integer,
 * keeps the previous index for undo, and falls back to index 0 when no item carries that index.
 * SCPI strings, CSV output and, optionally, XML output resolve the selected index to its item;
 * m_SaveAsString picks whether XML stores the index or the item text. Item list access goes
 * through m_Lock. Copy and SetItemVisible call CallResetControl when the item set or a visibility
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using static Framework.Models;

namespace Framework.Param
{
    public class ParamEnum : ParamBase
    {
        /// <summary>
        /// ITEM has no setters, so changing visibility means replacing the entry. It does not
        /// override Equals, so list lookups such as Contains compare instances.
        /// </summary>
        public class ITEM
        {
            private int m_ItemIndex;
            private string m_ItemText;
            private string m_ScpiArg;
            private string m_ScpiQueryArg;
            private bool m_IsVisible;

            public int ItemIndex { get { return m_ItemIndex; } }
            public string ItemText { get { return m_ItemText; } }
            public string ScpiArg { get { return m_ScpiArg; } }
            public string ScpiQueryArg { get { return m_ScpiQueryArg; } }
            public bool IsVisible { get { return m_IsVisible; } }

            public ITEM(int index, string txt, string scpiarg, bool visible)
            {
                m_ItemIndex = index;
                m_ItemText = txt;
                m_ScpiArg = scpiarg;
                // No code here sets ScpiQueryArg to anything but null.
                m_ScpiQueryArg = null;
                m_IsVisible = visible;
            }

            /// <summary>
            /// A null item converts to -1, so a failed Find can be turned into an int without
            /// throwing.
            /// </summary>
            public static implicit operator int(ITEM item)
            {
                if (item == null) { return -1; }
                return item.m_ItemIndex;
            }

            public override string ToString()
            {
                return m_ItemText;
            }
        }
        /// <summary>
        /// m_Defval is the index restored by SetDefault and SetValueAsDefault, and m_IndexUndo is
        /// the index held before the last SetText.
        /// </summary>
        private int m_Defval;
        private int m_Index;
        private int m_IndexUndo;
        private bool m_SaveAsString;
        private List<ITEM> m_Items;

        /// <summary>
        /// m_Index keeps its default of 0 in both constructors.
        /// </summary>
        public ParamEnum(string key) : base(PType.ENUM, key)
        {
            m_Defval = 0;
            m_IndexUndo = 0;
            m_Items = new List<ITEM>();
        }
        public ParamEnum(string key, int defval) : base(PType.ENUM, key)
        {
            m_Defval = defval;
            m_IndexUndo = defval;
            m_Items = new List<ITEM>();
        }

        internal override void Copy(ParamBase src)
        {
            base.Copy(src);

            bool notify = false;

            lock (m_Lock)
            {
                ParamEnum p = (ParamEnum)src;
                m_Defval = p.m_Defval;
                m_Index = p.m_Index;
                m_IndexUndo = p.m_IndexUndo;
                m_SaveAsString = p.m_SaveAsString;

                // ITEM uses reference equality, so a source list holding equal-looking but
                // distinct ITEM objects still counts as changed and triggers a control reset.
                if (m_Items.Count != p.m_Items.Count)
                {
                    notify = true;
                }
                else
                {
                    foreach (ITEM i in p.m_Items)
                    {
                        if (m_Items.Contains(i) == false)
                        {
                            notify = true;
                            break;
                        }
                    }
                }

                // Copies the list but shares the ITEM instances, so later AddItem or ClearItem on
                // either parameter does not affect the other.
                m_Items = new List<ITEM>(p.m_Items);
            }

            if (notify)
            {
                // Called after the lock is released.
                CallResetControl();
            }
        }

        internal override ParamBase DeepClone()
        {
            // MemberwiseClone would share m_Items, so the clone gets its own list copied under the
            // lock.
            ParamEnum param = (ParamEnum)this.MemberwiseClone();
            lock (m_Lock)
            {
                param.m_Items = new List<ITEM>(m_Items);
            }
            param.m_Clone = true;
            return param;
        }

        public void SetSaveAsString(bool b)
        {
            m_SaveAsString = b;
        }

        public override List<string> GetScpiCommandList()
        {
            List<string> list;

            lock (m_Lock)
            {
                list = new List<string>();
                // Requires an item whose ItemIndex equals m_Index, otherwise reading ScpiArg
                // throws. The same holds for GetScpiArg and GetScpiCommand.
                list.Add(m_ScpiCommand + " " + m_Items.Find(i => i.ItemIndex == m_Index).ScpiArg);
            }

            return(list);
        }

        public string GetScpiArg()
        {
            string txt = "";

            lock (m_Lock)
            {
                txt = m_Items.Find(i => i.ItemIndex == m_Index).ScpiArg;
            }

            return (txt);
        }

        public override string GetScpiCommand()
        {
            string txt = "";

            lock (m_Lock)
            {
                txt = m_ScpiCommand + " " + m_Items.Find(i => i.ItemIndex == m_Index).ScpiArg;
            }

            return (txt);
        }

        public override void SetValueAsDefault()
        {
            m_Index = m_Defval;
            // Unlike SetText, this does not check that an item with the default index exists and
            // does not touch the undo index.
            m_Text = m_Index.ToString();
        }

        public void AddItem(string txt)
        {
            int i;
            lock (m_Lock)
            {
                // The new index is the current count, and the SCPI argument is that index as text.
                // Adding "Low" to a three-item list gives index 3 with ScpiArg "3".
                i = m_Items.Count;
                m_Items.Add(new ITEM(i, txt, i.ToString(), true));
            }
        }
        /// <summary>
        /// Every item text must parse as a double, otherwise this returns false with the list
        /// untouched. Otherwise the list is rebuilt in ascending order through the one-argument
        /// AddItem. For example, "2.5" and "1" become "1.000000" at index 0 and "2.500000" at index
        /// 1. Custom SCPI arguments and visibility are lost, and m_Index is not adjusted. The
        /// nested locks in ClearItem and AddItem re-enter m_Lock on the same thread.
        /// </summary>
        public bool SortItemsDAC()
        {
            lock (m_Lock)
            {
                var dblList = new List<double>();

                // Convert to double list
                for (int j = 0; j < m_Items.Count; j++)
                {
                    double val;
                    if (double.TryParse(m_Items[j].ItemText, out val) == false)
                    {
                        return false;
                    }
                    dblList.Add(val);
                }

                dblList.Sort();

                // Clear Items and Add Sorted items
                ClearItem();
                for (int j = 0; j < dblList.Count; j++)
                {
                    AddItem(string.Format("{0:0.000000}", dblList[j]));
                }
            }
            return true;
        }
        public void AddItem(string txt, string scpiarg)
        {
            int i;
            lock (m_Lock)
            {
                i = m_Items.Count;
                m_Items.Add(new ITEM(i, txt, scpiarg, true));
            }
        }
        public void ClearItem()
        {
            lock (m_Lock)
            {
                m_Items.Clear();
            }
        }
        /// <summary>
        /// Returns the live list, not a copy, so callers read it outside the lock.
        /// </summary>
        public List<ITEM> GetItems()
        {
            List<ITEM> list;
            lock (m_Lock)
            {
                list = m_Items;
            }
            return list;
        }
        public string GetItemText()
        {
            string txt;
            lock (m_Lock)
            {
                txt = m_Items.Find(i => i.ItemIndex == m_Index)?.ItemText;
            }
            return txt;
        }
        /// <summary>
        /// Matches the SCPI argument exactly and returns that item's index as text, or null. The
        /// count is re-read on each pass so the loop bound follows the current list.
        /// </summary>
        public string GetEnumItemFromText(string txt)
        {
            int max;
            lock (m_Lock)
            {
                max = m_Items.Count();
            }
            for (int i = 0;i<max;++i)
            {
                ITEM item;
                lock (m_Lock)
                {
                    item = m_Items[i];
                    max = m_Items.Count();
                }
                if (item.ScpiArg == txt) { return item.ItemIndex.ToString(); }
            }
            return null;
        }

        /// <summary>
        /// Compares item text case-insensitively by upper-casing both sides, and returns the index
        /// as text or null.
        /// </summary>
        public string GetItemIndexFromItemText(string txt)
        {
            int max;
            lock (m_Lock)
            {
                max = m_Items.Count();
            }
            for (int i = 0; i < max; ++i)
            {
                ITEM item;
                lock (m_Lock)
                {
                    item = m_Items[i];
                    max = m_Items.Count();
                }
                if (item.ItemText.ToUpper() == txt.ToUpper() ) { return item.ItemIndex.ToString(); }
            }
            return null;
        }

        /// <summary>
        /// Always empty, so SetText returns "" whenever parsing succeeds.
        /// </summary>
        public override string Check()
        {
            return ("");
        }
        public string GetItemIndex()
        {
            return(m_Index.ToString());
        }
        public string GetItemIndexUndo()
        {
            return (m_IndexUndo.ToString());
        }

        public void SetItemIndexUndo(int index)
        {
            m_IndexUndo = index;
        }

        /// <summary>
        /// Replaces the undo index that SetText(a) just stored with the parsed undo argument. A
        /// non-numeric undo throws from int.Parse.
        /// </summary>
        public string SetText(string a, string undo)
        {
            string ret = SetText(a);

            // Set Undo
            m_IndexUndo = int.Parse(undo);

            return (ret);
        }

        /// <summary>
        /// The index here is the list position, not ItemIndex, and no lock is taken.
        /// </summary>
        public bool IsItemVisible(int index)
        {
            return m_Items[index].IsVisible;
        }

        public void SetItemVisible(int index, bool visible)
        {
            // 表示/非表示が一緒だったら処理は終了
            if (m_Items[index].IsVisible == visible) return;

            lock (m_Lock)
            {
                ITEM itemOld = m_Items[index];
                // The replacement keeps the old index, text and SCPI argument, and only visibility
                // changes.
                ITEM itemNew = new ITEM(itemOld.ItemIndex, itemOld.ItemText, itemOld.ScpiArg, visible);

                m_Items[index] = itemNew;
            }

            CallResetControl();
        }

        /// <summary>
        /// The undo index is overwritten before parsing, so even rejected input moves the current
        /// index into it. For example, with items 0 to 3 and m_Index 2, SetText("5") sets undo to
        /// 2, finds no item 5, and falls back to m_Index 0 and m_Text "0". That fallback happens
        /// even if no item 0 exists.
        /// </summary>
        public override string SetText(string a)
        {
            // int 値以外は NG
            try
            {
                // for undo
                m_IndexUndo = m_Index;
                m_Index = int.Parse(a);
            }
            catch
            {
                return ("Numeric value should be set");
            }

            // 選択可能値ではない場合は先頭の値に強制的に合わせる
            ITEM item;
            lock (m_Lock)
            {
                item = m_Items.Find(i => i.ItemIndex == m_Index);
            }
            if (item != null)
            {
                // m_Text keeps the caller's string as given, so "03" is stored as "03" while
                // m_Index becomes 3.
                m_Text = a;
            }
            else
            {
                this.m_Index = 0;
                m_Text = "0";
            }

            return Check();
        }

        public override string ToString()
        {
            return(m_Text);
        }

        internal override XmlElement EncodeXml(XmlDocument xml)
        {
            XmlElement elem = xml.CreateElement(m_Key);

            XmlElement v = xml.CreateElement("Value");
            XmlNode node = xml.CreateNode(XmlNodeType.Text, "", "");
            if (m_SaveAsString)
            {
                // The lookup compares ItemIndex as text against m_Text, so a stored "03" matches
                // nothing and an empty value is written.
                ITEM item = m_Items.Find(i => i.ItemIndex.ToString() == m_Text);
                node.Value = item != null ? item.ItemText : "";
            }
            else
            {
                node.Value = m_Text;
            }
            v.AppendChild(node);
            elem.AppendChild(v);
            return elem;
        }

        internal override bool DecodeXml(XmlElement elem)
        {
            if (m_IgnoreDecode)
            {
                return false;
            }

            if (elem.HasChildNodes == false)
            {
                return false;
            }

            // Every child of elem is expected to be an element, since each is cast to XmlElement.
            XmlElement n = (XmlElement)elem.FirstChild;
            while (n != null)
            {
                if (n.Name == "Value")
                {
                    if (m_SaveAsString)
                    {
                        // If no item has the stored text, SetText("") fails to parse and leaves
                        // m_Index unchanged, but its undo index still changes and its error
                        // message is discarded.
                        ITEM item = m_Items.Find(i => i.ItemText == n.InnerText);
                        string t = item != null ? item.ItemIndex.ToString() : "";
                        SetText(t);
                    }
                    else
                    {
                        SetText(n.InnerText);
                    }
                }
                n = (XmlElement)n.NextSibling;
            }
            // Returns true even when no Value child was found.
            return true;
        }
        internal override string EncodeCsv()
        {
            ITEM item;
            lock (m_Lock)
            {
                // CSV always writes the item text, whatever m_SaveAsString says, and writes an
                // empty value when m_Text matches no index.
                item = m_Items.Find(i => i.ItemIndex.ToString() == m_Text);
            }
            string value = item != null ? item.ItemText : "";

            return ToCsv(m_Key) + "," + ToCsv(value);
        }

        public override void SetDefault()
        {
            if (!m_IgnoreInitialize)
            {
                Log.WriteLine("ParamEnum#SetDefault()", "Initialize: " + GetParamKey());
                // Unlike SetValueAsDefault, this routes through SetText, so a default with no
                // matching item falls back to 0 and the undo index is updated.
                SetText(m_Defval.ToString());
            }
        }
        public int GetItemCount()
        {
            // Read without taking m_Lock.
            return m_Items.Count;
        }
    }
}
