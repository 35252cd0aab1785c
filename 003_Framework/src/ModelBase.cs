/*
 * Serves as the abstract base for a model that owns an ordered list of ParamBase parameters and a
 * list of transactions, and registers itself with Models when it is constructed. Callers reach a
 * parameter by index or by key. Each accessor holds m_Lock only long enough to read the list, then
 * checks the parameter's PType, casts it to ParamNum, ParamList, ParamEnum or ParamString, and
 * calls it outside the lock. SCPI traffic starts from a parameter's command strings and goes
 * through Send or Query, which resolve a ConnectKey from Models.ModuleManager and pass the text to
 * Remotes; query replies come back into the parameter through SetText or SetTextForQuery.
 * Whole-list operations cover defaults, validation, enable flags, device sync and XML or CSV
 * encoding.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using Framework.ModuleElements;
using Framework.Param;
using Framework.Transaction;

namespace Framework
{
    /// <summary>
    /// Every member shown here has a body. The virtual members (SCPI sending, XML encoding and
    /// decoding, the sync and XML-check hooks) are the ones a subclass can override.
    /// </summary>
    public abstract class ModelBase
    {
        #region Constants
        /// <summary>
        /// Log source name used by Query and Send when no module is found, because no ConnectKey
        /// unit name exists to log under.
        /// </summary>
        private const string _loghead = "Model";
        #endregion

        #region Enumulators
        /// <summary>
        /// The values 0 to 3 are explicit. The mode is only stored and returned through
        /// GetSyncType; nothing in this class branches on it.
        /// </summary>
        public enum SyncType
        {
            Off = 0,
            OffExceptInit = 1,
            OnExceptInit = 2,
            On = 3
        }
        #endregion

        #region Members
        private string m_Name;
        /// <summary>
        /// Set at construction and exposed through GetXmlSave. EncodeXml itself does not read it.
        /// </summary>
        private bool m_XmlSave;

        private SyncType m_SyncType;
        /// <summary>
        /// Order matters. Index accessors, EncodeXml, EncodeCsv line breaking and the sync and
        /// query loops all follow insertion order, and key lookups return the first parameter whose
        /// key matches.
        /// </summary>
        private List<ParamBase> m_Params;
        /// <summary>
        /// Searched by Key in ExecuteTransaction, where the first matching entry wins.
        /// </summary>
        private List<TransactionInterface> m_TransactionList;

        /// <summary>
        /// Static, so one flag is shared by every model instance instead of being held per model.
        /// </summary>
        protected static bool m_Abort;
        /// <summary>
        /// Guards m_Params and m_TransactionList. Methods hold it while reading or changing the
        /// lists, but Send and Query are always called after it is released, so device I/O does not
        /// block other threads' lookups.
        /// </summary>
        protected Object m_Lock;

        /// <summary>
        /// True only while SetValueAsDefault walks the parameters; read through IsInitializing.
        /// </summary>
        private bool m_Initializing;
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// All fields are set before the model is handed to Models.AddModel, so the registry never
        /// sees null lists.
        /// </summary>
        public ModelBase(bool xmlSave, SyncType stype, string name)
        {
            m_Name = name;
            m_XmlSave = xmlSave;
            m_SyncType = stype;
            m_Params = new List<ParamBase>();
            m_TransactionList = new List<TransactionInterface>();
            m_Lock = new Object();

            m_Initializing = false;

            // Runs inside the base constructor, before any derived constructor body. At
            // registration the model can therefore still have no parameters; a derived class adds
            // them afterwards through Add.
            Models.AddModel(this);
        }
        #endregion

        #region public & internal methods

        public string GetModelName()
        {
            return m_Name;
        }
        internal bool GetXmlSave()
        {
            return m_XmlSave;
        }
        internal SyncType GetSyncType()
        {
            return m_SyncType;
        }
        /// <summary>
        /// 指定したパラメータインデックスのタイプを返却する　同期処理済み
        /// </summary>
        /// <param name="n">インデックス</param>
        /// <returns>パラメータのタイプを返却</returns>
        public ParamBase.PType GetParamType(int n)
        {
            ParamBase param;

            // The list indexer throws ArgumentOutOfRangeException for an index outside 0..Count-1.
            // The type is read after the lock is released.
            lock (m_Lock) { param = m_Params[n]; }

            return param.GetParamType();
        }
        internal bool IsInitializing() { return m_Initializing; }
        /// <summary>
        /// Returns null instead of throwing when the parameter is not an ENUM, unlike the numeric
        /// getters further down.
        /// </summary>
        public List<ParamEnum.ITEM> GetEnumItems(int n)
        {
            ParamBase param;
            ParamEnum penum;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() != ParamBase.PType.ENUM) {
                return null;
            }
            penum = (ParamEnum)param;

            return penum.GetItems();
        }
        public string GetEnumText(int n)
        {
            ParamBase param;
            string txt;
            ParamEnum penum;

            lock (m_Lock) { param = m_Params[n]; }

            // Starts as an empty string, so a parameter that is not an ENUM yields empty text
            // instead of null.
            txt = "";
            if (param.GetParamType() == ParamBase.PType.ENUM) {
                penum = (ParamEnum)param;
                txt = penum.GetItemText();
            }
            return txt;
        }
        public List<List<string>> GetListItems(int n)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetListItems();
            }
            return null;
        }
        /// <summary>
        /// The key variant also checks for a missing key, so a missing key and a non-LIST type both
        /// return null.
        /// </summary>
        public List<List<string>> GetListItems(string key)
        {
            ParamBase param;
            ParamList plist;
            
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                return null;
            }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetListItems();
            }
            return null;
        }
        /// <summary>
        /// The numeric getters GetMax, GetMin, GetDefault, GetDecimals and GetStep share one
        /// pattern. Each fetches the parameter by index or key under the lock, forwards to ParamNum
        /// when the type is NUM, and otherwise throws NotSupportedException. For example, GetMax(2)
        /// on an ENUM parameter throws, while on a NUM parameter it returns that parameter's own
        /// maximum.
        /// </summary>
        public double GetMax(int n)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetMax();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetMax(string key)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetMax();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetMin(int n)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetMin();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetMin(string key)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetMin();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetDefault(int n)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetDefault();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetDefault(string key)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetDefault();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public int GetDecimals(int n)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetDecimals();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public int GetDecimals(string key)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetDecimals();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetStep(int n)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetStep();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }
        public double GetStep(string key)
        {
            ParamBase param;
            ParamNum pnum;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.NUM) {
                pnum = (ParamNum)param;
                return pnum.GetStep();
            }
            throw new NotSupportedException("Only Numeric parameter can use this method.");
        }

        /// <summary>
        /// The list getters take an extra elmNo that is passed unchanged to ParamList and selects
        /// one element of the list parameter. A parameter that is not a LIST throws
        /// NotSupportedException.
        /// </summary>
        public double GetListMax(int n, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetMax(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListMax(string key, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetMax(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListMin(int n, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetMin(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListMin(string key, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetMin(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListDefault(int n, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetDefault(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListDefault(string key, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetDefault(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public int GetListDecimals(int n, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetDecimals(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public int GetListDecimals(string key, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetDecimals(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListStep(int n, int elmNo)
        {
            ParamBase param;
            ParamList plist;

            lock (m_Lock) { param = m_Params[n]; }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetStep(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }
        public double GetListStep(string key, int elmNo)
        {
            ParamBase param;
            ParamList plist;
            
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.LIST) {
                plist = (ParamList)param;
                return plist.GetStep(elmNo);
            }
            throw new NotSupportedException("Only List parameter can use this method.");
        }


        /// <summary>
        /// Get Background color of String parameter, given the key string.
        /// </summary>
        public Color GetBackgroundColor(string key)
        {
            ParamBase param;
            ParamString pstr;
            
            // Only STRING parameters carry a background colour here; any other type throws
            // NotSupportedException.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param.GetParamType() == ParamBase.PType.STRING) {
                pstr = (ParamString)param;
                return pstr.GetBackgroundColor();
            }
            throw new NotSupportedException("Only String parameter can use this method.");
        }
        /// <summary>
        /// Set Background color of String parameter, given the key string.
        /// </summary>
        public string SetBackgroundColor(string key, Color color)
        {
            ParamBase param;
            string str;
            ParamString pstr;

            try {
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.ToString(" + key + ")");
            }

            // The returned string is always empty. A parameter that is not STRING is left
            // unchanged without an exception, unlike in GetBackgroundColor.
            str = "";
            if (param.GetParamType() == ParamBase.PType.STRING) {
                pstr = (ParamString)param;
                pstr.SetBackgroundColor(color);
            }
            return str;
        }
        /// <summary>
        /// パラメータ配列の要素数を返却
        /// </summary>
        /// <returns>要素数</returns>
        public int Size()
        {
            int num;

            // Count is read under the lock, so it is consistent at that moment, but it can change
            // right after return if another thread calls Add.
            lock (m_Lock) { num = m_Params.Count; }

            return num;
        }
        /// <summary>
        /// 指定したパラメータインデックスのパラメータクラスへの参照を返却する　同期処理済み
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <returns>パラメータクラスへの参照を返却</returns>
        public ParamBase GetParam(int index)
        {
            // Out-of-range indexes return null here instead of throwing, which differs from the
            // other index-based accessors.
            if (index < 0 || index >= Size())
                return null;

            ParamBase param;
            lock (m_Lock) { param = m_Params[index]; }

            return param;
        }
        /// <summary>
        /// 指定したパラメータインデックスのパラメータキー名を返却する　同期処理済み
        /// </summary>
        /// <param name="n">インデックス</param>
        /// <returns>パラメータの名称を返却</returns>
        public string GetParamKey(int n)
        {
            ParamBase param;

            // Unlike GetParam(int), a bad index surfaces as the list's
            // ArgumentOutOfRangeException.
            lock (m_Lock) { param = m_Params[n]; }

            return param.GetParamKey();
        }
        /// <summary>
        /// 指定したパラメータインデックスのパラメータオブジェクトを文字列化して返却する　同期処理済み
        /// </summary>
        /// <param name="n">インデックス</param>
        /// <returns>パラメータの文字列を返却</returns>
        public string ToString(int n)
        {
            ParamBase param;
            string str;
            // Any failure, including a bad index, is swallowed and reported as an empty string.
            try {
                lock (m_Lock) { param = m_Params[n]; }
                str = param.ToString();
            }
            catch {
                str = "";
            }
            return str;
        }
        /// <summary>
        /// 指定したパラメータキーのパラメータオブジェクトを文字列化して返却する　同期処理済み
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>パラメータの文字列を返却</returns>
        public string ToString(string key)
        {
            string str;
            ParamBase param;

            // param.ToString() sits inside the try, so a key with no match (Find returning null)
            // raises a NullReferenceException that is rethrown as KeyNotFoundException.
            try {
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                str = param.ToString();
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.ToString(" + key + ")");
            }
            return str;
        }
        /// <summary>
        /// 指定したパラメータキーのパラメータオブジェクトに文字列を設定する　同期処理済み
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <param name="txt">設定文字列</param>
        /// <returns>エラーメッセージ</returns>
        public string SetText(string key, string txt)
        {
            ParamBase param;

            // A missing key is checked explicitly. The returned string is whatever the parameter's
            // SetText reports, which the summary calls an error message. Query replies are also
            // applied through this method, so device values and caller input take the same path.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.SetText(): " + key);
            }

            return param.SetText(txt);
        }

        public string SetTextForQuery(string key, string txt)
        {
            string str;
            ParamBase param;

            // The whole body is inside the try. Besides a missing key, any exception from the
            // parameter's SetTextForQuery is also reported as KeyNotFoundException with this
            // message.
            try {
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                str = param.SetTextForQuery(txt);
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.SetText(): " + key);
            }

            return str;
        }

        #region List
        public bool AddListItem(string key, List<string> items)
        {
            ParamBase param;

            // Both checks run before the cast, so the cast to ParamList cannot fail. The bool
            // returned is the list parameter's own AddListItem result.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase: " + key);
            }
            if (param.GetParamType() != ParamBase.PType.LIST) {
                throw new NotSupportedException("RemoveList() is not supported on this class" + key);
            }

            return ((ParamList)param).AddListItem(items);
        }
        public void RemoveListItem(string key, int index)
        {
            ParamBase param;
            
            // The index goes to ParamList.RemoveItem without a range check at this level.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase: " + key);
            }
            if (param.GetParamType() != ParamBase.PType.LIST) {
                throw new NotSupportedException("RemoveList() is not supported on this class" + key);
            }

            ((ParamList)param).RemoveItem(index);
         }
        public void ClearListItems(string key)
        {
            ParamBase param;

            // Makes the same key and type checks as AddListItem before removing every item.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase: " + key);
            }
            if (param.GetParamType() != ParamBase.PType.LIST) {
                throw new NotSupportedException("RemoveList() is not supported on this class" + key);
            }

            ((ParamList)param).RemoveAllItems();
        }
        #endregion

        /// <summary>
        /// パラメータを追加
        /// １つのパラメータを渡して、関連付けたモデルとして初期化する
        /// </summary>
        /// <param name="a">パラメータ</param>
        public void Add(ParamBase a)
        {
            // The model link is set before the parameter appears in the list, so another thread
            // that finds it already sees its model. There is no duplicate-key check: a second
            // parameter with an existing key is stored and visited by index and list-wide loops,
            // but key lookups stop at the first match.
            a.SetModel(this);
            lock (m_Lock) { m_Params.Add(a); }
        }
        internal void SetValueAsDefault()
        {
            // The flag stays raised for the whole loop, so IsInitializing returns true while each
            // parameter's SetValueAsDefault runs.
            m_Initializing = true;
            for (int i = 0; i < m_Params.Count; i++) {
                ParamBase param;
                lock (m_Lock) { param = m_Params[i]; }
                param.SetValueAsDefault();
            }
            m_Initializing = false;
        }
        /// <summary>
        /// 指定したパラメータキーのパラメータオブジェクトを返却する
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>パラメータオブジェクトを返却</returns>
        public ParamBase GetParam(string key)
        {
            ParamBase param;

            try{
                // Find returns null rather than throwing when no key matches, so a missing key
                // yields null. The catch only turns an exception raised during the search into
                // KeyNotFoundException.
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.GetParam(): " + key);
            }

            return param;
        }

        public ParamString GetParamString(string key)
        {
            ParamString param;

            try
            {
                // The result of GetParam is type-checked, and a parameter of another PType gives
                // null. The catch rethrows the original exception unchanged.
                ParamBase p = GetParam(key);
                param = p.GetParamType() == ParamBase.PType.STRING ? (ParamString)p : null;
            }
            catch { throw; }

            return param;
        }
        public ParamNum GetParamNum(string key)
        {
             ParamNum param;

            try
            {
                ParamBase p = GetParam(key);
                // Same pattern as GetParamString, keyed on the NUM type.
                param = p.GetParamType() == ParamBase.PType.NUM ? (ParamNum)p : null;
            }
            catch { throw; }

            return param;
        }
        public ParamList GetParamList(string key)
        {
            ParamList param;

            try
            {
                ParamBase p = GetParam(key);
                // Same pattern, keyed on the LIST type.
                param = p.GetParamType() == ParamBase.PType.LIST ? (ParamList)p : null;
            }
            catch { throw; }

            return param;
        }
        public ParamEnum GetParamEnum(string key)
        {
            ParamEnum param;

            try
            {
                ParamBase p = GetParam(key);
                // Same pattern, keyed on the ENUM type.
                param = p.GetParamType() == ParamBase.PType.ENUM ? (ParamEnum)p : null;
            }
            catch { throw; }

            return param;
        }

        /// <summary>
        /// パラメータキー名からScpiCommandを取得
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>ScpiCommand</returns>
        public virtual string GetScpiCommand(string key)
        {
            string str = "";
            ParamBase param;

            try
            {
                // For an unmatched key the null param throws inside the try and becomes
                // KeyNotFoundException. Any exception from the parameter's own GetScpiCommand is
                // reported the same way.
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                str = param.GetScpiCommand();
            }
            catch
            {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.GetScpiCommand(): " + key);
            }

            return str;
        }
        /// <summary>
        /// パラメータキー名からScpiQueryCommandを取得
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>ScpiQueryCommand</returns>
        public virtual string GetScpiQueryCommand(string key)
        {
            string str = "";
            ParamBase param;

            try
            {
                // Handles a missing key and parameter exceptions the same way as GetScpiCommand,
                // for the query string.
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                str = param.GetScpiQueryCommand();
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.GetScpiQueryCommand(): " + key);
            }

            return str;
        }

        /// <summary>
        /// 指定したパラメータキー名からScpiコマンド問合せを行いキー名のパラメータオブジェクトにセット　同期処理済み
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <param name="tout">タイムアウト時間</param>
        public void SendScpiQueryCommand(string key, uint tout = 30000)
        {
            string txt = "";
            ParamBase param;
            
            // Flow: find the parameter, throwing if the key is missing. Skip parameters without a
            // command and set-only (S_ONLY) ones. Let the parameter veto the query, send it
            // through Query, map enum replies, then write the reply back by key.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.SendScpiQueryCommand(): " + key);
            }
            if (param.CheckScpiCommand() && param.GetScpiCommandType() != ParamBase.ScpiCmdType.S_ONLY)
            {
                // Returning here sends nothing and leaves the parameter's value untouched.
                if (param.CheckScpiQueryCommandCondition() == false) {
                    return;
                }

                // A ScpiCommandException that the parameter accepts through
                // CheckScpiCommandException is ignored, and processing continues with txt still
                // empty. Every other exception propagates to the caller.
                try
                {
                    txt = Query(param.GetScpiQueryCommand(), param.GetModuleType(), tout);
                }
                catch (Remotes.ScpiCommandException a)
                {
                    if (param.CheckScpiCommandException(a) == false)
                        throw;
                }
                catch
                {
                    throw;
                }

                // For ENUM parameters the raw reply goes to GetEnumItemFromText; a non-null result
                // replaces txt, otherwise the raw reply is kept. Numeric and textual replies get
                // the same lookup.
                if (param.GetParamType() == ParamBase.PType.ENUM)
                {
                    int num;
                    if (int.TryParse(txt, out num))
                    {
                        var penum = (ParamEnum)param;
                        var ans = penum.GetEnumItemFromText(txt);
                        if (ans != null)
                        {
                            txt = ans;
                        }
                    }
                    else
                    {
                        var penum = (ParamEnum)param;
                        var ans = penum.GetEnumItemFromText(txt);
                        if (ans != null)
                        {
                            txt = ans;
                        }
                    }
                }
                // A NUM parameter whose GetSqaf result is non-null takes SetTextForQuery; every
                // other case uses SetText. Both look the parameter up again by key, so with
                // duplicate keys the value lands on the first match.
                if (param.GetParamType() == ParamBase.PType.NUM)
                {
                    var pnum = (ParamNum)param;
                    if (pnum.GetSqaf() != null)
                    {
                        SetTextForQuery(param.GetParamKey(), txt);
                    }
                    else
                    {
                        SetText(param.GetParamKey(), txt);
                    }
                }
                else
                {
                    SetText(param.GetParamKey(), txt);
                }
            }
        }
        public void SendScpiQueryCommands()
        {
            string txt = "";
            int n;
            ParamBase param;

            // Count is re-read inside each lock, so parameters appended during the loop are still
            // visited. Each parameter is queried outside the lock with a fixed timeout of 30000.
            lock (m_Lock) { n = m_Params.Count; }

            for (int i = 0; i < n; i++)
            {
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }

                // Filters the same way as SendScpiQueryCommand, except that a false query
                // condition moves on to the next parameter instead of ending the method.
                if (param.CheckScpiCommand() && param.GetScpiCommandType() != ParamBase.ScpiCmdType.S_ONLY)
                {
                    if (param.CheckScpiQueryCommandCondition() == false) {
                        continue;
                    }

                    try
                    {
                        txt = Query(param.GetScpiQueryCommand(), param.GetModuleType(), 30000u);
                    }
                    catch (Remotes.ScpiCommandException a)
                    {
                        if (param.CheckScpiCommandException(a) == false)
                            throw;
                    }
                    catch
                    {
                        throw;
                    }

                    // Enum replies are mapped through GetEnumItemFromText as in the single-key
                    // version, without the integer test.
                    if (param.GetParamType() == ParamBase.PType.ENUM)
                    {
                        var penum = (ParamEnum)param;
                        var ans = penum.GetEnumItemFromText(txt);
                        if (ans != null)
                        {
                            txt = ans;
                        }
                    }
                    if (param.GetParamType() == ParamBase.PType.NUM)
                    {
                        var pnum = (ParamNum)param;
                        if (pnum.GetSqaf() != null)
                        {
                            SetTextForQuery(param.GetParamKey(), txt);
                        }
                        else
                        {
                            SetText(param.GetParamKey(), txt);
                        }
                    }
                    else
                    {
                        SetText(param.GetParamKey(), txt);
                    }
                }
            }
        }

        /// <summary>
        /// 指定したパラメータキー名からScpiコマンド発行を行う
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        public virtual void SendScpiCommand(string key)
        {
            ParamBase param;
            List<string> cmds;
            List<ParamBase.ModType> mods;
            int i;
            int w;

            // One parameter can expand to several commands. cmds[i] is sent to module mods[i], so
            // the two lists are indexed in parallel and mods must have at least as many entries as
            // cmds.
            lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }

            if (param == null) {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.SendScpiCommand(): " + key);
            }

            // Commands go out only when the parameter has a command, is not query-only (Q_ONLY),
            // and its set-command condition holds.
            if (param.CheckScpiCommand() && param.GetScpiCommandType() != ParamBase.ScpiCmdType.Q_ONLY && param.CheckScpiSetCommandCondition())
            {
                cmds = param.GetScpiCommandList();
                mods = param.GetModuleTypeList();
                for (i = 0; i < cmds.Count; i++)
                {
                    try {
                        Send(cmds[i], mods[i]);
                    }
                    catch (Remotes.ScpiCommandException a) {
                        // An accepted ScpiCommandException skips only that one command, and the
                        // loop goes on with the next.
                        if (param.CheckScpiCommandException(a) == false) {
                            throw;
                        }
                    }
                    catch {
                        throw;
                    }
                }
            }
            // The wait check leaves out the set condition, so the GetScpiWait pause still happens
            // when that condition blocked sending. Thread.Sleep takes milliseconds: a wait of 50
            // holds the caller's thread for 50 ms after the command list.
            if (param.CheckScpiCommand() && param.GetScpiCommandType() != ParamBase.ScpiCmdType.Q_ONLY)
            {
                w = param.GetScpiWait();
                if (w != 0) {
                    System.Threading.Thread.Sleep(w);
                }
            }
        }

        public virtual void SyncWithUnit()
        {
            int n;
            ParamBase param;
            List<string> cmds;
            List<ParamBase.ModType> mods;
            int i;
            int w;

            // Pushes every sync-enabled parameter to the device in list order. It uses the same
            // send-then-wait steps as SendScpiCommand, with GetSyncEnabled as an extra filter on
            // both the send and the wait. The count is refreshed on each pass as in the query
            // loop.
            lock (m_Lock) { n = m_Params.Count; }

            for (int j = 0; j < n; j++)
            {
                lock (m_Lock) {
                    param = m_Params[j];
                    n = m_Params.Count;
                }

                if (param.CheckScpiCommand() && param.GetScpiCommandType() != ParamBase.ScpiCmdType.Q_ONLY && param.GetSyncEnabled() && param.CheckScpiSetCommandCondition())
                {
                    cmds = param.GetScpiCommandList();
                    mods = param.GetModuleTypeList();
                    for (i = 0; i < cmds.Count; i++)
                    {
                        try {
                            Send(cmds[i], mods[i]);
                        }
                        catch (Remotes.ScpiCommandException a) {
                            if (param.CheckScpiCommandException(a) == false) {
                                throw;
                            }
                        }
                        catch {
                            throw;
                        }
                    }
                }
                if (param.CheckScpiCommand() && param.GetScpiCommandType() != ParamBase.ScpiCmdType.Q_ONLY && param.GetSyncEnabled())
                {
                    w = param.GetScpiWait();
                    if (w != 0) {
                        System.Threading.Thread.Sleep(w);
                    }
                }
            }
        }

        /// <summary>
        /// モジュール系の初期化メソッド
        /// </summary>
        public void SetDefaultSettings()
        {
            // Dependency handling is switched off and the initializing state raised through Models
            // before the first SetDefault call. Both are cleared after the last one, so every
            // default is applied with those settings in force.
            Models.SetDisableDependency(true);
            Models.SetInitializingState(true);

            int n;
            lock (m_Lock) { n = m_Params.Count; }

            // Re-reads the count on each pass, so parameters added by a SetDefault call are also
            // defaulted.
            for (int i = 0; i < n; i++) {
                ParamBase param;
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }
                param.SetDefault();
            }
            Models.SetDisableDependency(false);
            Models.SetInitializingState(false);
        }
        /// <summary>
        /// パラメータ各要素のチェック
        /// </summary>
        /// <returns>排他チェック結果</returns>
        public bool Check()
        {
            int n;
            // Stops at the first parameter whose Check returns a non-empty string and reports
            // false. An empty model returns true.
            lock (m_Lock) { n = m_Params.Count; }

            for (int i = 0; i < n; i++) {
                ParamBase param;
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }
                if (param.Check() != "")
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 指定した機器にコマンドを発行し、返り値の文字列を返却
        /// </summary>
        /// <param name="command">コマンド文字列</param>
        /// <param name="modType">指定機器</param>
        /// <param name="tout">タイムアウト時間</param>
        /// <returns>機器からの返り値</returns>
        public string Query(string command, ParamBase.ModType modType, uint tout = 30000)
        {
            string ans = "";
            // With no ConnectKey for modType, the command is only logged under _loghead and an
            // empty string is returned. Callers treat that like a real empty reply.
            ConnectKey key = Models.ModuleManager.GetConnectKey(modType);
            if (key == ConnectKey.NONE) {
                Models.Log.WriteLine(_loghead, string.Format(" *** Module Not Found : [{0}] {1}", modType, command));
                return ans;
            }

            // {0,-8} left-aligns the module type in eight characters so send and receive log lines
            // line up. Remotes.Query fills ans through the ref argument and is given the module ID
            // command and the timeout.
            Models.Log.WriteLine(key.ConnectUnit, string.Format(" [send]:{0,-8} > {1}", modType, command));
            Remotes.Query(key.ConnectUnit, command, key.GetModIdCommand(), ref ans, tout);
            Models.Log.WriteLine(key.ConnectUnit, string.Format(" [recv]:{0,-8} < {1}", modType, ans));

            return ans;
        }
        /// <summary>
        /// 指定した機器にコマンドを発行
        /// </summary>
        /// <param name="command">コマンド文字列</param>
        /// <param name="modType">指定機器</param>
        public void Send(string command, ParamBase.ModType modType)
        {
            // Resolves the module the same way as Query: with no ConnectKey it logs and returns
            // without sending and without an exception.
            ConnectKey key = Models.ModuleManager.GetConnectKey(modType);
            if (key == ConnectKey.NONE) {
                Models.Log.WriteLine(_loghead, string.Format(" *** Module Not Found : [{0}] {1}", modType, command));
                return;
            }
            Models.Log.WriteLine(key.ConnectUnit, string.Format(" [send]:{0,-8} > {1}", modType, command));
            Remotes.Send(key.ConnectUnit, command, key.GetModIdCommand());
        }
        /// <summary>
        /// パラメータ配列をXMLエレメントにして返却
        /// </summary>
        /// <param name="xml">Xmlドキュメント</param>
        /// <returns>XMLエレメント</returns>
        public virtual XmlElement EncodeXml(XmlDocument xml)
        {
            // The element is named after the model name, and XmlDocument.CreateElement rejects
            // names that are not valid XML names. Children come from each parameter's EncodeXml in
            // list order, built while the lock is held.
            XmlElement pElem = xml.CreateElement(m_Name);
            lock (m_Lock) {
                m_Params.ForEach(p => pElem.AppendChild(p.EncodeXml(xml)));
            }
            return pElem;
        }
        /// <summary>
        /// XmlからデコードしてModelに取り込む
        /// </summary>
        /// <param name="elem">保持させるXMLエレメント</param>
        public virtual bool DecodeXml(XmlElement elem)
        {
            // An element with no children reports false and changes nothing.
            if (!elem.HasChildNodes)
            {
                return false;
            }

            // Each child is matched to a parameter key by element name. Children with no matching
            // parameter are ignored, and parameters without a child keep their current values.
            // True is returned once any child exists, whether or not any matched.
            for (XmlElement tmpElem = (XmlElement)elem.FirstChild; tmpElem != null; tmpElem = (XmlElement)tmpElem.NextSibling)
            {
                ParamBase param;
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == tmpElem.Name); }
                if (param != null) {
                    param.DecodeXml(tmpElem);
                }
            }
            return true;
        }

        public virtual string EncodeCsv()
        {
            string txt = "";
            // nl counts the entries on the current line. After a parameter is appended, a LIST
            // parameter resets nl to 0; nl is then incremented, and a multiple of five ends the
            // line with CRLF while any other count adds a comma. For example, three NUM
            // parameters, a LIST, then four more NUM give counts 1,2,3,1,2,3,4,5, so the break
            // falls after the eighth parameter. Every entry is followed by a separator, so the
            // text ends in a comma or CRLF.
            int nl = 0;

            lock (m_Lock) {
                foreach (var prm in m_Params) {
                    txt += prm.EncodeCsv();
                    if (prm.GetParamType() == ParamBase.PType.LIST) {
                        nl = 0;
                    }
                    if (++nl % 5 == 0) {
                        txt += "\r\n";
                    }
                    else {
                        txt += ",";
                    }
                }
            }
            return txt;
        }

        /// <summary>
        /// パラメータ配列を全てEnableにする
        /// </summary>
        public void SetEnableParams()
        {
            int n;
            // Re-reads the count on each pass, like the other whole-list loops, and enables each
            // parameter outside the lock.
            lock (m_Lock) { n = m_Params.Count; }

            for (int i = 0; i < n; i++) {
                ParamBase param;
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }
                param.SetEnable(true);
            }
        }
        /// <summary>
        /// パラメータ配列を全てDisableにする
        /// </summary>
        public void SetDisableParams()
        {
            int n;
            // Mirrors SetEnableParams with false.
            lock (m_Lock) { n = m_Params.Count; }

            for (int i = 0; i < n; i++) {
                ParamBase param;
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }
                param.SetEnable(false);
            }
        }
        /// <summary>
        /// パラメータ配列のEnable情報を保持する
        /// </summary>
        public void StoreEnableParams()
        {
            // Unlike StoreParamsEnable, the lock is held across the whole loop, so Add and key
            // lookups from other threads wait until every parameter has stored its flag.
            lock (m_Lock) {
                for (int i = 0; i < m_Params.Count; i++) {
                    m_Params[i].StoreEnable();
                }
            }
        }
        /// <summary>
        /// パラメータ配列のEnable情報を復旧させる
        /// </summary>
        public void RecallEnableParams()
        {
            // Holds the lock across the loop while each parameter restores the flag saved by
            // StoreEnable.
            lock (m_Lock) {
                for (int i = 0; i < m_Params.Count; i++) {
                    m_Params[i].RecallEnable();
                }
            }
        }

        /// <summary>
        /// 指定したパラメータオブジェクトのEnableフラグを立てる
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>何かエラー有ればメッセージ</returns>
        public string SetEnableParam(string key)
        {
            string msg = "No Error";
            ParamBase param;

            // The returned text is always No Error. For a missing key, SetEnable throws on the
            // null param inside the try, and that surfaces as KeyNotFoundException.
            try {
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                param.SetEnable(true);
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.ToString(" + key + ")");
            }
            return msg;
        }
        /// <summary>
        /// 指定したパラメータオブジェクトのEnable状態を取得する
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>Enable状態</returns>
        public bool GetEnableParam(string key)
        {
            bool enabled = false;
            ParamBase param;

            try {
                // A missing key surfaces as KeyNotFoundException in the same way; otherwise the
                // parameter's current enable flag is returned.
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                enabled = param.GetEnable();
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.ToString(" + key + ")");
            }
            return enabled;
        }
        /// <summary>
        /// 指定したパラメータオブジェクトのEnableフラグを落とす
        /// </summary>
        /// <param name="key">パラメータキー名</param>
        /// <returns>何かエラー有ればメッセージ</returns>
        public string SetDisableParam(string key)
        {
            string msg = "No Error";
            ParamBase param;

            // Behaves like SetEnableParam but clears the flag.
            try {
                lock (m_Lock) { param = m_Params.Find(p => p.GetParamKey() == key); }
                param.SetEnable(false);
            }
            catch {
                throw new KeyNotFoundException("No such a Parameter key in ModelBase.ToString(" + key + ")");
            }
            return msg;
        }

        /// <summary>
        /// トランザクションを追加する
        /// </summary>
        /// <param name="transaction">トランザクション</param>
        public void AddTransaction(TransactionInterface transaction)
        {
            // There is no key-uniqueness check, so ExecuteTransaction only ever runs the first
            // transaction stored under a given key.
            lock (m_Lock) {
                m_TransactionList.Add(transaction);
            }
        }
        /// <summary>
        /// 指定されたトランザクションキーのトランザクションを実行する
        /// </summary>
        /// <param name="transactionKey">トランザクションキー文字列</param>
        public void ExecuteTransaction(string transactionKey)
        {
            TransactionInterface tr;

            // Execute runs after the lock is released, so other threads can still use the model
            // while the transaction runs.
            lock (m_Lock) { tr = m_TransactionList.Find(tran => tran.Key == transactionKey); }

            if (tr == null) {
                throw new KeyNotFoundException("No such a Transaction key in ModelBase.ExecuteTransaction(): " + transactionKey);
            }
            tr.Execute();
        }

        /// <summary>
        /// パラメータ配列のEnable情報を記録する
        /// </summary>
        public void StoreParamsEnable()
        {
            int n;
            // Locks per element instead of across the loop. Like StoreEnableParams it calls
            // StoreEnable on every parameter, and RecallParamsEnable restores the result.
            lock (m_Lock) { n = m_Params.Count; }

            for (int i = 0; i < n; i++) {
                ParamBase param;
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }
                param.StoreEnable();
            }
        }
        /// <summary>
        /// パラメータ配列のEnable情報を取り戻す
        /// </summary>
        public void RecallParamsEnable()
        {
            int n;
            // Same per-element locking, calling RecallEnable on each parameter.
            lock (m_Lock) { n = m_Params.Count; }

            for (int i = 0; i < n; i++) {
                ParamBase param;
                lock (m_Lock) {
                    param = m_Params[i];
                    n = m_Params.Count;
                }
                param.RecallEnable();
            }
        }

        /// <summary>
        /// Empty in the base class; a subclass may override it.
        /// </summary>
        public virtual void SyncWithAdjustedUnit() 
        {
            // do nothing here.
        }
        /// <summary>
        /// The base version accepts any element; an override can inspect elemModel and return
        /// false.
        /// </summary>
        public virtual bool CheckXml(XmlElement elemModel) {
            return true;
        }

        public ParamBase DuplicateParam(string key, XmlElement elemModel)
        {
            // An unknown key returns null. The copy is never added to m_Params, so the caller gets
            // a parameter detached from the model's list.
            ParamBase org = GetParam(key);
            if (org == null) {
                return null;
            }
            // The clone is reset to defaults first, so values the matching XML element does not
            // set stay at their defaults instead of the original's current values.
            ParamBase newp = org.DeepClone();
            newp.SetDefault();
            // Only the first child element named like the key is decoded. With no match, or an
            // element with no children, the clone keeps its defaults.
            for (XmlElement elem = (XmlElement)elemModel.FirstChild; elem != null; elem = (XmlElement)elem.NextSibling)
            {
                if (key == elem.Name)
                {
                    newp.DecodeXml(elem);
                    break;
                }
            }
            return newp;
        }
        #endregion
    }
}
