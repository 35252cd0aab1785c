namespace ElleVan.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Framework;
    using Framework.Param;
    using static Framework.Remotes;

    using ElleVan.Model;
    using ElleVan.View;

    /// <summary>
    /// 信号測定のメインコントローラ
    /// </summary>
    public class ContMeasure : ContBase
    {
        /// <summary>
        /// View メイン
        /// </summary>
        private FormMain m_FormMain;

        /// <summary>
        /// メインユーザーコントロール
        /// </summary>
        private UserControl m_UCntl;

        /// <summary>
        /// Connection ステータスバーユーザーコントロール
        /// </summary>
        private Form_Connection m_FormConnection;

        /// <summary>
        /// 信号測定のメインコントローラ
        /// </summary>
        /// <param name="key">モデルの参照キー</param>
        /// <param name="uc">キーが表示パネル下にあるコントロールか判断する変数</param>
        public ContMeasure(string key, UserControl uc)
            : base(key, new ModelMeasure(key))
        {
            // Both views are fetched by name and cast. A view registered under these names with a
            // different type throws here.
            m_FormMain = (ElleVan.View.FormMain)Conts.GetMainView();
            m_FormConnection = (Form_Connection)Conts.GetView("Form_Connection");

            m_UCntl = uc;

            // Assign parameter mapping.
            AssignControlToParamKey("SQASelectUnit1", m_FormMain.comboBoxSQASelectUnit1);
            // Keys must match the model's parameter names, which differ from some control names.
            // For example, "SQASelectPPG" binds comboBoxSQASelectPPG1. UpdateConnect and
            // UpdateSelectModuleCombobox look the parameters up by these keys.
            AssignControlToParamKey("SQASelectUnit2", m_FormMain.comboBoxSQASelectUnit2);
            AssignControlToParamKey("SQASelectUnit3", m_FormMain.comboBoxSQASelectUnit3);
            AssignControlToParamKey("SQASelectProtocol1", m_FormMain.comboBoxSQASelectProtocol1);
            AssignControlToParamKey("SQASelectProtocol2", m_FormMain.comboBoxSQASelectProtocol2);
            AssignControlToParamKey("SQASelectProtocol3", m_FormMain.comboBoxSQASelectProtocol3);
            AssignControlToParamKey("SQASelectPPG", m_FormMain.comboBoxSQASelectPPG1);
            AssignControlToParamKey("SQASelectED", m_FormMain.comboBoxSQASelectED);
            AssignControlToParamKey("SQASelectJitter", m_FormMain.comboBoxSQASelectJitter);
            AssignControlToParamKey("SQASelectSynthe", m_FormMain.comboBoxSQASelectSynthe);
            AssignControlToParamKey("ScopeUnitSelect", m_FormMain.comboBoxScopeUnitSelect);
            AssignControlToParamKey("SQASelectPPG2", m_FormMain.comboBoxSQASelectPPG2);
            AssignControlToParamKey("ScopeInfo", m_FormMain.textBoxScopeInfo);
            AssignControlToParamKey("PPGSelector", m_FormMain.comboBoxPPGSelector);
            AssignControlToParamKey("WithoutScope", m_FormMain.checkBoxWithoutScope);
            AssignControlToParamKey("SQASearchEnable1", m_FormMain.checkBoxSQASearchEnable1);
            AssignControlToParamKey("SQASearchEnable2", m_FormMain.checkBoxSQASearchEnable2);
            AssignControlToParamKey("SQASearchEnable3", m_FormMain.checkBoxSQASearchEnable3);

            // Assign event handler.
            m_FormMain.buttonSearchStart.Click += this.SearchStartButton_Click;
            m_FormMain.buttonConnect.Click += this.ConnectButton_Click;
            // Any change to a search-enable box, protocol, unit or scope selection clears the
            // previous search result through UnitProtocol_Chenged.
            m_FormMain.checkBoxSQASearchEnable1.CheckedChanged += this.UnitProtocol_Chenged;
            m_FormMain.checkBoxSQASearchEnable2.CheckedChanged += this.UnitProtocol_Chenged;
            m_FormMain.checkBoxSQASearchEnable3.CheckedChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxSQASelectProtocol1.SelectedIndexChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxSQASelectProtocol2.SelectedIndexChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxSQASelectProtocol3.SelectedIndexChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxSQASelectUnit1.SelectedIndexChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxSQASelectUnit2.SelectedIndexChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxSQASelectUnit3.SelectedIndexChanged += this.UnitProtocol_Chenged;
            m_FormMain.comboBoxScopeUnitSelect.SelectedIndexChanged += this.UnitProtocol_Chenged;

            // Entering a selector highlights its instrument on the connection diagram, and leaving
            // it restores the plain diagram.
            m_FormMain.comboBoxSQASelectJitter.Enter += this.SQASelectJitter_Enter;
            m_FormMain.comboBoxSQASelectJitter.Leave += this.SQASelect_Leave;
            m_FormMain.comboBoxSQASelectJitter.EnabledChanged += this.SQASelectJitter_EnableChanged;
            m_FormMain.comboBoxSQASelectPPG1.EnabledChanged += this.SQASelectPPG_EnableChanged;
            m_FormMain.comboBoxSQASelectED.Enter += this.SQASelectED_Enter;
            m_FormMain.comboBoxSQASelectED.Leave += this.SQASelect_Leave;
            m_FormMain.comboBoxSQASelectED.EnabledChanged += this.SQASelectED_EnableChanged;
            m_FormMain.comboBoxSQASelectPPG2.EnabledChanged += this.SQASelectPPG2_EnableChanged;
            
            // Assign selective control.
            AssignControlToMeasure(
                "Meas_JTL",
                m_FormMain.buttonRunTest,
                "Run Test",
                "Stop Test",
                new SpecialStateDelegate(() =>
                {
                    // Run Test is blocked only for a PCIe sequence under the "L_JTL" license. In
                    // that case the link state must be OK or NG, or else the jitter-tolerance
                    // state must be NG. Every other case allows the button.
                    if (Models.IsLicensed("L_JTL") && m_UCntl.Name.IndexOf("SeqPCIe") >= 0)
                    {
                        bool link = (Meas.GetLinkState() == Meas.LState.L_Linked) || (Meas.GetLinkState() == Meas.LState.L_Unlinked);
                        if (!link)
                            if (Meas.GetJtolkState() != Meas.JState.J_Measure)
                                return false;
                    }

                    return true;
                }));

            // set special state control.
            SetLinkCtrl(m_FormMain.menuStripMain);
            SetLinkCtrl(m_FormMain.tabPageConnections);

            if (m_UCntl != null)
            {
                // Layout is suspended on both controls so that the resize and the move into a tab
                // trigger a single layout pass at the end.
                m_UCntl.SuspendLayout();
                m_FormMain.SuspendLayout();

                // Equal minimum and maximum sizes pin the control at 992x539, so the hosting tab
                // cannot stretch or shrink it.
                m_UCntl.MaximumSize = new System.Drawing.Size(992, 539);
                m_UCntl.MinimumSize = new System.Drawing.Size(992, 539);
                m_UCntl.Size        = new System.Drawing.Size(992, 539);

                // _updateTab uses the same "DAC" name test, so the tab it shows is the one holding
                // this control.
                if (m_UCntl.Name.IndexOf("DAC") >= 0)
                {
                    m_FormMain.tabPageDAC.Controls.Add(m_UCntl);
                }
                else
                {
                    m_FormMain.tabPageSequence.Controls.Add(m_UCntl);
                }

                m_UCntl.ResumeLayout(false);
                m_FormMain.ResumeLayout(false);
                m_FormMain.PerformLayout();
            }

            // Starts in the disconnected state, with the matching diagram shown and the
            // measurement tabs hidden.
            UpdateConnectDiagram();
            _updateTab(false);
        }

        /// <summary>
        /// tabControl1 の制御をするメソッド
        /// </summary>
        /// <param name="connect">接続したか判断するフラグ</param>
        private void _updateTab(bool connect)
        {
            // TabPage は一旦全て削除しておく。
            m_FormMain.tabControl1.TabPages.Remove(m_FormMain.tabPageSignalSetup);
            // Every page is removed before the allowed ones are re-added. This keeps the order
            // fixed at Sequence, Signal Setup, Run Test, Graph, Report and stops repeated calls
            // from adding pages twice.
            m_FormMain.tabControl1.TabPages.Remove(m_FormMain.tabPageSequence);
            m_FormMain.tabControl1.TabPages.Remove(m_FormMain.tabPageRunTest);
            m_FormMain.tabControl1.TabPages.Remove(m_FormMain.tabPageGraph);
            m_FormMain.tabControl1.TabPages.Remove(m_FormMain.tabPageReport);
            m_FormMain.tabControl1.TabPages.Remove(m_FormMain.tabPageDAC);

            if (connect)
            {
                if (m_UCntl.Name.IndexOf("DAC") >= 0)
                {
                    m_FormMain.tabControl1.TabPages.Add(m_FormMain.tabPageDAC);
                }
                else
                {
                    // A name containing "SeqPCIe" matches both this test and the "PCI" test below,
                    // so it gets the Sequence tab plus the three test tabs when licensed.
                    if (m_UCntl.Name.IndexOf("Seq") >= 0)
                    {
                        m_FormMain.tabControl1.TabPages.Add(m_FormMain.tabPageSequence);
                        m_FormMain.textBoxLoopbackMonitor.Visible = true;
                    }

                    if (Models.IsLicensed("L_JTL") && (m_UCntl.Name.IndexOf("JTL") >= 0 || m_UCntl.Name.IndexOf("PCI") >= 0))
                    {
                        m_FormMain.tabControl1.TabPages.Add(m_FormMain.tabPageSignalSetup);
                        m_FormMain.tabControl1.TabPages.Add(m_FormMain.tabPageRunTest);
                        m_FormMain.tabControl1.TabPages.Add(m_FormMain.tabPageGraph);
                        m_FormMain.tabControl1.TabPages.Add(m_FormMain.tabPageReport);
                    }
                }
            }
            else
            {
                m_FormMain.textBoxLoopbackMonitor.Visible = false;
            }
            
            m_FormMain.tabControl1.Refresh();
        }

        /// <summary>
        /// ユニット接続ステートをセットする。
        /// </summary>
        /// <param name="connect">接続したか判断するフラグ</param>
        public override void UpdateConnect(bool connect)
        {
            if (connect)
            {
                m_FormMain.buttonConnect.Text = "Disconnect";
                // The connection state is also stored as the text "1" or "0" in the model, besides
                // the button caption.
                m_Model.GetParamEnum("SQAConnectState").SetText("1");
            }
            else
            {
                m_FormMain.buttonConnect.Text = "Connect";
                m_Model.GetParamEnum("SQAConnectState").SetText("0");
            }

            // Loading and saving settings are possible only while connected.
            m_FormMain.loadToolStripMenuItem.Enabled = connect;
            m_FormMain.saveToolStripMenuItem.Enabled = connect;

            _updateTab(connect);

            // While connected, the search and every unit or protocol selector are locked, so the
            // configuration cannot change underneath the live connection.
            m_FormMain.buttonSearchStart.Enabled = !connect;
            m_Model.GetParamNum("SQASearchEnable1").SetEnable(!connect);
            m_Model.GetParamNum("SQASearchEnable2").SetEnable(!connect);
            m_Model.GetParamNum("SQASearchEnable3").SetEnable(!connect);

            m_Model.GetParamEnum("SQASelectUnit1").SetEnable(!connect);
            m_Model.GetParamEnum("SQASelectUnit2").SetEnable(!connect);
            m_Model.GetParamEnum("SQASelectUnit3").SetEnable(!connect);
            m_Model.GetParamEnum("SQASelectProtocol1").SetEnable(!connect);
            m_Model.GetParamEnum("SQASelectProtocol2").SetEnable(!connect);
            m_Model.GetParamEnum("SQASelectProtocol3").SetEnable(!connect);
            m_Model.GetParamEnum("ScopeSelect").SetEnable(!connect);

            var param1 = m_Model.GetParamString("PPGConnect");
            var param2 = m_Model.GetParamString("EDConnect");
            var param3 = m_Model.GetParamString("JitterConnect");
            var param4 = m_Model.GetParamString("PPG2Connect");
            var param5 = m_Model.GetParamString("SyntheConnect");

            // After disconnecting, a module selector is re-enabled only if its matching *Connect
            // parameter is enabled. For example, a disabled "PPG2Connect" keeps SQASelectPPG2
            // disabled.
            m_Model.GetParamEnum("SQASelectPPG").SetEnable(!connect && param1.GetEnable());
            m_Model.GetParamEnum("SQASelectPPG2").SetEnable(!connect && param4.GetEnable());
            m_Model.GetParamEnum("SQASelectED").SetEnable(!connect && param2.GetEnable());
            m_Model.GetParamEnum("SQASelectJitter").SetEnable(!connect && param3.GetEnable());
            m_Model.GetParamEnum("SQASelectSynthe").SetEnable(!connect && param5.GetEnable());

            UpdateView();
            return;
        }

        /// <summary>
        /// ユニット検索ボタン押下をハンドリングする。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void SearchStartButton_Click(object sender, System.EventArgs e)
        {
            // The button text doubles as its mode. With this caption the equipment list is
            // showing, so a press returns to the search panel and disables Connect until a new
            // search succeeds.
            if (m_FormMain.buttonSearchStart.Text == "Select MP1800A")
            {
                m_FormMain.groupBoxEquipment.Hide();
                m_FormMain.groupBoxMP1800A.Show();
                m_FormMain.buttonSearchStart.Text = "Search Start";
                m_FormMain.buttonConnect.Enabled = false;

                return;
            }

            // The whole form is disabled during the search to block input. The finally block
            // re-enables it on every path, including the error return.
            m_FormMain.Enabled = false;

            try
            {
                m_Model.ExecuteTransaction("SearchFunction");
                m_Model.ExecuteTransaction("LoadConnectKeySetting");
                UpdateSelectModuleCombobox();
            }
            catch (RemoteException)
            {
                // On failure the view stays on the search panel with Connect disabled, because
                // ChangeViewToConnection is not reached.
                MessageBox.Show(
                    "Failed to connect.",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                m_FormMain.buttonConnect.Enabled = false;
                return;
            }
            finally
            {
                m_FormMain.Enabled = true;
            }

            ChangeViewToConnection();
        }

        public void ChangeViewToConnection()
        {
            m_FormMain.groupBoxEquipment.Show();
            m_FormMain.groupBoxMP1800A.Hide();
            m_FormMain.buttonSearchStart.Text = "Select MP1800A";
            m_FormMain.buttonConnect.Enabled = true;
        }

        /// <summary>
        /// 接続ボタン押下をハンドリングする。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void ConnectButton_Click(object sender, System.EventArgs e)
        {
            // A true result takes the disconnect path.
            if (Models.GetConnectOrDisconnect())
            {
                try
                {
                    m_Model.ExecuteTransaction("DisconnectFunction");
                }
                catch (RemoteException)
                {
                    /** 切断出来なければ、アプリを強制終了しておく。 */
                    Models.RequestStopPlugIn();
                }
            }
            else
            {
                /* 未接続の場合、JTLのみ接続する。 */
                m_FormMain.Enabled = false;
                try
                {
                    // Each failure is handled differently. With no module selected, nothing is
                    // shown. A bad module condition disconnects silently. A remote error shows a
                    // message and then disconnects.
                    m_Model.ExecuteTransaction("ConnectFunction");
                    m_Model.ExecuteTransaction("SaveConnectKeySetting");
                }
                catch (Framework.Models.ModuleManager.ModuleNotSelectedException)
                {
                    /* 接続できなかった時は、メッセージを何も表示しない */
                }
                catch (Framework.Models.ModuleManager.ModuleBadConditionException)
                {
                    m_Model.ExecuteTransaction("DisconnectFunction");
                }
                catch (RemoteException)
                {
                    MessageBox.Show(
                       "Failed to connect.",
                       "Error",
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Error);

                    /* 失敗したら、切断しておく。 */
                    m_Model.ExecuteTransaction("DisconnectFunction");
                    return;
                }
                finally
                {
                    m_FormMain.Enabled = true;
                }
            }

            return;
        }

        /// <summary>
        /// ユニットorプロトコルの設定を見直す。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UnitProtocol_Chenged(object sender, System.EventArgs e)
        {
            // Results are cleared before the selectors are refreshed, so the combo boxes never
            // list units from an earlier search.
            m_Model.ExecuteTransaction("ClearSearchFunction");

            UpdateSelectModuleCombobox();

            /* Check for model search by clear execution. */
            bool bMdlChk = false;

            /*-- ユニット or プロトコル設定変更があればサーチボタンを押せる様にしておく。 --*/
            bMdlChk |= m_FormMain.checkBoxSQASearchEnable1.Checked;
            // Search stays available while at least one search-enable box is checked. With all of
            // them unchecked, the button is disabled.
            bMdlChk |= m_FormMain.checkBoxSQASearchEnable2.Checked;
            bMdlChk |= m_FormMain.checkBoxSQASearchEnable3.Checked;

            /* Reflection of model search result. */
            m_FormMain.buttonSearchStart.Enabled = bMdlChk;

            return;
        }

        /// <summary>
        /// Searchで検索したユニットのコンボボックスの選択肢を更新する
        /// </summary>
        public void UpdateSelectModuleCombobox()
        {
            // コンボボックスの Item 更新
            Action<string> UpdateComboBox = (paramName) =>
            {
                // Items are reloaded before the current value is shown, so the selected value is
                // among the listed items.
                ParamEnum param = m_Model.GetParamEnum(paramName);
                InitComboBoxes(paramName, param.GetItems());
                UpdateView(paramName, param.ToString());
            };

            UpdateComboBox("SQASelectPPG");
            UpdateComboBox("SQASelectPPG2");
            UpdateComboBox("SQASelectED");
            UpdateComboBox("SQASelectJitter");
            UpdateComboBox("SQASelectSynthe");
        }
        private void SQASelectJitter_EnableChanged(object sender, EventArgs e)
        {
            // The selector and its label hide only when the combo box is disabled and the matching
            // *Connect parameter is disabled too. A disabled combo box stays visible while its
            // unit is usable.
            bool enable = m_FormMain.comboBoxSQASelectJitter.Enabled || m_Model.GetParam("JitterConnect").GetEnable();
            m_FormMain.comboBoxSQASelectJitter.Visible = enable;
            m_FormMain.labelSQASelectJitter.Visible = enable;
        }

        private void SQASelectPPG_EnableChanged(object sender, EventArgs e)
        {
            bool enable = m_FormMain.comboBoxSQASelectPPG1.Enabled || m_Model.GetParam("PPGConnect").GetEnable();
            m_FormMain.comboBoxSQASelectPPG1.Visible = enable;
            m_FormMain.labelSQASelectPPG.Visible = enable;
        }

        private void SQASelectPPG2_EnableChanged(object sender, EventArgs e)
        {
            bool enable = m_FormMain.comboBoxSQASelectPPG2.Enabled || m_Model.GetParam("PPG2Connect").GetEnable();
            m_FormMain.comboBoxSQASelectPPG2.Visible = enable;
            m_FormMain.labelSQASelectPPG2.Visible = enable;
        }

        private void SQASelectED_EnableChanged(object sender, EventArgs e)
        {
            bool enable = m_FormMain.comboBoxSQASelectED.Enabled || m_Model.GetParam("EDConnect").GetEnable();
            m_FormMain.comboBoxSQASelectED.Visible = enable;
            m_FormMain.labelSQASelectED.Visible = enable;

            // EDがSelect無しの時にGroupBoxEquipmentの大きさを小さくするための処理
            if (enable == false)
            {
                // The group box is cut off at the top of the hidden ED row, removing the empty
                // space below the remaining selectors.
                int height = (m_FormMain.comboBoxSQASelectED.Top - m_FormMain.groupBoxEquipment.Top);
                m_FormMain.groupBoxEquipment.Height = height;
            }
        }

        private void SQASelectEmphasis_EnableChanged(object sender, EventArgs e)
        {
            bool enable = m_FormMain.comboBoxSQASelectEmphasis.Enabled || m_Model.GetParam("EmphasisConnect").GetEnable();
            m_FormMain.comboBoxSQASelectEmphasis.Visible = enable;
            m_FormMain.labelSQASelectEmphasis.Visible = enable;
        }

        private void SQASelectSynthe_EnableChanged(object sender, EventArgs e)
        {
            bool enable = m_FormMain.comboBoxSQASelectSynthe.Enabled || m_Model.GetParam("SyntheConnect").GetEnable();
            m_FormMain.comboBoxSQASelectSynthe.Visible = enable;
            m_FormMain.labelSQASelectSynthe.Visible = enable;
        }

        private void SQASelectJitter_Enter(object sender, EventArgs e)
        {
            if (m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                // Rectangles are pixel coordinates on the diagram bitmap. They must match the
                // PCIe, USB or default image that SQASelectDrawRectangle picks with the same name
                // test.
                SQASelectDrawRectangle(6, 122, 699, 105);
            }
            else if (m_UCntl.Name.IndexOf("SeqUSB", 0) >= 0)
            {
                SQASelectDrawRectangle(10, 87, 699, 79);
            }
            else
            {
                SQASelectDrawRectangle(10, 160, 695, 105);
            }
        }

        private void SQASelectPPG_Enter(object sender, EventArgs e)
        {
            if (m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                SQASelectDrawRectangle(6, 227, 699, 55);
            }
            else if (m_UCntl.Name.IndexOf("SeqUSB", 0) >= 0)
            {
                SQASelectDrawRectangle(10, 165, 699, 85);
            }
            else
            {
                SQASelectDrawRectangle(10, 300, 698, 55);
            }
        }

        private void SQASelectED_Enter(object sender, EventArgs e)
        {
            // The ED highlight uses one rectangle for every layout.
            SQASelectDrawRectangle(6, 605, 699, 55);
        }

        private void SQASelectEmphasis_Enter(object sender, EventArgs e)
        {
            if (m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                SQASelectDrawRectangle(19, 331, 196, 150);
            }
            else if (m_UCntl.Name.IndexOf("SeqUSB", 0) >= 0)
            {
                SQASelectDrawRectangle(27, 365, 196, 150);
            }
        }

        private void SQASelectDrawRectangle(int x, int y, int width, int height)
        {
            Bitmap wkBitmap = ElleVan.Properties.Resources.Connection_Diagram;
            if (m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_PCIe;
            }
            else if (m_UCntl.Name.IndexOf("SeqUSB", 0) >= 0)
            {
                wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_USB;
            }

            // The highlight is drawn onto the bitmap itself. SQASelect_Leave removes it by
            // assigning the plain diagram again.
            Graphics wkGraphics = Graphics.FromImage(wkBitmap);

            Pen wkPen = new Pen(Color.BlueViolet, 3);
            wkGraphics.DrawRectangle(wkPen, x, y, width, height);

            // The pen and graphics are released here. The bitmap is kept because the picture box
            // goes on displaying it.
            wkPen.Dispose();
            wkGraphics.Dispose();

            m_FormMain.pictureBoxConnection.Image = wkBitmap;
            m_FormMain.pictureBoxConnection.Invalidate();
        }

        private void SQASelect_Leave(object sender, EventArgs e)
        {
            Bitmap wkBitmap = ElleVan.Properties.Resources.Connection_Diagram;
            if (m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_PCIe;
            }
            else if (m_UCntl.Name.IndexOf("SeqUSB", 0) >= 0)
            {
                wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_USB;
            }

            m_FormMain.pictureBoxConnection.Image = wkBitmap;
            m_FormMain.pictureBoxConnection.Invalidate();
        }

        /// <summary>
        /// Connection図を更新（測定の種類に合わせた図と説明を表示）
        /// </summary>
        public void UpdateConnectDiagram()
        {
            // All three descriptions share one position and are hidden first, so exactly one is
            // visible after the branch below.
            m_FormConnection.richTextBox_Jtol.Location = new Point(449, 44);
            m_FormConnection.richTextBox_PCIe.Location = new Point(449, 44);
            m_FormConnection.richTextBox_USB_LFPS.Location = new Point(449, 44);
            m_FormConnection.richTextBox_Jtol.Hide();
            m_FormConnection.richTextBox_PCIe.Hide();
            m_FormConnection.richTextBox_USB_LFPS.Hide();

            Bitmap wkBitmap = ElleVan.Properties.Resources.Connection_Diagram;
            if (m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_PCIe;
                m_FormConnection.richTextBox_PCIe.Show();
            }
            else if (m_UCntl.Name.IndexOf("SeqUSB", 0) >= 0)
            {
                wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_USB;
                m_FormConnection.richTextBox_USB_LFPS.Show();
            }
            else
            {
                // PPGSelector "1" picks the DAC diagram and any other value picks the JTol
                // diagram. Both show the JTol description.
                if (Models.GetParamEnum("Measure", "PPGSelector").ToString() != "1")
                {
                    // JTol
                    wkBitmap = ElleVan.Properties.Resources.Connection_Diagram;
                }
                else
                {
                    // DAC
                    wkBitmap = ElleVan.Properties.Resources.Connection_Diagram_DAC;
                }
                m_FormConnection.richTextBox_Jtol.Show();
            }
            // The same bitmap is shown on the main form and on the connection form.
            m_FormMain.pictureBoxConnection.Image = wkBitmap;
            m_FormConnection.pictureBoxConnect.Image = wkBitmap;
        }

        private bool CanRunTest()
        {
            if (Models.IsLicensed("L_JTL") && m_UCntl.Name.IndexOf("SeqPCIe", 0) >= 0)
            {
                bool link = (Meas.GetLinkState() == Meas.LState.L_Linked) || (Meas.GetLinkState() == Meas.LState.L_Unlinked);
                if (!link)
                    if (Meas.GetJtolkState() != Meas.JState.J_Measure)
                        return false;
            }

            return true;
        }
    }
}
