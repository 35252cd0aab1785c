/*
 * Builds and wires the JTL application and keeps a few optional callbacks. Create runs once at
 * start-up and works in order. It builds the main form and registers it with its menu items. It
 * registers the dialog views by key, then the controllers, then adjusts the Measure model. Last it
 * registers the SCPI pack and the measurement states. A lazily created private instance stores
 * three delegates, reached only through static setters and getters. EraseDelegate clears all
 * three.
 */
using Framework;
using ElleVan.Controller;
using ElleVan.Measure.JTL;
using ElleVan.SCPI;
using ElleVan.View;
using System;
using System.Windows.Forms;

namespace ElleVan
{
    /// <summary>
    /// Each static accessor goes through _Instance, so callers never hold the object itself.
    /// </summary>
    public class JTLPlugIn
    {
        public delegate void CustomMeasureDelegate(StateBase sender);
        public delegate void EnableEventDelegate();
        /// <summary>
        /// Null until SetCustomMeasureDelegate is called, so callers of the getter must allow for
        /// null.
        /// </summary>
        private CustomMeasureDelegate m_customDelegate;
        private static JTLPlugIn m_Instance;

        private EnableEventDelegate m_EnableEventDelgate;
        /// <summary>
        /// Uses the EnableEventDelegate type too, so enable and disable callbacks share one
        /// signature.
        /// </summary>
        private EnableEventDelegate m_DisableEventDelgate;

        private JTLPlugIn()
        {
            m_customDelegate = null;
            m_EnableEventDelgate = null;
            m_DisableEventDelgate = null;
        }

        /// <summary>
        /// Creates the instance on first use, so the delegates can be set or read before Create has
        /// run.
        /// </summary>
        private static JTLPlugIn _Instance()
        {
            if (m_Instance == null)
            {
                m_Instance = new JTLPlugIn();
            }

            return m_Instance;
        }

        public static void Create(String title, UserControl uc = null)
        {
            //---------------------------------------------------------------------------
            //  Form
            //---------------------------------------------------------------------------
            FormMain form_Main = new FormMain();
            form_Main.Text = title;
            // With no user control the loopback monitor box is hidden. Cont_StateJtl still binds
            // the LoopbackMonitor parameter to it, and the same null uc is handed to ContMeasure.
            if (uc == null)
            {
                form_Main.textBoxLoopbackMonitor.Hide();
            }
            // Must come before the controllers are built, because Cont_StateJtl's constructor
            // fetches this view and casts it to FormMain.
            Conts.SetMainView(form_Main);
            Conts.SetLoadSettingButton(form_Main.loadToolStripMenuItem);
            Conts.SetSaveSettingButton(form_Main.saveToolStripMenuItem);
            Conts.SetVersionButton(form_Main.versionToolStripMenuItem);
            Conts.Set_SetRemoteButton(form_Main.remoteToolStripMenuItem);
            Conts.SetExitButton(form_Main.exitToolStripMenuItem);

            // Views are stored under string keys, and other code looks them up by these names.
            Conts.SetView("Form_SetJtl", new Form_SetJtl());
            Conts.SetView("Form_Connection", new Form_Connection());
            Conts.SetView("Form_JtlDetailTable", new Form_JtlDetailTable());
            Conts.SetView("Form_PAMManualSetting", new Form_PAMManualSetting());

            //---------------------------------------------------------------------------
            //  Controller
            //---------------------------------------------------------------------------
            Conts.SetCont(new Cont_StateJtl   ("StateJtl"));
            // Each controller is registered under the key it receives here. Code elsewhere fetches
            // them by that key, as with Conts.GetCont("SetSQA").
            Conts.SetCont(new Cont_SetSqa     ("SetSQA"));
            Conts.SetCont(new Cont_RsltMeasBer("RsltMeasBer"));
            Conts.SetCont(new ContMeasure     ("Measure", uc));
            Conts.SetCont(new Cont_ConfigJtl  ("ConfigJtl"));
            Conts.SetCont(new Cont_Report     ("Report"));
            Conts.SetCont(new Cont_PAMSet     ("PAMSet"));
            Conts.SetCont(new Cont_PAMSet_VthDelay("PAMSet_VthDelay"));
            Conts.SetCont(new Cont_ElleVan_EquipmentSetup("ElleVan_EquipmentSetup"));
            
            //---------------------------------------------------------------------------
            //  Model
            //---------------------------------------------------------------------------
            ModelBase Model = Models.GetModel("Measure");

            // Marks every parameter of the Measure model to skip initialization. The
            // LoadSearchSetting transaction then runs on the model as it is at this point.
            for (int i = 0; i < Model.Size(); i++)
            {
                Framework.Param.ParamBase Param = Model.GetParam(i);

                Param.SetIgnoreInitialize(true);
            }

            Model.ExecuteTransaction("LoadSearchSetting");

            //---------------------------------------------------------------------------
            //  Measurement
            //---------------------------------------------------------------------------
            Models.AddScpiPack( new ScpiPackElleVan("ElleVan") );

            // The unqualified StateIdle, StateMeasure and StateSet are added first. Idle/Measure
            // pairs follow for MEASBER, MEASERRADD and ADJUST, each built with its own Meas.State
            // and name.
            Meas.Add(new StateIdle());
            Meas.Add(new StateMeasure());
            Meas.Add(new StateSet());
            Meas.Add(new Measure.MEASBER.StateIdle());
            Meas.Add(new Measure.MEASBER.StateMeasure());
            Meas.Add(new Measure.MEASERRADD.StateIdle());
            Meas.Add(new Measure.MEASERRADD.StateMeasure());
            Meas.Add(new Measure.ADJUST.StateIdle());
            Meas.Add(new Measure.ADJUST.StateMeasure());

        }
        public static void SetCustomMeasureDelegate(CustomMeasureDelegate customDelegate)
        {
            JTLPlugIn._Instance().m_customDelegate = customDelegate;
        }

        public static CustomMeasureDelegate GetCustomMeasureDelegate()
        {
            return JTLPlugIn._Instance().m_customDelegate;
        }

        public static void SetEnableEventDelegate(EnableEventDelegate enableDelegate)
        {
            JTLPlugIn._Instance().m_EnableEventDelgate = enableDelegate;
        }

        public static EnableEventDelegate GetEnableEventDelegate()
        {
            return JTLPlugIn._Instance().m_EnableEventDelgate;
        }

        public static void SetDisableEventDelegate(EnableEventDelegate disableDelegate)
        {
            JTLPlugIn._Instance().m_DisableEventDelgate = disableDelegate;
        }

        public static EnableEventDelegate GetDisableEventDelegate()
        {
            return JTLPlugIn._Instance().m_DisableEventDelgate;
        }

        /// <summary>
        /// Resets all three callbacks to null, the same state the private constructor starts in.
        /// </summary>
        public static void EraseDelegate()
        {
            JTLPlugIn._Instance().m_customDelegate = null;
            JTLPlugIn._Instance().m_EnableEventDelgate = null;
            JTLPlugIn._Instance().m_DisableEventDelgate = null;
        }
    }
}
