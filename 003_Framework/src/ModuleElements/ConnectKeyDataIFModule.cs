/*
 * Adds a data interface number to a slot key and appends it to the addressing command. Against
 * another data interface key, equality compares unit name, unit number, slot and interface.
 * Against a plain ConnectKeyModule it falls back to the three slot-key fields.
 */
using System;

namespace Framework.ModuleElements {
    /// <summary>
    /// GSW/DUT用
    /// </summary>
    public class ConnectKeyDataIFModule : ConnectKeyModule {
        protected uint m_DataIF;
        
        #region プロパティ
        public uint DataIF {
            get { return m_DataIF; }
        }
        #endregion

        #region 公開メソッド

        public ConnectKeyDataIFModule(string connectUnit, uint unitNo, uint slotNo, uint dataIF)
            : base(connectUnit, unitNo, slotNo) {
            m_DataIF = dataIF;
        }

        public override bool Equals(object obj) {
            ConnectKeyDataIFModule gdmk = obj as ConnectKeyDataIFModule;
            if (gdmk == null) {
                // Here a plain ConnectKeyModule with the same unit name, unit number and slot
                // compares equal.
                return base.Equals(obj);
            }
            return this.Equals(gdmk);
        }
        public bool Equals(ConnectKeyDataIFModule dataifKey) {
            return base.Equals(dataifKey) && this.m_DataIF == dataifKey.m_DataIF;
        }
        public override int GetHashCode() {
            // The base hash is enough, because equal keys always share unit name, unit number and
            // slot.
            return base.GetHashCode();
        }

		/***********************
		 * 機器を組み込む際は
		 * 必ず継承すること。
		 ***********************/
		public override string GetModIdCommand() {
			string idCmd = base.GetModIdCommand();
			// The interface part is appended even when the slot part was not, so unit 1, slot 0,
			// interface 3 gives ":UENT:ID 1;:INT:ID 3;".
			if (m_DataIF > 0 && idCmd.Length > 0) {
				idCmd += string.Format("{0}{1};", ":INT:ID ", m_DataIF);
			}
			return idCmd;
		}

		public override string ToString() {
			return String.Format("{0} Data{1}({2}:Unit{3}:Slot{4})", GetModuleName(), DataIF, ConnectUnit, UnitNo, SlotNo);
		}
		#endregion
	}
}
