/*
 * Binds BER measurement results and the BERMonitorMode flag of Model_SeqPCIeResultBerMeas to
 * controls on UserControlSeqPCIe. It also offers UI actions that may be called from worker
 * threads. Each public action checks InvokeRequired on the main view, and if needed queues its
 * private worker through BeginInvoke, which returns before the worker runs. The BER monitor show
 * and hide actions also write the mode to the model registered as "SeqPCIeBerMeas". The check box,
 * its CheckedChanged handler and ChangeCheckBoxBERMonitorMode keep the check box and the
 * BERMonitorMode parameter text ("1" or "0") in step.
 */
using System.Windows.Forms;
using System;
using System.Drawing;

using ElleVan.View;
using Framework;
using Framework.Param;


namespace SeqPCIe.Controller
{
    class Cont_SeqPCIeResultBerMeas : ContBase
    {
        private FormMain m_FormMain;
        private SeqPCIe.View.UserControlSeqPCIe m_UCtrlPCIe;
        private SeqPCIe.View.BERMonitor m_BERMonitor;
        public Cont_SeqPCIeResultBerMeas(string key)
            : base(key, new SeqPCIe.Model.Model_SeqPCIeResultBerMeas(key))
        {

            m_FormMain = (FormMain)Conts.GetMainView();  // FormMainの参照
            m_UCtrlPCIe = (SeqPCIe.View.UserControlSeqPCIe)Conts.GetUserControl("UserControlSeqPCIe");
            // The monitor window is looked up once and reused. It is shown and hidden, never
            // recreated here.
            m_BERMonitor = (SeqPCIe.View.BERMonitor)Conts.GetView("BERMonitor");
                        
            AssignControlToParamKey("ProgressBerMeasurement", m_UCtrlPCIe.ProgressBerMeasurement);
            AssignControlToParamKey("BerMeasurementJudge", m_UCtrlPCIe.textBoxBerMeasurementJudge);
            AssignControlToParamKey("BerMeasurementBer", m_UCtrlPCIe.textBoxBerMeasurementBer);
            AssignControlToParamKey("BerMeasurementEc", m_UCtrlPCIe.textBoxBerMeasurementEc);
            AssignControlToParamKey("BerMeasurementSyncLoss", m_UCtrlPCIe.textBoxSyncLossCount);
            AssignControlToParamKey("BerMeasurementClockLoss", m_UCtrlPCIe.textBoxClockLossCount);
            AssignControlToParamKey("BerMeasurementBits", m_UCtrlPCIe.textBoxBerMeasurementBits);
            AssignControlToParamKey("CurrentBer", m_UCtrlPCIe.textBoxCurrentBER);
            AssignControlToParamKey("BERMonitorMode", m_UCtrlPCIe.checkBoxBERMonitorMode);
            // Subscribed after the binding. The handler routes every check change through
            // ChangeCheckBoxBERMonitorMode.
            m_UCtrlPCIe.checkBoxBERMonitorMode.CheckedChanged += new System.EventHandler(_checkBoxBERMonitorMode_checked_change);
        }

        /// <summary>
        /// Marks the sync checker red when onoff is true and black when false, drawing on the UI
        /// thread.
        /// </summary>
        public void SetSyncCheckerColor(bool onoff)
        {
            Form form1 = Conts.GetMainView();
            if (form1.InvokeRequired)
            {
                form1.BeginInvoke(new SetSyncCheckerColordelegate(_SetSyncCheckerColor), new object[] {onoff,m_UCtrlPCIe.pictureBoxSyncChecker});
            }
            else
            {
                _SetSyncCheckerColor(onoff, m_UCtrlPCIe.pictureBoxSyncChecker);
            }
        }
        /// <summary>
        /// Reuses the sync-checker delegate and painter, but aims them at the clock-loss picture
        /// box.
        /// </summary>
        public void SetClockLossCheckerColor(bool onoff)
        {
            Form form1 = Conts.GetMainView();
            if (form1.InvokeRequired)
            {
                form1.BeginInvoke(new SetSyncCheckerColordelegate(_SetSyncCheckerColor), new object[] { onoff, m_UCtrlPCIe.pictureBoxClockLossChecker });
            }
            else
            {
                _SetSyncCheckerColor(onoff, m_UCtrlPCIe.pictureBoxClockLossChecker);
            }
        }
        delegate void SetSyncCheckerColordelegate(bool onoff,System.Windows.Forms.PictureBox picbox);

        /// <summary>
        /// Builds a new bitmap the size of picbox and fills a fixed 12x12 square at its top-left
        /// corner. On a 20x20 box, for example, only pixels 0 to 11 on each axis are filled. On a
        /// box smaller than 12, the fill is clipped to the bitmap.
        /// </summary>
        private void _SetSyncCheckerColor(bool onoff, System.Windows.Forms.PictureBox picbox)
        {
            Bitmap bmp = new Bitmap(picbox.Width, picbox.Height);
            Graphics g = Graphics.FromImage(bmp);
            if (onoff)
            {
                g.FillRectangle(Brushes.Red, 0, 0, 12, 12);
              }
            else
            {
                g.FillRectangle(Brushes.Black, 0, 0, 12, 12);
            }
            picbox.Image = bmp;
        }

        public void ShowBERMonitor()
        {
            Form form1 = Conts.GetMainView();
            if (form1.InvokeRequired)
            {
                form1.BeginInvoke(new SetBERMonitordelegate(_ShowBERMonitor));
            }
            else
            {
                _ShowBERMonitor();
            }
            // Runs on the calling thread right away, so the model can read true before the queued
            // _ShowBERMonitor has shown the window.
            SeqPCIe.Model.Model_SeqPCIeResultBerMeas model = (SeqPCIe.Model.Model_SeqPCIeResultBerMeas)Models.GetModel("SeqPCIeBerMeas");
            model.SetjudgeBERMonitorMode(true);
        }
        delegate void SetBERMonitordelegate();
        private void _ShowBERMonitor()
        {
            // The selector view owns the monitor window. The main window is then minimized.
            m_BERMonitor.Show(Conts.GetSelectorView());
            Conts.GetMainView().WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        public void HideBERMonitor()
        {
            Form form1 = Conts.GetMainView();
            if (form1.InvokeRequired)
            {
                // The worker hides the monitor window and then brings the main form to the front.
                form1.BeginInvoke(new SetBERMonitordelegate(_HideHideBERMonitor));
            }
            else
            {
                _HideHideBERMonitor();
            }

            SeqPCIe.Model.Model_SeqPCIeResultBerMeas model = (SeqPCIe.Model.Model_SeqPCIeResultBerMeas)Models.GetModel("SeqPCIeBerMeas");
            // Like ShowBERMonitor, sets the model flag without waiting for the queued hide.
            model.SetjudgeBERMonitorMode(false);
        }
        private void _HideHideBERMonitor()
        {
            Form mainform = Conts.GetMainView();
            if (m_BERMonitor != null)
            {
                // Hide throws ObjectDisposedException if the monitor window has already been
                // disposed. In that case the rest of finishBERMonitorMode is skipped, but the main
                // form is still brought forward.
                try
                {
                    finishBERMonitorMode();
                }
                catch (System.ObjectDisposedException)
                {
                    // pass
                }
            }
            if (mainform != null)
            {
                mainform.BringToFront();
            }
        }
        /// <summary>
        /// Writes "0" to the parameter directly. ChangeCheckBoxBERMonitorMode(false) then writes
        /// "0" again after unchecking the box.
        /// </summary>
        public void finishBERMonitorMode()
        {
            m_BERMonitor.Hide();
            Conts.GetMainView().WindowState = System.Windows.Forms.FormWindowState.Normal;
            ((ParamEnum)Models.GetParamEnum("SeqPCIeBerMeas", "BERMonitorMode")).SetText("0");
            ChangeCheckBoxBERMonitorMode(false);
        }

        private void _checkBoxBERMonitorMode_checked_change(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            if (chk.Checked)
            {
                ChangeCheckBoxBERMonitorMode(true);
            }
            else
            {
                ChangeCheckBoxBERMonitorMode(false);
            }
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes. Example: box checked,
        /// call with false: Checked becomes false and the handler calls this method with false.
        /// Inside that nested call the value is unchanged, so no further event fires and "0" is
        /// written. Back in the outer call, "0" is written again. The recursion therefore stops
        /// after one level.
        /// </summary>
        public void ChangeCheckBoxBERMonitorMode(bool check)
        {
            m_UCtrlPCIe.checkBoxBERMonitorMode.Checked = check;
            if (m_UCtrlPCIe.checkBoxBERMonitorMode.Checked == true)
            {
                ((ParamEnum)Models.GetParamEnum("SeqPCIeBerMeas", "BERMonitorMode")).SetText("1");
            }
            else
            {
                ((ParamEnum)Models.GetParamEnum("SeqPCIeBerMeas", "BERMonitorMode")).SetText("0");
            }
        }
        public void ConnectionFailException()
        {
            Form form1 = Conts.GetMainView();
            if (form1.InvokeRequired)
            {
                Conts.GetMainView().BeginInvoke(new ConnectionFailExceptiondelegate(_ConnectionFailException));
            }
            else
            {
                _ConnectionFailException();
            }
        }
        delegate void ConnectionFailExceptiondelegate();
        private void _ConnectionFailException()
        {
            // The error box is shown only when IsRemote reports false. Otherwise the failure
            // produces no message here.
            if (ScpiPackBase.IsRemote() == false)
            {
                Conts.ShowMessageBox("Connection failed.\nCheck the ethernet connection.", "Error",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error,
                 System.Windows.Forms.MessageBoxDefaultButton.Button1,
                 null
                );
            }
        }
    }
}
