/*
 * Creates a Model_SeqPCIeEdit_PtnOnly for the given key and looks up the main view and the shared
 * UserControlSeqPCIe, but binds no controls.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_PtnOnly : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeEdit_PtnOnly(string key)
            : base(key, new Model.Model_SeqPCIeEdit_PtnOnly(key))
        {
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
        }
    }
}
