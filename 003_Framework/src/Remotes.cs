using System;
using System.Collections.Generic;

namespace Framework {
	/// <summary>
	/// Process-wide registry of units, keyed by unit type string, with an adjustment mode that
	/// connects a unit only for the length of each command.
	/// </summary>
	public class Remotes {

/***** definitions (this order) *****/
		//****************** Variable Definitions ***********************
		internal const int DEFAULT_TIMEOUT = 30000;

		/// <summary>
		/// Log tag for the error queue query lines.
		/// </summary>
		private const string _loghead = "remote";
		private static Remotes m_Instance;

/***** data stuructures (this order) *****/
		//****************** Enumeration Definitions ********************
		public enum RET
		{
			SUCCESS = 0,			///< HANDLER was executed successfully
			ERR_PARAM,				///< invalid parameters were passed to HANDLER
			ERR_INIT,				///< error occured H/W initialization
			ERR_NO_DEVICE,			///< specified device does not exist
			ERR_CONNECT,			///< connection has been failed
			ERR_DISCONNECT,			///< disconnection has been failed
			ERR_UNCONNECT,			///< device is not connected
			ERR_SEND,				///< data transmission has been failed
			ERR_RECEIVE,			///< no data were sent from device
			ERR_SRQ,				///< error occured during waiting SRQ
			ERR_DEV_CLEAR,			///< error occured during clearing device
			ERR_TIMEOUT,			///< timeout
			/// <summary>
			/// The first ERR_ codes are numbered in order after SUCCESS, so their order must match
			/// the native return values.
			/// </summary>
			ERR_OTHER		= 0x7fffffff		///< internal error (other than abve ones)
		};	// RET enum


		// messages for inhaling error codes
		public class RemoteException : System.Exception {
			public RemoteException(String str) : base(str) {
			}
		};

		public class RemoteElementException : RemoteException {
			/// <summary>
			/// The message is the enum name, for example "ERR_SEND".
			/// </summary>
			public RemoteElementException(RET ret) : base(ret.ToString()) {
			}
		};

		public class ScpiCommandException : RemoteException {
			public ScpiCommandException(String rcv)
				: base(rcv) {
			}
		}

		public class ParameterErrorException : ScpiCommandException {
			public ParameterErrorException(String rcv)
				: base(rcv) {
			}
		}

		public class SettingConflictException : ScpiCommandException {
			public SettingConflictException(String rcv)
				: base(rcv) {
			}
		}

		/***** enumerations (this order) *****/
		/*****************************************************************************
		* @brief	注フラグ宣言
		* @ bug	
		* @ warning	
		* @ Caution	
		* @ Example	
		*****************************************************************************/
		public enum PROT 
		{
			P_VISA = 1,	///< VISA protocol
			P_4882 = 2	///< GPIB  protocol
		};	// PROT enum


		/*****************************************************************************
		* @brief	終端記号のProtocol
		* @ bug	
		* @ warning	
		* @ Caution	
		* @ Example	
		*****************************************************************************/
		public enum TERM
		{
			NON  = 1,	///< NO TERMINATION
			LF   = 2,	///< Such like, Agilent3 Series
			CRLF = 3	///< Such like, ANDO
		};	// TERM enum

/***** instance variable (this order) *****/
		private List<RemoteElement> m_Units;
		private List<RemoteElement> m_UnitsInAdjustMode;
		private bool m_AdjustMode;

/***** private funcions (this order) *****/
		/*****************************************************************************
		* @brief	Constructor
		*****************************************************************************/
		private Remotes() {
			// static
			m_Units = new List<RemoteElement>();
			m_UnitsInAdjustMode = new List<RemoteElement>();
			m_AdjustMode = false;
		}

		/*****************************************************************************
		* @brief	get of self instance pointer (singleton)
		* @return	sinbleton instance (Remotes)
		*****************************************************************************/
		private static Remotes _Instance() {
			// Lazy creation without a lock; two threads that arrive first together can each build
			// an instance.
			if(null == m_Instance) {
				m_Instance = new Remotes();
			}
			return m_Instance;
		}	// _Instance()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	set unit infomation (wrapper 4 private funcion)
		 * @param	utype	unit type (const char*)
		 */
		public static void AddUnit(string utype) {
			// Duplicate types are allowed, but _Unit always finds the first one added.
			_Instance().m_Units.Add(new RemoteElement(utype));
		}	// AddUnit()

		public static void Clear() {
			// Each unit is disconnected and its native handles freed; m_UnitsInAdjustMode is left
			// as it is.
			_Instance().m_Units.ForEach(re => {
				re.Disconnect();
				re.Dispose();
			});
			_Instance().m_Units.Clear();
		}

		/*****************************************************************************
		* @brief	set type of terminator about one message (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @param	ttype	type of terminator (TERM)
		* @return	None.
		*****************************************************************************/
		public static void SetTerminator(string utype, TERM ttype) {
			_Instance()._Unit(utype).SetTerminator(ttype);
		}	// SetTerminator()

		/*****************************************************************************
		* @brief	get timeout of connection (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET GetTimeout(string utype) {
			// Any result other than SUCCESS is thrown as RemoteElementException, so callers only
			// ever get SUCCESS back.
			RET ret = _Instance()._Unit(utype).GetTimeout();
			_judgeDLLReturnCode(ret);
			return ret;

		}	// GetTimeout()

		/*****************************************************************************
		* @brief	get devices list (don't require connecting to device)
		* @param	utype	unit type (const char*)
		* @return	devices name (std::vector)
		*****************************************************************************/
		public static List<string>  GetDevices(string utype) {
			return _Instance()._Unit(utype).GetDevices();
		}	// GetDevices()

		/*****************************************************************************
		* @brief	connect to device with index number. (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @param	ulIndex	index number (uint32)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET Connect(string utype, uint ulIndex) {
			Models.Log.WriteLine(utype, string.Format("Connect... Select:[{0}]", ulIndex));
			RET ret = _Instance()._Unit(utype).Connect(ulIndex);
			_judgeDLLReturnCode(ret);
			return ret;

		}	// Connect()

		/*****************************************************************************
		* @brief	connect to device with devname. (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @param	devname	device name (const char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET Connect(string utype, string devname) {
			Models.Log.WriteLine(utype, string.Format("Connect... Select:[{0}]", devname));
			RET ret = _Instance()._Unit(utype).Connect(devname);
			_judgeDLLReturnCode(ret);
			return ret;

		}	// Connect()

		/*****************************************************************************
		* @brief	reconnect of device
		* @param	utype	unit type (const char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		private static RET Reconnect(string utype) {
			Models.Log.WriteLine(utype, string.Format("Reonnect... "));
			RET ret = _Instance()._Unit(utype).Reconnect();
			_judgeDLLReturnCode(ret);
			return ret;

		}	// Reconnect()
		/*****************************************************************************
		* @brief	disconnect to device. (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET Disconnect(string utype) {
			Models.Log.WriteLine(utype, "Disconnect...");
			RET ret = _Instance()._Unit(utype).Disconnect();
			_judgeDLLReturnCode(ret);
			return ret;
		}	// Disconnect()


		/*****************************************************************************
		* @brief	Wait of SRQ occure (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET WaitSRQ(string utype) {
			RET ret = _Instance()._Unit(utype).WaitSRQ();
			_judgeDLLReturnCode(ret);
			return ret;

		}	// WaitSRQ()

		/*****************************************************************************
		* @brief	Set timout for message transmission (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @param	dwTime	Set timeout time [s] (uint32)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET SetTimout(string utype, uint dwTime) {
			RET ret = _Instance()._Unit(utype).SetTimout(dwTime);
			_judgeDLLReturnCode(ret);
			return ret;

		}	// SetTimout()

		/*****************************************************************************
		* @brief	Clear device of status. (wrapper for private funcion)
		* @param	utype	unit type (const char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET DevClear(string utype) {
			RET ret = _Instance()._Unit(utype).DevClear();
			_judgeDLLReturnCode(ret);
			return ret;
		}	// DevClear()

		/*****************************************************************************
		* @brief	set of protocol type
		* @param	utype	unit type (const char*)
		* @param	ptype	protocol type (PROT)
		*****************************************************************************/
		public static void SetProtocol(string utype, PROT ptype) {
			_Instance()._Unit(utype).SetProtocol(ptype);
		}	// SetProtocol()

/***** private functions (this order) *****/
		/// get of instance width specified unit type
		/*****************************************************************************
		* @brief	get of instance width specified unit type
		* @param	utype	unit type (const char*)
		* @return	instance (RemoteElement)
		*****************************************************************************/
		private RemoteElement _Unit(string utype) {
		// Returns null for an unknown type, so every wrapper then throws NullReferenceException.
		return m_Units.Find(u => {
			return u.GetUnitType() == utype;
		});
		}	// RemoteElement+ _Unit()

		/*****************************************************************************
		* @brief	send command to device oponend.
		* @param	cmd		command string to set (std::string)
		* @param	id		model id (char*)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET Send(string utype, string cmd, string id) {
			RET ret;

			if (_Instance().m_AdjustMode) {
				// In adjustment mode each command opens its own connection, and the unit is
				// released again after it.
				ret = Reconnect(utype);
				if (RET.SUCCESS != ret) {
					_judgeDLLReturnCode(ret);
					return ret;
				}
			}
			ret = _Instance()._Unit(utype).Send(cmd, id);
			_judgeDLLReturnCode(ret);

			// work around DLL error
			// SCOPEの場合は付け足し処理が機能しない事があるため、
			// ""に対し、書き込み動作を行っている。
			// SCOPE以外にdll不具合が波及した場合はSCOPE以外も除外条件に入れる(※ただし、debug時間が短くなる)。
			if (utype != "Scope") {
				// After each send the error queue is read so that a rejected command throws; Scope
				// units skip this check.
				_sendSystErrQuery(utype, id);
			}

			// set mode, see setAdjustMode()
			if (_Instance().m_AdjustMode) {
				// The Disconnect result is thrown on failure; ret here is already SUCCESS, because
				// a failed send threw earlier.
				Disconnect(utype);
				if (RET.SUCCESS != ret) {
					_judgeDLLReturnCode(ret);
					return ret;
				}
			}

			return ret;

		}	// Send()

		/*****************************************************************************
		* @brief	simultaneous call of send() and receive() function (wrapper for private)
		* @param	utype	unit type (const char*)
		* @param	cmd		command string to be sent (std::string)
		* @param	id		model id (char*)
		* @param	rcv		return receive string from device (std::string&)
		* @param	tout	timeout [ms] for read command (uint32)
		* @return	the return code. (RET)
		*****************************************************************************/
		public static RET Query(string utype, string cmd, string id, ref string rcv, uint tout) {
			RET ret;
			if (_Instance().m_AdjustMode) {
				ret = Reconnect(utype);
				if (RET.SUCCESS != ret) {
					_judgeDLLReturnCode(ret);
					return ret;
				}
			}
			ret = _Instance()._Unit(utype).Query(cmd, id, ref rcv, tout);
			if (RET.ERR_TIMEOUT == ret) {
				// A timed-out reply reads the error queue with a 1000 wait, which may throw a SCPI
				// error before the timeout itself is raised.
				_sendSystErrQuery(utype, id, 1000);
				// really never support timeupt occured situation.
			}

			_judgeDLLReturnCode(ret);

			// set mode, see setAdjustMode()
			if (_Instance().m_AdjustMode) {
				Disconnect(utype);
				if (RET.SUCCESS != ret) {
					_judgeDLLReturnCode(ret);
					return ret;
				}
			}

			return ret;
		}	// Query()

		/// 調整モードと通常モードの切り替え
		/// 切り替え実行前にremote状態が保持されている場合はfalseを返す
		/// 切り替え実行途中で時間切れ等失敗した場合はfalseを返す
		/*****************************************************************************
		* @brief	
		* @param	m		true if yourmode (bool)
		* @return	true if you trid to mode and you have not got invalid status, false otherwise. (bool)
		*****************************************************************************/
		internal static bool SetAdjustMode(bool m) {
			// Asking for the current mode does nothing and returns true.
			if (m == _Instance().m_AdjustMode) {
				// 何もせずtrue
				return true;
			} else if (m) {
				// 調整モード開始時の処理: いったん全機器から切断する
				// 万が一途中で調整モードから戻した場合もdisconnectに失敗したュニットは
				// 処理しないものとする
				foreach (var i in _Instance().m_Units) {
					// Only units connected now are released and remembered; they are reconnected
					// when the mode ends.
					if (i.GetConnected()) {
						i.Disconnect();
						_Instance().m_UnitsInAdjustMode.Add(i);
					}
				}

				_Instance().m_AdjustMode = m;
				return true;
			} else {
				// 調整モード終了時の処理: ユニット電源をOFFにしても安全なように全機器の状態を
				// クリアして切断する
				// 通常モードに戻すので、エラーが出ても構わない。


				RET ret = RET.SUCCESS;
				foreach (var unit in _Instance().m_UnitsInAdjustMode) {
					// The error queue query is sent so that leaving the mode ends on a real
					// exchange; the first failure stops the loop.
					ret = unit.Reconnect();
					if (RET.SUCCESS != ret) {
						break;
					}

					// "*CLS"だと送信に時間がかからず（タイマーに引っかからず）
					// VISAから切り離さないので使えない
					string rcv = "";
					ret = unit.Query(":SYST:ERR?", null, ref rcv, 3000);
					if (RET.SUCCESS != ret) {
						break;
					}
				}
				// On failure the list and the mode flag stay as they are, so a later call retries
				// every remembered unit.
				if (RET.SUCCESS == ret) {
					// 成功
					_Instance().m_UnitsInAdjustMode.Clear();
					_Instance().m_AdjustMode = m;
					return true;
				} else {
					// 失敗
					foreach (var i in _Instance().m_UnitsInAdjustMode) {
						// Units already reconnected in the loop are released again after a
						// failure.
						if (i.GetConnected()) {
							i.Disconnect();
						}
					}
					return false;
				}
			}
		}
		internal static bool GetAdjustMode() {
			return _Instance().m_AdjustMode;
		}

		private static void _sendSystErrQuery(string utype, string id, uint tout = DEFAULT_TIMEOUT) {
			// deviceで製品が異常な状態になっていないかを調査する
			// SCPI返答(rcv)が'0,No Error'を除いて何か文字が入っていれば異常な状態である
			string rcv = "";
			Models.Log.WriteLine(utype, string.Format(" [send]:{0,-8} > {1}", _loghead, ":SYST:ERR?"));
			// Any reply such as "0,No Error" gives code 0 and passes; a nonzero code sends *CLS
			// with id and may throw.
			var ret = _Instance()._Unit(utype).Query(":SYST:ERR?", null, ref rcv, tout);
			Models.Log.WriteLine(utype, string.Format(" [recv]:{0,-8} < {1}", _loghead, rcv));
			_judgeDLLReturnCode(ret);

			int code;
			if (0 != (code = _getRemoteErrorCode(rcv))) {
				Models.Log.WriteLine(utype, string.Format(" [send]:{0,-8} > {1}", _loghead, "*CLS"));

				// deviceを正常な状態に戻す
				_Instance()._Unit(utype).Send("*CLS", id);

				// とりあず、ログに記録されるメッセージをビミョーに変えておくか
				switch (code) {
					// Only -220 and -221 throw; other nonzero codes are cleared with *CLS and then
					// ignored.
					case -220:
						throw new ParameterErrorException(rcv);
					case -221:
						throw new SettingConflictException(rcv);

					default:
						break;
				}
			}
		}

		private static void _judgeDLLReturnCode(RET ret) {
			if (RET.SUCCESS != ret) {
				throw new RemoteElementException(ret);
			}
		}

		/*****************************************************************************
		* @brief	
		* @param	rcv	return (std::string)
		* @return			（std::）
		*****************************************************************************/
		private static int _getRemoteErrorCode(string rcv) {
			// The code is the text before the first comma, e.g. "-221,Settings conflict" gives
			// -221; no comma throws NotSupportedException, and a number that does not parse throws
			// FormatException.
			int ret = rcv.IndexOf(',');
			if (-1 == ret) {
				throw new NotSupportedException();
			}

			int code = int.Parse(rcv.Substring(0, ret));

			return code;
		}	// getRemoteErrorCode()

	} // Remotes singleton
}
