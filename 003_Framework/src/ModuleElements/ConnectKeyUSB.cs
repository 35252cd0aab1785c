/*
 * Key for a USB-attached device whose unit number is fixed at 1.
 */
using System;

namespace Framework.ModuleElements {
   public class ConnectKeyUSB : ConnectKey {
		private uint m_USBNo;

		protected uint USBNo {
			get { return m_USBNo; }
		}

		public ConnectKeyUSB(string connectUnit, uint usbNo )
            :base(connectUnit, 1) {

			m_USBNo = usbNo;
        }

		public override string GetModIdCommand() {
			// The prefix is always ":UENT:ID 1;", so USB 2 gives ":UENT:ID 1;:USB:ID 2;".
			string idCmd = base.GetModIdCommand();
			if (m_USBNo > 0 && idCmd.Length > 0) {
				idCmd += string.Format("{0}{1};", ":USB:ID ", m_USBNo);
			}
			return idCmd;
		}

		public override string ToString() {
			return String.Format("{0}({1}:USB{2})", GetModuleName(), ConnectUnit, USBNo);
		}
    }
}
