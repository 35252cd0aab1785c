/*
 * Creates a controller over a new Model_SeqPCIeEdit_PtnOnly that binds no parameters to controls;
 * its constructor only passes the key and model to ContBase.
 */
using ElleVan.View;
using Framework;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeEdit_PtnOnly : ContBase
    {
        FormMain m_FormMain = (FormMain)(Conts.GetMainView());
        UserControlSeqPCIe m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");


        public Cont_SeqPCIeEdit_PtnOnly(string key) : base(key, new Model.Model_SeqPCIeEdit_PtnOnly(key))
        {
        }
    }
}
