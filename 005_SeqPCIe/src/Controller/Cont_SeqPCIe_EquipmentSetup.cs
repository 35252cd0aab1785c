/*
 * Drives the connection-guide picture on the main form and on Form_Connection. When a module
 * selection combo box gets focus, its area of the diagram is outlined through
 * Cont_ElleVan_EquipmentSetup.DrawRectangle. When the focus leaves, the diagram image is reloaded.
 * A combo box created in code is bound to the ConnectionGuideSelect parameter, and its selected
 * index decides which diagram and instruction text are used. UpdateConnect shows the loopback
 * monitor text box only while connected.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using ElleVan.Controller;
using ElleVan.View;

using Framework;


namespace SeqPCIe.Controller
{
    public class Cont_SeqPCIe_EquipmentSetup : ContBase
    {
        private FormMain m_FormMain;
        private Form_Connection m_FormConnection;
        /// <summary>
        /// Not placed on any form in this code; it exists so the ConnectionGuideSelect parameter
        /// has a control whose index this class can read.
        /// </summary>
        private ComboBox m_comboBoxConnectionGuideSelect;

        /// <summary>
        /// Rectangles in pictureBoxConnection coordinates. The Jitter area covers y 122 to 227, and
        /// the PPG area starts at y 227 (122 + 105), directly below it. The ED area covers y 605 to
        /// 660.
        /// </summary>
        private static readonly Rectangle PCIeConnectionRect_Jitter = new Rectangle(6, 122, 699, 105);
        private static readonly Rectangle PCIeConnectionRect_PPG = new Rectangle(6, 227, 699, 55);
        private static readonly Rectangle PCIeConnectionRect_ED = new Rectangle(6, 605, 699, 55);
        private static readonly Rectangle PCIeConnectionRect_Emphasis = new Rectangle(19, 331, 196, 150);
        public Cont_SeqPCIe_EquipmentSetup(string key)
            : base(key, new SeqPCIe.Model.Model_SeqPCIe_EquipmentSetup(key))
        {
            m_FormMain = (FormMain)Conts.GetMainView();  // FormMainの参照
            m_FormConnection = (Form_Connection)Conts.GetView("Form_Connection");  // FormConnectionの参照
            m_comboBoxConnectionGuideSelect = new System.Windows.Forms.ComboBox();
            
            // All three combo boxes share one Leave handler, which restores the diagram.
            m_FormMain.comboBoxSQASelectJitter.Enter += new System.EventHandler(JitterComboBox_Enter);
            m_FormMain.comboBoxSQASelectJitter.Leave += new System.EventHandler(ModuleComboBox_Leave);
            m_FormMain.comboBoxSQASelectPPG1.Enter += new System.EventHandler(PPGComboBox_Enter);
            m_FormMain.comboBoxSQASelectPPG1.Leave += new System.EventHandler(ModuleComboBox_Leave);
            m_FormMain.comboBoxSQASelectED.Enter += new System.EventHandler(EDComboBox_Enter);
            m_FormMain.comboBoxSQASelectED.Leave += new System.EventHandler(ModuleComboBox_Leave);

            AssignControlToParamKey("ConnectionGuideSelect", m_comboBoxConnectionGuideSelect);
            // Subscribed after the binding. Every later index change redraws both forms.
            m_comboBoxConnectionGuideSelect.SelectedIndexChanged += new System.EventHandler(comboBoxConnectionGuideSelect_SelectedIndexChanged);
        }

        public override void UpdateConnect(bool connect)
        {
            if (connect)
            {
                m_FormMain.textBoxLoopbackMonitor.Visible = true;
            }
            else
            {
                m_FormMain.textBoxLoopbackMonitor.Visible = false;
            }
        }
        private void JitterComboBox_Enter(object sender, System.EventArgs e)
        {
            Cont_ElleVan_EquipmentSetup.DrawRectangle(m_FormMain.pictureBoxConnection, PCIeConnectionRect_Jitter);
        }
        private void PPGComboBox_Enter(object sender, System.EventArgs e)
        {
            Cont_ElleVan_EquipmentSetup.DrawRectangle(m_FormMain.pictureBoxConnection, PCIeConnectionRect_PPG);
        }
        private void EDComboBox_Enter(object sender, System.EventArgs e)
        {
            Cont_ElleVan_EquipmentSetup.DrawRectangle(m_FormMain.pictureBoxConnection, PCIeConnectionRect_ED);
        }
        private void ModuleComboBox_Leave(object sender, System.EventArgs e)
        {
            // Passes false, so only the main form picture is reset and Form_Connection keeps its
            // content.
            UpdateConnectionImage(false);
        }
        private void comboBoxConnectionGuideSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateConnectionImage(true);
        }
        /// <summary>
        /// Index 0 selects the PCIe diagram and text. Any other index, including -1 for no
        /// selection, selects the EndPoint resources. Assigning a fresh Image and invalidating
        /// replaces any outline that the Enter handlers drew.
        /// </summary>
        private void UpdateConnectionImage(bool isUpdateInstruction)
        {
            System.Drawing.Image image;
            string stringInstruction;
            if (m_comboBoxConnectionGuideSelect.SelectedIndex == 0)
            {
                image = SeqPCIe.Properties.Resources.Connection_Diagram_PCIe;
                stringInstruction = SeqPCIe.Properties.Resources.Connection_InstructionText_PCIe;
            }
            else
            {
                image = SeqPCIe.Properties.Resources.Connection_Diagram_PCIe_MP1900A_EndPoint;
                stringInstruction = SeqPCIe.Properties.Resources.Connection_InstructionText_PCIe_MP1900A_EndPoint;
            }

            m_FormMain.pictureBoxConnection.Image = image;
            m_FormMain.pictureBoxConnection.Invalidate();

            // Only a guide selection change updates Form_Connection's picture and instruction
            // text.
            if (isUpdateInstruction)
            {
                m_FormConnection.pictureBoxConnect.Image = image;
                m_FormConnection.richTextBox_PCIe.Text = stringInstruction;
            }
        }
    }
}
