using Framework;
using Framework.Param;
using ElleVan.Model;
using SeqUSB.Model;

namespace SeqUSB.Measure.BerMeas
{
	/// <summary>
	/// Idle state
	/// </summary>
	class StateIdle : StateBerMeasBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public StateIdle() :
			base(Meas.State.S_Idle, "Meas_BerMeas")
		{
		}

		/// <summary>
		/// Meas start
		/// </summary>
		public override void Start()
		{
			// Update UI
			this.UpdateProgressBar(0);

			// Start BER measurement
			this.StartUsbBerMeasure();

			//adjust mode
			Models.SetAdjustMode(true);
			
			// StartUsbBerMeasure has already set the current state to START before this timer is
			// started with argument 1. This class's own WaitingTimer is empty.
			Meas.StartWaitingTimer(1);
		}

		/// <summary>
		/// Meas stop
		/// </summary>
		public override void Stop()
		{
		}

		/// <summary>
		/// Waiting timer processing
		/// </summary>
		public override void WaitingTimer()
		{
		}

		/// <summary>
		/// Settling timer processing
		/// </summary>
		public override void SettlingTimer()
		{
		}

		/// <summary>
		/// Gating timer processing
		/// </summary>
		public override void GaitingTimer()
		{
		}

		/// <summary>
		/// Fourth timer processing
		/// </summary>
		public override void FourthTimer()
		{
		}

		/// <summary>
		/// Fifth timer processing
		/// </summary>
		public override void FifthTimer()
		{
		}
	}
}
