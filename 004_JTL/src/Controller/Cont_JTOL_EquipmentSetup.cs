/*
 * Sets up the JTOL equipment setup screen on the shared main form and the connection form. The
 * constructor hooks Enter and Leave on the Jitter, PPG1 and ED combo boxes and CheckedChanged on
 * the combination checkbox. It also adds a noise generator checkbox panel under the ED combo box
 * and binds that checkbox to the "UseNoiseGenerator" parameter. Entering a combo box outlines its
 * part of the main-form diagram. Leaving a combo box or toggling either checkbox calls
 * SetConnectionGuidePicture, which chooses one of three diagrams and shows it on both forms.
 * UpdateConnect enables or disables that parameter according to the connection state.
 */
using System;

using System.Drawing;

using Framework;
using ElleVan.Controller;
using ElleVan.View;


namespace JTL.Controller
{
    /// <summary>
    /// JTOL用機器セットアップ画面のコントローラです。
    /// </summary>
    public class Cont_JTOL_EquipmentSetup : ContBase
    {
        private FormMain m_FormMain;
        private Form_Connection m_FormConnection;
        /// <summary>
        /// Created in the constructor, but the other methods find the panel through its Name in
        /// groupBoxEquipment.Controls rather than through this field.
        /// </summary>
        private JTL.View.SubControls.Equipment_UseNoiseGenerator panelUseNoiseGenerator;


        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="key">画面名</param>
        public Cont_JTOL_EquipmentSetup( string key )
            : base( key, new JTL.Model.Model_JTOL_EquipmentSetup( key ) )
        {
            // アタッチ
            m_FormMain = (FormMain)Conts.GetMainView(); // MainViewはスタートアップフォームのみ（モードボタンに関係なく）
            m_FormConnection = (Form_Connection)Conts.GetView( "Form_Connection" );

            // コンボボックスがフォーカスを取得したときのイベント
            m_FormMain.comboBoxSQASelectJitter.Enter += new EventHandler( JitterComboBox_Enter );
            // Leave reuses the checkbox handler, so when focus moves off a combo box the diagram
            // is chosen again from the two checkbox states.
            m_FormMain.comboBoxSQASelectJitter.Leave += new EventHandler( combinationCheckboxChanged );
            m_FormMain.comboBoxSQASelectPPG1.Enter += new EventHandler( PPGComboBox_Enter );
            m_FormMain.comboBoxSQASelectPPG1.Leave += new EventHandler( combinationCheckboxChanged );
            m_FormMain.comboBoxSQASelectED.Enter += new EventHandler( EDComboBox_Enter );
            m_FormMain.comboBoxSQASelectED.Leave += new EventHandler( combinationCheckboxChanged );

            // チャネルコンバインチェックボックスにイベントハンドラを追加
            m_FormMain.checkBoxCombination.CheckedChanged += new EventHandler( combinationCheckboxChanged );

            // 初期画像を登録
            m_FormMain.pictureBoxConnection.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagramBitmap;
            // Both forms start with the plain diagram, which matches the case where neither
            // checkbox is checked.
            m_FormConnection.pictureBoxConnect.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagramBitmap;
            m_FormConnection.richTextBox_Jtol.Text = Cont_ElleVan_EquipmentSetup.JTOLConnectionInstructionText;

            m_FormMain.checkBoxCombination.Show();

            // Use Noise Generator チェックボックス
            panelUseNoiseGenerator = new View.SubControls.Equipment_UseNoiseGenerator();
            // This Name is the key that SetConnectionGuidePicture uses to find the panel, so if it
            // changes, that method returns early and the diagram stops following the checkboxes.
            panelUseNoiseGenerator.Name = "UseNoiseGenerator";
            panelUseNoiseGenerator.Left = 18;
            // The panel is placed at x 18 in the group box, 12 pixels below the bottom edge of the
            // ED combo box.
            panelUseNoiseGenerator.Top = m_FormMain.comboBoxSQASelectED.Bottom + 12;
            m_FormMain.groupBoxEquipment.Controls.Add( panelUseNoiseGenerator );

            // Use Noise Generator チェックボックスにイベントハンドラを追加
            panelUseNoiseGenerator.CheckBoxUseNoiseGenerator.CheckedChanged += new EventHandler( useNoiseCheckboxChanged );

            // ParamKeyとGUIオブジェクトを紐づける
            base.AssignControlToParamKey( "UseNoiseGenerator", panelUseNoiseGenerator.CheckBoxUseNoiseGenerator );

            // 拡張ツール用の注釈表示
            // "APAM"がブートしているか
            m_FormMain.labelNoitceModule.Show();
            // The label is shown in every case, but its PLUGIN_NAME placeholder is replaced only
            // by the first plug-in whose SCPI name is "APAM"; if there is no such plug-in, the
            // placeholder text stays.
            for ( int num = 0; num < Models.GetPlugInCount(); ++num )
            {
                if ( Models.GetPlugInScpiName( num ) == "APAM" )
                {
                    string name = Models.GetPlugInTitle( num );
                    string txt = m_FormMain.labelNoitceModule.Text.Replace( "PLUGIN_NAME", name );
                    m_FormMain.labelNoitceModule.Text = txt;
                    break;
                }
            }
        }


        /// <summary>
        /// コネクト状態を反映
        /// </summary>
        /// <param name="connect"></param>
        public override void UpdateConnect( bool connect )
        {
            var temp = m_FormMain.groupBoxEquipment.Controls["UseNoiseGenerator"];
            if ( connect )
            {
                // JOL_ConnectTransaction reads this parameter when it connects, so it is disabled
                // while connected and enabled again on disconnect.
                Models.GetParamEnum( "JTOL_EquipmentSetup", "UseNoiseGenerator" ).SetEnable( false );
            }
            else
            {
                Models.GetParamEnum( "JTOL_EquipmentSetup", "UseNoiseGenerator" ).SetEnable( true );
            }
        }


        /// <summary>
        /// コンボボックスにフォーカスが移ったら、コネクション図に枠を表示
        /// </summary>
        private void JitterComboBox_Enter( object sender, EventArgs e )
        {
            // Each Enter handler draws on the main form's picture box only, using the rectangle
            // for that combo box's device; the connection form's image is left alone.
            Cont_ElleVan_EquipmentSetup.DrawRectangle( m_FormMain.pictureBoxConnection, Cont_ElleVan_EquipmentSetup.JTOLConnectionRect_Jitter );
        }
        private void PPGComboBox_Enter( object sender, EventArgs e )
        {
            Cont_ElleVan_EquipmentSetup.DrawRectangle( m_FormMain.pictureBoxConnection, Cont_ElleVan_EquipmentSetup.JTOLConnectionRect_PPG );
        }
        private void EDComboBox_Enter( object sender, EventArgs e )
        {
            Cont_ElleVan_EquipmentSetup.DrawRectangle( m_FormMain.pictureBoxConnection, Cont_ElleVan_EquipmentSetup.JTOLConnectionRect_ED );
        }


        /// <summary>
        /// チェックボックスの状態変化時に、コネクション図を変更する
        /// </summary>
        private void combinationCheckboxChanged( object sender, EventArgs e )
        {
            this.SetConnectionGuidePicture();
        }


        /// <summary>
        /// Use Noiseチェックボックスの状態が変わったとき
        /// </summary>
        private void useNoiseCheckboxChanged( object sender, EventArgs e )
        {
            this.SetConnectionGuidePicture();
        }


        /// <summary>
        /// Use NoiseとCombinationの状態に合わせて、コネクション図を変更する
        /// </summary>
        private void SetConnectionGuidePicture()
        {
            // The lookup gives null if no control with that name exists or if it has another type,
            // and then both images stay as they are.
            var panel = m_FormMain.groupBoxEquipment.Controls["UseNoiseGenerator"] as View.SubControls.Equipment_UseNoiseGenerator;
            if ( panel == null )
            {
                return;
            }
            bool useNoise = panel.CheckBoxUseNoiseGenerator.Checked;
            bool useCombination = m_FormMain.checkBoxCombination.Checked;

            // Worked cases: neither checked gives the plain diagram, combination only gives the
            // 2ch combination diagram, noise only gives the noise diagram, and both checked gives
            // the combination diagram again.
            if ( !useNoise && !useCombination )
            {
                m_FormMain.pictureBoxConnection.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagramBitmap;
                m_FormConnection.pictureBoxConnect.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagramBitmap;
            }
            else if ( !useNoise && useCombination )
            {
                m_FormMain.pictureBoxConnection.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagram2ChCombinationBitmap;
                m_FormConnection.pictureBoxConnect.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagram2ChCombinationBitmap;
            }
            else if ( useNoise && !useCombination )
            {
                m_FormMain.pictureBoxConnection.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagramWithNoiseBitmap;
                m_FormConnection.pictureBoxConnect.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagramWithNoiseBitmap;
            }
            else // useNoise && useCombination
            {
                // When both boxes are checked, combination wins over noise, so the noise diagram
                // appears only when combination is off.
                m_FormMain.pictureBoxConnection.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagram2ChCombinationBitmap;
                m_FormConnection.pictureBoxConnect.Image = Cont_ElleVan_EquipmentSetup.JTOLConnectionDiagram2ChCombinationBitmap;
            }
        }
    }
}
