/*
 * Pairs the key with a new Model_SeqPCIeEdit_PtnOnly and looks up the main view and the shared
 * user control, but binds no controls to parameters.
 */
using Framework;

using ElleVan.View;
using SeqPCIe.Model;
using SeqPCIe.View;
using System;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_PtnOnly : ContBase
    {
        // View
        private FormMain m_FormMain;
        private UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_PtnOnly(String key) :
            base(key, new Model_SeqPCIeEdit_PtnOnly(key))
        {
            //
            // このウィンドウが保持するユーザコントロールとのコネクションを作成する
            //
            m_FormMain = (FormMain)Framework.Conts.GetMainView();
            // Unlike the other edit controllers, no AssignControlToParamKey calls follow this
            // lookup.
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Framework.Conts.GetUserControl("UserControlSeqPCIe");
        }
    }
}
