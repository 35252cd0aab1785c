/*
 * CreatePlugIn builds the jitter-tolerance user control, registers it and two controllers,
 * prepares the equipment-setup model's usable modules and adds the JTL SCPI pack, while
 * FinishPlugin stops measurement work.
 */
using Framework;
using System.Windows.Forms;
using JTL.Controller;
using JTL.View;
using JTL.Model;
using ElleVan;
using JTL.SCPI;

namespace JTL
{
    class PlugIn : PlugInInterface
    {
        public void CreatePlugIn()
        {
            UserControlJTL ucJtl = new UserControlJTL();

            JTLPlugIn.Create("MX183000A - Jitter Tolerance", ucJtl);
            Conts.SetUserControl(nameof(UserControlJTL), ucJtl);
            Conts.SetCont(new ContJTL("JTL"));
            Conts.SetCont(new Cont_JTOL_EquipmentSetup("JTOL_EquipmentSetup"));
            ((Model_JTOL_EquipmentSetup)Models.GetModel("JTOL_EquipmentSetup")).SetupUseableModule();

            Models.AddScpiPack(new ScpiPackJTL("JTL"));
        }

        public void FinishPlugin()
        {
            try
            {
                // Stop runs before FlushTask, and a RemoteElementException from either call is
                // caught and ignored.
                Meas.Stop();

                Meas.FlushTask();
            }
            catch (Framework.Remotes.RemoteElementException)
            {

            }
        }
    }
}
