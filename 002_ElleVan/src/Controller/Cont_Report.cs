/*
 * Drives report generation, preview and saving from three buttons on the main form through a
 * Model_Report created with the same key. The Make HTML and Make CSV buttons are enabled while the
 * model has report data, and Save is enabled while it has preview data. Making a report shows the
 * model's result URL in the embedded browser, or an error template page when the model returns an
 * empty string. Preview data is cleared after a settings file loads, and report data is cleared
 * when a connection is made.
 */
namespace ElleVan.Controller
{
    using Framework;
    using ElleVan.Model;
    using ElleVan.View;
    using System;
    using System.IO;
    using System.Windows.Forms;

    public class Cont_Report : ContBase
    {
        private const string SAVE_TITLE = "Set file name ";
        private FormMain m_FormMain;

        public Cont_Report(string key) : base(key, new Model_Report(key))
        {
            SpecialStateDelegate d2 = null;
            SpecialStateDelegate d3 = null;
            SpecialStateDelegate d4 = null;
            this.m_FormMain = (FormMain) Conts.GetMainView();
            this.m_FormMain.buttonMakeHTML.Click += new EventHandler(this.MakeHtmlClick);
            this.m_FormMain.buttonMakeCSV.Click += new EventHandler(this.MakeCsvClick);
            this.m_FormMain.buttonReportSave.Click += new EventHandler(this.SaveClick);
            // The placeholder page stays in the browser until a report is made.
            this.m_FormMain.webBrowserHTML.Url = new Uri(Models.ExePath(@"Template\nodata.html"));
            Button buttonMakeHTML = this.m_FormMain.buttonMakeHTML;
            if (d2 == null)
            {
                // Each lambda queries the model again whenever it is invoked, so the button state
                // follows the current data rather than a value taken at construction.
                d2 = () => ((Model_Report) this.m_Model).IsExistReportData();
            }
            base.SetStateCtrl(buttonMakeHTML, d2);
            Button buttonMakeCSV = this.m_FormMain.buttonMakeCSV;
            if (d3 == null)
            {
                d3 = () => ((Model_Report) this.m_Model).IsExistReportData();
            }
            base.SetStateCtrl(buttonMakeCSV, d3);
            Button buttonReportSave = this.m_FormMain.buttonReportSave;
            if (d4 == null)
            {
                d4 = () => ((Model_Report) this.m_Model).IsExistPreviewData();
            }
            base.SetStateCtrl(buttonReportSave, d4);
            this.m_FormMain.buttonReportSave.EnabledChanged += new EventHandler(this.buttonReportSave_EnabledChanged);
        }

        public override void AfterLoadSettingFile(ContBase.UPDATE_ALLPARAMS_EVENT upEvent)
        {
            ((Model_Report) this.m_Model).ClearPreviewData();
        }

        private void buttonReportSave_EnabledChanged(object sender, EventArgs e)
        {
            Button button = (Button) sender;
            // Both conditions are required: the browser returns to the placeholder only when Save
            // is disabled and no preview data remains.
            if (!button.Enabled && !((Model_Report) this.m_Model).IsExistPreviewData())
            {
                this.m_FormMain.webBrowserHTML.Url = new Uri(Models.ExePath(@"Template\nodata.html"));
            }
        }

        /// <summary>
        /// Order matters: the SetSQA graph setting is added to m_Zgraphs, both graphs are updated,
        /// the image is written as PNG, and then the entry is removed and the JTL table view is
        /// refreshed. If the save throws, the using block still closes the stream, but the removal
        /// and the refresh are skipped.
        /// </summary>
        public void CreateReportGraph(string fullfilename)
        {
            Cont_SetSqa currentCont = (Cont_SetSqa) Conts.GetCont("SetSQA");
            ContBase.V_ZGRAPH item = (ContBase.V_ZGRAPH)currentCont.getCurrentZedGraphSetting();
            this.m_Zgraphs.Add(item);
            base.UpdateZedGraph("JtlTable");
            base.UpdateZedGraph("JtlResultData");
            // Through a stream, so the file name is mapped like every other path of the program.
            using (FileStream stream = File.Create(fullfilename))
            {
                item.m_GraphCont.GetImage().Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            }
            this.m_Zgraphs.Remove(item);
            currentCont.UpdateJTLTableView();
        }

        private void MakeHtmlClick(object sender, EventArgs e)
        {
            this.MakeReport("HTML");
        }

        public void MakeReport(string reportkey)
        {
            Model_Report model = (Model_Report) this.m_Model;
            string url = model.CreateReport(reportkey);
            // An empty string marks failure. For example, a failed "CSV" request loads
            // ExePath("Template/") plus "MakeCSVError.htm"; any key other than "HTML" gets the CSV
            // error page.
            if (url != "")
            {
                // Save is enabled only on success; a failure leaves its current state unchanged
                // here.
                this.m_FormMain.buttonReportSave.Enabled = true;
            }
            else
            {
                url = Models.ExePath(@"Template/");
                url = url + ((reportkey == "HTML") ? "MakeHTMLError.htm" : "MakeCSVError.htm");
            }
            this.m_FormMain.webBrowserHTML.Url = new Uri(url);
        }

        private void MakeCsvClick(object sender, EventArgs e)
        {
            this.MakeReport("CSV");
        }

        private void OpenDialog()
        {
            // The stored report key picks the file filter: "HTML" gives the HTML filter, and any
            // other value gives the CSV filter.
            string str = ((object) Models.GetParamString("Report", "dispReportKey")).ToString();
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = "";
                dialog.InitialDirectory = Models.GetReportFilePath();
                if (str == "HTML")
                {
                    dialog.Filter = "HTML File(*.html;*.htm)|*.html;*.htm";
                }
                else
                {
                    dialog.Filter = "CSV File(*.csv)|*.csv";
                }
                dialog.Title = SAVE_TITLE;
                // One catch covers showing the dialog, storing the path and saving, and any
                // exception from them produces the same generic message.
                try
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen directory is stored so that the next dialog opens there
                        // through GetReportFilePath.
                        string selectedPath = Path.GetDirectoryName(dialog.FileName);
                        Models.SetReportFilePath(selectedPath);
                        ((Model_Report) this.m_Model).SaveReport(dialog.FileName, str);
                    }
                }
                catch
                {
                    MessageBox.Show("Saving file failed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        public void UpdateReportButtonEnable()
        {
            // The update goes through the base RequestInvoke. The private method reads the same
            // model predicates that the state delegates use.
            base.RequestInvoke(new ContBase.RequestInvokeDelegate(this.UpdateReportButtonEnable_Private));
        }

        private void UpdateReportButtonEnable_Private()
        {
            this.m_FormMain.buttonMakeHTML.Enabled = ((Model_Report) this.m_Model).IsExistReportData();
            this.m_FormMain.buttonMakeCSV.Enabled = ((Model_Report) this.m_Model).IsExistReportData();
            this.m_FormMain.buttonReportSave.Enabled = ((Model_Report) this.m_Model).IsExistPreviewData();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            this.OpenDialog();
        }

        public override void UpdateConnect(bool connect)
        {
            // Only a new connection clears report data; disconnecting keeps it.
            if (connect)
            {
                ((Model_Report) this.m_Model).ClearReportData();
            }
        }
    }
}
