/*
 * Extends a unit key with a slot number. Two keys are equal when unit name, unit number and slot
 * match, and the hash combines those three fields, so equal keys hash alike. The addressing
 * command gains a slot part after the unit part.
 */
using System;

namespace Framework.ModuleElements {
    public class ConnectKeyModule : ConnectKey {
        protected uint m_SlotNo;

        #region プロパティ
        public uint SlotNo {
            get { return m_SlotNo; }
        }
        #endregion

        #region 公開メソッド
        public ConnectKeyModule(string connectUnit, uint unitNo, uint slotNo)
            :base(connectUnit, unitNo){
            m_SlotNo = slotNo;
        }
        public override bool Equals(object obj) {
            ConnectKeyModule dmk = obj as ConnectKeyModule;
            if (dmk == null) {
                // Any object that is not a ConnectKeyModule, including a plain ConnectKey such as
                // NONE, compares unequal.
                return false;
            }
            return this.Equals(dmk);
        }
        public bool Equals(ConnectKeyModule moduleKey) {
            if (this.m_ConnectUnit == moduleKey.m_ConnectUnit &&
                this.m_UnitNo == moduleKey.m_UnitNo &&
                this.m_SlotNo == moduleKey.m_SlotNo)
            {
                return true;
            }
            return false;
        }
        public override int GetHashCode() {
            return (this.m_ConnectUnit.GetHashCode() ^ this.m_UnitNo.GetHashCode() ^ this.m_SlotNo.GetHashCode());
        }

		/***********************
		 * 機器を組み込む際は
		 * 必ず継承すること。
		 ***********************/
		public override string GetModIdCommand() {
			string idCmd = base.GetModIdCommand();
			if (m_SlotNo > 0 && idCmd.Length > 0) {
				// Unit 2 with slot 3 gives ":UENT:ID 2;:MOD:ID 3;"; without a unit part nothing is
				// appended.
				idCmd += string.Format("{0}{1};", ":MOD:ID ", m_SlotNo);
			}
			return idCmd;
		}

		public override string ToString() {
			return String.Format("{0}({1}:Unit{2}:Slot{3})", GetModuleName(), ConnectUnit, UnitNo, SlotNo);
		}
        #endregion
    }
}
