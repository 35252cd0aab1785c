/*
 * Binds the three BER result text boxes on the main form to the parameter keys of a
 * Model_RsltMeasBer created with the same key; the class adds no behavior beyond that.
 */
namespace ElleVan.Controller
{
    using Framework;
    using ElleVan.Model;
    using ElleVan.View;

    public class Cont_RsltMeasBer : ContBase
    {
        private FormMain m_FormMain;

        public Cont_RsltMeasBer(string key) : base(key, new Model_RsltMeasBer(key))
        {
            this.m_FormMain = (FormMain) Conts.GetMainView();
            base.AssignControlToParamKey("MeasBerBitErrRate", this.m_FormMain.textBoxMeasBerBitErrRate);
            base.AssignControlToParamKey("MeasBerStatusCL", this.m_FormMain.textBoxMeasBerStatusCL);
            base.AssignControlToParamKey("MeasBerStatusSL", this.m_FormMain.textBoxMeasBerStatusSL);
        }
    }
}
