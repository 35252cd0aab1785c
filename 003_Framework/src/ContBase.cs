/*
 * Binds Windows Forms controls and ZedGraph charts to the keyed parameters of a ModelBase and
 * keeps them in step in both directions. A subclass registers its controls, list editors, graphs
 * and measurement buttons with the Assign and Set methods. Init then resets the model to defaults
 * and pushes every parameter to its controls, list views and graphs. User edits come back through
 * event handlers that validate and write text to the model via UpdateModel. Model-side changes
 * reach the screen through the public UpdateView, UpdateListView and UpdateZedGraph methods, which
 * run their private counterparts on the main view's thread. Measurement buttons call Meas to
 * start, stop or unlink, and _UpdateState re-enables buttons and state-dependent controls from
 * each reported state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using ZedGraph;

using Framework.Param;

using static Framework.Remotes;


namespace Framework
{
    /// <summary>
    /// コントローラーベースクラス
    /// </summary>
    public abstract class ContBase
    {
        /// <summary>
        /// 動作モードの定義
        /// </summary>
        public enum UPDATE_ALLPARAMS_EVENT
        {
            NONE,                               // 初期化以外の通常
            INITIALIZE,                         // 初期化の時
            FILE_LOAD,                          // 初期化以外の設定ファイル読み込みをした時
        }


        #region  ---- データ用クラス ----

        /// <summary>
        /// Pairs a parameter key with a combo box. Lookups in the update and event methods compare
        /// this key by string equality, so one key may be bound to several combo boxes, and each of
        /// them is updated.
        /// </summary>
        protected class V_COMBO
        {
            public string m_Key;
            public System.Windows.Forms.ComboBox m_ComboBox;

            public V_COMBO(string key, ComboBox combo)
            {
                m_Key = key;
                m_ComboBox = combo;
            }
        }

        /// <summary>
        /// Pairs a parameter key with a text box; like the combo box binding, several text boxes
        /// may share one key.
        /// </summary>
        protected class V_TEXT
        {
            public string m_Key;
            public System.Windows.Forms.TextBox m_TextBox;

            public V_TEXT(string key, TextBox text)
            {
                m_Key = key;
                m_TextBox = text;
            }
        }

        /// <summary>
        /// Binds a NumericUpDown to a key and debounces its edits. Every ValueChanged restarts a
        /// 100 ms Forms timer, and only when the timer fires does the owning controller round the
        /// value and write it to the model. Five clicks 30 ms apart therefore cause one model
        /// write, about 100 ms after the last click.
        /// </summary>
        protected class V_NUMUPDOWN
        {
            public string m_Key;
            public NumericUpDown m_NumUpDown;
            private Timer m_Timer;
            private ContBase m_Cont;

            public V_NUMUPDOWN(string key, NumericUpDown numupdown, ContBase cont)
            {
                m_Key = key;
                m_NumUpDown = numupdown;
                m_Timer = new Timer();
                m_Timer.Enabled = false;
                m_Timer.Tick += _Timer;
                m_Cont = cont;
            }

            /// <summary>
            /// Stopping before setting Interval and starting again resets the countdown, so each
            /// call pushes the pending update a full 100 ms later instead of letting an earlier
            /// tick fire.
            /// </summary>
            public void StartTimer()
            {
                m_Timer.Stop();
                m_Timer.Interval = 100;
                m_Timer.Start();
            }

            /// <summary>
            /// Stopping first makes the timer one-shot. Because a Forms timer ticks on the UI
            /// thread, the model write and the control update run there.
            /// </summary>
            private void _Timer(object sender, EventArgs e)
            {
                m_Timer.Stop();
                m_Cont.numUpDownValueChanged(m_NumUpDown, m_Key);
            }
        }

        /// <summary>
        /// Pairs a key with a check box that stands for a numeric 0/1 parameter.
        /// </summary>
        protected class V_CHECK
        {
            public string m_Key;
            public System.Windows.Forms.CheckBox m_CheckBox;

            public V_CHECK(string key, CheckBox check)
            {
                m_Key = key;
                m_CheckBox = check;
            }
        }

        /// <summary>
        /// One editor control of a list parameter, tied to element (column) number m_ElmNo. Each
        /// constructor fills one of the three control fields and leaves the other two null.
        /// InitListViews, the add button and the selection handler decide the control kind by which
        /// field is non-null.
        /// </summary>
        protected class V_LIST_ELM
        {
            public int m_ElmNo;
            public System.Windows.Forms.TextBox m_TextBox;
            public System.Windows.Forms.ComboBox m_ComboBox;
            public System.Windows.Forms.NumericUpDown m_NumUpDown;

            public V_LIST_ELM(int elmNo, System.Windows.Forms.TextBox textBox)
            {
                m_ElmNo = elmNo;
                m_TextBox = textBox;
                m_ComboBox = null;
                m_NumUpDown = null;
            }
            public V_LIST_ELM(int elmNo, System.Windows.Forms.ComboBox comboBox)
            {
                m_ElmNo = elmNo;
                m_TextBox = null;
                m_ComboBox = comboBox;
                m_NumUpDown = null;
            }
            public V_LIST_ELM(int elmNo, System.Windows.Forms.NumericUpDown numUpDown)
            {
                m_ElmNo = elmNo;
                m_TextBox = null;
                m_ComboBox = null;
                m_NumUpDown = numUpDown;
            }
        }
        /// <summary>
        /// Check-box settings of a list view. m_CheckBoxElmNo stays -1 until
        /// AssignCheckBoxControlToListElement sets it, and while it is negative rows are neither
        /// synced from nor written to the model's check column. m_EnableCheckBox false makes
        /// listView_ItemCheck reject check changes.
        /// </summary>
        protected class V_LIST_CHECKBOX
        {
            public int m_CheckBoxElmNo;
            public bool m_EnableCheckBox;
            public Button m_CheckAllButton;
            public Button m_UncheckAllButton;
            public V_LIST_CHECKBOX()
            {
                m_CheckBoxElmNo = -1;
                m_EnableCheckBox = true;
                m_CheckAllButton = null;
                m_UncheckAllButton = null;
            }
        }
        /// <summary>
        /// Everything bound to one list parameter: the ListView showing it, and optional add,
        /// delete and clear buttons (null ones get no handler). It also holds an optional callback
        /// run after each of those edits, the editor controls in registration order, and the
        /// check-box settings.
        /// </summary>
        protected class V_LIST
        {
            public string m_Key;
            public System.Windows.Forms.ListView m_ListView;
            public System.Windows.Forms.Button m_AddButton;
            public System.Windows.Forms.Button m_DelButton;
            public System.Windows.Forms.Button m_AllButton;
            public ListViewEditFunctionDelegate m_EditFunction;
            public List<V_LIST_ELM> m_Elm;
            public V_LIST_CHECKBOX m_V_CheckBox;

            public V_LIST(string key, ListView listview, Button addButton, Button delButton, Button allButton, ListViewEditFunctionDelegate editFunction)
            {
                m_Key = key;
                m_ListView = listview;
                m_AddButton = addButton;
                m_DelButton = delButton;
                m_AllButton = allButton;
                m_EditFunction = editFunction;
                m_Elm = new List<V_LIST_ELM>();
                m_V_CheckBox = new V_LIST_CHECKBOX();
            }
        }

        /// <summary>
        /// Progress bars only receive values, enabled state and back colour; no event is wired from
        /// them back to the model.
        /// </summary>
        protected class V_PROGRESS
        {
            public string m_Key;
            public System.Windows.Forms.ProgressBar m_Progress;

            public V_PROGRESS(string key, ProgressBar prog)
            {
                m_Key = key;
                m_Progress = prog;
            }
        }

        /// <summary>
        /// Settings for one ZedGraphControl, held here until InitZedGraph copies them to the pane.
        /// The scale limits also clamp every plotted point in UpdateZedGraphPrivate, so with the
        /// default 0.0 limits every point lands at (0, 0) until SetGraphScale is called. One graph
        /// may show several list parameters, one V_ZGRAPH_PARAM each.
        /// </summary>
        protected class V_ZGRAPH
        {
            public ZedGraphControl m_GraphCont;
            public List<V_ZGRAPH_PARAM> m_ZgraphParams;
            public double m_XScaleMax;
            public double m_XScaleMin;
            public double m_YScaleMax;
            public double m_YScaleMin;
            public AxisType m_XAxisType;
            public AxisType m_YAxisType;
            public Color m_XAxisMajorGridColor;
            public Color m_YAxisMajorGridColor;
            public Color m_XAxisMinorGridColor;
            public Color m_YAxisMinorGridColor;
            public double m_XAxisMajorGridDash;
            public double m_YAxisMajorGridDash;
            public double m_XAxisMinorGridDash;
            public double m_YAxisMinorGridDash;
            public string m_GraphTitle;
            public string m_XAxisTitle;
            public string m_YAxisTitle;

            public V_ZGRAPH(ZedGraphControl zgraph)
            {
                m_GraphCont = zgraph;
                m_ZgraphParams = new List<V_ZGRAPH_PARAM>();
                m_XScaleMax = 0.0;
                m_XScaleMin = 0.0;
                m_YScaleMax = 0.0;
                m_YScaleMin = 0.0;
                m_XAxisType = AxisType.Linear;
                m_YAxisType = AxisType.Linear;
                m_XAxisMajorGridColor = Color.Gray;
                m_YAxisMajorGridColor = Color.Gray;
                m_XAxisMinorGridColor = Color.LightGray;
                m_YAxisMinorGridColor = Color.LightGray;
                m_XAxisMajorGridDash = 0.0;
                m_YAxisMajorGridDash = 0.0;
                m_XAxisMinorGridDash = 0.0;
                m_YAxisMinorGridDash = 0.0;
                m_GraphTitle = "";
                m_XAxisTitle = "";
                m_YAxisTitle = "";
            }
        }
        /// <summary>
        /// Links one list parameter key to the curves drawn from it on one graph.
        /// </summary>
        protected class V_ZGRAPH_PARAM
        {
            public string m_ParamKey;
            public List<V_ZGRAPH_ITEM> m_ZgraphItems;

            public V_ZGRAPH_PARAM(string paramkey)
            {
                m_ParamKey = paramkey;
                m_ZgraphItems = new List<V_ZGRAPH_ITEM>();
            }
        }
        /// <summary>
        /// One curve. m_Xindex and m_Yindex select columns of the list data, m_Condition optionally
        /// filters records, and m_PointPairList is the buffer refilled on every update. m_CurveItem
        /// stays null until SetGraphLegend creates the curve, and ReaddGraphLegend needs it set.
        /// </summary>
        protected class V_ZGRAPH_ITEM
        {
            public string m_ItemName;
            public int m_Xindex;
            public int m_Yindex;
            public PointPairUpdateCondition m_Condition;
            public PointPairList m_PointPairList;
            public CurveItem m_CurveItem;

            public V_ZGRAPH_ITEM(string itemname, int xIndex, int yIndex, PointPairUpdateCondition condition, PointPairList pointPairList)
            {
                m_ItemName = itemname;
                m_Xindex = xIndex;
                m_Yindex = yIndex;
                m_Condition = condition;
                m_PointPairList = pointPairList;
                m_CurveItem = null;
            }
        }
        /// <summary>
        /// Column-major table from the model: m_Items[column][record]. The record count is taken
        /// from the first column only. For two columns of 5 values m_Count is 5; for null or no
        /// columns it is 0 and nothing is plotted.
        /// </summary>
        protected class D_GraphData
        {
            public List<List<string>> m_Items;
            public int m_Count;

            public D_GraphData(List<List<string>> items)
            {
                m_Items = items;
                if (items != null && items.Count > 0)
                {
                    m_Count = items[0].Count;
                }
                else
                {
                    m_Count = 0;
                }
            }
            /// <summary>
            /// No bounds checks: a column or record index outside the table makes List throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public string GetData(int columnIndex, int recordIndex)
            {
                return m_Items[columnIndex][recordIndex];
            }
        }
        /// <summary>
        /// Buttons and labels for one measurement type. There are three layouts: a single start
        /// button whose text switches between start, stop and unlink labels; separate start and
        /// stop buttons; and variants with an unlink button. _UpdateState and measureButton_Click
        /// pick the layout by which of m_StopButton and m_UnlinkButton are null.
        /// </summary>
        protected class V_MEASURE
        {
            public string m_MType;
            public System.Windows.Forms.Button m_StartButton;
            public string m_StartLabel;
            public System.Windows.Forms.Button m_StopButton;
            public string m_StopLabel;
            public System.Windows.Forms.Button m_UnlinkButton;
            public string m_UnlinkLabel;
            public SpecialStateDelegate m_SpecialState;

            public V_MEASURE(string mtype, Button startButton, string startLabel, Button stopButton, string stopLabel, Button unlinkButton, string unlinkLabel, SpecialStateDelegate specialstate)
            {
                m_MType = mtype;
                m_StartButton = startButton;
                m_StartLabel = startLabel;
                // Passing the start button again as stop or unlink button stores null, so that
                // layout falls back to the single-button toggle instead of one button holding two
                // roles.
                m_StopButton = startButton == stopButton ? null : stopButton;
                m_StopLabel = stopLabel;
                m_UnlinkButton = startButton == unlinkButton ? null : unlinkButton;
                m_UnlinkLabel = unlinkLabel;
                m_SpecialState = specialstate;
                // With no unlink label the unlink button is dropped even if a distinct one was
                // passed, and _UpdateState treats a null m_UnlinkLabel as the layout without
                // linking.
                if (m_UnlinkLabel == null)
                {
                    m_UnlinkButton = null;
                }
            }
            /// <summary>
            /// Single-button form: stop and unlink exist only as alternative texts of the start
            /// button.
            /// </summary>
            public V_MEASURE(string mtype, Button startButton, string startLabel, string stopLabel, string unlinkLabel, SpecialStateDelegate specialstate)
            {
                m_MType = mtype;
                m_StartButton = startButton;
                m_StartLabel = startLabel;
                m_StopButton = null;
                m_StopLabel = stopLabel;
                m_UnlinkButton = null;
                m_UnlinkLabel = unlinkLabel;
                m_SpecialState = specialstate;
                if (m_UnlinkLabel == null)
                {
                    m_UnlinkButton = null;
                }
            }
        }

        /// <summary>
        /// A control whose Enabled state follows the measurement state in _UpdateState. An optional
        /// callback returning false keeps it disabled.
        /// </summary>
        private class V_STATECTRL
        {
            public System.Windows.Forms.Control m_Ctrl;
            public SpecialStateDelegate m_SpecialState;
            public V_STATECTRL(Control ctrl, SpecialStateDelegate specialstate)
            {
                m_Ctrl = ctrl;
                m_SpecialState = specialstate;
            }
        }
        #endregion


        #region ---- デリゲート定義 ----

        protected delegate void RequestInvokeDelegate();

        private delegate void UpdateViewTxtDelegate(string key, string txt);

        private delegate void UpdateViewEnableDelegate(string key, bool enbl);

        private delegate void UpdateViewColorDelegate(string key, Color color);

        private delegate void InitComboBoxesDelegate(string key, List<ParamEnum.ITEM> items);

        private delegate void InitializeViewDelegate(string key);

        private delegate void UpdateViewDelegate();

        private delegate bool UpdateListViewDelegate(string key);

        /// <summary>
        /// Carries the full state report from UpdateState to _UpdateState on the UI thread.
        /// </summary>
        private delegate void UpdateStateDelegate(string mtype, Meas.State state, Meas.LState lstate, Meas.JState jstate, Meas.BState bstate);

        /// <summary>
        /// Called after the add, delete or clear button has changed the model's list.
        /// </summary>
        public delegate void ListViewEditFunctionDelegate();

        /// <summary>
        /// Extra enable condition ANDed with the state-based rule for measure buttons and state
        /// controls.
        /// </summary>
        public delegate bool SpecialStateDelegate();

        /// <summary>
        /// Returns true to plot record recordIndex. A null condition means every record with
        /// numeric X and Y text is plotted.
        /// </summary>
        protected delegate bool PointPairUpdateCondition(D_GraphData graphData, int recordIndex);

        protected delegate void UpdateAllParamsDelegate(UPDATE_ALLPARAMS_EVENT upEvent);

        #endregion


        #region ---- メンバー変数 ----

        /// <summary>
        /// Controller name handed out by GetContname.
        /// </summary>
        private string m_Key;
        /// <summary>
        /// Model holding the parameters; every control binding is resolved through its keys.
        /// </summary>
        protected ModelBase m_Model;
        /// <summary>
        /// Binding lists. The UpdateViewPrivate overloads search them in the order text boxes,
        /// combo boxes, NumericUpDowns, check boxes, progress bars, and stop after the first type
        /// that has the key.
        /// </summary>
        protected List<V_COMBO> m_ComboBoxes;
        protected List<V_TEXT> m_TextBoxes;
        protected List<V_NUMUPDOWN> m_NumUpDowns;
        protected List<V_CHECK> m_CheckBoxes;
        protected List<V_LIST> m_ListViews;
        protected List<V_ZGRAPH> m_Zgraphs;
        protected List<V_PROGRESS> m_Progress;
        protected List<V_MEASURE> m_Measures;
        /// <summary>
        /// m_StateCtrls are enabled only when idle; m_LinkCtrls additionally need the link state to
        /// be none or unlinked.
        /// </summary>
        private List<V_STATECTRL> m_StateCtrls;
        private List<V_STATECTRL> m_LinkCtrls;
        /// <summary>
        /// Optional. While null, the text and list handlers do not show their validation messages
        /// as tooltips.
        /// </summary>
        protected System.Windows.Forms.ToolTip m_ToolTip;

        #endregion


        #region ---- コンストラクタ ----

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">コントローラーのキー名称</param>
        public ContBase(string key, ModelBase model)
        {
            // Every list starts empty. The subclass adds bindings through the Assign and Set
            // methods, which must run before Init so that the initial values reach the controls.
            m_Key = key;
            m_Model = model;
            m_ComboBoxes = new List<V_COMBO>();
            m_TextBoxes = new List<V_TEXT>();
            m_NumUpDowns = new List<V_NUMUPDOWN>();
            m_CheckBoxes = new List<V_CHECK>();
            m_ListViews = new List<V_LIST>();
            m_Zgraphs = new List<V_ZGRAPH>();
            m_Progress = new List<V_PROGRESS>();
            m_Measures = new List<V_MEASURE>();
            m_StateCtrls = new List<V_STATECTRL>();
            m_LinkCtrls = new List<V_STATECTRL>();
            m_ToolTip = null;
        }

        #endregion


        #region ---- メンバー用アクセスメソッド ----

        /// <summary>
        /// 設定されているキー名称を取得する
        /// </summary>
        /// <returns>キー名称</returns>
        public string GetContname()
        {
            return m_Key;
        }

        #endregion


        #region ---- 初期化メソッド ----

        /// <summary>
        /// Parameterを初期化する．
        /// </summary>
        protected void SetDefaultSettings()
        {
            // Resets the model and refreshes all bound controls. List views and graphs are updated
            // directly without marshalling, so this belongs on the UI thread.
            m_Model.SetDefaultSettings();
            UpdateViewPrivate();
        }

        /// <summary>
        /// Parameterを初期化する．
        /// </summary>
        protected void SetDefaultSettings(ContBase cont, ModelBase model)
        {
            // Same reset for another controller and its model. Private members of another ContBase
            // are reachable here because the code is inside the same class.
            model.SetDefaultSettings();
            cont.UpdateViewPrivate();
        }

        /// <summary>
        /// ToolTipを設定する
        /// </summary>
        /// <param name="tt"></param>
        protected void SetToolTip(ToolTip tt)
        {
            m_ToolTip = tt;
        }

        /// <summary>
        /// キー名称にコントロールを割り当てる．
        /// キー名称と割り当てを行うコントロールの型は一致させること．
        /// </summary>
        /// <param name="key">キー名称</param>
        /// <param name="text">コントロールの名称</param>
        protected void AssignControlToParamKey(string key, ComboBox combo)
        {
            // selectedIndexChanged casts SelectedItem to ParamEnum.ITEM, so this combo box must
            // hold the items _InitComboBoxes loads, not plain strings.
            m_ComboBoxes.Add(new V_COMBO(key, combo));

            // 選択後のイベントに処理を追加
            combo.SelectedIndexChanged += selectedIndexChanged;
        }

        /// <summary>
        /// キー名称にコントロールを割り当てる．
        /// キー名称と割り当てを行うコントロールの型は一致させること．
        /// </summary>
        /// <param name="key">キー名称</param>
        /// <param name="text">コントロールの名称</param>
        protected void AssignControlToParamKey(string key, CheckBox check)
        {
            // The check box maps to a numeric parameter: checkedChanged writes "1" or "0", and
            // UpdateViewPrivate reads any non-zero integer text as checked.
            m_CheckBoxes.Add(new V_CHECK(key, check));

            // 選択後のイベントに処理を追加
            check.CheckedChanged += checkedChanged;
        }

        protected void AssignControlToParamKey(string key, ListView listview, Button addButton, Button delButton, Button allButton, ListViewEditFunctionDelegate editFunction)
        {
            // Buttons may be null; only the ones given are wired. The click handlers find their
            // list by comparing the sender with the stored button.
            if(addButton != null)
                addButton.Click += listViewAddButton_Click;
            if(delButton != null)
                delButton.Click += listViewDelButton_Click;
            if(allButton != null)
                allButton.Click += listViewAllButton_Click;
            m_ListViews.Add(new V_LIST(key, listview, addButton, delButton, allButton, editFunction));
        }
        protected void AssignControlToListElement(string key, TextBox textBox, int elmNo)
        {
            // The list view must already be registered under the same key, otherwise
            // KeyNotFoundException is thrown. The element number selects the model column this
            // text box edits. Its TextChanged only validates; the row is stored by the add button.
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
                throw new KeyNotFoundException("No such a Parameter key in ListView(" + key + ")");
            textBox.TextChanged += listViewTextChanged;
            vlist.m_Elm.Add(new V_LIST_ELM(elmNo, textBox));
        }
        protected void AssignControlToListElement(string key, ComboBox comboBox, int elmNo)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
                throw new KeyNotFoundException("No such a Parameter key in ListView(" + key + ")");
            comboBox.SelectedIndexChanged += listViewSelectedIndexChanged;
            vlist.m_Elm.Add(new V_LIST_ELM(elmNo, comboBox));
        }
        /// <summary>
        /// No handler is attached here. InitListViews later attaches listViewNumUpDownValueChanged
        /// and sets range, step and default from the model for this element.
        /// </summary>
        protected void AssignControlToListElement(string key, NumericUpDown numUpDown, int elmNo)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
                throw new KeyNotFoundException("No such a Parameter key in ListView(" + key + ")");
            vlist.m_Elm.Add(new V_LIST_ELM(elmNo, numUpDown));
        }

        /// <summary>
        /// Marks element elmNo as the check column. UpdateListViewPrivate then copies each record's
        /// checked flag to its row, and listView_ItemChecked writes user changes back as "True" or
        /// "False". Check-all and uncheck-all buttons are optional.
        /// </summary>
        protected void AssignCheckBoxControlToListElement(string key, int elmNo, Button checkall, Button uncheckall)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
                throw new KeyNotFoundException("No such a Parameter key in ListView(" + key + ")");
            vlist.m_V_CheckBox.m_CheckBoxElmNo = elmNo;
            vlist.m_ListView.ItemCheck += listView_ItemCheck;
            vlist.m_ListView.ItemChecked += listView_ItemChecked;
            if (checkall != null)
            {
                vlist.m_V_CheckBox.m_CheckAllButton = checkall;
                checkall.Click += buttonCheckAll_Click;
            }
            if (uncheckall != null)
            {
                vlist.m_V_CheckBox.m_UncheckAllButton = uncheckall;
                uncheckall.Click += buttonUncheckAll_Click;
            }
        }
        /// <summary>
        /// Disabling makes listView_ItemCheck cancel every check change on this list view. The flag
        /// is read per event, so it can be switched at run time.
        /// </summary>
        protected void EnableCheckBoxControlToListElement(string key, bool enable)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
                throw new KeyNotFoundException("No such a Parameter key in ListView(" + key + ")");
            vlist.m_V_CheckBox.m_EnableCheckBox = enable;
        }

        /// <summary>
        /// One V_ZGRAPH is kept per control, and each call adds a parameter key to it. Registering
        /// the same key twice adds a second entry, but later lookups by key find only the first.
        /// </summary>
        protected void AssignZedGraphControl(ZedGraphControl zedGraphCont, string paramkey)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
            {
                zgraph = new V_ZGRAPH(zedGraphCont);
                m_Zgraphs.Add(zgraph);
            }
            zgraph.m_ZgraphParams.Add(new V_ZGRAPH_PARAM(paramkey));
        }
        /// <summary>
        /// Stores limits and axis types for InitZedGraph and for clamping in UpdateZedGraphPrivate.
        /// The graph must have been registered by AssignZedGraphControl first.
        /// </summary>
        protected void SetGraphScale(ZedGraphControl zedGraphCont, double xscalemax, double xscalemin, double yscalemax, double yscalemin, AxisType xaxistype, AxisType yaxistype)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");
            zgraph.m_XScaleMax = xscalemax;
            zgraph.m_XScaleMin = xscalemin;
            zgraph.m_YScaleMax = yscalemax;
            zgraph.m_YScaleMin = yscalemin;
            zgraph.m_XAxisType = xaxistype;
            zgraph.m_YAxisType = yaxistype;
        }
        protected void SetGraphTitle(ZedGraphControl zedGraphCont, string gtitle, string xtitle, string ytitle)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");
            zgraph.m_GraphTitle = gtitle;
            zgraph.m_XAxisTitle = xtitle;
            zgraph.m_YAxisTitle = ytitle;
        }

        /// <summary>
        /// Creates one curve definition under the graph's parameter entry and returns its point
        /// list. The list object stays the same for the life of the item: UpdateZedGraphPrivate
        /// clears and refills it, and SetGraphLegend hands the same object to ZedGraph.
        /// </summary>
        protected PointPairList SetGraphData(ZedGraphControl zedGraphCont, string paramkey, int xIndex, int yIndex, string itemname, PointPairUpdateCondition condition = null)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");
            V_ZGRAPH_PARAM zgraphparam = zgraph.m_ZgraphParams.Find(zparam => zparam.m_ParamKey == paramkey);
            if (zgraphparam == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + paramkey + ")");

            PointPairList pointPairList = new PointPairList();
            V_ZGRAPH_ITEM zgraphItem = new V_ZGRAPH_ITEM(itemname, xIndex, yIndex, condition, pointPairList);
            
            zgraphparam.m_ZgraphItems.Add(zgraphItem);
            return pointPairList;
        }
        /// <summary>
        /// Finds the first item with this name across all parameters of the graph, adds a curve for
        /// its point list to the pane, and remembers it for ReaddGraphLegend. Calling this twice
        /// for one name adds a second curve and keeps only the newer one in the item.
        /// </summary>
        protected LineItem SetGraphLegend(ZedGraphControl zedGraphCont, string itemname, string legendname, Color datacolor, SymbolType type, double linewidth)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");

            foreach (V_ZGRAPH_PARAM zgraphparam in zgraph.m_ZgraphParams)
            {
                foreach (V_ZGRAPH_ITEM zgraphItem in zgraphparam.m_ZgraphItems)
                {
                    if (zgraphItem.m_ItemName == itemname)
                    {
                        LineItem lineitem = zgraph.m_GraphCont.GraphPane.AddCurve(
                            legendname,
                            zgraphItem.m_PointPairList,
                            datacolor,
                            type);
                        // The width arrives as double and is narrowed to the float ZedGraph uses.
                        lineitem.Line.Width = (float)linewidth;
                        zgraphItem.m_CurveItem = lineitem;
                        return lineitem;
                    }
                }
            }
            throw new KeyNotFoundException("No such a ZedGraph Control.(" + itemname + ")");
        }
        protected void ClearGraphLegend(ZedGraphControl zedGraphCont)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");

            // Only the pane's curve list is emptied. The V_ZGRAPH_ITEM entries keep their
            // CurveItem and point list, so ReaddGraphLegend can put chosen curves back in any
            // order.
            zgraph.m_GraphCont.GraphPane.CurveList.Clear();
        }
        /// <summary>
        /// Throws when the name is unknown or SetGraphLegend has not yet created the curve. It adds
        /// without looking at the pane, so re-adding a curve still present puts it in the list
        /// twice.
        /// </summary>
        protected void ReaddGraphLegend(ZedGraphControl zedGraphCont, string itemname)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");

            foreach (V_ZGRAPH_PARAM zgraphparam in zgraph.m_ZgraphParams)
            {
                foreach (V_ZGRAPH_ITEM zgraphItem in zgraphparam.m_ZgraphItems)
                {
                    if (zgraphItem.m_ItemName == itemname)
                    {
                        if (zgraphItem.m_CurveItem == null)
                            throw new KeyNotFoundException("No such a CurveItem Control.(" + itemname + ")");
                        zgraph.m_GraphCont.GraphPane.CurveList.Add(zgraphItem.m_CurveItem);
                        return;
                    }
                }
            }
            throw new KeyNotFoundException("No such a ZedGraph Control.(" + itemname + ")");
        }
        /// <summary>
        /// Unlike the other graph helpers, an unknown item name is ignored silently. The search
        /// stops at the first parameter holding the name, and Invalidate runs only when a curve
        /// exists.
        /// </summary>
        protected void SetGraphLegendVisible(ZedGraphControl zedGraphCont, string itemname, bool isVisible)
        {
            V_ZGRAPH zgraph = m_Zgraphs.Find(g => g.m_GraphCont == zedGraphCont);
            if (zgraph == null)
                throw new KeyNotFoundException("No such a ZedGraph Control.(" + zedGraphCont.ToString() + ")");

            foreach (V_ZGRAPH_PARAM zgraphparam in zgraph.m_ZgraphParams)
            {
                V_ZGRAPH_ITEM zgraphItem = zgraphparam.m_ZgraphItems.Find(zi => zi.m_ItemName == itemname);
                if (zgraphItem != null)
                {
                    CurveItem curveitem = zgraphItem.m_CurveItem;
                    if (curveitem != null)
                    {
                        curveitem.IsVisible = isVisible;
                        zgraph.m_GraphCont.Invalidate();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// キー名称にコントロールを割り当てる．
        /// キー名称と割り当てを行うコントロールの型は一致させること．
        /// </summary>
        /// <param name="key">キー名称</param>
        /// <param name="text">コントロールの名称</param>
        protected void AssignControlToParamKey(string key, TextBox text)
        {
            // textChanged validates the text and writes it to the model on every keystroke.
            m_TextBoxes.Add(new V_TEXT(key, text));

            // 編集後のイベントに処理を追加
            text.TextChanged += textChanged;
        }

        protected void AssignControlToParamKey(string key, NumericUpDown numupdown)
        {
            // The wrapper gets this controller so that its timer can call
            // numUpDownValueChanged(NumericUpDown, string) after the debounce delay.
            m_NumUpDowns.Add(new V_NUMUPDOWN(key, numupdown, this));

            // 編集後のイベントに処理を追加
            numupdown.ValueChanged += numUpDownValueChanged;
        }

        protected void AssignControlToParamKey(string key, ProgressBar prog)
        {
            // No event is attached; progress bars are display only.
            m_Progress.Add(new V_PROGRESS(key, prog));
        }

        /// <summary>
        /// Two-button form. The start button's enabled state comes from Meas.GetMeasEnable at
        /// registration, and the stop button starts disabled. Both use measureButton_Click, which
        /// tells them apart by the sender.
        /// </summary>
        protected void AssignControlToMeasure(string mtype, Button startButton, string startLabel, Button stopButton, string stopLabel, SpecialStateDelegate specialstate = null)
        {
            V_MEASURE vmeasure = new V_MEASURE(mtype, startButton, startLabel, stopButton, stopLabel, null, null, specialstate);
            m_Measures.Add(vmeasure);

            bool flag = Meas.GetMeasEnable(mtype);
            vmeasure.m_StartButton.Text = startLabel;
            vmeasure.m_StartButton.Enabled = flag;
            vmeasure.m_StartButton.Click += measureButton_Click;
            if (vmeasure.m_StopButton != null)
            {
                vmeasure.m_StopButton.Text = stopLabel;
                vmeasure.m_StopButton.Enabled = false;
                vmeasure.m_StopButton.Click += measureButton_Click;
            }
        }
        /// <summary>
        /// Adds an unlink button, which also starts disabled; _UpdateState enables it while idle
        /// with the link state linked.
        /// </summary>
        protected void AssignControlToMeasure(string mtype, Button startButton, string startLabel, Button stopButton, string stopLabel, Button unlinkButton, string unlinkLabel, SpecialStateDelegate specialstate = null)
        {
            V_MEASURE vmeasure = new V_MEASURE(mtype, startButton, startLabel, stopButton, stopLabel, unlinkButton, unlinkLabel, specialstate);
            m_Measures.Add(vmeasure);

            bool flag = Meas.GetMeasEnable(mtype);
            vmeasure.m_StartButton.Text = startLabel;
            vmeasure.m_StartButton.Enabled = flag;
            vmeasure.m_StartButton.Click += measureButton_Click;
            if (vmeasure.m_StopButton != null)
            {
                vmeasure.m_StopButton.Text = stopLabel;
                vmeasure.m_StopButton.Enabled = false;
                vmeasure.m_StopButton.Click += measureButton_Click;
            }
            if (vmeasure.m_UnlinkButton != null)
            {
                vmeasure.m_UnlinkButton.Text = unlinkLabel;
                vmeasure.m_UnlinkButton.Enabled = false;
                vmeasure.m_UnlinkButton.Click += measureButton_Click;
            }
        }
        /// <summary>
        /// Single-button form. Enabled is not touched here, so the button keeps its designer state
        /// until _UpdateState or measureButton_Click changes it.
        /// </summary>
        protected void AssignControlToMeasure(string mtype, Button startButton, string startLabel, string stopLabel, SpecialStateDelegate specialstate = null)
        {
            V_MEASURE vmeasure = new V_MEASURE(mtype, startButton, startLabel, stopLabel, null, specialstate);
            m_Measures.Add(vmeasure);

            vmeasure.m_StartButton.Text = startLabel;
            vmeasure.m_StartButton.Click += measureButton_Click;
        }
        /// <summary>
        /// Single-button form with an unlink label. While linked and idle, _UpdateState shows this
        /// label on the start button and measureButton_Click unlinks instead of starting.
        /// </summary>
        protected void AssignControlToMeasure(string mtype, Button startButton, string startLabel, string stopLabel, string unlinkLable, SpecialStateDelegate specialstate = null)
        {
            V_MEASURE vmeasure = new V_MEASURE(mtype, startButton, startLabel, stopLabel, unlinkLable, specialstate);
            m_Measures.Add(vmeasure);

            vmeasure.m_StartButton.Text = startLabel;
            vmeasure.m_StartButton.Click += measureButton_Click;
        }

        /// <summary>
        /// The control is enabled only while the measurement state is idle and, if a callback is
        /// given, it returns true.
        /// </summary>
        protected void SetStateCtrl(Control ctrl, SpecialStateDelegate specialstate = null)
        {
            m_StateCtrls.Add(new V_STATECTRL(ctrl, specialstate));
        }

        /// <summary>
        /// Like SetStateCtrl, but the link state must also be none or unlinked.
        /// </summary>
        protected void SetLinkCtrl(Control ctrl, SpecialStateDelegate specialstate = null)
        {
            m_LinkCtrls.Add(new V_STATECTRL(ctrl, specialstate));
        }


        /// <summary>
        /// Entry point for the first display. Model values are reset to defaults, each parameter is
        /// pushed to its controls in model order, and graph panes get their titles, scales and
        /// grids last. List graphs are filled before InitZedGraph runs, but the clamping already
        /// uses the stored scale, so SetGraphScale must come before Init.
        /// </summary>
        internal void Init()
        {
            m_Model.SetValueAsDefault();
            for (int i=0;i<m_Model.Size();i++)
            {
                InitializeViewPrivate(m_Model.GetParamKey(i));
            }
            InitZedGraph();
        }

        /// <summary>
        /// Chooses the controls by parameter type. STRING fills text boxes. ENUM shows the item
        /// text in text boxes if any are bound, otherwise it reloads the combo box items and
        /// selects the index. NUM sets up NumericUpDowns, and check boxes only when none is bound.
        /// LIST sets up the editors and refreshes the list view and graphs.
        /// </summary>
        private void InitializeViewPrivate(string key)
        {
            ParamBase param = m_Model.GetParam(key);
            if (param.GetParamType() == ParamBase.PType.STRING)
            {
                InitTextBoxes(key, param.ToString());
                // The string overload sets the value and the bool overload sets the enabled state;
                // both go through the marshalling wrappers.
                UpdateView(key, param.ToString());
                UpdateView(key, param.GetEnable());
            }
            if(param.GetParamType() == ParamBase.PType.ENUM)
            {
                ParamEnum pEnum = (ParamEnum)param;
                if (InitTextBoxes(key, pEnum.GetItemText()))
                {
                    UpdateView(key, pEnum.GetItemText());
                }
                else
                {
                    InitComboBoxes(key, pEnum.GetItems());
                    // For a combo box the value text is the item index; UpdateViewPrivate parses
                    // it and selects the item whose ItemIndex matches.
                    UpdateView(key, pEnum.ToString());
                }
                UpdateView(key, param.GetEnable());
            }
            if(param.GetParamType() == ParamBase.PType.NUM)
            {
                ParamNum pNum = (ParamNum)param;
                double max = pNum.GetMax();
                double min = pNum.GetMin();
                double def = pNum.GetDefault();
                double step = pNum.GetStep();
                int dec = pNum.GetDecimals();
                if (!InitNumUpDown(key, def, max, min, dec, step))
                    InitCheckBoxes(key, def == 0 ? false : true);
                UpdateView(key, param.ToString());
                UpdateView(key, param.GetEnable());
            }
            if(param.GetParamType() == ParamBase.PType.LIST)
            {
                InitListViews(key);
                UpdateListViewPrivate(key);
                UpdateZedGraphPrivate(key);
            }
        }

        /// <summary>
        /// Sets every text box bound to the key and reports whether at least one exists. The ENUM
        /// branch uses the result to choose between text display and combo box.
        /// </summary>
        private bool InitTextBoxes(string key, string def)
        {
            bool rtn = false;
            for (int i = 0; i < m_TextBoxes.Count(); i++)
            {
                if (key == m_TextBoxes[i].m_Key)
                {
                    m_TextBoxes[i].m_TextBox.Text = def;
                    rtn = true;
                }
            }
            return rtn;
        }
        /// <summary>
        /// Tells UpdateViewPrivate() whether an ENUM key is shown as text rather than through a
        /// combo box.
        /// </summary>
        private bool CheckTextBoxes(string key)
        {
            for (int i = 0; i < m_TextBoxes.Count(); i++)
            {
                if (key == m_TextBoxes[i].m_Key)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Public, marshalled way to reload the item list of the combo boxes bound to a key; it
        /// follows the same pattern as RequestInvoke.
        /// </summary>
        public void InitComboBoxes(string key, List<ParamEnum.ITEM> items)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if(!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new InitComboBoxesDelegate(_InitComboBoxes), key, items);
            }
            else
            {
                _InitComboBoxes(key, items);
            }
            Conts.ReleaseInvokation();
        }

        /// <summary>
        /// Items are replaced in every combo box bound to the key. Hidden items are skipped, so a
        /// combo position and ItemIndex can differ, which is why selection always goes by
        /// ItemIndex.
        /// </summary>
        protected void _InitComboBoxes(string key, List<ParamEnum.ITEM> items)
        {
            for (int i = 0; i < m_ComboBoxes.Count; i++)
            {
                if (key == m_ComboBoxes[i].m_Key)
                {
                    m_ComboBoxes[i].m_ComboBox.Items.Clear();
                    for (int j = 0; j < items.Count; j++)
                    {
                        ParamEnum.ITEM item = items[j];
                        if (item.IsVisible)
                            m_ComboBoxes[i].m_ComboBox.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// The value handler is detached during setup, so filling range and default does not start
        /// the debounce timer and write the default back. A default outside min..max makes the
        /// Value setter throw ArgumentOutOfRangeException.
        /// </summary>
        private bool InitNumUpDown(string key, double def, double max, double min, int dec, double step)
        {
            bool rtn = false;
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.ValueChanged -= numUpDownValueChanged;
                    m_NumUpDowns[i].m_NumUpDown.DecimalPlaces = dec;
                    m_NumUpDowns[i].m_NumUpDown.Increment = (decimal)step;
                    m_NumUpDowns[i].m_NumUpDown.Maximum = (decimal)max;
                    m_NumUpDowns[i].m_NumUpDown.Minimum = (decimal)min;
                    m_NumUpDowns[i].m_NumUpDown.Value = (decimal)def;
                    m_NumUpDowns[i].m_NumUpDown.ValueChanged += numUpDownValueChanged;
                    rtn = true;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Unlike InitTextBoxes, this stops at the first check box with the key, so only that one
        /// gets the default.
        /// </summary>
        private bool InitCheckBoxes(string key, bool def)
        {
            for (int i = 0; i < m_CheckBoxes.Count; i++)
            {
                if (key == m_CheckBoxes[i].m_Key)
                {
                    m_CheckBoxes[i].m_CheckBox.Checked = def;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Elements holding just a NumericUpDown get range, step, decimals and default from the
        /// model's per-element values; text boxes and combo boxes are left as they are. The
        /// selection handler attached at the end loads a selected record into these editors.
        /// </summary>
        private bool InitListViews(string key)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
            {
                return false;
            }
            if (vlist.m_Elm == null)
                return false;
            for(int i=0;i<vlist.m_Elm.Count;i++)
            {
                V_LIST_ELM vlistelm = vlist.m_Elm[i];
                if(vlistelm.m_TextBox == null && vlistelm.m_ComboBox == null && vlistelm.m_NumUpDown != null)
                {
                    double max = m_Model.GetListMax(key, vlistelm.m_ElmNo);
                    double min = m_Model.GetListMin(key, vlistelm.m_ElmNo);
                    double def = m_Model.GetListDefault(key, vlistelm.m_ElmNo);
                    int dec = m_Model.GetListDecimals(key, vlistelm.m_ElmNo);
                    double step = m_Model.GetListStep(key, vlistelm.m_ElmNo);

                    vlistelm.m_NumUpDown.DecimalPlaces = dec;
                    vlistelm.m_NumUpDown.Increment = (decimal)step;
                    vlistelm.m_NumUpDown.Maximum = (decimal)max;
                    vlistelm.m_NumUpDown.Minimum = (decimal)min;
                    vlistelm.m_NumUpDown.Value = (decimal)def;
                    vlistelm.m_NumUpDown.ValueChanged += listViewNumUpDownValueChanged;
                }
            }
            vlist.m_ListView.ItemSelectionChanged += listView_ItemSelectionChanged;
            return true;
        }

        /// <summary>
        /// Updates the list view in place from the model's display list instead of clearing it, so
        /// rows and unchanged cells are kept. It returns false when the list, the model entry or
        /// the display data is missing. Surplus rows are removed, existing rows get changed cells
        /// rewritten, and missing rows are appended.
        /// </summary>
        private bool UpdateListViewPrivate(string key)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
            {
                return false;
            }

            ParamList model = m_Model.GetParamList(vlist.m_Key);
            if (model == null)
                return false;
            DisplayList disp = model.GetDisplayList();

            if (disp == null || disp.m_Records == null || disp.m_Elm == null)
                return false;

            //Replacement of item content.
            for (int j = vlist.m_ListView.Items.Count - 1; j >= disp.m_Records.Length; j--)
            {
                // The loop counts down so the remaining indices stay valid while rows go; for
                // example, 7 rows and 5 records remove index 6, then 5.
                vlist.m_ListView.Items.RemoveAt(j);
            }
            for (int j = 0; j < disp.m_Records.Length; j++)
            {
                ListViewItem item;
                DisplayList.DisplayRecord records = disp.m_Records[j];
                if (j < vlist.m_ListView.Items.Count)
                {
                    //List is not increased, only repracement is done
                    item = vlist.m_ListView.Items[j];
                    //Subitem for count(Number of Table header = disp.m_columns.Count)
                    for (int i = 0; i < item.SubItems.Count && i < disp.m_Elm.Length; i++)
                    {
                        string itemcontet = disp.getFormatedItem(i, j);
                        // Only changed text is written, so unchanged cells are not touched.
                        if (item.SubItems[i].Text != itemcontet)
                            item.SubItems[i].Text = itemcontet;
                    }
                    // Sub-items are appended while Count - 1 is below the element count. Each new
                    // cell is filled from getFormatedItem at column Count - 1, taken before the
                    // add.
                    while (item.SubItems.Count - 1 < disp.m_Elm.Length)
                    {
                        string itemcontet = disp.getFormatedItem(item.SubItems.Count - 1, j);
                        item.SubItems.Add(itemcontet);
                    }
                }
                else
                {
                    //If the line list does not exist, it adds it anew. Table header number makes an addition at the time of the number in list
                    List<string> itemList = new List<string>(records.m_Items.Length);
                    for (int i = 0; i < disp.m_Elm.Length; i++)
                    {
                        itemList.Add(disp.getFormatedItem(i, j));
                    }
                    // A new row gets one cell per element, each formatted by getFormatedItem.
                    item = new ListViewItem(itemList.ToArray());
                    vlist.m_ListView.Items.Add(item);
                }
                if (item.ForeColor != records.ForeColor) item.ForeColor = records.ForeColor;
                if (item.BackColor != records.BackColor) item.BackColor = records.BackColor;
                // m_AutoScrollIndex picks the one record the view scrolls to; a value matching no
                // record scrolls nothing.
                if (j == disp.m_AutoScrollIndex)
                {
                    item.EnsureVisible();
                }
                if (vlist.m_ListView.CheckBoxes)
                {
                    // Tag carries the master index used by the check, delete and check-all
                    // handlers. Records with a negative master index get null and are skipped by
                    // them.
                    if (records.m_MasterIndex >= 0)
                    {
                        item.Tag = records.m_MasterIndex;
                    }
                    else
                    {
                        item.Tag = null;
                    }
                    if (vlist.m_V_CheckBox.m_CheckBoxElmNo >= 0)
                    {
                        // Setting Checked raises ItemChecked, but listView_ItemChecked writes to
                        // the model only when the text differs, so syncing from the model does not
                        // write the same value back.
                        if (item.Checked != records.m_Checked)
                        {
                            item.Checked = records.m_Checked;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the stored titles, scales, axis types and grid styles to every registered pane
        /// and turns on major and minor grids. AxisChange then recalculates the axes before
        /// Invalidate repaints. Always returns true.
        /// </summary>
        private bool InitZedGraph()
        {
            foreach (V_ZGRAPH zgraph in m_Zgraphs)
            {
                GraphPane gpane = zgraph.m_GraphCont.GraphPane;
                gpane.Title.Text = zgraph.m_GraphTitle;
                gpane.XAxis.Title.Text = zgraph.m_XAxisTitle;
                gpane.YAxis.Title.Text = zgraph.m_YAxisTitle;
                gpane.XAxis.Scale.Min = zgraph.m_XScaleMin;
                gpane.XAxis.Scale.Max = zgraph.m_XScaleMax;
                gpane.YAxis.Scale.Min = zgraph.m_YScaleMin;
                gpane.YAxis.Scale.Max = zgraph.m_YScaleMax;
                gpane.XAxis.Type = zgraph.m_XAxisType;
                gpane.YAxis.Type = zgraph.m_YAxisType;
                gpane.XAxis.MajorGrid.IsVisible = true;
                gpane.YAxis.MajorGrid.IsVisible = true;
                gpane.XAxis.MinorGrid.IsVisible = true;
                gpane.YAxis.MinorGrid.IsVisible = true;
                gpane.XAxis.MajorGrid.DashOff = (float)zgraph.m_XAxisMajorGridDash;
                gpane.YAxis.MajorGrid.DashOff = (float)zgraph.m_YAxisMajorGridDash;
                gpane.XAxis.MinorGrid.DashOff = (float)zgraph.m_XAxisMinorGridDash;
                gpane.YAxis.MinorGrid.DashOff = (float)zgraph.m_YAxisMinorGridDash;
                gpane.XAxis.MajorGrid.Color = zgraph.m_XAxisMajorGridColor;
                gpane.YAxis.MajorGrid.Color = zgraph.m_YAxisMajorGridColor;
                gpane.XAxis.MinorGrid.Color = zgraph.m_XAxisMinorGridColor;
                gpane.YAxis.MinorGrid.Color = zgraph.m_YAxisMinorGridColor;
                gpane.AxisChange();
                zgraph.m_GraphCont.Invalidate();
            }
            return true;
        }

        /// <summary>
        /// Refills every curve drawn from this list parameter. The list items are read from the
        /// model once and shared by all graphs. Returns true only if at least one graph shows the
        /// key.
        /// </summary>
        private bool UpdateZedGraphPrivate(string paramkey)
        {
            D_GraphData graphData = null;
            foreach (V_ZGRAPH zgraph in m_Zgraphs)
            {
                V_ZGRAPH_PARAM zgraphparam = zgraph.m_ZgraphParams.Find(zparam => zparam.m_ParamKey == paramkey);
                if (zgraphparam != null)
                {
                    if (graphData == null)
                    {
                        graphData = new D_GraphData(m_Model.GetListItems(paramkey));
                    }
                    foreach (V_ZGRAPH_ITEM zgraphItem in zgraphparam.m_ZgraphItems)
                    {
                        PointPairList pointPairList = zgraphItem.m_PointPairList;
                        // The same PointPairList is reused, so a curve created by SetGraphLegend
                        // shows the new points without being added again.
                        pointPairList.Clear();
                        for (int i = 0; i < graphData.m_Count; i++)
                        {
                            if ((zgraphItem.m_Condition == null) ||
                                (zgraphItem.m_Condition(graphData, i) == true))
                            {
                                double xval;
                                double yval;
                                // Records whose X or Y text is not a number, such as an empty
                                // cell, are skipped.
                                if (double.TryParse(graphData.GetData(zgraphItem.m_Xindex, i), out xval) &&
                                    double.TryParse(graphData.GetData(zgraphItem.m_Yindex, i), out yval))
                                {
                                    // Values are clamped to the stored scale: with X limits 0 to
                                    // 100, x = 150 is drawn at 100 and x = -5 at 0.
                                    xval = (xval < zgraph.m_XScaleMin ? zgraph.m_XScaleMin : xval);
                                    xval = (xval > zgraph.m_XScaleMax ? zgraph.m_XScaleMax : xval);
                                    yval = (yval < zgraph.m_YScaleMin ? zgraph.m_YScaleMin : yval);
                                    yval = (yval > zgraph.m_YScaleMax ? zgraph.m_YScaleMax : yval);
                                    pointPairList.Add(xval, yval);
                                }
                            }
                        }
                    }
                    zgraph.m_GraphCont.Invalidate();
                }
            }
            return (graphData != null);
        }
        #endregion


        #region ---- 画面更新メソッド ----

        /// <summary>
        /// Runs a delegate on the main view's thread. If Conts.RequestInvokation returns false,
        /// nothing runs. From another thread the call goes through Control.Invoke, which waits
        /// until the UI thread has run it, and is skipped while the plug-in is stopping; on the UI
        /// thread it runs directly. ReleaseInvokation follows in both paths.
        /// </summary>
        protected void RequestInvoke(RequestInvokeDelegate requestDelegate)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(requestDelegate);
            }
            else
            {
                requestDelegate();
            }
            Conts.ReleaseInvokation();
        }

        /// <summary>
        /// 画面(文字列付き)を更新する．
        /// </summary>
        /// <param name="key">キー名称</param>
        /// <param name="txt">更新する文字列</param>
        public void UpdateView(string key, string txt)
        {
            // Same marshalling as RequestInvoke, here for writing a value text to the controls of
            // a key; worker threads can call it.
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateViewTxtDelegate(UpdateViewPrivate), key, txt);
            }
            else
            {
                UpdateViewPrivate(key, txt);
            }
            Conts.ReleaseInvokation();
        }
        /// <summary>
        /// Writes the text into the first control type that has the key, in the order text box,
        /// combo box, NumericUpDown, check box, progress bar; every control of that type is
        /// updated. Handlers are detached while setting, so the value is not written back to the
        /// model. A combo box, check box or progress bar needs integer text and a NumericUpDown
        /// numeric text, else Parse throws.
        /// </summary>
        public void UpdateViewPrivate(string key, string txt)
        {
            //参照したmodelに対してViewの更新を行う。
            bool found = false;
            for (int i = 0; i < m_TextBoxes.Count; i++)
            {
                if (key == m_TextBoxes[i].m_Key)
                {
                    m_TextBoxes[i].m_TextBox.TextChanged -= textChanged;
                    m_TextBoxes[i].m_TextBox.Text = txt;
                    m_TextBoxes[i].m_TextBox.TextChanged += textChanged;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_ComboBoxes.Count; i++)
            {
                if (key == m_ComboBoxes[i].m_Key)
                {
                    m_ComboBoxes[i].m_ComboBox.SelectedIndexChanged -= selectedIndexChanged;
                    // The text is the enumeration's ItemIndex, not the combo position. "3" selects
                    // the item whose ItemIndex is 3 even if hidden items put it at position 1.
                    // With no match, the selection stays as it was.
                    int idx = int.Parse(txt);
                    foreach (object item in m_ComboBoxes[i].m_ComboBox.Items)
                    {
                        ParamEnum.ITEM enum_item = (ParamEnum.ITEM)item;
                        if (idx == enum_item.ItemIndex)
                        {
                            m_ComboBoxes[i].m_ComboBox.SelectedItem = enum_item;
                        }
                    }
                    m_ComboBoxes[i].m_ComboBox.SelectedIndexChanged += selectedIndexChanged;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.ValueChanged -= numUpDownValueChanged;
                    // The text is parsed as double and then converted to decimal, so "1.25"
                    // becomes 1.25m. The control's range still applies, and a value outside it
                    // throws.
                    m_NumUpDowns[i].m_NumUpDown.Value = (decimal)double.Parse(txt);
                    m_NumUpDowns[i].m_NumUpDown.ValueChanged += numUpDownValueChanged;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_CheckBoxes.Count; i++)
            {
                if (key == m_CheckBoxes[i].m_Key)
                {
                    m_CheckBoxes[i].m_CheckBox.CheckedChanged -= checkedChanged;
                    // Any non-zero integer checks the box, "2" as well as "1".
                    m_CheckBoxes[i].m_CheckBox.Checked = (int.Parse(txt) == 0 ? false : true);
                    m_CheckBoxes[i].m_CheckBox.CheckedChanged += checkedChanged;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_Progress.Count; i++)
            {
                if (key == m_Progress[i].m_Key)
                {
                    // No handler needs detaching here; the value must lie within the bar's Minimum
                    // and Maximum or the setter throws.
                    m_Progress[i].m_Progress.Value = int.Parse(txt);
                    found = true;
                }
            }
        }

        /// <summary>
        /// 画面(true/false)を更新する．
        /// </summary>
        /// <param name="key">キー名称</param>
        /// <param name="enbl">更新する真偽値</param>
        public void UpdateView(string key, bool enbl)
        {
            // Marshalled enable or disable of the controls bound to a key, with the same search
            // order and first-type rule as the text overload.
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateViewEnableDelegate(UpdateViewPrivate), key, enbl);
            }
            else
            {
                UpdateViewPrivate(key, enbl);
            }
            Conts.ReleaseInvokation();
        }
        public void UpdateViewPrivate(string key, bool enbl)
        {
            //参照したmodelに対してViewの更新を行う。
            bool found = false;
            for (int i = 0; i < m_TextBoxes.Count; i++)
            {
                if (key == m_TextBoxes[i].m_Key)
                {
                    m_TextBoxes[i].m_TextBox.Enabled = enbl;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_ComboBoxes.Count; i++)
            {
                if (key == m_ComboBoxes[i].m_Key)
                {
                    m_ComboBoxes[i].m_ComboBox.Enabled = enbl;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.Enabled = enbl;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_CheckBoxes.Count; i++)
            {
                if (key == m_CheckBoxes[i].m_Key)
                {
                    m_CheckBoxes[i].m_CheckBox.Enabled = enbl;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_Progress.Count; i++)
            {
                if (key == m_Progress[i].m_Key)
                {
                    m_Progress[i].m_Progress.Enabled = enbl;
                    found = true;
                }
            }
        }

        /// <summary>
        /// 画面(テキスト背景色)を更新する．
        /// </summary>
        /// <param name="key">キー名称</param>
        /// <param name="enbl">更新する色</param>
        public void UpdateView(string key, Color color)
        {
            // Marshalled back-colour change, with the same search order and first-type rule.
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateViewColorDelegate(UpdateViewPrivate), key, color);
            }
            else
            {
                UpdateViewPrivate(key, color);
            }
            Conts.ReleaseInvokation();
        }
        public void UpdateViewPrivate(string key, Color color)
        {
            //参照したmodelに対してViewの更新を行う。
            bool found = false;
            for (int i = 0; i < m_TextBoxes.Count; i++)
            {
                if (key == m_TextBoxes[i].m_Key)
                {
                    m_TextBoxes[i].m_TextBox.BackColor = color;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_ComboBoxes.Count; i++)
            {
                if (key == m_ComboBoxes[i].m_Key)
                {
                    m_ComboBoxes[i].m_ComboBox.BackColor = color;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.BackColor = color;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_CheckBoxes.Count; i++)
            {
                if (key == m_CheckBoxes[i].m_Key)
                {
                    m_CheckBoxes[i].m_CheckBox.BackColor = color;
                    found = true;
                }
            }
            if (found) return;
            for (int i = 0; i < m_Progress.Count; i++)
            {
                if (key == m_Progress[i].m_Key)
                {
                    m_Progress[i].m_Progress.BackColor = color;
                    found = true;
                }
            }
        }

        /// <summary>
        /// These four set range, decimals and step of every NumericUpDown bound to the key without
        /// marshalling, so callers must already be on the UI thread. The value handler stays
        /// attached during these changes.
        /// </summary>
        internal void UpdateNumUpDown_Max(string key, double max)
        {
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.Maximum = (decimal)max;
                }
            }
        }
        internal void UpdateNumUpDown_Min(string key, double min)
        {
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.Minimum = (decimal)min;
                }
            }
        }
        internal void UpdateNumUpDown_Decimals(string key, int decimals)
        {
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.DecimalPlaces = decimals;
                }
            }
        }
        internal void UpdateNumUpDown_Step(string key, double step)
        {
            for (int i = 0; i < m_NumUpDowns.Count; i++)
            {
                if (key == m_NumUpDowns[i].m_Key)
                {
                    m_NumUpDowns[i].m_NumUpDown.Increment = (decimal)step;
                }
            }
        }

        /// <summary>
        /// Resets every NumericUpDown editor of a list parameter to its element default. The
        /// handler stays attached, so listViewNumUpDownValueChanged validates and colours the
        /// control when the value changes.
        /// </summary>
        internal void InitNumUpDownForParamList(string key)
        {
            V_LIST vlist = m_ListViews.Find(l => (l.m_Key == key));
            if (vlist == null)
            {
                return;
            }
            if (vlist.m_Elm == null)
                return;
            for (int i = 0; i < vlist.m_Elm.Count; i++)
            {
                V_LIST_ELM vlistelm = vlist.m_Elm[i];
                if (vlistelm.m_NumUpDown != null)
                {
                    double def = m_Model.GetListDefault(key, vlistelm.m_ElmNo);

                    vlistelm.m_NumUpDown.Value = (decimal)def;
                }
            }
        }

        
        /// <summary>
        /// Marshalled re-initialisation of one key. It reruns the full per-type setup of
        /// InitializeViewPrivate, including range and item reloads.
        /// </summary>
        public void InitializeView(string key)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new InitializeViewDelegate(InitializeViewPrivate), key);
            }
            else
            {
                InitializeViewPrivate(key);
            }
            Conts.ReleaseInvokation();
        }

        /// <summary>
        /// 画面を更新する．
        /// </summary>
        public void UpdateView()
        {
            // Marshalled refresh of every parameter from the model.
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateViewDelegate(UpdateViewPrivate));
            }
            else
            {
                UpdateViewPrivate();
            }
            Conts.ReleaseInvokation();
        }
        /// <summary>
        /// ENUM parameters shown in text boxes get their item text, and LIST parameters refresh
        /// list view and graphs directly. All others go through UpdateView with the model's text,
        /// which for an ENUM bound to a combo box is the index string.
        /// </summary>
        private void UpdateViewPrivate()
        {
            for (int i = 0; i < m_Model.Size(); i++)
            {
                if (m_Model.GetParamType(i) == ParamBase.PType.ENUM && CheckTextBoxes(m_Model.GetParamKey(i)))
                {
                    UpdateView(m_Model.GetParamKey(i), m_Model.GetEnumText(i));
                }
                else if (m_Model.GetParamType(i) == ParamBase.PType.LIST)
                {
                    Models.GetParamList(m_Model.GetModelName(), m_Model.GetParamKey(i));
                    UpdateListViewPrivate(m_Model.GetParamKey(i));
                    UpdateZedGraphPrivate(m_Model.GetParamKey(i));
                }
                else
                {
                    UpdateView(m_Model.GetParamKey(i), m_Model.ToString(i));
                }
            }
        }

        /// <summary>
        /// Hands user input to the model and returns its message; an empty string means accepted. A
        /// RemoteElementException asks for the plug-in to stop and also returns an empty string, so
        /// callers treat that case like an accepted value.
        /// </summary>
        internal string UpdateModel(string key, string str)
        {
            try
            {
                return m_Model.SetText(key, str);
            }
            catch(RemoteElementException)
            {
                Models.RequestStopPlugIn();
            }
            return "";
        }

        /// <summary>
        /// Marshalled list view refresh. The bool from UpdateListViewPrivate comes back through
        /// Invoke and is not used.
        /// </summary>
        public void UpdateListView(string key)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateListViewDelegate(UpdateListViewPrivate), key);
            }
            else
            {
                UpdateListViewPrivate(key);
            }
            Conts.ReleaseInvokation();
        }

        /// <summary>
        /// Reuses UpdateListViewDelegate because UpdateZedGraphPrivate has the same string-to-bool
        /// signature.
        /// </summary>
        public void UpdateZedGraph(string key)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateListViewDelegate(UpdateZedGraphPrivate), key);
            }
            else
            {
                UpdateZedGraphPrivate(key);
            }
            Conts.ReleaseInvokation();
        }


        
        /// <summary>
        /// Marshalled state report; the same state, link state and other states are applied to the
        /// buttons of every measurement type.
        /// </summary>
        internal void UpdateState(string mtype, Meas.State state, Meas.LState lstate, Meas.JState jstate, Meas.BState bstate)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateStateDelegate(_UpdateState), mtype, state, lstate, jstate, bstate);
            }
            else
            {
                _UpdateState(mtype, state, lstate, jstate, bstate);
            }
            Conts.ReleaseInvokation();

        }

        /// <summary>
        /// Sets texts and enabled states of all measure buttons from one state report. enableflag
        /// combines Meas.GetMeasEnable for each type with the optional callback. The reported
        /// type's buttons show stop while running and start or unlink while idle. Other types'
        /// buttons are disabled while running and match the idle rules otherwise. Then state and
        /// link controls follow.
        /// </summary>
        private void _UpdateState(string mtype, Meas.State state, Meas.LState lstate, Meas.JState jstate, Meas.BState bstate)
        {
            foreach (V_MEASURE vmeasure in m_Measures)
            {
                //ボタンの無効は，plugingIfで通知する。
                bool enableflag = Meas.GetMeasEnable(vmeasure.m_MType);
                if (vmeasure.m_SpecialState != null)
                {
                    enableflag &= vmeasure.m_SpecialState();
                }
                // When the start button is disabled, pending window messages are processed and the
                // button is repainted before it is changed.
                if (!vmeasure.m_StartButton.Enabled)
                {
                    Application.DoEvents();
                    vmeasure.m_StartButton.Refresh();
                }
                if (vmeasure.m_MType == mtype)
                {
                    // Running: a single button becomes a stop button by text, while a separate
                    // stop button takes over and the start button is disabled.
                    if (state != Meas.State.S_Idle)
                    {
                        if (vmeasure.m_UnlinkLabel == null)
                        {
                            if (vmeasure.m_StopButton == null)
                            {
                                vmeasure.m_StartButton.Text = vmeasure.m_StopLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                            }
                            else
                            {
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_StopButton.Enabled = enableflag;
                            }
                        }
                        else
                        {
                            // With an unlink label the same layouts apply while running, and any
                            // unlink button is disabled.
                            if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton == null))
                            {
                                vmeasure.m_StartButton.Text = vmeasure.m_StopLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                            }
                            else if ((vmeasure.m_StopButton != null) && (vmeasure.m_UnlinkButton == null))
                            {
                                //stopのみの時
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_StopButton.Enabled = enableflag;
                            }
                            else if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton != null))
                            {
                                //unlinkのみの時
                                vmeasure.m_StartButton.Text = vmeasure.m_StopLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                                vmeasure.m_UnlinkButton.Enabled = false;
                            }
                            else
                            {
                                //unlinkとstopがあるとき
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_StopButton.Enabled = enableflag;
                                vmeasure.m_UnlinkButton.Enabled = false;
                            }

                        }
                    }
                    else
                    {
                        // Idle without an unlink label: the start button shows the start label,
                        // and any stop button is disabled.
                        if (vmeasure.m_UnlinkLabel == null)
                        {
                            if (vmeasure.m_StopButton == null)
                            {
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                            }
                            else
                            {
                                vmeasure.m_StartButton.Enabled = enableflag;
                                vmeasure.m_StopButton.Enabled = false;
                            }
                        }
                        else
                        {
                            // Idle with an unlink label: when linked, a start button without its
                            // own unlink button shows the unlink label. With a separate unlink
                            // button, linked enables unlink and disables start, and unlinked does
                            // the reverse.
                            if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton == null))
                            {
                                vmeasure.m_StartButton.Text = (lstate == Meas.LState.L_Linked) ? vmeasure.m_UnlinkLabel : vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                            }
                            else if ((vmeasure.m_StopButton != null) && (vmeasure.m_UnlinkButton == null))
                            {
                                //stopのみの時
                                vmeasure.m_StartButton.Text = (lstate == Meas.LState.L_Linked) ? vmeasure.m_UnlinkLabel : vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                                vmeasure.m_StopButton.Enabled = false;
                            }
                            else if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton != null))
                            {
                                //unlinkのみの時
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = (lstate == Meas.LState.L_Linked) ? false : enableflag;
                                vmeasure.m_UnlinkButton.Enabled = (lstate == Meas.LState.L_Linked) ? enableflag : false; ;
                            }
                            else
                            {
                                //unlinkとstopがあるとき
                                vmeasure.m_StartButton.Enabled = (lstate == Meas.LState.L_Linked) ? false : enableflag;
                                vmeasure.m_StopButton.Enabled = false;
                                vmeasure.m_UnlinkButton.Enabled = (lstate == Meas.LState.L_Linked) ? enableflag : false; ;
                            }
                        }
                    }
                }
                else
                {
                    // Another type is running, so every button of this set is disabled. Texts are
                    // set to start or unlink labels so none of them reads as a stop button.
                    if (state != Meas.State.S_Idle)
                    {
                        if (vmeasure.m_UnlinkLabel == null)
                        {
                            if (vmeasure.m_StopButton == null)
                            {
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = false;

                            }
                            else
                            {
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_StopButton.Enabled = false;
                            }
                        }
                        else
                        {
                            if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton == null))
                            {
                                vmeasure.m_StartButton.Text = (lstate == Meas.LState.L_Linked) ? vmeasure.m_UnlinkLabel : vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = false;
                            }
                            else if ((vmeasure.m_StopButton != null) && (vmeasure.m_UnlinkButton == null))
                            {
                                //stopのみの時
                                vmeasure.m_StartButton.Text = (lstate == Meas.LState.L_Linked) ? vmeasure.m_UnlinkLabel : vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_StopButton.Enabled = false;
                            }
                            else if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton != null))
                            {
                                //unlinkのみの時
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_UnlinkButton.Enabled = false;
                            }
                            else
                            {
                                //unlinkとstopがあるとき
                                vmeasure.m_StartButton.Enabled = false;
                                vmeasure.m_StopButton.Enabled = false;
                                vmeasure.m_UnlinkButton.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        // Idle while another type was reported: the outcome matches the idle
                        // branch of the reported type.
                        if (vmeasure.m_UnlinkLabel == null)
                        {
                            if (vmeasure.m_StopButton == null)
                            {
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                            }
                            else
                            {
                                vmeasure.m_StartButton.Enabled = enableflag;
                                vmeasure.m_StopButton.Enabled = false;
                            }
                        }
                        else
                        {
                            if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton == null))
                            {
                                vmeasure.m_StartButton.Text = (lstate == Meas.LState.L_Linked) ? vmeasure.m_UnlinkLabel : vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                            }
                            else if ((vmeasure.m_StopButton != null) && (vmeasure.m_UnlinkButton == null))
                            {
                                //stopのみの時
                                vmeasure.m_StartButton.Text = (lstate == Meas.LState.L_Linked) ? vmeasure.m_UnlinkLabel : vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = enableflag;
                                vmeasure.m_StopButton.Enabled = false;
                            }
                            else if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton != null))
                            {
                                //unlinkのみの時
                                vmeasure.m_StartButton.Text = vmeasure.m_StartLabel;
                                vmeasure.m_StartButton.Enabled = (lstate == Meas.LState.L_Linked) ? false : enableflag;
                                vmeasure.m_UnlinkButton.Enabled = (lstate == Meas.LState.L_Linked) ? enableflag : false; ;
                            }
                            else
                            {
                                //unlinkとstopがあるとき
                                vmeasure.m_StartButton.Enabled = (lstate == Meas.LState.L_Linked) ? false : enableflag;
                                vmeasure.m_StopButton.Enabled = false;
                                vmeasure.m_UnlinkButton.Enabled = (lstate == Meas.LState.L_Linked) ? enableflag : false; ;
                            }
                        }
                    }
                }
            }
            // sstate is true only for S_Idle, and unlinked accepts both L_None and L_Unlinked.
            bool sstate = (state == Meas.State.S_Idle);
            bool unlinked = (lstate == Meas.LState.L_None || lstate == Meas.LState.L_Unlinked);
            // During J_CustomProcessing the state and link controls keep their current state; only
            // the measure buttons above have been updated.
            if (Meas.GetJtolkState() == Meas.JState.J_CustomProcessing)
                return;
            foreach (V_STATECTRL ctrl in m_StateCtrls)
            {
                if (ctrl.m_SpecialState != null)
                {
                    // The callback runs only when idle, because && short-circuits.
                    ctrl.m_Ctrl.Enabled = sstate && ctrl.m_SpecialState();
                }
                else
                {
                    ctrl.m_Ctrl.Enabled = sstate;
                }
            }
            foreach (V_STATECTRL ctrl in m_LinkCtrls)
            {
                if (ctrl.m_SpecialState != null)
                {
                    ctrl.m_Ctrl.Enabled = sstate && unlinked && ctrl.m_SpecialState();
                }
                else
                {
                    ctrl.m_Ctrl.Enabled = sstate && unlinked;
                }
            }
        }

        

        /// <summary>
        /// Override hook; the base implementation ignores the flag.
        /// </summary>
        public virtual void UpdateConnect(bool connect)
        {
        }
        #endregion


        #region ---- 動作モード更新要求メソッド ----
        /// <summary>
        /// Marshals the AfterLoadSettingFile hook to the UI thread, passing the reason for the
        /// update.
        /// </summary>
        internal void UpdateAllParams(UPDATE_ALLPARAMS_EVENT upEvent)
        {
            if (!Conts.RequestInvokation())
                return;
            if (Conts.GetMainView().InvokeRequired)
            {
                if (!Models.GetStoppingPlugIn())
                    Conts.GetMainView().Invoke(new UpdateAllParamsDelegate(AfterLoadSettingFile), upEvent);
            }
            else
            {
                AfterLoadSettingFile(upEvent);
            }
            Conts.ReleaseInvokation();
        }
        /// <summary>
        /// Override to react after initialisation or after a settings file load; UpdateAllParams
        /// calls it on the UI thread, and the base does nothing.
        /// </summary>
        public virtual void AfterLoadSettingFile(UPDATE_ALLPARAMS_EVENT upEvent)
        {
        }
        #endregion


        #region ---- ボタン等に割り当てたイベントの処理を記述するメソッド ----

        protected void measButton_EnabledChanged(object sender, EventArgs e)
        {
            Button button = (Button)sender;
        }

        protected void oneshotButton_EnabledChanged(object sender, EventArgs e)
        {
            Button button = (Button)sender;
        }

        /// <summary>
        /// Writes the text to the model on every change. On an empty message, STRING parameters
        /// take their background colour from the model and others reset to Color.Empty. A non-empty
        /// message leaves the colour as it was. The message becomes the tooltip either way, so an
        /// accepted value clears an earlier warning.
        /// </summary>
        private void textChanged(object sender, EventArgs e)
        {
            TextBox tBox = (TextBox)sender;
            for (int i = 0; i < m_TextBoxes.Count; i++)
            {
                if (m_TextBoxes[i].m_TextBox == tBox)
                {
                    string stayMSG = UpdateModel(m_TextBoxes[i].m_Key, tBox.Text);
                    if (stayMSG == "")
                    {
                        Color bc = Color.Empty;
                        ParamBase param = m_Model.GetParam(m_TextBoxes[i].m_Key);
                        if (param.GetParamType() == ParamBase.PType.STRING)
                        {
                            bc = m_Model.GetBackgroundColor(m_TextBoxes[i].m_Key);
                        }
                        tBox.BackColor = bc;
                    }
                    if (m_ToolTip != null)
                        m_ToolTip.SetToolTip(tBox, stayMSG);
                }
            }
        }


        /// <summary>
        /// Sends the chosen item's ItemIndex as text; ItemIndex 3 becomes "3" with format F0.
        /// </summary>
        private void selectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cBox = (ComboBox)sender;
            for (int i = 0; i < m_ComboBoxes.Count; i++)
            {
                if (m_ComboBoxes[i].m_ComboBox == cBox)
                {
                    int index = ((ParamEnum.ITEM)(cBox.SelectedItem)).ItemIndex;
                    UpdateModel(m_ComboBoxes[i].m_Key, index.ToString("F0"));
                }
            }
        }

        /// <summary>
        /// Only restarts the debounce timer of the matching wrapper; the model write happens in the
        /// overload below when the timer fires.
        /// </summary>
        private void numUpDownValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numUpDown = (NumericUpDown)sender;
            foreach (V_NUMUPDOWN vnumupdown in m_NumUpDowns)
            {
                if (vnumupdown.m_NumUpDown == numUpDown)
                {
                    vnumupdown.StartTimer();
                }
            }
        }
        /// <summary>
        /// Rounds the value with the parameter's RoundTo and writes it to the model formatted with
        /// the control's decimal places; 1.5 with 2 places is sent as "1.50". Assigning a rounded
        /// value that differs raises ValueChanged, which starts the timer once more.
        /// </summary>
        internal void numUpDownValueChanged(NumericUpDown numupdown, string key)
        {
            ParamNum pnum = m_Model.GetParamNum(key);
            numupdown.Value = (decimal)pnum.RoundTo((double)numupdown.Value);
            UpdateModel(key, numupdown.Value.ToString("F" + numupdown.DecimalPlaces.ToString()));
        }

        /// <summary>
        /// Check boxes map to "1" for checked and "0" for unchecked.
        /// </summary>
        private void checkedChanged(object sender, EventArgs e)
        {
            CheckBox cBox = (CheckBox)sender;
            for (int i = 0; i < m_CheckBoxes.Count; i++)
            {
                if (m_CheckBoxes[i].m_CheckBox == cBox)
                {
                    UpdateModel(m_CheckBoxes[i].m_Key, (cBox.Checked == false ? "0" : "1"));
                }
            }
        }

        /// <summary>
        /// Only validates list editor text against the element's rules; the row is stored by the
        /// add button. Invalid text turns the box red, valid text resets the colour, and the
        /// message becomes the tooltip.
        /// </summary>
        private void listViewTextChanged(object sender, EventArgs e)
        {
            TextBox tBox = (TextBox)sender;
            for (int i = 0; i < m_ListViews.Count; i++)
            {
                V_LIST vlist = m_ListViews[i];
                for (int j = 0; j < vlist.m_Elm.Count; j++)
                {
                    V_LIST_ELM vlistelm = m_ListViews[i].m_Elm[j];
                    if (vlistelm.m_TextBox == tBox)
                    {
                        string stayMSG = CheckListItem(vlist.m_Key, vlistelm.m_ElmNo, tBox.Text);
                        if (stayMSG == "")
                        {
                            tBox.BackColor = Color.Empty;
                        }
                        else
                        {
                            tBox.BackColor = Color.Red;
                        }
                        if (m_ToolTip != null)
                            m_ToolTip.SetToolTip(tBox, stayMSG);
                    }
                }
            }
        }

        private void listViewSelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cBox = (ComboBox)sender;
        }

        /// <summary>
        /// Setting NewValue back to CurrentValue cancels the change before it is applied.
        /// </summary>
        private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListView listview = (ListView)sender;
            V_LIST vlist = m_ListViews.Find(l => l.m_ListView == listview);
            if (vlist == null)
                return;
            if (vlist.m_V_CheckBox.m_EnableCheckBox == false)
                e.NewValue = e.CurrentValue;
        }

        /// <summary>
        /// Writes a check change to the model's check column, as "True" or "False" from
        /// bool.ToString, for the record named by the row's Tag. Lists without a check column and
        /// rows without an int Tag are ignored.
        /// </summary>
        private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView listview = (ListView)sender;
            V_LIST vlist = m_ListViews.Find(l => l.m_ListView == listview);
            if (vlist == null)
                return;
            int CheckBoxElmNo = vlist.m_V_CheckBox.m_CheckBoxElmNo;
            if (CheckBoxElmNo < 0)
                return;
            if (!(e.Item.Tag is int))
                return;
            int idx = (int)(e.Item.Tag);

            ParamList model = m_Model.GetParamList(vlist.m_Key);
            string SetString = e.Item.Checked.ToString();
            if (SetString != model.GetItem(CheckBoxElmNo, idx))
            {
                model.SetItem(CheckBoxElmNo, idx, SetString);

                // Several rows can share one master index, and all of them get the same state.
                // Each assignment raises ItemChecked again, but the model already holds the new
                // text, so the comparison above stops further writes.
                foreach (ListViewItem item in listview.Items)
                {
                    if ((item.Tag is int) && ((int)item.Tag) == idx)
                    {
                        item.Checked = e.Item.Checked;
                    }
                }
            }
        }


        /// <summary>
        /// Rounds the edited value with the list's per-element RoundTo, formats it with the
        /// control's decimal places and validates it. An invalid value turns the control red, with
        /// the message as tooltip. Nothing is written to the model here.
        /// </summary>
        private void listViewNumUpDownValueChanged(object sender, EventArgs e)
        {
            NumericUpDown numUpDown = (NumericUpDown)sender;
            for (int i = 0; i < m_ListViews.Count; i++)
            {
                V_LIST vlist = m_ListViews[i];
                if (vlist.m_Elm != null)
                {
                    for (int j = 0; j < vlist.m_Elm.Count; j++)
                    {
                        V_LIST_ELM vlistelm = m_ListViews[i].m_Elm[j];
                        if (vlistelm.m_NumUpDown == numUpDown)
                        {
                            ParamList pNum = m_Model.GetParamList(vlist.m_Key);
                            numUpDown.Value = (decimal)pNum.RoundTo(vlistelm.m_ElmNo, (double)numUpDown.Value);
                            string stayMSG = CheckListItem(vlist.m_Key, vlistelm.m_ElmNo, numUpDown.Value.ToString("F" + numUpDown.DecimalPlaces.ToString()));
                            if (stayMSG == "")
                            {
                                numUpDown.BackColor = Color.Empty;
                            }
                            else
                            {
                                numUpDown.BackColor = Color.Red;
                            }
                            if (m_ToolTip != null)
                                m_ToolTip.SetToolTip(numUpDown, stayMSG);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a row is selected, loads its record into the enabled NumericUpDown editors.
        /// Deselection events and rows without an int Tag are ignored.
        /// </summary>
        private void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected == false)
                return;
            ListView listView = (ListView)sender;
            V_LIST vList = m_ListViews.Find(l => l.m_ListView == listView);
            if (vList == null)
            {
                return;
            }
            if(vList.m_Elm == null)
            {
                return;
            }

            ParamList model = m_Model.GetParamList(vList.m_Key);
            if (model == null)
                return;

            if (!(e.Item.Tag is int))
                return;
            int idx = (int)(e.Item.Tag);
            for (int i = 0; i < vList.m_Elm.Count; i++)
            {
                V_LIST_ELM vlistelm = vList.m_Elm[i];
                if (vlistelm.m_NumUpDown != null)
                {
                    if (vlistelm.m_NumUpDown.Enabled)
                    {
                        string item = model.GetItem(vlistelm.m_ElmNo, idx);
                        // decimal.Parse throws if the stored item is not numeric text.
                        decimal val = decimal.Parse(item);
                        // A value the element rejects stops the loop. Editors before it have
                        // already been updated, and editors after it keep their previous values.
                        if (model.CheckItem(vlistelm.m_ElmNo, val.ToString()) != String.Empty)
                            break;
                        vlistelm.m_NumUpDown.Value = val;
                    }
                }
            }
        }
        /// <summary>
        /// Checks every row with an int Tag. Each change passes through listView_ItemChecked into
        /// the model, and rows with a null Tag stay as they are.
        /// </summary>
        private void buttonCheckAll_Click(object sender, EventArgs e)
        {
            Button checkall = (Button)sender;
            V_LIST vlist = m_ListViews.Find(l => l.m_V_CheckBox.m_CheckAllButton == checkall);
            if (vlist == null)
            {
                return;
            }
            foreach (ListViewItem item in vlist.m_ListView.Items)
            {
                if (item.Tag is int)
                {
                    item.Checked = true;
                }
            }
        }
        private void buttonUncheckAll_Click(object sender, EventArgs e)
        {
            Button uncheckall = (Button)sender;
            V_LIST vlist = m_ListViews.Find(l => l.m_V_CheckBox.m_UncheckAllButton == uncheckall);
            if (vlist == null)
            {
                return;
            }
            foreach (ListViewItem item in vlist.m_ListView.Items)
            {
                if (item.Tag is int)
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Returns the model's message for one element value; an empty string means valid. The list
        /// parameter must exist for the key.
        /// </summary>
        private string CheckListItem(string key, int elmNo, string txt)
        {
            ParamList model = m_Model.GetParamList(key);

            return model.CheckItem(elmNo, txt);
        }

        /// <summary>
        /// Collects one value per editor in registration order, not by element number, validates
        /// the row with CheckItems and appends it to the model. Text and combo boxes give Text, a
        /// NumericUpDown its Value as decimal text. On an error the message is shown and nothing is
        /// added; on success the optional edit callback runs.
        /// </summary>
        private void listViewAddButton_Click(object sender, EventArgs e)
        {
            Button addButton = (Button)sender;
            V_LIST vlist = m_ListViews.Find(l => l.m_AddButton == addButton);
            if (vlist == null)
            {
                return;
            }
            if (vlist.m_Elm == null)
            {
                return;
            }
            List<string> items = new List<string>();
            for (int i = 0; i < vlist.m_Elm.Count; i++)
            {
                V_LIST_ELM vlistelm = vlist.m_Elm[i];
                if (vlistelm.m_TextBox != null)
                {
                    items.Add(vlistelm.m_TextBox.Text);
                }
                else if (vlistelm.m_ComboBox != null)
                {
                    items.Add(vlistelm.m_ComboBox.Text);
                }
                else if (vlistelm.m_NumUpDown != null)
                {
                    items.Add(vlistelm.m_NumUpDown.Value.ToString());
                }
                else
                {
                    // Reached when an element has no control at all; the whole add is then
                    // abandoned.
                    return;
                }
            }

            ParamList model = m_Model.GetParamList(vlist.m_Key);
            string stayMSG = model.CheckItems(items);
            if (stayMSG != String.Empty)
            {
                MessageBox.Show(stayMSG, "warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            m_Model.AddListItem(vlist.m_Key, items);
            if (vlist.m_EditFunction != null)
                vlist.m_EditFunction();
        }

        /// <summary>
        /// Removes the records of all checked rows after confirmation. Each master index is
        /// collected once, since several rows can show one record.
        /// </summary>
        private void listViewDelButton_Click(object sender, EventArgs e)
        {
            Button delButton = (Button)sender;
            V_LIST list = m_ListViews.Find(l => l.m_DelButton == delButton);
            if (list == null)
            {
                return;
            }

            List<int> masterIndexes = new List<int>();
            foreach (ListViewItem record in list.m_ListView.CheckedItems)
            {
                if (record.Tag is int)
                {
                    int masterIndex = (int)(record.Tag);
                    if (masterIndexes.FindIndex(i => i == masterIndex) < 0)
                    {
                        masterIndexes.Add(masterIndex);
                    }
                }
            }
            if (masterIndexes.Count == 0)
            {
                MessageBox.Show("No items are selected.", "warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Button2 of OKCancel is Cancel, so pressing Enter does not delete.
            DialogResult result = MessageBox.Show("OK to remove selected items?", "warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Cancel)
                return;
            // Removal runs from the last collected index to the first, the reverse of the checked
            // rows' order.
            masterIndexes.Reverse();
            masterIndexes.ForEach(idx => {
                m_Model.RemoveListItem(list.m_Key, idx);
                });
            if (list.m_EditFunction != null)
                list.m_EditFunction();
        }

        private void listViewAllButton_Click(object sender, EventArgs e)
        {
            // Confirmation comes before the list lookup. Cancel is the default button, so Enter
            // does not clear the table.
            DialogResult result = MessageBox.Show("OK to clear table?", "warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Cancel)
                return;

            Button allButton = (Button)sender;
            V_LIST list = m_ListViews.Find(l => l.m_AllButton == allButton);
            if (list == null)
            {
                return;
            }
            m_Model.ClearListItems(list.m_Key);
            if (list.m_EditFunction != null)
                list.m_EditFunction();
        }
        /// <summary>
        /// First disables every measure button of every type and, except in the stop-and-unlink
        /// layout, sets "---" on start buttons, so no second click gets through until _UpdateState
        /// reports a new state. Then the sender is matched against the stored buttons to choose
        /// stop, unlink, start or toggle.
        /// </summary>
        private void measureButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;

            foreach (V_MEASURE vmeasure in m_Measures)
            {
                if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton == null))
                {
                    vmeasure.m_StartButton.Text = "---";
                    vmeasure.m_StartButton.Enabled = false;
                }
                else if ((vmeasure.m_StopButton != null) && (vmeasure.m_UnlinkButton == null))
                {
                    //stopのみの時
                    vmeasure.m_StartButton.Text = "---";
                    vmeasure.m_StartButton.Enabled = false;
                    vmeasure.m_StopButton.Enabled = false;
                }
                else if ((vmeasure.m_StopButton == null) && (vmeasure.m_UnlinkButton != null))
                {
                    //unlinkのみの時
                    vmeasure.m_StartButton.Text = "---";
                    vmeasure.m_StartButton.Enabled = false;
                    vmeasure.m_UnlinkButton.Enabled = false;
                }
                else
                {
                    //unlinkとstopがあるとき
                    vmeasure.m_StartButton.Enabled = false;
                    vmeasure.m_StopButton.Enabled = false;
                    vmeasure.m_UnlinkButton.Enabled = false;
                }
            }

            foreach (V_MEASURE vmeasure in m_Measures)
            {
                // The stop button calls Meas.Stop, which takes no measurement type.
                if (vmeasure.m_StopButton == button)
                {
                    StopMeasure();
                    return;
                }
                else if (vmeasure.m_UnlinkButton == button)
                {
                    Unlink(vmeasure.m_MType);
                    return;
                }
                else if (vmeasure.m_StartButton == button)
                {
                    // A start button without both a stop and an unlink button acts as a toggle.
                    // When linked, idle and an unlink label exists, the click unlinks; otherwise
                    // it starts when idle and stops when running. With both separate buttons, the
                    // start button only starts.
                    if ((vmeasure.m_StopButton == null) || (vmeasure.m_UnlinkButton == null))
                    {
                        if ((Meas.GetLinkState() == Meas.LState.L_Linked) && (Meas.GetCurrentState() == Meas.State.S_Idle) && (vmeasure.m_UnlinkLabel != null))
                        {
                            Unlink(vmeasure.m_MType);
                            return;
                        }
                        StartStopMeasure(vmeasure.m_MType);
                        return;
                    }
                    else
                    {
                        StartMeasure(vmeasure.m_MType);
                        return;
                    }
                }
            }
        }

        private bool StartMeasure(string mtype)
        {
            Meas.Start(mtype);
            return true;
        }
        
        private bool StopMeasure()
        {
            Meas.Stop();
            return true;
        }

        private bool Unlink(string mtype)
        {
            Meas.Unlink(mtype);
            return true;
        }

        /// <summary>
        /// Picks start or stop from Meas.GetCurrentState at the moment of the click.
        /// </summary>
        private bool StartStopMeasure(string mtype)
        {
            if (Meas.GetCurrentState() == Meas.State.S_Idle)
            {
                return StartMeasure(mtype);
            }
            else
            {
                return StopMeasure();
            }
        }
        #endregion
    }
}
