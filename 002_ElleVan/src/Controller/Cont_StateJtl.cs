/*
 * Binds three parameters of the StateJtl model to widgets on the main form: the measurement status
 * text box, the JTL progress bar and the loopback monitor text box.
 */
using System;
using System.Windows.Forms;

using Framework;


using ElleVan.Model;
using ElleVan.View;

namespace ElleVan.Controller
{
    public class Cont_StateJtl : ContBase
    {
        FormMain m_FormMain;

        public Cont_StateJtl(String key)
            : base(key, new Model_StateJtl(key))
        {
            // The cast needs the main view to be registered as a FormMain already;
            // JTLPlugIn.Create does this before it builds any controller.
            m_FormMain = (FormMain)Conts.GetMainView();

            AssignControlToParamKey("MeasStatus", m_FormMain.textBoxMeasStatus);
            AssignControlToParamKey("progressBarMeasJtl", m_FormMain.progressBarMeasJtl);
            AssignControlToParamKey("LoopbackMonitor", m_FormMain.textBoxLoopbackMonitor);
        }
    }
}
