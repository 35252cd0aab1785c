/*
 * Extends the connection key with a modulation type (NRZ or PAM4). Two keys are equal only when
 * the base class considers them equal and their modulation types match. The hash code comes from
 * the base class, so keys that differ only in modulation share a hash but Equals still tells them
 * apart. ToString adds the modulation label to the module name and its unit and slot.
 */
using System;
using System.Windows.Forms;
using Framework.Command;

namespace Framework.ModuleElements
{
    /// <summary>
    /// 接続キー(変調種別付き)
    /// </summary>
    public class ConnectKeyPAM4Module : ConnectKeyDataIFModule
    {
        #region 変数

        /// <summary>
        /// 変調種別
        /// </summary>
        protected ModulationType m_ModulationType;
        public ModulationType ModType { get { return m_ModulationType; } }

        #endregion

        #region 公開

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="connectUnit">接続テスター</param>
        /// <param name="unitNo">UnitNo番号</param>
        /// <param name="slotNo">SlotNo番号</param>
        /// <param name="dataIF">データ種別</param>
        /// <param name="moduleType">変調種別</param>
        public ConnectKeyPAM4Module(string connectUnit, UInt32 unitNo, UInt32 slotNo, UInt32 dataIF, ModulationType moduleType) :
            base(connectUnit, unitNo, slotNo, dataIF)
        {
            // The modulation type is fixed when the key is built; it is exposed only through the
            // read-only ModType.
            m_ModulationType = moduleType;
        }

        /// <summary>
        /// 比較演算子
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>比較結果(true：等しい false：等しくない)</returns>
        public override bool Equals(object obj)
        {
            ConnectKeyPAM4Module obj2 = obj as ConnectKeyPAM4Module;
            if (obj2 == null)
            {
                // Any other object, including a plain ConnectKeyDataIFModule, is compared by the
                // base rules alone, with no modulation check.
                return base.Equals(obj);
            }

            return Equals(obj2);
        }

        /// <summary>
        /// 比較演算子
        /// </summary>
        /// <param name="modPam4Key">比較対象</param>
        /// <returns>比較結果(true：等しい false：等しくない)</returns>
        public bool Equals(ConnectKeyPAM4Module modPam4Key)
        {
            // The cast selects the base overload that takes ConnectKeyDataIFModule; the modulation
            // type is compared only after that check passes.
            return base.Equals((ConnectKeyDataIFModule)modPam4Key) && (m_ModulationType == modPam4Key.m_ModulationType);
        }

        /// <summary>
        /// ハッシュコード
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // Using the base hash keeps equal keys hashing equally, since equal keys are always
            // base-equal.
            return base.GetHashCode();
        }

        /// <summary>
        /// 出力文字列
        /// </summary>
        /// <returns>"モジュール名 変調種別(接続先:Unit:Slot)"</returns>
        public override string ToString()
        {
            // Every value other than NRZ prints as "PAM4". For example, unit "A", unit number 1
            // and slot 2 give the module name followed by "PAM4(A:Unit1:Slot2)".
            String strModType = ModulationType.NRZ==this.ModType ? "NRZ" : "PAM4";
            return string.Format("{0} {1}({2}:Unit{3}:Slot{4})",
                GetModuleName(), strModType, ConnectUnit, UnitNo, SlotNo);
        }

        #endregion
        public enum ModulationType
        {
            /// <summary>
            /// The numeric values are given explicitly: NRZ is 0 and PAM4 is 1.
            /// </summary>
            NRZ     = 0,
            PAM4    = 1
        }
    }
}
