using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Framework {
	/// <summary>
	/// One instrument unit with a native handle for each protocol; Instance() picks the handle for
	/// m_PType on every call.
	/// </summary>
	internal class RemoteElement {

		//************************** Variable Definitions *****************************

		// "CRemote_new" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CRemote_new(uint type);

		// "CRemote_delete" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CRemote_delete(IntPtr p);

		// "CRemote_SetTerminator" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern void CRemote_SetTerminator(IntPtr p, uint type);

		// "CRemote_GetTimeout" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_GetTimeout(IntPtr p);

		// "CRemote_DevEnum" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_DevEnum(IntPtr p);

		// "CRemote_GetDevCount" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_GetDevCount(IntPtr p, out uint pulCount);

		// "CRemote_GetDevName" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_GetDevName(IntPtr p, uint ulIndex,[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder lpszBuffer, uint dwSize);

		// "CRemote_ConnectIndex" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_ConnectIndex(IntPtr p, uint ulIndex);

		// "CRemote_ConnectName" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_ConnectName(IntPtr p, [MarshalAs(UnmanagedType.LPStr)] string lpszBuffer);

		// "CRemote_Disconnect" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_Disconnect(IntPtr p);

		// "CRemote_Send" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_Send(IntPtr p, byte[] lpBuffer, uint ulCount);

		// "CRemote_Receive" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_Receive(IntPtr p, byte[] lpBuffer, uint ulCount);

		// "CRemote_WaitSRQ" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_WaitSRQ(IntPtr p);

		// "CRemote_SetTimout" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_SetTimout(IntPtr p, uint dwTime);

		// "CRemote_DevClear" in C++.
		[DllImport("Remote.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern uint CRemote_DevClear(IntPtr p);

		//*** private member variable (this order) ***

		private object	m_Lock;			///< mutex variable
		private IntPtr	m_InstVisa;		///< instance for VISA protocol
		private IntPtr	m_Inst4882;		///< instance for GPIB  protocol

		private Remotes.PROT  m_PType;	///< protocol type
		private string		 m_Unit;	///< unit type

		private List<string> m_Devices;		///< device name list

		private string		 m_ModId;		///< modle id
		private bool		 m_Reconnected;	///< state of reconnected
		private bool		 m_Connected;	///< true if connected

		private bool		 m_ConnectType;	///< true if connected with devname, false with index
		private string		 m_DevName;		///< device name
		private uint		 m_Index;		///< device index

		/*************************** Function Definitions ***************************/

		/// Constructor of RemoteElement class
		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	constructor of RemoteElement class
		 */
		public RemoteElement(string unit) {
			m_Lock = new object();

			//default
			m_PType = Remotes.PROT.P_VISA;
			// Both native instances are created up front, so SetProtocol only switches handles and
			// Dispose must delete both.
			m_InstVisa = CRemote_new(1);
			m_Inst4882 = CRemote_new(2);
			m_Devices = new List<string>();

			m_Unit = unit;	// unit name
			m_ModId = "";
			m_Reconnected = false;
			m_Connected = false;

			// Until Connect is called, Reconnect tries the empty device name.
			m_ConnectType = true;	// Reconnect() trying connect with devName
			m_DevName = "";
			m_Index = 0;
		} // RemoteElement()

		/// Destructor of RemoteElement class
		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	destructor of RemoteElement class
		 */
		public void Dispose() {
			lock(m_Lock) {
				CRemote_delete(m_InstVisa);
				CRemote_delete(m_Inst4882);
			}	// lock
		}	// ~RemoteElement()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Set type of terminator about one message
		 * @param	type	type of terminator (TERM)
		 */
		public void SetTerminator(Remotes.TERM type) {
			lock(m_Lock) {
				CRemote_SetTerminator(Instance(), (uint) type);
			}	// lock
		}

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Get timeout of connection
		 * @return	the return code. (RET)
		 */
		public Remotes.RET GetTimeout() {
			lock(m_Lock) {
				return (Remotes.RET) CRemote_GetTimeout(Instance());
			}	// lock
		}	// GetTimeout()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	(private func) Get device name string
		 * @param	ulIndex	index (uint32)
		 * @param	devname	return of device name string (std::string&)
		 * @return	the return code. (RET)
		 */
		private Remotes.RET GetDevName(uint ulIndex, out string devname) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
			// The size passed is one more than the builder capacity, which allows 255 characters
			// plus the terminator.
			var ret = (Remotes.RET)CRemote_GetDevName(Instance(), ulIndex, sb, (uint)sb.Capacity + 1);
			if (ret == Remotes.RET.SUCCESS) {
				devname = sb.ToString();
			} else {
				// On failure the name becomes "N/A", so Connect(uint) stores "N/A" as m_DevName
				// when the index lookup fails.
				devname = "N/A";
			}
			return ret;
		}	// GetDevName()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Get device name string
		 * @return	devices name (List<string>)
		 */
		public List<string> GetDevices() {
			lock(m_Lock) {
				var ret = (Remotes.RET) CRemote_DevEnum(Instance());
				// The same list object is cleared and returned each time, so callers holding an
				// earlier result see it change.
				m_Devices.Clear();

				if(ret != Remotes.RET.SUCCESS){
					return m_Devices;
				}

				uint cnt;
				ret = (Remotes.RET) CRemote_GetDevCount(Instance(), out cnt);
				if(ret != Remotes.RET.SUCCESS){
					return m_Devices;
				}

				for(uint i=0; i<cnt; i++){
					string tname;
					ret = GetDevName(i, out tname);
					// Names containing "GPIB" are left out of the list, even when the GPIB
					// protocol is selected.
					if((ret == Remotes.RET.SUCCESS) && (-1 == tname.IndexOf("GPIB"))){
						m_Devices.Add(tname);
					}
				}	// for devs

				return m_Devices;
			}	// lock
		}	// List<string> GetDevices()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	connect to device with index number.
		 * @param	ulIndex	index number (uint)
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Connect(uint ulIndex) {
			// Connect by index records the index as the reconnect key; Reconnect then reuses it.
			m_ConnectType = false;	// if it miss-connect, try connect for reconnect with index
			m_Index = ulIndex;
			// The name lookup runs outside the lock.
			GetDevName(ulIndex, out m_DevName);

			Remotes.RET ret;
			lock(m_Lock) {
				ret = (Remotes.RET) CRemote_ConnectIndex(Instance(), ulIndex);
			}	// lock
			// m_Connected follows only the last connect result.
			m_Connected = (ret == Remotes.RET.SUCCESS) ? true : false;
			m_Reconnected = false;

			return ret;
		}	// Connect()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	connect to device with devname.
		 * @param	devname	device name (const char*)
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Connect(string devname) {
			// Connect by name records the name as the reconnect key.
			m_ConnectType = true;	// if it miss-connect, try connect for reconnect with devname
			m_DevName = devname;

			Remotes.RET ret;
			lock(m_Lock) {
				ret = (Remotes.RET) CRemote_ConnectName(Instance(), devname);
			}	// lock
			m_Connected = (ret == Remotes.RET.SUCCESS) ? true : false;
			m_Reconnected = false;

			return ret;
		}	// Connect()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	reconnect to device with stored device name or index number.
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Reconnect() {
			// Returns success at once while connected, leaving m_Reconnected unchanged.
			if(m_Connected) {
				return Remotes.RET.SUCCESS;
			}

			Remotes.RET ret;
			if(m_ConnectType) {
				ret = Connect(m_DevName);
			} else {
				ret = Connect(m_Index);
			}

			// return of status has to set after connect() function
			if(Remotes.RET.SUCCESS == ret) {
				// Set only after Connect, because Connect itself clears m_Reconnected; the next
				// Send or Query then prefixes "*CLS;".
				m_Reconnected = true;
			}

			return ret;
		}	// Reconnect()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	disconnect to device.
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Disconnect() {
			// return of status has to set after disconnect() function
			m_Connected = false;
			// The flags are cleared before the native call, so the unit counts as disconnected
			// even when the call fails.
			m_Reconnected = false;

			lock(m_Lock) {
				return (Remotes.RET) CRemote_Disconnect(Instance());
			}	// lock
		}	// Disconnect()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	get status of connection
		 * @return	true if unit is on the connection (bool)
		 */
		public bool GetConnected() {
			return m_Connected;
		}	// bool GetConnected()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	send command to device opend.
		 * @param	cmd	command string (std::string)
		 * @param	id	model id (const char*)
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Send(string cmd, string id) {
			lock(m_Lock) {
				Remotes.RET ret;
				byte[] lpBuffer;

				if(m_Reconnected) {	// if connection is new, remote status of unit has to be cleard.
					// A fresh connection clears the instrument status first, e.g. "MEAS?" becomes
					// "*CLS;MEAS?".
					cmd = "*CLS;" + cmd;
				}

				if(null == id) {
					lpBuffer = System.Text.Encoding.ASCII.GetBytes(cmd);
				} else {
					// The model id is prefixed only when it changes or after a reconnect; e.g. a
					// second Send with the same id sends only cmd.
					if((m_ModId != id) || m_Reconnected) {
						lpBuffer = System.Text.Encoding.ASCII.GetBytes(id+cmd);
						m_ModId = id;
					} else {
						lpBuffer = System.Text.Encoding.ASCII.GetBytes(cmd);
					}
				}
				// The reconnect state is used up by this send whether or not the send succeeds.
				m_Reconnected = false;

				ret = (Remotes.RET) CRemote_Send(Instance(), lpBuffer, (uint) lpBuffer.Length);
				return ret;
			}	// lock
		}	// Send()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	recieve data of string from device oponend.
		 * @param	lpBuffer	store of return string with max size (char[])
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Receive(byte[] lpBuffer) {
			lock(m_Lock) {
				// The whole buffer length is offered to the native read.
				return (Remotes.RET) CRemote_Receive(Instance(), lpBuffer, (uint) lpBuffer.Length);
			}	// lock
		}	// Receive()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	simultaneous call of send() and receive() function
		 * @param	cmd		command string to be sent (std::string)
		 * @param	id		model id (char*)
		 * @param	rcv		return receive string from device (std::string&)
		 * @param	tout	timeout [ms] for read command (uint32)
		 * @return	the return code. (RET)
		 */
		public Remotes.RET Query(string cmd, string id, ref string rcv, uint tout) {
			lock(m_Lock) {
				Remotes.RET ret;
				byte[] lpBuffer;
				byte[] out_str;

				if(m_Reconnected) {	// if connection is new, remote status of unit has to be cleard.
					cmd = "*CLS;" + cmd;
				}

				if(null == id) {
					lpBuffer = System.Text.Encoding.ASCII.GetBytes(cmd);
				} else {
					if((m_ModId != id) || m_Reconnected) {
						lpBuffer = System.Text.Encoding.ASCII.GetBytes(id+cmd);
						m_ModId = id;
					} else {
						lpBuffer = System.Text.Encoding.ASCII.GetBytes(cmd);
					}
				}
				m_Reconnected = false;
				ret = (Remotes.RET) CRemote_Send(Instance(), lpBuffer, (uint) lpBuffer.Length);
				if(Remotes.RET.SUCCESS != ret) {
					return ret;
				}

				// Each read waits up to 500, and the loop counts 500 per try, so tout sets the
				// number of tries: tout 3000 gives 6 reads, and tout 0 reads nothing and returns
				// ERR_TIMEOUT.
				ret = (Remotes.RET) CRemote_SetTimout(Instance(), 500);
				if(Remotes.RET.SUCCESS != ret) {
					return ret;
				}
				out_str = new byte[1024];
				uint tcount = 0;
				while(tcount < tout) {
					ret = (Remotes.RET) CRemote_Receive(Instance(), out_str, (uint) out_str.Length);
					// ERR_RECEIVE means no reply yet, so it retries; any other code ends the loop.
					if(Remotes.RET.ERR_RECEIVE != ret) {	// This return code means that there is no response before timeout time.
						if(Remotes.RET.SUCCESS == ret) {
							// The whole 1024-byte buffer is decoded; trailing NULs, CR and LF are
							// trimmed and double quotes are removed.
							rcv = System.Text.Encoding.ASCII.GetString(out_str);
							rcv = rcv.Trim(new char[] {(char)0x0D, (char)0x0A, (char)0x00});
							rcv = rcv.Replace("\"", "");
						}
						return ret;
					}
					tcount += 500;
				}

				return Remotes.RET.ERR_TIMEOUT;	// It means timeout was occured.
			}	// lock
		}	// Query()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Wait of SRQ occure
		 * @return	the return code. (RET)
		 */
		public Remotes.RET WaitSRQ() {
			lock(m_Lock) {
				return (Remotes.RET) CRemote_WaitSRQ(Instance());
			}	// lock
		}	// WaitSRQ()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Set timout for message transmission
		 * @param	dwTime		Set timeout time [s] (uint32)
		 * @return	the return code. (RET)
		 */
		public Remotes.RET SetTimout(uint dwTime) {
			lock(m_Lock) {
				return (Remotes.RET) CRemote_SetTimout(Instance(), dwTime);
			}	// lock
		}	// SetTimout()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Clear device of status.
		 * @return	the return code. (RET)
		 */
		public Remotes.RET DevClear() {
			lock(m_Lock) {
				return (Remotes.RET) CRemote_DevClear(Instance());
			}	// lock
		}	// DevClear()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	set of protocol type
		 * @param	ptype	protocol type (PROT)
		 */
		public void SetProtocol(Remotes.PROT ptype) {
			m_PType = ptype;
		}	// SetProtocol()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	set of protocol type
		 * @return	return unit type (std::string)
		 */
		public string GetUnitType() {
			return m_Unit;
		}	// GetUnitType()

		/*****************************************************************************
		*
		* @brief	(private func) Get instance of current control
		* @comment	"m_PType" is controlled just FRAMEWORK. 
		* @return	current instance (IntPtr)
		*****************************************************************************/
		private IntPtr Instance() {
			// Any value other than P_VISA selects the GPIB handle.
			if(m_PType == Remotes.PROT.P_VISA) {
				return m_InstVisa;
			} else {
				return m_Inst4882;
			}
		}	// IntPtr Instance()
	} // RemoteElement class
}
