/*
 * Binds the USB BER measurement results and the progress value to widgets on the main SeqUSB panel
 * and on a separate BER monitor window, and controls when that monitor window is shown. Methods
 * that may be called off the UI thread check InvokeRequired on the main view and queue their UI
 * work with BeginInvoke. ShowBERMonitor and HideBERMonitor also set a judge flag in the
 * SeqUSBBerMeas model, which other code can read to know the window's state. The BERMonitorMode
 * checkbox and the BERMonitorMode parameter are kept in step: each change of one writes "1" or "0"
 * to the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Framework;
using Framework.Param;
using ElleVan.Model;
using ElleVan.View;
using SeqUSB.Measure;
using SeqUSB.Model;
using SeqUSB.View;

namespace SeqUSB.Controller
{
	/// <summary>
	/// USB Ber Measurement
	/// </summary>
	class Cont_SeqUSBResultBerMeas : ContBase
	{
		/// <summary>
		/// m_FormMain
		/// </summary>
		private FormMain m_FormMain = null;

		/// <summary>
		/// m_UCtrlSeqUSB
		/// </summary>
		private UserControlSeqUSB m_UCtrlSeqUSB = null;

		/// <summary>
		/// SubBerMeasurement_BER_MONITOR
		/// </summary>
		private BERMonitor m_BERMonitor = null;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Cont_SeqUSBResultBerMeas(string key)
			: base(key, new Model_SeqUSBResultBerMeas(key))
		{
			//Set View
			this.m_FormMain = (ElleVan.View.FormMain)Conts.GetMainView();
			// Views are looked up by registered key and cast, so a different registered type
			// throws InvalidCastException here.
			this.m_UCtrlSeqUSB = (UserControlSeqUSB)Conts.GetUserControl("UserControlSeqUSB");
			this.m_BERMonitor = (BERMonitor)Conts.GetView("BERMonitor");

			//Assignment between Widget and Param
			//  Master
			this.AssignControlToParamKey("ProgressBerMeasurement", this.m_UCtrlSeqUSB.ProgressBerMeasurement);
			// Keys without the Sub prefix belong to the main panel.
			this.AssignControlToParamKey("BerMeasurementJudge", this.m_UCtrlSeqUSB.textBoxBerMeasurementJudge);
			this.AssignControlToParamKey("BerMeasurementBer", this.m_UCtrlSeqUSB.textBoxBerMeasurementBer);
			this.AssignControlToParamKey("BerMeasurementEc", this.m_UCtrlSeqUSB.textBoxBerMeasurementEc);
			this.AssignControlToParamKey("BerMeasurementBits", this.m_UCtrlSeqUSB.textBoxBerMeasurementBits);
			this.AssignControlToParamKey("CurrentBER", this.m_UCtrlSeqUSB.textBoxCurrentBER);

			//  Sub
			this.AssignControlToParamKey("SubBerMeasurementBer", this.m_BERMonitor.textBoxTotalBer);
			// The Sub keys show the same totals in the BER monitor window, so both views can
			// display results at once.
			this.AssignControlToParamKey("SubBerMeasurementEc", this.m_BERMonitor.textBoxTotalEc);
			this.AssignControlToParamKey("SubBerMeasurementBits", this.m_BERMonitor.textBoxTotalBits);
			this.AssignControlToParamKey("SubCurrentBER", this.m_BERMonitor.textBoxCurrentBER);

			// BER Monitor
			this.AssignControlToParamKey("BERMonitorMode", this.m_UCtrlSeqUSB.checkBoxBERMonitorMode);
			// This handler runs alongside the parameter binding, so a user click on the checkbox
			// also writes the parameter.
			this.m_UCtrlSeqUSB.checkBoxBERMonitorMode.CheckedChanged += 
				new System.EventHandler(this._checkBoxBERMonitorMode_checked_change);
		}
		/// <summary>
		/// SetSyncCheckerColor
		/// </summary>
		/// <param name="onoff"></param>
		public void SetSyncCheckerColor(bool onoff)
		{
			Form formMain = Conts.GetMainView();
			if (formMain.InvokeRequired)
			{
				// BeginInvoke returns at once, so the indicator is repainted later on the UI
				// thread.
				Conts.GetMainView().BeginInvoke(new SetSyncCheckerColordelegate(_SetSyncCheckerColor), onoff);
			}
			else
			{
				_SetSyncCheckerColor(onoff);
			}
		}
		private void _SetSyncCheckerColor(bool onoff)
		{
			// The bitmap matches the picture box size, but only a 10x10 square at its top-left
			// corner is painted.
			Bitmap bitmap = new Bitmap(this.m_UCtrlSeqUSB.pictureBoxSyncChecker.Width, this.m_UCtrlSeqUSB.pictureBoxSyncChecker.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			if (onoff)
			{
				// Red marks the on state and black the off state.
				graphics.FillRectangle(Brushes.Red, 0, 0, 10, 10);
			}
			else
			{
				graphics.FillRectangle(Brushes.Black, 0, 0, 10, 10);
			}

			// Each call assigns a new bitmap instead of drawing on the existing image.
			this.m_UCtrlSeqUSB.pictureBoxSyncChecker.Image = bitmap;
		}

		/// <summary>
		/// ShowBerMonitor
		/// </summary>
		public void ShowBERMonitor()
		{
			Form formMain = Conts.GetMainView();
			if (formMain.InvokeRequired)
			{
				Conts.GetMainView().BeginInvoke(new SetBERMonitordelegate(_ShowBERMonitor));
			}
			else
			{
				this._ShowBERMonitor();
			}

			// flag changes
			Model_SeqUSBResultBerMeas sub = (Model_SeqUSBResultBerMeas)Models.GetModel("SeqUSBBerMeas");
			// The flag is set as soon as the show is queued, which can be before the window
			// actually appears.
			sub.SetjudgeBERMonitorMode(true);
		}
		private void _ShowBERMonitor()
		{
			// The selector view is passed as the owner of the monitor window.
			this.m_BERMonitor.Show(Conts.GetSelectorView());
			// The main window is minimized while the monitor is shown, and finishBERMonitorMode
			// restores it.
			Conts.GetMainView().WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// HideBERMonitor
		/// </summary>
		public void HideBERMonitor()
		{
			Form formMain = Conts.GetMainView();
			if (formMain.InvokeRequired)
			{
				Conts.GetMainView().BeginInvoke(new SetBERMonitordelegate(_HideHideBERMonitor));
			}
			else
			{
				this._HideHideBERMonitor();
			}

			// flag changes
			Model_SeqUSBResultBerMeas sub = (Model_SeqUSBResultBerMeas)Models.GetModel("SeqUSBBerMeas");
			// Clearing the flag tells later callers that the monitor is no longer shown.
			sub.SetjudgeBERMonitorMode(false);

		}
		private void _HideHideBERMonitor()
		{
			Form formMain = Conts.GetMainView();

			// close
			if (this.m_BERMonitor != null)
			{
				// An already disposed monitor window is ignored, so hiding can still finish.
				try
				{
					this.finishBERMonitorMode();
				}
				catch (System.ObjectDisposedException) { }
			}

			if (formMain != null)
			{
				// Brings the main window back in front after the monitor is hidden.
				formMain.BringToFront();
			}
		}
		/// <summary>
		/// BerMonitor Mode
		/// </summary>
		public void finishBERMonitorMode()
		{
			// Operation
			this.m_BERMonitor.Hide();
			Conts.GetMainView().WindowState = FormWindowState.Normal;

			// set off
			ParamEnum pe = (ParamEnum)Models.GetParamEnum("SeqUSBBerMeas", "BERMonitorMode");
			// The parameter is cleared here and again by ChangeCheckBoxBERMonitorMode, so it ends
			// at "0" either way.
			pe.SetText("0");

			// View Disable
			this.ChangeCheckBoxBERMonitorMode(false);
		}
		/// <summary>
		/// _checkBoxBERMonitorMode_checked_change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _checkBoxBERMonitorMode_checked_change(object sender, EventArgs e)
		{
			// when checkbox checked change
			CheckBox cb = (CheckBox)sender;
			// Setting Checked inside ChangeCheckBoxBERMonitorMode raises this event again. That
			// second call sets the same value, which raises no further event, so the calls do not
			// loop.
			if (cb.Checked)
			{
				// set on
				this.ChangeCheckBoxBERMonitorMode(true);
			}
			else
			{
				// set off
				this.ChangeCheckBoxBERMonitorMode(false);
			}
		}

		/// <summary>
		/// ChangeCheckBoxBERMonitorMode
		/// </summary>
		/// <param name="check"></param>
		public void ChangeCheckBoxBERMonitorMode(bool check)
		{
			//when param change
			this.m_UCtrlSeqUSB.checkBoxBERMonitorMode.Checked = check;

			// set param
			if (this.m_UCtrlSeqUSB.checkBoxBERMonitorMode.Checked)
			{
				// set on
				ParamEnum pe = (ParamEnum)Models.GetParamEnum("SeqUSBBerMeas", "BERMonitorMode");
				// "1" means the monitor mode is on and "0" means it is off.
				pe.SetText("1");
			}
			else
			{
				// set off
				ParamEnum pe = (ParamEnum)Models.GetParamEnum("SeqUSBBerMeas", "BERMonitorMode");
				pe.SetText("0");
			}
		}
		/// <summary>
		/// ConnectionFailException setting
		/// </summary>
		public void ConnectionFailException()
		{
			Form formMain = Conts.GetMainView();
			if (formMain.InvokeRequired)
			{
				// The message box is queued to the UI thread so that it does not block the calling
				// thread.
				Conts.GetMainView().BeginInvoke(new ConnectionFailExceptiondelegate(_ConnectionFailException));
			}
			else
			{
				this._ConnectionFailException();
			}
		}
		private void _ConnectionFailException()
		{
			// The error dialog is shown only when not under remote control.
			if (ScpiPackBase.IsRemote() == false)
			{
				MessageBox.Show("Connection failed.\nCheck the ethernet connection.", "Error",
				MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// delegate for connection failure
		/// </summary>
		private delegate void ConnectionFailExceptiondelegate();

		/// <summary>
		/// delegate for BER monitor show/hide
		/// </summary>
		private delegate void SetBERMonitordelegate();

		/// <summary>
		/// delegate for sync checker color
		/// </summary>
		/// <param name="onoff"></param>
		private delegate void SetSyncCheckerColordelegate(bool onoff);
	}
}
