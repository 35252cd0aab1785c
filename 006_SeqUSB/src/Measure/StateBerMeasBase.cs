using System;
using System.Drawing;
using System.Text;
using System.Net.Sockets;

using Framework;
using Framework.Param;
using SeqUSB.Controller;
using SeqUSB.Model;

namespace SeqUSB.Measure
{
	/// <summary>
	/// BER measurement Control
	/// </summary>
	public class StateBerMeasBase : StateBase
	{
		/// <summary>
		/// measurement host module command
		/// </summary>
		private const uint CMD_STOP  = 0xA5A5A500;
		/// <summary>
		/// The commands share the prefix 0xA5A5A5, and the low byte selects the command: STOP 0,
		/// START 1, GET 2.
		/// </summary>
		private const uint CMD_START = 0xA5A5A501;
		private const uint CMD_GET   = 0xA5A5A502;

		/// <summary>
		/// measurement host module state
		/// </summary>
		public enum BER_STATE
		{
			/// <summary>
			/// These values are cast straight from the first uint of the GET response, so their
			/// order has to match the module's numbering. An unknown value is kept as a plain
			/// number, with no check.
			/// </summary>
			S_IDLE = 0,
			S_ERR,
			S_WAIT,
			S_MEAS,
			S_COMP
		}

		/// <summary>
		/// Tcp client connection
		/// </summary>
		private TcpClient m_Tcp;

		/// <summary>
		/// network stream
		/// </summary>
		private NetworkStream m_Stream;
		#region Framework

		/// <summary>
		/// the constructor
		/// </summary>
		/// <param name="type">state type</param>
		/// <param name="key">key</param>
		public StateBerMeasBase(Meas.State type, string key) 
			: base(type, key)
		{
			// A null stream or client means "not connected"; StopBER and GetBER test for this.
			this.m_Tcp = null;
			this.m_Stream = null;
		}

		/// <summary>
		/// Meas start
		/// </summary>
		public override void Start()
		{
		}

		/// <summary>
		/// Meas stop
		/// </summary>
		public override void Stop()
		{
		}

		/// <summary>
		/// Unlink
		/// </summary>
		public override void Unlink()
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

		/// <summary>
		/// Custom event
		/// </summary>
		public override void CustomEvent()
		{
		}

		#endregion

		#region private method
		/// <summary>
		/// Close TCP connection
		/// </summary>
		private void _Close()
		{
			//close TCP/IP
			if (this.m_Stream != null)
			{
				// The stream is closed before the client. Both fields are nulled, so _Close can be
				// called any number of times.
				this.m_Stream.Close();
				this.m_Stream = null;
			}

			//delete TCP/IP client object
			if (this.m_Tcp != null)
			{
				this.m_Tcp.Close();
				this.m_Tcp = null;
			}
		}

		/// <summary>
		/// command transmitting and receiving
		/// </summary>
		/// <param name="cmd">command</param>
		/// <param name="arg1">argument 1</param>
		/// <param name="arg2">argument 2</param>
		/// <param name="arg3">argument 3</param>
		/// <returns>response</returns>
		private byte[] _SendCmd(uint cmd, uint arg1, uint arg2, uint arg3)
		{
			// The request is 16 bytes: cmd, arg1, arg2, arg3, 4 bytes each, in BitConverter host
			// order. On little-endian Windows CMD_START goes out as 01 A5 A5 A5.
			int offset = 0;
			int length = 16;
			byte[] data = new byte[length];

			//build command
			Array.Copy(BitConverter.GetBytes(cmd), 0, data, offset, 4);
			offset += 4;

			//build argument 1
			Array.Copy(BitConverter.GetBytes(arg1), 0, data, offset, 4);
			offset += 4;

			//build argument 2
			Array.Copy(BitConverter.GetBytes(arg2), 0, data, offset, 4);
			offset += 4;

			//build argument 3
			Array.Copy(BitConverter.GetBytes(arg3), 0, data, offset, 4);

			//transmit command
			try
			{
				// Any failure here, including a null stream, closes the connection and returns
				// null to the caller.
				m_Stream.Write(data, 0, data.Length);
			}
			catch (Exception)
			{
				this._Close();
				return null;
			}

			//receive response
			offset = 0;
			// Every command reads a 40-byte response. Read may return fewer bytes, so the loop
			// keeps reading until all 40 have arrived.
			length = 40;
			data = new byte[length];
			while (offset < length)
			{
				try
				{
					int rcv = m_Stream.Read(data, offset, length - offset);
					
					//connection error
					if (rcv <= 0)
					{
						this._Close();
						return null;
					}

					offset += rcv;
				}
				catch (Exception)
				{
					//read reseponse error
					this._Close();
					return null;
				}
			}

			//return response
			return data;
		}
		#endregion

		#region BER calculate
		/// <summary>
		/// BER start
		/// </summary>
		/// <param name="measTime">measure time in second</param>
		/// <param name="tout">UI Lock detect time out value</param>
		/// <returns>true: success, false: failure</returns>
		public bool StartBER(uint measTime, uint tout)
		{
			try
			{
				// TCP/IP Client Create
				this.m_Tcp = new TcpClient();

				// TCP/IP connection timeout 2S 
				IAsyncResult res = this.m_Tcp.BeginConnect((((ParamNum)Models.GetParamNum("SeqUSB", "IPAddress1")).ToString() + "." +
														   ((ParamNum)Models.GetParamNum("SeqUSB", "IPAddress2")).ToString() + "." +
														   ((ParamNum)Models.GetParamNum("SeqUSB", "IPAddress3")).ToString() + "." +
														   ((ParamNum)Models.GetParamNum("SeqUSB", "IPAddress4")).ToString()), 5001, null, null);
																		
				// After 2000 ms without completion, the SocketException sends this into the same
				// cleanup path. A connect that fails quickly still signals the handle; GetStream
				// then throws on the unconnected client.
				bool blWait = res.AsyncWaitHandle.WaitOne(2000);
				if (!blWait)
				{
					throw new SocketException();
				}

				//TCP/IP connection port is "5001"
				this.m_Stream = this.m_Tcp.GetStream();
				// These 10 s limits bound each Write and Read in _SendCmd.
				this.m_Stream.ReadTimeout = 10000;
				this.m_Stream.WriteTimeout = 10000;
			}
			catch (Exception)
			{
				//close TCP/IP
				this._Close();

				return false;
			}

			// measTime is sent times ten, e.g. 60 s gives 600; uint arithmetic wraps above
			// 429496729. The bit-rate enum text must parse as an unsigned number.
			byte[] bufRecv = this._SendCmd(CMD_START, measTime * 10, tout, uint.Parse(((ParamEnum)Models.GetParamEnum("SeqUSB", "UsbOperationBitratePpg")).ToString()));
			// The START response content is not looked at; only a complete exchange counts as
			// success.
			if (bufRecv == null)
			{
				//close TCP/IP
				this._Close();

				return false;
			}

			return true;
		}

		/// <summary>
		/// BER stop
		/// </summary>
		public void StopBER()
		{
			//TCP/IP not connect
			if (this.m_Tcp == null || this.m_Stream == null)
			{
				// A connection that is only half set up is still released.
				this._Close();
				return;
			}

			// The STOP result is ignored, and the connection is closed either way.
			this._SendCmd(CMD_STOP, 0, 0, 0);

			this._Close();
		}
		/// <summary>
		/// BER result get
		/// </summary>
		/// <param name="State">measurement host module state</param>
		/// <param name="SyncLostCount">sync lost count</param>
		/// <param name="ErrorCount">error count</param>
		/// <param name="TotalBitCount">bit count</param>
		/// <param name="CurrentErrorCount">current error count</param>
		/// <param name="CurrentBitCount">curretn bit count</param>
		/// <returns>true: success, false: failure</returns>
		public bool GetBER(out BER_STATE State, out uint SyncLostCount, out ulong ErrorCount, out ulong TotalBitCount,out ulong CurrentErrorCount ,out ulong CurrentBitCount)
		{
			// TCP Not Connect
			if (this.m_Tcp == null || this.m_Stream == null)
			{
				// Out parameters must be set on every path. A failure reports S_ERR with all
				// counts zero, and the caller then has no connection.
				this._Close();
				State = BER_STATE.S_ERR;
				SyncLostCount = 0;
				ErrorCount = 0;
				TotalBitCount = 0;
				CurrentErrorCount = 0;
				CurrentBitCount = 0;
				
				return false;
			}

			byte[] bufRecv = this._SendCmd(CMD_GET, 0, 0, 0);
			//Get Failure
			if (bufRecv == null)
			{
				this._Close();
				State = BER_STATE.S_ERR;
				SyncLostCount = 0;
				ErrorCount = 0;
				TotalBitCount = 0;
				CurrentErrorCount = 0;
				CurrentBitCount = 0;
				
				return false;
			}

			// Response layout: state u32 at 0, sync-lost u32 at 4, error u64 at 8, total bits u64
			// at 16, current error u64 at 24, current bits u64 at 32, 40 bytes in all.
			int offset = 0;

			//  All Count
			State = (BER_STATE)BitConverter.ToUInt32(bufRecv, offset);
			offset += 4;

			SyncLostCount = BitConverter.ToUInt32(bufRecv, offset);
			offset += 4;

			ErrorCount = BitConverter.ToUInt64(bufRecv, offset);
			offset += 8;

			TotalBitCount = BitConverter.ToUInt64(bufRecv, offset);
			offset += 8;

			//  Current Count
			CurrentErrorCount = BitConverter.ToUInt64(bufRecv, offset);
			offset += 8;

			CurrentBitCount = BitConverter.ToUInt64(bufRecv, offset);
			return true;
		}

		/// <summary>
		/// UpdateProgressBar
		/// </summary>
		/// <param name="num"></param>
		public void UpdateProgressBar(int num)
		{
			//Progress & Percentage
			ParamNum progressNum = Models.GetParamNum("SeqUSBBerMeas", "ProgressBerMeasurement");
			progressNum.SetText(num.ToString());
		}
		#endregion
		#region Error setting
		/// <summary>
		/// SetEnableDisableForUSBSequencePattern
		/// </summary>
		/// <param name="enbl"></param>
		public void SetEnableDisableForUSBSequencePattern(bool enbl)
		{
			// The status of the enable is switched when loopback control item operates through, "enbl" be judging it.
			Models.GetParam("SeqUSB", "UsbLoopbackTestPtn").SetEnable(enbl);
			// Three of these pattern parameters are also switched in
			// _SetEnableDisableForUSBBerMeas.
			Models.GetParam("SeqUSB", "UsbCompliancePtnSel8b10b").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbCompliancePtnSel128b132b").SetEnable(enbl);

			// set Item
			Models.GetParam("SeqUSB", "BerMeasurementTimeGen1").SetEnable(enbl);
			Models.GetParam("SeqUSB", "BerMeasurementTimeGen2").SetEnable(enbl);
			Models.GetParam("SeqUSB", "ErrorCountThreshold").SetEnable(enbl);
			// StartBER reads the address from these parameters, so locking them keeps the target
			// fixed during a run.
			Models.GetParam("SeqUSB", "IPAddress1").SetEnable(enbl);
			Models.GetParam("SeqUSB", "IPAddress2").SetEnable(enbl);
			Models.GetParam("SeqUSB", "IPAddress3").SetEnable(enbl);
			Models.GetParam("SeqUSB", "IPAddress4").SetEnable(enbl);
			Models.GetParam("SeqUSB", "MeasurementCycle").SetEnable(enbl);
		}
		#endregion

		#region Ber Measurement Setting
		/// <summary>
		/// Set enable
		/// </summary>
		public void SetEnable()
		{
			// Loopback Edit Gen1 can be edited
			Models.SetEnableParams("SeqUSBEdit_G1");
			// SetEnable and SetDisable touch the same groups and items, so a disable can be fully
			// undone.
			Models.SetEnableParams("SeqUSBEdit_G2");
			this._SetEnableDisableForUSBBerMeas(true);
		}

		/// <summary>
		/// Set disable
		/// </summary>
		public void SetDisable()
		{
			Models.SetDisableParams("SeqUSBEdit_G1");
			Models.SetDisableParams("SeqUSBEdit_G2");
			this._SetEnableDisableForUSBBerMeas(false);
		}

		/// <summary>
		/// StartUsbBerMeasure
		/// </summary>
		public void StartUsbBerMeasure()
		{
			// reset value
			ParamEnum paramEnum1 = (ParamEnum)Models.GetParamEnum("SeqUSBBerMeas", "SyncCheckerOnOff");
			// Results and sync state are reset before the state changes, so values from the last
			// run do not remain.
			paramEnum1.SetText("0");

			//initialization
			ParamString paramString1 = (ParamString)Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBits");
			paramString1.SetDefault();

			ParamString paramString2 = (ParamString)Models.GetParamString("SeqUSBBerMeas", "BerMeasurementEc");
			paramString2.SetDefault();

			ParamString paramString3 = (ParamString)Models.GetParamString("SeqUSBBerMeas", "BerMeasurementBer");
			paramString3.SetDefault();

			// The judge shows "---" on white until a result arrives.
			this.UpdateLoopbackMonitor("SeqUSBBerMeas", "BerMeasurementJudge", "---", Color.White);

			// BER Monitor ON
			ParamEnum pe = (ParamEnum)Models.GetParamEnum("SeqUSBConfig", "BerMonitor");
			// Only the SeqUSBConfig BerMonitor parameter is set here. The monitor window itself is
			// handled in CheckBERMonitorMode.
			pe.SetText("1");

			// State -> Start
			Meas.SetBerMeasState(Meas.BState.B_Measure);
			Meas.SetCurrentState(Meas.State.S_Measure);
		}
		/// <summary>
		/// CheckBERMonitorMode
		/// </summary>
		public void CheckBERMonitorMode()
		{
			Cont_SeqUSBResultBerMeas contBer = (Cont_SeqUSBResultBerMeas)Conts.GetCont("SeqUSBBerMeas");
			Model_SeqUSBResultBerMeas modelBer = (Model_SeqUSBResultBerMeas)Models.GetModel("SeqUSBBerMeas");

			// when BERMonitorMode ON
			if (((ParamEnum)Models.GetParamEnum("SeqUSBBerMeas", "BERMonitorMode")).ToString() == "1")
			{
				// judgement
				if (modelBer.GetjudgeBERMonitorMode())
				{
					// Parameter on and window already shown: nothing is done. Parameter off and
					// window shown: hide. Parameter on and not shown: show.
					return;
				}
				else
				{
					// show
					contBer.ShowBERMonitor();
				}
			}
			else
			{
				// judgement
				if (modelBer.GetjudgeBERMonitorMode())
				{
					// off
					contBer.HideBERMonitor();
				}
			}
		}

		/// <summary>
		/// _SetEnableDisableForUSBBerMeas
		/// </summary>
		/// <param name="enbl"></param>
		private void _SetEnableDisableForUSBBerMeas(bool enbl)
		{
			Cont_SeqUSB contSeqUSB = (Cont_SeqUSB)Conts.GetCont("SeqUSB");

			//Item 
			contSeqUSB.SetEnableforSequence(enbl);

			// The bit rate is sent as the third START argument, so it is locked along with the
			// pattern settings.
			Models.GetParam("SeqUSB", "UsbOperationBitratePpg").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbDisableScrambling").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbSkpInsert").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbSkpLengthG2").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbSkpIntervalG2").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbSkpLengthG1").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbSkpIntervalG1").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbLoopbackTestPtn").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbCompliancePtnSel8b10b").SetEnable(enbl);
			Models.GetParam("SeqUSB", "UsbCompliancePtnSel128b132b").SetEnable(enbl);
		}
		#endregion
	}
}
