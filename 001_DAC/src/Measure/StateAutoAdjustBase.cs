/*
 * Shared state and helpers for the auto-adjust measurement states. SetCurrentBaudrateList turns
 * the panel's rate selections into "CurrentBaudrateList" and records its size. SetBaudrateList
 * adds a result row to "BaudrateList" for each rate not yet there, and SetResult writes one
 * channel's value into a row and updates the result rate selector. FinishAdjustment restores saved
 * generator patterns, clears the current list and returns to idle, with all data passing through
 * parameters of the "DAC" model.
 */
using Framework;
using Framework.Param;
using ElleVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DAC.Controller;

namespace DAC.Measure
{
    public class StateAutoAdjustBase : StateBase
    {
        /// <summary>
        /// Count of rates in CurrentBaudrateList, set by SetCurrentBaudrateList.
        /// </summary>
        internal int m_targetListSize;
        internal int m_currentTargetRate;
        internal int m_currentIf;
        internal int m_Chan1Res;

        /// <summary>
        /// Pattern and PRBS length to restore on each generator when the run ends. A null value
        /// means there is nothing to restore.
        /// </summary>
        internal string m_patternppg1;
        internal string m_patternppg2;
        internal string m_PNLength1;
        internal string m_PNLength2;

        public StateAutoAdjustBase(Meas.State type, string key) : base(type, key) 
        {
            m_targetListSize = 0;
            m_currentTargetRate = 0;
            m_currentIf = 0;
            m_Chan1Res = 0;
        }

        public override void Start() { }
        public override void Stop() { }
        public override void Unlink() { }
        public override void WaitingTimer() { }
        public override void SettlingTimer() { }
        public override void GaitingTimer() { }
        public override void FourthTimer() { }
        public override void FifthTimer() { }
        public override void CustomEvent() { }

        /// <summary>
        /// If the selected jitter module index maps to ConnectKey.NONE, PPGCselect ends at "1".
        /// Otherwise JitterCselect becomes "1", and PPGCselect passes through "0" and ends at "2".
        /// </summary>
        public void SetClockSource()
        {
            ((ParamEnum)Models.GetParamEnum("DAC", "PPGCselect")).SetText("0");
            if (Models.ModuleManager.GetConnectKeyFromIndex(ParamBase.ModType.JITTER, int.Parse((Models.GetParamEnum("Measure", "SQASelectJitter")).ToString())) == Framework.ModuleElements.ConnectKey.NONE)
            {
                ((ParamEnum)Models.GetParamEnum("DAC", "PPGCselect")).SetText("1");
            }
            else
            {
                ((ParamEnum)Models.GetParamEnum("DAC", "PPGCselect")).SetText("0");
                ((ParamEnum)Models.GetParamEnum("DAC", "JitterCselect")).SetText("1");
                ((ParamEnum)Models.GetParamEnum("DAC", "PPGCselect")).SetText("2");
            }
        }

        /// <summary>
        /// Parses the rate from the key: "_26.5625Gbaud" loses its underscore and "Gbaud", giving
        /// 26.5625. The rate is appended only when the checkbox parameter reads "1".
        /// </summary>
        private void _makeCurrentBaudrateList(string modelkey, string paramkey)
        {
            ParamEnum pEnum = Models.GetParamEnum(modelkey, paramkey);
            List<String> list = new List<String>();
            string gB = paramkey.Replace("_", "");
            gB = gB.Replace("Gbaud", "");
            double br = Double.Parse(gB);
            if (pEnum.ToString() == "1")
            {
                Models.GetParamList("DAC", "CurrentBaudrateList").AddItem(br); 
            }
        }

        private void _makeCurrentBaudrateList10_64()
        {
            // Appends the 55 whole rates from 10 through 64.
            for (int i = 10; i <= 64; i++)
            {
                Models.GetParamList("DAC", "CurrentBaudrateList").AddItem(i);
            }
        }

        /// <summary>
        /// Appends the fixed rates in ascending order, then the 10 to 64 range, then the manual
        /// rate, and removes no duplicates. For example, with 28 and the range checked, the list
        /// holds 56 items and 28 appears twice. The list is not cleared here; FinishAdjustment
        /// empties it.
        /// </summary>
        public void SetCurrentBaudrateList()
        {
            _makeCurrentBaudrateList("DAC", "_13.59375Gbaud");
            _makeCurrentBaudrateList("DAC", "_25.78Gbaud");
            _makeCurrentBaudrateList("DAC", "_26.5625Gbaud");
            _makeCurrentBaudrateList("DAC", "_28Gbaud");
            _makeCurrentBaudrateList("DAC", "_53.125Gbaud");
            _makeCurrentBaudrateList("DAC", "_56Gbaud");
            _makeCurrentBaudrateList("DAC", "_64Gbaud");
            if (Models.GetParamEnum("DAC", "_10to64Gbaud").ToString() == "1")
            {
                _makeCurrentBaudrateList10_64();
            }
            ParamList pList = Models.GetParamList("DAC", "CurrentBaudrateList");
            if (Models.GetParamEnum("DAC", "Manualbaud").ToString() == "1")
            {
                ParamDouble Dbl = (ParamDouble)Models.GetParamNum("DAC", "ManualBaudRate");
                pList.AddItem(Dbl.GetValue());
            }
            m_targetListSize = pList.GetItemsSize();
        }

        public void SetBaudrateList()
        {
            ParamList pList = Models.GetParamList("DAC", "BaudrateList");
            ParamList pCurrentList = Models.GetParamList("DAC", "CurrentBaudrateList");

            // For each current rate, the inner loop scans column 0 of every existing row. A match
            // keeps a second row from being added for that rate.
            for (int i = 0; i < pCurrentList.GetItemsSize(); i++)
            {
                bool flag = true;
                List<String> pTempList = new List<String> { };
                for (int j = 0; j < pList.GetItemsSize(); j++)
                {
                    if (pList.GetItem(0, j) == pCurrentList.GetItem(0, i))
                    {
                        flag = false;
                    }
                }
                if (flag == true)
                {
                    pTempList.Add(pCurrentList.GetItem(0, i));
                    // Each new row holds the rate and four placeholders, one for each result
                    // column. SetResult overwrites column m_currentIf + 1.
                    pTempList.Add("------");
                    pTempList.Add("------");
                    pTempList.Add("------");
                    pTempList.Add("------");

                    Models.GetParamList("DAC", "BaudrateList").AddListItem(pTempList);
                }
            }
        }

        public void SetResult(int currentDataRate, int currentIF, int result)
        {
            ParamList paramlist = Models.GetParamList("DAC", "BaudrateList");
            ParamList paramlistCurrent = Models.GetParamList("DAC", "CurrentBaudrateList");
            // currentDataRate is an index into CurrentBaudrateList. Its rate is matched against
            // column 0 of BaudrateList, and the last matching row wins. With no match, nothing is
            // written or shown.
            int recordID = -1;
            for (int i = 0; i < paramlist.GetItemsSize(); i++)
            {
                if (paramlist.GetItem(0, i) == paramlistCurrent.GetItem(0, currentDataRate))
                {
                    recordID = i;
                }
            }
            if (recordID == -1)
            {
                return;
            }

            paramlist.SetItem(m_currentIf + 1, recordID, result.ToString()); //m_currentIf star from [0] and is corresponding to [1] of paramlist

            ParamEnum GuiParam = Models.GetParamEnum("DAC", "ResBaudRate");
            string resItemText = paramlist.GetListItem(recordID)[0];
            // An empty item text leads to clearing the selector and giving it this rate.
            // Otherwise, the rate is added and the items are sorted again only when the rate is
            // missing.
            if (GuiParam.GetItemText() == "")
            {
                GuiParam.ClearItem();
                GuiParam.AddItem(resItemText, resItemText);
            }
            else if (GuiParam.GetItemIndexFromItemText(resItemText) == null)
            {
                GuiParam.AddItem(resItemText, resItemText);
                GuiParam.SortItemsDAC();
            }

            // Selects the rate just written, then pushes the item list and the selection to the
            // combo box so the view shows it.
            string indexResBaudrate = GuiParam.GetItemIndexFromItemText(resItemText);
            ((ParamBase)GuiParam).SetText(indexResBaudrate);

            Conts.GetCont("DAC").InitComboBoxes("ResBaudRate", GuiParam.GetItems());
            Conts.GetCont("DAC").UpdateView("ResBaudRate", GuiParam.ToString());
        }

        public void FinishAdjustment()
        {
            Cont_DAC cont = (Cont_DAC)Conts.GetCont("DAC");
            // Unlocks the panel and resets the start button caption.
            cont.UpdateViewForAdjustment(false);

            if (m_patternppg1 != null)
            {
                Send(":SOURce:PATTern:TYPE " + m_patternppg1, ParamBase.ModType.PPG);
                // The PRBS length is resent only for a generator whose pattern type was saved.
                if (m_PNLength1 != null)
                {
                    Send(":SOURce:PATTern:PRBS:LENGth " + m_PNLength1, ParamBase.ModType.PPG);
                }
            }
            if (m_patternppg2 != null)
            {
                Send(":SOURce:PATTern:TYPE " + m_patternppg2, ParamBase.ModType.PPG2);
                if (m_PNLength2 != null)
                {
                    Send(":SOURce:PATTern:PRBS:LENGth " + m_PNLength2, ParamBase.ModType.PPG2);
                }
            }

            ParamList Cpl = Models.GetParamList("DAC", "CurrentBaudrateList");
            // Emptying the list lets the next SetCurrentBaudrateList start from nothing.
            Cpl.RemoveAllItems();
            Meas.SetCurrentState(Meas.State.S_Idle);
            Meas.StopTimers();
            Abort();
        }
    }
}
