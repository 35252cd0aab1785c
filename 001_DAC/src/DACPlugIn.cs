/*
 * Sets up the DAC plug-in. It builds the panel, registers it with the host and under
 * "UserControlDAC", builds the "DAC" controller, and adds the idle and measure states. Shutdown
 * stops measuring and flushes pending tasks.
 */
using Framework;
using static Framework.Remotes;
using System.Windows.Forms;
using ElleVan;
using DAC.Controller;
using DAC.View;
using DAC.Measure.AutoAdjust;

namespace DAC
{
    public class DACPlugIn : PlugInInterface
    {
        public void CreatePlugIn()
        {
            UserControlDAC view = new UserControlDAC();

            JTLPlugIn.Create("PAM4 Phase Adjustment Software for G0374A", view);

            Conts.SetUserControl("UserControlDAC", view);

            // This must follow SetUserControl, because the Cont_DAC constructor looks the panel up
            // by that key.
            Conts.SetCont(new Cont_DAC("DAC"));

            Meas.Add(new StateIdle());
            Meas.Add(new StateMeasure());
		}

        public void FinishPlugin()
        {
            try
            {
                Meas.Stop();
                Meas.FlushTask();
            }
            catch (RemoteElementException)
            { }
        }
    }
}
