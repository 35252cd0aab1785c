/*
 * UI and remote tests of the jitter-tolerance plug-in's file handling: mask tables are edited,
 * saved and reopened, reports are made from filled result tables, settings files are saved and
 * loaded, and SCPI commands are sent over the Ethernet port. Each UI test runs its body inside
 * InPlugIn, which starts the plug-in, marks it connected, and afterwards disconnects and closes
 * back to the selector. Remote tests do the same through Remote with an ScpiClient. Modal dialogs
 * are opened with Click, which only queues the click, so that Answer can then find the dialog by
 * its caption and press one of its buttons. All files go into a temporary directory of their own.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElleVan.Model.Param;
using ElleVan.View;
using Framework;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shared "Program" collection keeps these tests from running in parallel with the other
    /// classes that drive the same program fixture.
    /// </summary>
    [Collection("Program")]
    public class JtlFilesTests
    {
        readonly ProgramFixture m_Program;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test writes its mask, settings and
        /// report files into a folder of its own.
        /// </summary>
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "jtlfiles-" + Guid.NewGuid().ToString("N"));

        public JtlFilesTests(ProgramFixture program)
        {
            m_Program = program;
            Directory.CreateDirectory(m_Dir);
        }

        FormMain Main { get { return (FormMain)Conts.GetMainView(); } }

        /// <summary>
        /// Looked up on every access rather than cached, so it returns whatever list the model
        /// holds after a file is opened or settings are loaded.
        /// </summary>
        Param_JtlTable Table { get { return (Param_JtlTable)Models.GetParamList("SetSQA", "JtlTable"); } }

        /// <summary>Runs the body in the plug-in started from the selector and connected, then exits it as the menu does.</summary>
        void InPlugIn(Action body)
        {
            // Finds the plug-in by its SCPI name rather than by a fixed index; First throws,
            // failing the test, if no plug-in is named JTOL.
            int index = Enumerable.Range(0, Models.GetPlugInCount()).First(i => Models.GetPlugInScpiName(i) == "JTOL");
            // Empties the measurement engine before the start and shows the main view, all in one
            // call on the UI thread.
            m_Program.Ui(() => { Meas.Clear(); Models.StartPlugIn(index); Conts.ShowMainView(); });
            Assert.True(m_Program.WaitFor(() => Main.Visible));
            // Only sets the connected state; no equipment is searched for.
            Connect(true);
            try
            {
                body();
            }
            finally
            {
                // Disconnects before closing. Close is queued with BeginInvoke because it shows a
                // modal confirmation; a synchronous call would block until that dialog ended, so
                // Answer could never press Yes.
                Connect(false);
                Form main = Conts.GetMainView();
                main.BeginInvoke((MethodInvoker)main.Close);
                Answer("Close application", "Yes");
                // Waits until the SetSQA controller is gone and the selector is back, so the next
                // test can start the plug-in again.
                Assert.True(m_Program.WaitFor(() => Conts.GetCont("SetSQA") == null && m_Program.Selector.Visible));
            }
        }

        /// <summary>The state a finished connect leaves (searching and connecting units is not part of these jobs).</summary>
        void Connect(bool connect) => m_Program.Ui(() => Models.SetConnectOrDisconnect(connect));

        /// <summary>Clicks the button of the open dialog with the given caption; a file dialog gets the path typed first.</summary>
        void Answer(string caption, string button, string path = null)
        {
            Form box = null;
            // Polls until a visible open form has exactly this caption; the assignment inside the
            // predicate keeps the found form for the click.
            Assert.True(m_Program.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption && f.Visible)) != null));
            m_Program.Ui(() =>
            {
                if (path != null)
                {
                    // Uses the second control whose type is exactly ComboBox, with derived combo
                    // types skipped, as the file name entry; ElementAt throws if the dialog has
                    // fewer than two.
                    box.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
                }
                // First throws if no button has this text, failing the test.
                box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
        }

        /// <summary>Brings the control's tab page to the front, where a click reaches it.</summary>
        void Show(Control control) => m_Program.Ui(() =>
            { for (Control c = control; c != null; c = c.Parent) { if (c is TabPage page) { ((TabControl)page.Parent).SelectedTab = page; } } });

        /// <summary>Clicks without waiting, for a click that opens a modal dialog.</summary>
        void Click(Action click) => m_Program.Ui(() => Main.BeginInvoke((MethodInvoker)(() => click())));

        /// <summary>Fills each table row as a finished measurement does and hands the tables to the report.</summary>
        void Measured()
        {
            // On the UI thread, ERROR_MEASUI gets 0.5 plus the row index, so four rows get 0.5,
            // 1.5, 2.5 and 3.5, and RESULT gets PASS. The Report model then stores the data, and
            // the report buttons are re-evaluated so Make HTML can become enabled.
            m_Program.Ui(() =>
            {
                Param_JtlTable table = Table;
                for (int i = 0; i < table.GetItemsSize(); i++)
                {
                    table.SetAndFormatItem((int)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, i, 0.5 + i);
                    table.SetItem((int)Param_JtlTable.TABLE_INDEX.RESULT, i, "PASS");
                }
                Models.GetModel("Report").ExecuteTransaction("SaveMeasurementDataForReport");
                ((ElleVan.Controller.Cont_Report)Conts.GetCont("Report")).UpdateReportButtonEnable();
            });
        }

        [Fact]
        public void JtlTableEditsThroughItsButtons()
        {
            // Adds a 5 MHz row, saves, sorts, checks and unchecks, applies ratios, deletes, clears
            // and reopens the saved file, each step through the form's own buttons.
            InPlugIn(() =>
            {
                // The default mask file fills the table at start.
                Assert.Equal(4, Table.GetItemsSize());
                Assert.Equal("PCIe_CC", Main.textBoxMaskTitle.Text);
                Show(Main.buttonJtlTableAdd);
                m_Program.Ui(() =>
                {
                    // The mask is 0.3, the upper limit 0.6 and the lower limit 0.15 at 5 MHz; Add
                    // appends them as a fifth row.
                    Main.numericUpDownJtlTableFreq.Value = 5000000;
                    Main.numericUpDownJtlMaskMonitor.Value = 0.3m;
                    Main.numericUpDownJtlMaxLimitMonitor.Value = 0.6m;
                    Main.numericUpDownJtlMinLimitMonitor.Value = 0.15m;
                    Main.buttonJtlTableAdd.PerformClick();
                });
                Assert.Equal(5, Table.GetItemsSize());
                Click(Main.buttonJtlTableSave.PerformClick);
                Answer("Set file name", "Save", Path.Combine(m_Dir, "ui.umsk"));
                Assert.True(m_Program.WaitFor(() => File.Exists(Path.Combine(m_Dir, "ui.umsk"))));
                // Save writes the row at index 2, the 5 MHz one, under the key Data2.
                Assert.Contains("Data2=300", File.ReadAllText(Path.Combine(m_Dir, "ui.umsk")));
                // From the higher frequency side: 5 MHz is the third row; the other way round it is the third from the end.
                Assert.Equal("5000000", Table.GetItem(0, 2));
                // Sort index 0 puts the lowest frequency, 100000, first; the wait also needs the
                // list view refilled with all five rows.
                m_Program.Ui(() => Main.comboBoxJtlTableSort.SelectedIndex = 0);
                Assert.True(m_Program.WaitFor(() => Table.GetItem(0, 0) == "100000" && Main.listViewJtlTable.Items.Count == 5));
                m_Program.Ui(() => Main.buttonJtlTableCheckAll.PerformClick());
                Assert.True(Main.listViewJtlTable.Items.Cast<ListViewItem>().All(item => item.Checked));
                m_Program.Ui(() => Main.buttonJtlTableUncheckAll.PerformClick());
                Assert.Empty(Main.listViewJtlTable.CheckedItems);
                // Ratio Enter: upper and lower limits become the mask times the ratios.
                m_Program.Ui(() =>
                {
                    // In either sort order the 5 MHz row is index 2 of five. Its 0.3 mask times
                    // the upper ratio 3 gives 0.9, and times the lower ratio 0.5 gives 0.15, both
                    // checked to three decimals.
                    Models.GetModel("SetSQA").SetText("JtlUpperRatio", "3");
                    Models.GetModel("SetSQA").SetText("JtlLowerRatio", "0.5");
                    Main.buttonJtlRatioEnter.PerformClick();
                });
                Assert.Equal(0.9, double.Parse(Table.GetItem((int)Param_JtlTable.TABLE_INDEX.UPPER_LIMIT, 2)), 3);
                Assert.Equal(0.15, double.Parse(Table.GetItem((int)Param_JtlTable.TABLE_INDEX.LOWER_LIMIT, 2)), 3);
                // Detail shows the checked rows' results; with none checked it warns.
                Click(Main.buttonJtlTableDetail.PerformClick);
                Answer("warning", "OK");
                // Once row 2 is checked, Detail opens Form_JtlDetailTable, which is then closed
                // with its own button.
                m_Program.Ui(() => Main.listViewJtlTable.Items[2].Checked = true);
                Click(Main.buttonJtlTableDetail.PerformClick);
                Form_JtlDetailTable detail = null;
                Assert.True(m_Program.WaitFor(() => (detail = Application.OpenForms.OfType<Form_JtlDetailTable>().FirstOrDefault(f => f.Visible)) != null));
                m_Program.Ui(() => detail.buttonJtlDetailTableClose.PerformClick());
                // Delete removes the checked 5 MHz row once the warning is confirmed, leaving the
                // four default rows.
                Click(Main.buttonJtlTableDelete.PerformClick);
                Answer("warning", "OK");
                Assert.True(m_Program.WaitFor(() => Table.GetItemsSize() == 4 && Table.GetIndexFromFreq("5000000") < 0));
                // All Clear, once confirmed, empties both the table and the list view.
                Click(Main.buttonJtlTableAllClear.PerformClick);
                Answer("warning", "OK");
                Assert.True(m_Program.WaitFor(() => Table.GetItemsSize() == 0 && Main.listViewJtlTable.Items.Count == 0));
                // The saved mask file reads back through the Open button.
                Click(Main.buttonJtlTableOpen.PerformClick);
                // Reopens the file saved earlier. It gives five rows, the title from the file
                // name, and the 0.600 upper limit the row had when saved, not the 0.9 that the
                // ratios set afterwards.
                Answer("Select file", "Open", Path.Combine(m_Dir, "ui.umsk"));
                Assert.True(m_Program.WaitFor(() => Table.GetItemsSize() == 5 && Main.textBoxMaskTitle.Text == "ui"));
                Assert.Equal("0.600", Table.GetItem((int)Param_JtlTable.TABLE_INDEX.UPPER_LIMIT, Table.GetIndexFromFreq("5000000")));
            });
        }

        [Fact]
        public void ReportsAreMadeFromTheMeasuredTables()
        {
            InPlugIn(() =>
            {
                // Measured fills the rows so that Make HTML becomes enabled; Show brings its tab
                // page forward first.
                Measured();
                Show(Main.buttonMakeHTML);
                Assert.True(m_Program.WaitFor(() => Main.buttonMakeHTML.Enabled));
                m_Program.Ui(() => Main.buttonMakeHTML.PerformClick());
                // Make HTML writes the preview to Tmp under the program folder. 3.500 is row 3's
                // value from Measured, and no text starting with PARAM_ may appear.
                string html = File.ReadAllText(Models.ExePath("Tmp/PrintPreview.html"));
                Assert.Contains("100000", html);
                Assert.Contains("3.500", html);
                Assert.DoesNotContain("PARAM_", html);
                Assert.True(File.Exists(Models.ExePath("Tmp/ToleranceGraph.png")));
                Assert.True(Main.buttonReportSave.Enabled);
                // Make CSV writes its own preview file, which is checked the same way.
                m_Program.Ui(() => Main.buttonMakeCSV.PerformClick());
                string csv = File.ReadAllText(Models.ExePath("Tmp/CSVPreviewOut.html"));
                Assert.Contains("100000", csv);
                Assert.DoesNotContain("PARAM_", csv);
                Click(Main.buttonReportSave.PerformClick);
                // The report save dialog's caption ends with a space, and Answer matches captions
                // exactly.
                Answer("Set file name ", "Save", Path.Combine(m_Dir, "ui.csv"));
                Assert.True(m_Program.WaitFor(() => File.Exists(Path.Combine(m_Dir, "ui.csv"))));
            });
        }

        [Fact]
        public void SettingsFileSavedLoadsBackIntoEveryModel()
        {
            InPlugIn(() =>
            {
                string file = Path.Combine(m_Dir, "settings.xml");
                ModelBase model = Models.GetModel("SetSQA");
                // Saves with upper ratio 4 and sort 0, then changes both and empties the table, so
                // the load must bring each of them back.
                m_Program.Ui(() => { model.SetText("JtlUpperRatio", "4"); model.SetText("JtlTableSort", "0"); });
                Click(Main.saveToolStripMenuItem.PerformClick);
                Answer("Save Setting file", "Save", file);
                Assert.True(m_Program.WaitFor(() => File.Exists(file)));
                m_Program.Ui(() => { model.SetText("JtlUpperRatio", "2"); model.SetText("JtlTableSort", "1"); model.ClearListItems("JtlTable"); });
                Click(Main.loadToolStripMenuItem.PerformClick);
                Answer("Load Setting file", "Open", file);
                // Waiting for the numeric control to show 4 proves the load reached the form, not
                // only the model.
                Assert.True(m_Program.WaitFor(() => Main.numericUpDownJtlUpperRatio.Value == 4));
                // The ratio reads back formatted with three decimals.
                Assert.Equal("4.000", Models.GetParam("SetSQA", "JtlUpperRatio").ToString());
                Assert.Equal("0", Models.GetParam("SetSQA", "JtlTableSort").ToString());
                // The rows cleared before loading come back from the settings file.
                Assert.Equal(4, Table.GetItemsSize());
                // A file of another program is refused.
                File.WriteAllText(file + ".other", "<Other><SetSQA /></Other>");
                Click(Main.loadToolStripMenuItem.PerformClick);
                Answer("Load Setting file", "Open", file + ".other");
                Answer("Information", "OK");
                Assert.Equal("4.000", Models.GetParam("SetSQA", "JtlUpperRatio").ToString());
            });
        }

        /// <summary>Starts the plug-in from a remote client; the connected state stands in for a connected instrument.</summary>
        void Remote(Action<ScpiClient> commands)
        {
            // The client connects to the program's Ethernet port; using disposes it only after the
            // exit in finally.
            using (var client = new ScpiClient((int)Models.GetEtherPort()))
            {
                // Selecting TOL starts the plug-in remotely, and the query confirms the selection.
                client.Send(":SYST:MEAS:SEL TOL");
                Assert.Equal("TOL", client.Query(":SYST:MEAS:SEL?"));
                // Refused while no instrument is connected.
                client.Send(":SENS:JITT:TABL:ADEL");
                Assert.StartsWith("-221", client.Query(":SYST:ERR?"));
                // From here on the connected state is set directly, as in InPlugIn.
                Connect(true);
                try
                {
                    commands(client);
                }
                finally
                {
                    Connect(false);
                    client.Send(":SYST:MEAS:EXIT");
                    Assert.True(m_Program.WaitFor(() => Conts.GetCont("SetSQA") == null));
                    // After remote use a Form_ToLocal may be open; its button is pressed only if
                    // that form exists.
                    m_Program.Ui(() => Application.OpenForms.OfType<Framework.View.Form_ToLocal>().FirstOrDefault()?.buttonToLocal.PerformClick());
                }
            }
        }

        [Fact]
        public void MaskFileMissingIsRefusedAndOneCutShortKeepsItsCompleteRows()
        {
            Remote(client =>
            {
                // At the start the selected table carries the default mask's title.
                Assert.Equal("PCIe_CC", client.Query(":SENS:MEAS:TABL:SEL?"));
                // Opening a file that does not exist leaves an error starting with -220.
                client.Send(":SENS:MEAS:TABL:OPEN \"" + Path.Combine(m_Dir, "none.mask") + "\"");
                Assert.StartsWith("-220", client.Query(":SYST:ERR?"));
                // The header claims three rows and lists three frequencies, but the other sections
                // have only Data0 and Data1, so only two rows are complete.
                File.WriteAllText(Path.Combine(m_Dir, "short.mask"), "[Summary]\nTitle=short\nListCountMask=3\nVersion=1\n"
                    + "[MaskFreq]\nData0=100000\nData1=200000\nData2=300000\n[MaskUIpp]\nData0=500\nData1=400\n"
                    + "[MaxLimitUIpp]\nData0=1000\nData1=800\n[MinLimitUIpp]\nData0=250\nData1=200\n");
                client.Send(":SENS:MEAS:TABL:OPEN \"" + Path.Combine(m_Dir, "short.mask") + "\"");
                Assert.Equal("short", client.Query(":SENS:MEAS:TABL:SEL?"));
                Assert.Equal(2, Table.GetItemsSize());
                // A path without an extension is saved as short.umsk, and its count now says 2.
                client.Send(":SENS:MEAS:TABL:SAV \"" + m_Dir + "\\short\"");
                Assert.Equal("0,\"No error\"", client.Query(":SYST:ERR?"));
                Assert.Contains("ListCountMask=2", File.ReadAllText(Path.Combine(m_Dir, "short.umsk")));
            });
        }

        [Fact]
        public void RemoteCommandsOfEachGroupAnswer()
        {
            Remote(client =>
            {
                // Connecting equipment by command is refused with an error starting with -221.
                client.Send(":SYST:EQU:CONN");
                Assert.StartsWith("-221", client.Query(":SYST:ERR?"));
                // ADD with these three values leaves an error starting with -108.
                client.Send(":SENS:JITT:TABL:ADD 5000000,0.3,0.6");
                Assert.StartsWith("-108", client.Query(":SYST:ERR?"));
                Assert.Equal("1", client.Query(":SENS:MEAS:JITT:STAT?"));
                Assert.StartsWith("\"", client.Query(":CALC:RES:STAT?"));
                client.Send(":SENS:MEAS:BERC:WTIM 5");
                Assert.Equal("5", client.Query(":SENS:MEAS:BERC:WTIM?"));
                Assert.NotEmpty(client.Query(":SENS:MEAS:BERC:MAN:INT?"));
                Assert.NotEmpty(client.Query(":DISP:RES:EST?"));
                Assert.NotEmpty(client.Query(":INP:CLOC:SEL?"));
                // Stores the settings with wait timer 5, changes the timer to 7, recalls the file,
                // and expects 5 again.
                client.Send(":SYST:MMEM:SETT:STOR \"" + m_Dir + "\\set\"");
                client.Send(":SENS:MEAS:BERC:WTIM 7");
                client.Send(":SYST:MMEM:SETT:REC \"" + m_Dir + "\\set\"");
                Assert.Equal("5", client.Query(":SENS:MEAS:BERC:WTIM?"));
                // Measured fills the result rows, so the data query answers with a quoted string.
                Measured();
                Assert.StartsWith("\"", client.Query(":CALC:RES:DATA? ALL"));
                // Stores the report as HTML and as CSV under the same base name. The HTML refers
                // to its graph as IMG/report.png, which is written together with conf.css beside
                // it.
                client.Send(":SYST:MMEM:RES:STOR \"" + m_Dir + "\\report\",HTML");
                client.Send(":SYST:MMEM:RES:STOR \"" + m_Dir + "\\report\",CSV");
                Assert.Equal("0,\"No error\"", client.Query(":SYST:ERR?"));
                Assert.Contains("IMG/report.png", File.ReadAllText(Path.Combine(m_Dir, "report.html")));
                Assert.True(File.Exists(Path.Combine(m_Dir, "IMG", "report.png")) && File.Exists(Path.Combine(m_Dir, "conf.css")));
                Assert.DoesNotContain("PARAM_", File.ReadAllText(Path.Combine(m_Dir, "report.csv")));
                // INIT must complete with no error queued.
                client.Send(":SYST:MEAS:INIT");
                Assert.Equal("0,\"No error\"", client.Query(":SYST:ERR?"));
            });
        }
    }
}
