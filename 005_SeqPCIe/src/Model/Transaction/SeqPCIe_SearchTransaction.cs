/*
 * Customizes the module search for this sequence. _SetDataIFConnectKey looks at one module element
 * at a time: it records whether the name begins with "MU195" and decides which connect key, if
 * any, is registered. _CustomSearchFunction then writes "1" or "0" into SeqPCIe_EquipmentSetup
 * ConnectionGuideSelect based on that record. The record is kept in m_IsDetectMP1900A, which is
 * cleared at construction and in _ClearCustomSearchResult.
 */
using System;
using Framework;
using Framework.Param;
using Framework.ModuleElements;

namespace SeqPCIe.Model.Transaction
{
    class SeqPCIe_SearchTransaction : ElleVan.Model.Transaction.SearchTransaction
    {

        /// <summary>
        /// Becomes true once any inspected module name starts with "MU195", whatever the module
        /// type, and stays true until the next clear.
        /// </summary>
        private bool m_IsDetectMP1900A;

        //==================================================
        // コンストラクタ/デストラクタ関数定義
        //==================================================
        //--------------------------------------------------
        // コンストラクタ
        //--------------------------------------------------
        /// <summary>
        /// インスタンスの初期化を行います。
        /// SeqPCIe_SearchTransaction()
        /// (恩恵) SeqPCIe_SearchTransaction クラスのインスタンスを生成できるようになる。
        /// (用法) SeqPCIe_SearchTransaction objectName = new SeqPCIe_SearchTransaction(ElleVan.Model.Transaction.SearchTransaction.FileNameType.Default);
        /// </summary>
        public SeqPCIe_SearchTransaction(ElleVan.Model.Transaction.SearchTransaction.FileNameType fileNameType)
            : base(fileNameType)
        {
            m_IsDetectMP1900A = false;
        }
        /// <summary>
        /// カスタム検索結果のクリアを行います。(派生クラスのオーバーライド関数)
        /// _ClearCustomSearchResult()
        /// (恩恵) 派生クラスで定義した情報も検索結果をクリアできるようになる。
        /// </summary>
        protected override void _ClearCustomSearchResult()
        {
            m_IsDetectMP1900A = false;
            return;
        }

        protected override void _SetDataIFConnectKey(ConnectKeyModule moduleKey, ModuleElement moduleElement)
        {
            // Any module type counts here, ED as well as PPG.
            if (moduleElement.ModuleName.StartsWith("MU195"))
            {
                m_IsDetectMP1900A = true;
            }

            bool isMU183020A = false;
            bool isMU195020A = false;
            bool isMU183040A = false;
            bool isMU195040A = false;
            if (moduleElement.GetModuleType() == ParamBase.ModType.PPG)
            {
                // IndexOf finds the text anywhere in the name, whereas the later checks use
                // StartsWith.
                if (moduleElement.ModuleName.IndexOf("MU18302") >= 0)
                {
                    isMU183020A = true;
                }
                if (moduleElement.ModuleName.IndexOf("MU19502") >= 0)
                {
                    isMU195020A = true;
                }
            }

            // Both later flags test the same "MU196" prefix and differ only in module type: a PPG
            // sets isMU183040A and an ED sets isMU195040A.
            if (moduleElement.GetModuleType() == ParamBase.ModType.PPG && moduleElement.ModuleName.StartsWith("MU196"))
            {
                isMU183040A = true;
            }
            if (moduleElement.GetModuleType() == ParamBase.ModType.ED && moduleElement.ModuleName.StartsWith("MU196"))
            {
                isMU195040A = true;
            }

            // The first match wins. A PPG found by the IndexOf checks gets exactly one data-IF
            // connect key for its unit and slot, with 1 as the last constructor argument and null
            // passed to _addConnectKey.
            if (isMU183020A || isMU195020A)
            {
                ConnectKeyDataIFModule connectModule = new ConnectKeyDataIFModule(moduleKey.ConnectUnit, moduleKey.UnitNo, moduleKey.SlotNo, 1);
                this._addConnectKey(moduleElement.GetModuleType(), connectModule, null);
            }
            else if (isMU183040A)
            {
            }
            else if (isMU195040A)
            {
            }
            else
            {
                // Modules that match none of the checks fall back to the base handling. "MU196"
                // modules take the empty branches above, so no key is registered and the base is
                // not called for them.
                base._SetDataIFConnectKey(moduleKey, moduleElement);
            }
        }

        /// <summary>
        /// カスタム検索関数を実行します。(派生クラスのオーバーライド関数)
        /// _CustomSearchFunction()
        /// (恩恵) 派生クラスで定義した検索関数も検索することができるようになる。
        /// </summary>
        protected override void _CustomSearchFunction()
        {
            // For example, if one inspected module's name starts with "MU195", the text becomes
            // "1"; if none does, it becomes "0", which replaces any earlier selection either way.
            if (m_IsDetectMP1900A)
            {
                Models.GetParamEnum("SeqPCIe_EquipmentSetup", "ConnectionGuideSelect").SetText("1");
            }
            else
            {
                Models.GetParamEnum("SeqPCIe_EquipmentSetup", "ConnectionGuideSelect").SetText("0");
            }
            return;
        }
    }
}
