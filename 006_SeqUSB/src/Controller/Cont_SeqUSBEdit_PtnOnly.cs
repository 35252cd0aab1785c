/*
 * Controller that pairs a new Model_SeqUSBEdit_PtnOnly with its key and fetches the main form and
 * shared user control.
 */
using System.Windows.Forms;

using Framework;
using Framework.Param;

using ElleVan;
using ElleVan.View;

using SeqUSB.Model;
using SeqUSB.View;

namespace SeqUSB.Controller
{
    internal class Cont_SeqUSBEdit_PtnOnly : ContBase
    {
        private FormMain m_FormMain;
        private UserControlSeqUSB m_UCtrlSeqUSB;
        /// <summary>
        /// Only stores the fetched views; it binds no parameters and subscribes to no events.
        /// </summary>
        public Cont_SeqUSBEdit_PtnOnly(string key) : base(key, new Model_SeqUSBEdit_PtnOnly(key))
        {
            // Get View
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqUSB = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");
        }
    }
}
