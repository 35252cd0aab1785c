/*
 * Registers the BER measurement result fields of the shared PCIe sequence user control against
 * parameter keys of a model created under the controller's own key. The fields are a progress bar
 * and four text boxes, for the judgement, BER, error count and bit count.
 */
using System.Windows.Forms;
using Framework;
using Framework.Param;
using ElleVan;
using ElleVan.View;
using SeqPCIe.View;

namespace SeqPCIe.Controller
{
    internal class Cont_SeqPCIeResultBerMeas : ContBase
    {
        FormMain m_FormMain;
        UserControlSeqPCIe m_UCtrlSeqPCIe;

        public Cont_SeqPCIeResultBerMeas(string key) :
            base(key, new Model.Model_SeqPCIeResultBerMeas(key))
        {
            m_FormMain = (FormMain)Conts.GetMainView();
            m_UCtrlSeqPCIe = (UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");

            // The BER measurement states write these same key names into the SeqPCIeBerMeas model
            // and then refresh the SeqPCIeBerMeas controller's view.
            AssignControlToParamKey("ProgressBerMeasurement", m_UCtrlSeqPCIe.ProgressBerMeasurement);
            AssignControlToParamKey("BerMeasurementJudge", m_UCtrlSeqPCIe.textBoxBerMeasurementJudge);
            AssignControlToParamKey("BerMeasurementBer", m_UCtrlSeqPCIe.textBoxBerMeasurementBer);
            AssignControlToParamKey("BerMeasurementEc", m_UCtrlSeqPCIe.textBoxBerMeasurementEc);
            AssignControlToParamKey("BerMeasurementBits", m_UCtrlSeqPCIe.textBoxBerMeasurementBits);
        }
    }
}
