/*
 * Controls the PAM pattern part of the JTL settings form. It binds the pattern combo box to the
 * PAMPatternSelect parameter and shows or hides the PAM panel and its manual-setting button from
 * the selected measurement type. It also opens and closes the manual-setting form as a modal
 * dialog. After a settings file is loaded, the same visibility handler is replayed so the panel
 * matches the loaded type.
 */
namespace ElleVan.Controller
{
    using System.Windows.Forms;

    using Framework;
    using Framework.Param;
    using ElleVan;
    using ElleVan.Model;
    using ElleVan.View;

    /// <summary> PAMパターンの設定を行うコントローラ </summary>
    public class Cont_PAMSet : ContBase
    {
        /// <summary>
        /// JTL設定画面
        /// </summary>
        private Form_SetJtl m_FormSetJtl;

        /// <summary>
        /// PAMマニュアル設定画面
        /// </summary>
        private Form_PAMManualSetting m_Form_PAMManualSetting;

        /// <summary>
        /// PAMパターンの設定を行うコントローラ
        /// </summary>
        /// <param name="key">モデルクラスの参照キー</param>
        public Cont_PAMSet(string key)
          : base(key, new Model_PAMSet(key))
        {
            // Instance View.
            m_FormSetJtl         = (Form_SetJtl)Conts.GetView("Form_SetJtl");
            // Both views come from Conts, and the casts throw InvalidCastException if a different
            // view type is returned under these names.
            m_Form_PAMManualSetting = (Form_PAMManualSetting)Conts.GetView("Form_PAMManualSetting");

            // Assign parameter mapping.
            AssignControlToParamKey("PAMPatternSelect", m_FormSetJtl.comboBoxPAMPatternSelect);

            // The measurement type combo is not bound to a parameter here; this controller only
            // reacts to its selection changes.
            m_FormSetJtl.comboBoxJtlMeasTypeSelect.SelectedIndexChanged += new System.EventHandler(this.JtlMeasTypeSelect_SelectedIndexChanged);
            m_FormSetJtl.buttonPAMManualSettingOpen.Click += new System.EventHandler(this.buttonPAMManualSettingOpen_Click);
            m_Form_PAMManualSetting.buttonPAMManualSettingClose.Click += new System.EventHandler(this.buttonPAMManualSettingClose_Click);

        }

        /// <summary>
        /// ろーどしたとき
        /// 表示の変更
        /// </summary>
        /// <param name="upEvent">Event時のデリゲートメソッド</param>
        public override void AfterLoadSettingFile(UPDATE_ALLPARAMS_EVENT upEvent)
        {
            // The combo box is passed as sender because the handler reads the selection from
            // sender; the handler never uses the EventArgs, so null is passed.
            JtlMeasTypeSelect_SelectedIndexChanged(m_FormSetJtl.comboBoxJtlMeasTypeSelect, null);
        }

        /// <summary>
        /// MEAS選択
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベントを処理する引数</param>
        private void JtlMeasTypeSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox cb  = (ComboBox)sender;
            // The selected item is cast to ParamEnum.ITEM and then to int. Item value 1 shows the
            // PAM panel and the manual-setting button, and any other value, for example 0, hides
            // both.
            int temp = (int)(ParamEnum.ITEM)cb.SelectedItem;

            if (temp == 1)
            {
                m_FormSetJtl.panelPAMPattern.Show();
                m_FormSetJtl.buttonPAMManualSettingOpen.Show();
            }
            else
            {
                m_FormSetJtl.panelPAMPattern.Hide();
                m_FormSetJtl.buttonPAMManualSettingOpen.Hide();
            }
        }

        /// <summary>
        /// PAMマニュアル設定の表示
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベントを処理する引数</param>
        private void buttonPAMManualSettingOpen_Click(object sender, System.EventArgs e)
        {
            m_Form_PAMManualSetting.StartPosition = FormStartPosition.CenterParent;
            // ShowDialog with the JTL form as owner blocks until the manual form closes, and
            // CenterParent places the dialog over that owner.
            m_Form_PAMManualSetting.ShowDialog(m_FormSetJtl);
        }

        /// <summary>
        /// PAMマニュアル設定の表示を閉じる
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベントを処理する引数</param>
        private void buttonPAMManualSettingClose_Click(object sender, System.EventArgs e)
        {
            // Closing the modal form returns control to the ShowDialog call in the open handler.
            m_Form_PAMManualSetting.Close();
        }
    }
}
