/*
 * Binds the five G1 sequence parameters of a Model_SeqPCIeEdit_G1Cfg to numeric inputs on the
 * shared UserControlSeqPCIe, all in the constructor. Each key is bound twice, first to a main
 * control and then to its Mrr counterpart, so two controls share one parameter key.
 */
using System.Windows.Forms;
using Keysight.Visa;
using ScpiMessageID;

using ElleVan;
using ElleVan.View;

using Framework;
using Framework.Param;

using SeqPCIe.View;




namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_G1Cfg : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_G1Cfg(string key)
            : base(key, new Model.Model_SeqPCIeEdit_G1Cfg(key))
        {
            // Looked up through Conts and cast; a view of another type throws
            // InvalidCastException.
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            //---------------- UC
            AssignControlToParamKey("SeqG1DQuite", m_UCtrlSeqPCIe.numericUpDownSeqG1DQuite);
            AssignControlToParamKey("SeqG1DActive", m_UCtrlSeqPCIe.numericUpDownSeqG1DActive);

            AssignControlToParamKey("SeqG1PActive", m_UCtrlSeqPCIe.numericUpDownSeqG1PActive);
            AssignControlToParamKey("SeqG1PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG1PConfig);
            AssignControlToParamKey("SeqG1LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG1LEntry);

            // The same five keys in the same order, now bound to the Mrr controls.
            AssignControlToParamKey("SeqG1DQuite", m_UCtrlSeqPCIe.numericUpDownSeqG1DQuiteMrr);
            AssignControlToParamKey("SeqG1DActive", m_UCtrlSeqPCIe.numericUpDownSeqG1DActiveMrr);

            AssignControlToParamKey("SeqG1PActive", m_UCtrlSeqPCIe.numericUpDownSeqG1PActiveMrr);
            AssignControlToParamKey("SeqG1PConfig", m_UCtrlSeqPCIe.numericUpDownSeqG1PConfigMrr);
            AssignControlToParamKey("SeqG1LEntry", m_UCtrlSeqPCIe.numericUpDownSeqG1LEntryMrr);
        }
    }
}
