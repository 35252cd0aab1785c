/*
 * Identifies where a module is connected by unit name and unit number, and builds the SCPI prefix
 * that addresses it. NONE, with an empty name and unit 0, stands for no connection. Derived keys
 * add slot, data interface or USB numbers and extend the command.
 */
using System;

namespace Framework.ModuleElements {
    public class ConnectKey {
        protected string m_ConnectUnit;
        protected uint m_UnitNo;

        static public readonly ConnectKey NONE = new ConnectKey("", 0);

        /// <summary> 接続先ユニット </summary>
        public string ConnectUnit {
			get { return m_ConnectUnit; }
		}
        /// <summary> ユニット番号 </summary>
		public uint UnitNo {
			get { return m_UnitNo; }
		}

        public ConnectKey(string connectUnit, uint unitNo) {
			m_ConnectUnit = connectUnit;
            m_UnitNo = unitNo;
        }

		/***********************
		 * 機器を組み込む際は
		 * 必ず継承すること。
		 ***********************/
		public virtual string GetModIdCommand() {
			string ret = "";
			if (m_UnitNo > 0) {
				// Unit 3 gives ":UENT:ID 3;", and unit 0 gives an empty string, after which
				// derived classes append nothing.
				ret = string.Format("{0}{1};", ":UENT:ID ", m_UnitNo);
			}
			return ret;
		}

		public override string ToString() {
			// Reference comparison, since ConnectKey defines no == operator.
			if (this == ConnectKey.NONE) {
				return "None";
			}
			return String.Format("{0}({1}:Unit{2})", GetModuleName(), ConnectUnit, UnitNo);
		}

		// マッピングされているモジュール名を取得
		protected string GetModuleName() {
            ModuleElement me = Models.ModuleManager.GetModuleElement(this);
            if (me == null) {
                return "None";
            }
            return me.ModuleName;
		}
    }
}
