/*
 * Connects the jitter tolerance screens to their parameter model and to one ZedGraph plot. The
 * constructor looks up the main, settings, connection, detail-table and PAM manual forms by key.
 * It then binds their controls to parameter keys, defines the plot's curves with per-record
 * filters, styles them and subscribes the event handlers. After construction the class reacts to
 * UI events: it toggles panels, recomputes the limit spin boxes from the tester-limit and mask
 * tables, and redraws the JtlTable list and graph. Public Call* methods switch between the normal
 * and PAM layouts by handing private workers to RequestInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;
using Framework;
using Framework.Param;
using ElleVan.Model.Param;
using ElleVan.View;

namespace ElleVan.Controller
{
    /// <summary>
    /// ジッタートレランス設定画面のコントローラー
    /// </summary>
    public class Cont_SetSqa : ContBase
    {
        /// <summary>
        /// The form references are resolved once in the constructor and shared by the handlers
        /// below, none of which checks them for null.
        /// </summary>
        private FormMain m_FormMain;
        private Form_SetJtl m_FormSetJtl;
        private Form_Connection m_FormConnection;
        private Form_JtlDetailTable m_FormJtlDetailTable;
        private Form_PAMManualSetting m_Form_PAMManualSetting;

        /// <summary>
        /// The model built here from the same key is the m_Model that later handlers query, and
        /// buttonJtlTableOpen_Click casts it back to Model.Model_SetSqa, so that cast depends on
        /// this line. Each GetView result is cast to a concrete form type. A key registered with
        /// another form type therefore fails with InvalidCastException before any binding takes
        /// place.
        /// </summary>
        public Cont_SetSqa(string key)
            : base(key, new Model.Model_SetSqa(key))
        {
            m_FormMain = (ElleVan.View.FormMain)Conts.GetMainView();
            m_FormSetJtl = (Form_SetJtl)Conts.GetView("Form_SetJtl");
            m_FormConnection = (Form_Connection)Conts.GetView("Form_Connection");
            m_FormJtlDetailTable  = (Form_JtlDetailTable)Conts.GetView("Form_JtlDetailTable");
            m_Form_PAMManualSetting = (Form_PAMManualSetting)Conts.GetView("Form_PAMManualSetting");

            //パラメータに画面を対応づける
            //（リストボックスで文字列を表示しているもの）
            AssignControlToParamKey("SscType", m_FormMain.comboBoxSscType);
            AssignControlToParamKey("SscStateOnOff", m_FormMain.comboBoxSscStateOnOff);
            AssignControlToParamKey("RjFilter", m_FormMain.comboBoxRjFilter);
            AssignControlToParamKey("BujPrbs", m_FormMain.comboBoxBujPrbs);
            AssignControlToParamKey("BujLpf", m_FormMain.comboBoxBujLpf);
            AssignControlToParamKey("JtlDirectionSearch", m_FormSetJtl.comboBoxJtlDirectionSearch);
            AssignControlToParamKey("JtlDirectionSearchForEstimate", m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate);
            AssignControlToParamKey("JtlAutoSearchOnOff", m_FormSetJtl.comboBoxJtlAutoSearchOnOff);
            AssignControlToParamKey("JtlMeasTypeSelect", m_FormSetJtl.comboBoxJtlMeasTypeSelect);
            // JtlTestSequenceOnOff is the only parameter in this block bound to the PAM manual
            // setting form, and it is bound to a check box rather than a combo box.
            AssignControlToParamKey("JtlTestSequenceOnOff", m_Form_PAMManualSetting.checkBoxTestSequenceOnOff);
            AssignControlToParamKey("JtlThresholdBer", m_FormSetJtl.comboBoxJtlThresholdBer);
            AssignControlToParamKey("JtlDetectionUnit", m_FormSetJtl.comboBoxJtlDetectionUnit);
            AssignControlToParamKey("PresetRfSetting", m_FormMain.comboBoxPresetRfSetting);
            AssignControlToParamKey("ErrAdd", m_FormMain.comboBoxErrAdd);
            AssignControlToParamKey("ErrAddVariation", m_FormMain.comboBoxErrAddVariation);
            AssignControlToParamKey("ErrAddRate", m_FormMain.comboBoxErrAddRate);
            AssignControlToParamKey("MeasBerInput", m_FormMain.comboBoxMeasBerInput);
            AssignControlToParamKey("MeasBerInputDiff", m_FormMain.comboBoxMeasBerInputDiff);
            AssignControlToParamKey("JtlTableSort", m_FormMain.comboBoxJtlTableSort);
            AssignControlToParamKey("ExtJitter", m_FormMain.comboBoxExtJitter);
            AssignControlToParamKey("TxLogic", m_FormMain.comboBoxTxLogic);
            // InputClockSelection is bound to the CDR combo. UpdateConnect shows or hides this
            // combo, and the SetStateCtrl call further down ties its enabled state to this
            // parameter's enable flag.
            AssignControlToParamKey("InputClockSelection", m_FormMain.comboBoxCDR);

            //（数値を入力するコントロールを持つ、変換処理を持たないパラメータ達）
            AssignControlToParamKey("DataAmplitude", m_FormMain.numericUpDownDataAmplitude);
            AssignControlToParamKey("DataOffset", m_FormMain.numericUpDownDataOffset);
            AssignControlToParamKey("Preshoot", m_FormMain.numericUpDownPreshoot);
            AssignControlToParamKey("Deemphasis", m_FormMain.numericUpDownDeemphasis);

            AssignControlToParamKey("SjAmplitude1", m_FormMain.numericUpDownSjAmplitude1);
            AssignControlToParamKey("SjFrequency1", m_FormMain.numericUpDownSjFrequency1);
            AssignControlToParamKey("SjAmplitude2", m_FormMain.numericUpDownSjAmplitude2);
            AssignControlToParamKey("SjFrequency2", m_FormMain.numericUpDownSjFrequency2);
            AssignControlToParamKey("RjAmplitude", m_FormMain.numericUpDownRjAmplitude);
            AssignControlToParamKey("SscDeviation", m_FormMain.numericUpDownSscDeviation);
            AssignControlToParamKey("SscFrequency", m_FormMain.numericUpDownSscFrequency);
            AssignControlToParamKey("BujBitrate", m_FormMain.numericUpDownBujBitrate);
            AssignControlToParamKey("BujAmplitude", m_FormMain.numericUpDownBujAmplitude);
            AssignControlToParamKey("MeasBerPhase", m_FormMain.numericUpDownMeasBerVthSngl);
            AssignControlToParamKey("PpgOpeBitrateMonitor", m_FormMain.numericUpDownPpgOpeBitrateMonitor);
            AssignControlToParamKey("JtlHighlightErrorBase", m_FormMain.numericUpDownJtlHighlightErrorBase);
            AssignControlToParamKey("JtlHighlightErrorRate", m_FormMain.numericUpDownJtlHighlightErrorRate);

            // JtlHighlightErrorBase and JtlHighlightErrorRate are bound a second time here, now to
            // the settings form, so one parameter key drives a control on each form.
            AssignControlToParamKey("JtlHighlightErrorBase", m_FormSetJtl.numericUpDownJtlHighlightErrorBase);
            AssignControlToParamKey("JtlHighlightErrorRate", m_FormSetJtl.numericUpDownJtlHighlightErrorRate);
            AssignControlToParamKey("JtlWaitingTimer", m_FormSetJtl.numericUpDownJtlWaitingTimer);
            AssignControlToParamKey("JtlSettlingTimer", m_FormSetJtl.numericUpDownJtlSettlingTimer);
            AssignControlToParamKey("JtlGaitingTimer", m_FormSetJtl.numericUpDownJtlGaitingTimer);
            AssignControlToParamKey("JtlLinStepHigh", m_FormSetJtl.numericUpDownJtlLinStepHigh);
            AssignControlToParamKey("JtlLinStepMid", m_FormSetJtl.numericUpDownJtlLinStepMid);
            AssignControlToParamKey("JtlLinStepLow", m_FormSetJtl.numericUpDownJtlLinStepLow);
            AssignControlToParamKey("JtlLinStepVlow", m_FormSetJtl.numericUpDownJtlLinStepVlow);
            AssignControlToParamKey("JtlLogStepHigh", m_FormSetJtl.numericUpDownJtlLogStepHigh);
            AssignControlToParamKey("JtlLogStepMid", m_FormSetJtl.numericUpDownJtlLogStepMid);
            AssignControlToParamKey("JtlLogStepLow", m_FormSetJtl.numericUpDownJtlLogStepLow);
            AssignControlToParamKey("JtlLogStepVlow", m_FormSetJtl.numericUpDownJtlLogStepVlow);
            AssignControlToParamKey("JtlErrorCount", m_FormSetJtl.numericUpDownJtlErrorCount);

            AssignControlToParamKey("JtlUpperRatio", m_FormMain.numericUpDownJtlUpperRatio);
            AssignControlToParamKey("JtlLowerRatio", m_FormMain.numericUpDownJtlLowerRatio);

            // The Mrr spin boxes are second bindings of keys already tied above (RjAmplitude,
            // SjAmplitude1 and so on), so each of these parameters has two controls on the main
            // form.
            AssignControlToParamKey("RjAmplitude", m_FormMain.numericUpDownRjAmplitudeMrr);
            AssignControlToParamKey("SjAmplitude1", m_FormMain.numericUpDownSjAmplitude1Mrr);
            AssignControlToParamKey("SjFrequency1", m_FormMain.numericUpDownSjFrequency1Mrr);
            AssignControlToParamKey("SjAmplitude2", m_FormMain.numericUpDownSjAmplitude2Mrr);
            AssignControlToParamKey("SjFrequency2", m_FormMain.numericUpDownSjFrequency2Mrr);
            AssignControlToParamKey("BujAmplitude", m_FormMain.numericUpDownBujAmplitudeMrr);
            AssignControlToParamKey("SscDeviation", m_FormMain.numericUpDownSscDeviationMrr);
            AssignControlToParamKey("SscFrequency", m_FormMain.numericUpDownSscFrequencyMrr);

            // These keys are bound to text boxes with the same call that binds the spin boxes.
            AssignControlToParamKey("RjAmplPsRms", m_FormMain.textBoxRjAmplPsRms);
            AssignControlToParamKey("SjAmplPsPp1", m_FormMain.textBoxSjAmplPsPp1);
            AssignControlToParamKey("SjAmplPsPp2", m_FormMain.textBoxSjAmplPsPp2);
            AssignControlToParamKey("BujAmplPsPp", m_FormMain.textBoxBujAmplPsPp);
            AssignControlToParamKey("PpgOpeBitrate", m_FormMain.textBoxBitrate);

            //（チェックボタンのリストボックスで、数値として使用するもの）
            AssignControlToParamKey("JtlHighlightErrorDisplay", m_FormMain.checkBoxJtlHighlightErrorDisplay);
            // The four PAM eye check boxes are bound to parameters and also get CheckedChanged
            // handlers further down, which show or hide the matching Result, Fail and Est curves.
            AssignControlToParamKey("JtlPAMGraphUpperDisplay", m_FormMain.checkBoxJtlPAMGraphUpperDisplay);
            AssignControlToParamKey("JtlPAMGraphMiddleDisplay", m_FormMain.checkBoxJtlPAMGraphMiddleDisplay);
            AssignControlToParamKey("JtlPAMGraphLowerDisplay", m_FormMain.checkBoxJtlPAMGraphLowerDisplay);
            AssignControlToParamKey("JtlPAMGraphTotalDisplay", m_FormMain.checkBoxJtlPAMGraphTotalDisplay);

            //„JTLテーブル用ListView
            AssignControlToParamKey("JtlTable", m_FormMain.listViewJtlTable,
                m_FormMain.buttonJtlTableAdd, m_FormMain.buttonJtlTableDelete, m_FormMain.buttonJtlTableAllClear,
                UpdateJTLTableView);
            // Each entry control is tied to one column of the JtlTable rows, picked by its
            // TABLE_INDEX column.
            AssignControlToListElement("JtlTable", m_FormMain.numericUpDownJtlTableFreq, (int)Param_JtlTable.TABLE_INDEX.FREQ);
            AssignControlToListElement("JtlTable", m_FormMain.numericUpDownJtlMaskMonitor, (int)Param_JtlTable.TABLE_INDEX.LIMIT);
            AssignControlToListElement("JtlTable", m_FormMain.numericUpDownJtlMaxLimitMonitor, (int)Param_JtlTable.TABLE_INDEX.UPPER_LIMIT);
            AssignControlToListElement("JtlTable", m_FormMain.numericUpDownJtlMinLimitMonitor, (int)Param_JtlTable.TABLE_INDEX.LOWER_LIMIT);
            // Column REPLICA_MASK_RESULT is shown as row check boxes, and the two buttons check or
            // clear all of them. buttonSetJtl_EnabledChanged later enables or disables these boxes
            // through EnableCheckBoxControlToListElement.
            AssignCheckBoxControlToListElement("JtlTable", (int)Param_JtlTable.TABLE_INDEX.REPLICA_MASK_RESULT, m_FormMain.buttonJtlTableCheckAll, m_FormMain.buttonJtlTableUncheckAll);

            //グラフ表示要求
            AssignZedGraphControl(m_FormMain.zedGraphControlJtlGraph, "JtlTable");
            // These list keys are the data sources named by the SetGraphData calls below.
            // UpdateJTLTableView redraws only the JtlTable and JtlResultData sources.
            AssignZedGraphControl(m_FormMain.zedGraphControlJtlGraph, "JtlResultData");
            AssignZedGraphControl(m_FormMain.zedGraphControlJtlGraph, "Lst_TesterLimitTable");
            AssignZedGraphControl(m_FormMain.zedGraphControlJtlGraph, "Lst_ActiveMeasurementLine");   //詳細設定の周波数設定をプロットする

            //jtlグラフのスケール
            SetGraphScale(m_FormMain.zedGraphControlJtlGraph,
                300000000, 5.0f, 5000.0f, 0.001,
                AxisType.Log,
                AxisType.Log);
            // Both axes are logarithmic, so decades of jitter frequency and of SJ amplitude are
            // evenly spaced. The main title is left empty.
            SetGraphTitle(m_FormMain.zedGraphControlJtlGraph, "", "Jitter Frequency [Hz]", "SJ [UIp-p]");

            //ロゴを配置
            GraphPane pane = m_FormMain.zedGraphControlJtlGraph.GraphPane;
            System.Drawing.Image image = ElleVan.Properties.Resources.BrandLogo_RGB;
            // In ChartFraction coordinates, 0 to 1 spans the chart rectangle. With left/top
            // alignment, x 0.88 puts the logo's left edge near the right side, and y 1.09 puts its
            // top below the plot area, in the axis-title margin. The 0.15 by 0.15 size is also a
            // fraction of the chart.
            ImageObj logo = new ImageObj(image, new RectangleF(0.88f, 1.09f, 0.15f, 0.15f));
            logo.Location.CoordinateFrame = CoordType.ChartFraction;
            logo.Location.AlignH = AlignH.Left;
            logo.Location.AlignV = AlignV.Top;

            pane.GraphObjList.Add(logo);
            

            //ジッタトレランスグラフの要素
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlTable", (int)Param_JtlTable.TABLE_INDEX.FREQ, (int)Param_JtlTable.TABLE_INDEX.UPPER_LIMIT, "Upper Limit", null);       //ジッタトレランス上限カーブ
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlTable", (int)Param_JtlTable.TABLE_INDEX.FREQ, (int)Param_JtlTable.TABLE_INDEX.LOWER_LIMIT, "Lower Limit", null);       //　”　　　　　下限
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlTable", (int)Param_JtlTable.TABLE_INDEX.FREQ, (int)Param_JtlTable.TABLE_INDEX.LIMIT, "Mask", null);                    //　”　　　　　マスク
            // The MeasUI points are split into two curves by exact, case-sensitive matches of
            // "PASS" and "FAIL" in the RESULT column. A record with any other result text, such as
            // an empty one, appears in neither curve. The limit and mask curves pass null and so
            // take no filter delegate.
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlTable", (int)Param_JtlTable.TABLE_INDEX.FREQ, (int)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, "MeasUI Pass",          //ユーザー測定点（Pass)
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlTable.TABLE_INDEX.RESULT, recordIndex) == "PASS";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlTable", (int)Param_JtlTable.TABLE_INDEX.FREQ, (int)Param_JtlTable.TABLE_INDEX.ERROR_MEASUI, "MeasUI Fail",          //ユーザー測定点（Fail)
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlTable.TABLE_INDEX.RESULT, recordIndex) == "FAIL";
                });
            // EstimateUI passes no filter, so its curve draws the ESTIMATE_UI column of every
            // JtlTable record against FREQ.
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlTable", (int)Param_JtlTable.TABLE_INDEX.FREQ, (int)Param_JtlTable.TABLE_INDEX.ESTIMATE_UI, "EstimateUI", null);         //加算ビット点推定

            //ジッタトレランス詳細設定グラフの要素
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "Lst_TesterLimitTable", (int)ParamTesterLimit.Element.Frequency, (int)ParamTesterLimit.Element.Limit, "Tester Limit", null);
            // The tester limit and active line curves read the same Frequency and Limit elements,
            // but from two different lists.
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "Lst_ActiveMeasurementLine", (int)ParamTesterLimit.Element.Frequency, (int)ParamTesterLimit.Element.Limit, "ActiveLine", null);

            //ジッタトレランス測定詳細グラフの要素
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Result Upper",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    // A JtlResultData record lands in at most one of the eight Result and Fail
                    // curves: POSITION picks the eye and JUDGE picks PASS or FAIL. For example,
                    // POSITION "Middle Eye" with JUDGE "FAIL" goes only to Fail Middle, while a
                    // record with an unlisted position or judge is drawn by none of them.
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Upper Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "PASS";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI,"Result Middle",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Middle Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "PASS";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Result Lower",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Lower Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "PASS";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Result Total",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Total Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "PASS";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Fail Upper",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Upper Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "FAIL";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Fail Middle",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Middle Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "FAIL";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Fail Lower",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Lower Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "FAIL";
                });
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.MEASURE_UI, "Fail Total",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    return graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex) == "Total Eye" &&
                        graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.JUDGE, recordIndex) == "FAIL";
                });

            //ジッタートレランス設定画面-詳細 グラフの要素
            
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_UI, "Est.Upper",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    // The estimate curves test ESTIMATE_JUDGE rather than JUDGE and accept either
                    // PASS or FAIL, so passing and failing estimates share one goldenrod curve per
                    // eye. A record whose estimate judge is any other text is left out, and its
                    // ESTIMATE_UI value goes unplotted.
                    string eyeKind = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex);
                    string judge = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_JUDGE, recordIndex);

                    return eyeKind == "Upper Eye" && (judge == "PASS" || judge == "FAIL");
                });      //エステマート「上」
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_UI, "Est.Middle",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    string eyeKind = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex);
                    string judge = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_JUDGE, recordIndex);

                    return eyeKind == "Middle Eye" && (judge == "PASS" || judge == "FAIL");
                });      //エステマート「中」
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_UI, "Est.Lower",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    string eyeKind = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex);
                    string judge = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_JUDGE, recordIndex);

                    return eyeKind == "Lower Eye" && (judge == "PASS" || judge == "FAIL");
                });      //エステマート「低」
            SetGraphData(m_FormMain.zedGraphControlJtlGraph, "JtlResultData", (int)Param_JtlResultData.JTL_RESULT_COLUMN.FREQ, (int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_UI, "Est.Total",
                delegate(D_GraphData graphData, int recordIndex)
                {
                    string eyeKind = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.POSITION, recordIndex);
                    string judge = graphData.GetData((int)Param_JtlResultData.JTL_RESULT_COLUMN.ESTIMATE_JUDGE, recordIndex);

                    return eyeKind == "Total Eye" && (judge == "PASS" || judge == "FAIL");
                });      //エステマート「総合」

            //ジッタートレランスグラフの凡例
            LineItem jtlUpper = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Upper Limit", "Upper Limit", Color.LightBlue, SymbolType.None, 2.0);
            SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Lower Limit", "Lower Limit", Color.LightGreen, SymbolType.None, 2.0);
            SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Mask", "Mask", Color.Red, SymbolType.None, 2.0);
            LineItem jtlMeasUiPass = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "MeasUI Pass", "Data", Color.Blue, SymbolType.Circle, 2.0);
            // MeasUI Fail, like the four Fail curves further down, gets empty legend text, so its
            // red crosses carry no legend label of their own.
            LineItem jtlMeasUiFail = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "MeasUI Fail", "", Color.Red, SymbolType.XCross, 2.0);
            LineItem jtlErrorBase = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "EstimateUI", "Estimated Error Point", Color.Goldenrod, SymbolType.Circle, 2.0);

            //ジッタートレランスグラフ（詳細設定）の凡例
            SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Tester Limit", "Tester Limit", Color.Violet, SymbolType.None, 2.0);
            // ActiveLine is drawn thinner, at 1.5, and has no legend text.
            SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "ActiveLine", "", Color.Blue, SymbolType.None, 1.5);

            //ジッタートレランスグラフ（測定情報）の凡例
            LineItem resultUpper = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Upper", "Data UpperEye", Color.Purple, SymbolType.Triangle, 2.0);
            LineItem resultMiddle = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Middle", "Data MiddleEye", Color.Brown, SymbolType.Square, 2.0);
            LineItem resultLower = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Lower", "Data LowerEye", Color.Green, SymbolType.TriangleDown, 2.0);
            LineItem resultTotal = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Total", "Data TotalEye", Color.Blue, SymbolType.Circle, 2.0);

            LineItem failUpper = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Upper", "", Color.Red, SymbolType.XCross, 2.0);
            LineItem failMiddle = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Middle", "", Color.Red, SymbolType.XCross, 2.0);
            LineItem failLower = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Lower", "", Color.Red, SymbolType.XCross, 2.0);
            LineItem failTotal = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Total", "", Color.Red, SymbolType.XCross, 2.0);

            LineItem estUpper = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Upper", "Est.UpperEye", Color.Goldenrod, SymbolType.Triangle, 2.0);
            LineItem estMiddle = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Middle", "Est.MiddleEye", Color.Goldenrod, SymbolType.Square, 2.0);
            LineItem estLower = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Lower", "Est.LowerEye", Color.Goldenrod, SymbolType.TriangleDown, 2.0);
            LineItem estTotal = SetGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Total", "Est.TotalEye", Color.Goldenrod, SymbolType.Circle, 2.0);

            //シンボルのサイズと色
            jtlUpper.Line.Fill = new Fill(Color.White, Color.Transparent, 120);
            // Filled symbols (circles, triangles, squares) get a Fill in their curve colour. The
            // X-cross symbols get no fill; a 2.0 border width sets the thickness of their strokes.
            jtlMeasUiPass.Symbol.Fill = new Fill(Color.Blue);
            jtlMeasUiPass.Symbol.Size = 10.0f;
            jtlMeasUiFail.Symbol.Size = 10.0f;
            jtlMeasUiFail.Symbol.Border.Width = 2.0f;
            jtlErrorBase.Symbol.Fill = new Fill(Color.Goldenrod);
            jtlErrorBase.Symbol.Size = 10.0f;

            resultUpper.Symbol.Fill = new Fill(Color.Purple);
            resultUpper.Symbol.Size = 10.0f;
            resultMiddle.Symbol.Fill = new Fill(Color.Brown);
            resultMiddle.Symbol.Size = 10.0f;
            resultLower.Symbol.Fill = new Fill(Color.Green);
            resultLower.Symbol.Size = 10.0f;
            resultTotal.Symbol.Fill = new Fill(Color.Blue);
            resultTotal.Symbol.Size = 10.0f;

            failUpper.Symbol.Size = 10.0f;
            failUpper.Symbol.Border.Width = 2.0f;
            failMiddle.Symbol.Size = 10.0f;
            failMiddle.Symbol.Border.Width = 2.0f;
            failLower.Symbol.Size = 10.0f;
            failLower.Symbol.Border.Width = 2.0f;
            failTotal.Symbol.Size = 10.0f;
            failTotal.Symbol.Border.Width = 2.0f;

            estUpper.Symbol.Fill = new Fill(Color.Goldenrod);
            estUpper.Symbol.Size = 10.0f;
            estMiddle.Symbol.Fill= new Fill(Color.Goldenrod);
            estMiddle.Symbol.Size = 10.0f;
            estLower.Symbol.Fill= new Fill(Color.Goldenrod);
            estLower.Symbol.Size = 10.0f;
            estTotal.Symbol.Fill = new Fill(Color.Goldenrod);
            estTotal.Symbol.Size = 10.0f;

            //凡例の線を非表示にして点のみ表示させる（非表示であればデータ確認機能で線による完成が優先されなくなる）
            //ユーザー測定点
            jtlMeasUiPass.Line.IsVisible = false;
            jtlMeasUiFail.Line.IsVisible = false;
            jtlErrorBase.Line.IsVisible = false;
            //測定結果上下限
            resultUpper.Line.IsVisible = false;
            resultMiddle.Line.IsVisible = false;
            resultLower.Line.IsVisible = false;
            resultTotal.Line.IsVisible = false;
            //判定不可
            failUpper.Line.IsVisible = false;
            failMiddle.Line.IsVisible = false;
            failLower.Line.IsVisible = false;
            failTotal.Line.IsVisible = false;
            //推定結果上下限
            estUpper.Line.IsVisible = false;
            estMiddle.Line.IsVisible = false;
            estLower.Line.IsVisible = false;
            estTotal.Line.IsVisible = false;

            //グラフ操作のコールバック要求
            m_FormMain.zedGraphControlJtlGraph.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(ZedGraphContextMenuBuilderHandler);
            // While this subscription is in place, every change of the table frequency, whether
            // from the user or from code setting Value or Maximum, recomputes the limit monitors.
            // RemoveCallbackJtlTableFreqChanged takes it away again.
            m_FormMain.numericUpDownJtlTableFreq.ValueChanged += new EventHandler(JtlTableFreqChanged);


            //ジッタートレランス詳細画面 項目と制御対象を対応づける
            AssignControlToParamKey("JtlDetailTable", m_FormJtlDetailTable.listViewJtlDetailTable,null,null,null,null);

            m_FormMain.buttonJtlTableDetail.Click += new EventHandler(buttonJtlTableDetail_Click);
            m_FormJtlDetailTable.buttonJtlDetailTableClose.Click += new EventHandler(buttonJtlDetailTableClose_Click);

            m_FormMain.buttonJtlTableOpen.Click += new EventHandler(buttonJtlTableOpen_Click);
            m_FormMain.buttonJtlTableSave.Click += new EventHandler(buttonJtlTableSave_Click);
            AssignControlToParamKey("MaskTitle", m_FormMain.textBoxMaskTitle);
            m_FormMain.buttonJtlRatioEnter.Click += new EventHandler(buttonJtlRatioEnter_Click);

            //その他コントロールにコールバックを割り当て
            m_FormMain.buttonSendSingleCommand.Click += new EventHandler(buttonSyncMode_Click);
            m_FormMain.comboBoxRjFilter.SelectedIndexChanged += new EventHandler(RjFilterSelectedIndexChanged);
            m_FormMain.comboBoxErrAddVariation.SelectedIndexChanged += new EventHandler(ErrAddVariationSelectedIndexChanged);
            // Both direction combos share one handler, which uses the sender and the current
            // detection unit to ignore the combo that is not in use.
            m_FormSetJtl.comboBoxJtlDetectionUnit.SelectedIndexChanged += new EventHandler(JtlDetectionUnitSelectedIndexChanged);
            m_FormSetJtl.comboBoxJtlDirectionSearch.SelectedIndexChanged += new EventHandler(JtlDirectionSearchSelectedIndexChanged);
            m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate.SelectedIndexChanged += new EventHandler(JtlDirectionSearchSelectedIndexChanged);

            m_FormMain.buttonSetJtl.Click += new EventHandler(buttonJtlSettings_Click);
            m_FormSetJtl.buttonSetJtlClose.Click += new EventHandler(buttonJtlSettingsClose_Click);
            m_FormMain.buttonConnection.Click += new EventHandler(buttonConnection_Click);
            m_FormConnection.buttonConnectionClose.Click += new EventHandler(buttonConnectionClose_Click);

            // These six buttons each toggle one settings group box and hide the others.
            m_FormMain.buttonRJ.Click += new EventHandler(buttonRJ_Click);
            m_FormMain.buttonBUJ.Click += new EventHandler(buttonBUJ_Click);
            m_FormMain.buttonSJ1.Click += new EventHandler(buttonSJ1_Click);
            m_FormMain.buttonSJ2.Click += new EventHandler(buttonSJ2_Click);
            m_FormMain.buttonSSC.Click += new EventHandler(buttonSSC_Click);
            m_FormMain.buttonAll.Click += new EventHandler(buttonAll_Click);
            m_FormMain.buttonBERMonitor.Click += new EventHandler(buttonBERMonitor_Click);
            // buttonBERMonitor has a Click handler that toggles its group box and is also passed
            // to AssignControlToMeasure under Meas_MeasBer with its two texts.
            AssignControlToMeasure("Meas_MeasBer", m_FormMain.buttonBERMonitor, "BER Monitor", "BER Monitor");
            AssignControlToMeasure("Meas_ErrAdd", m_FormMain.buttonSingleErrAdd, "Single", "Single");

            m_FormMain.pictureBoxDataOut.Click += new EventHandler(pictureBoxDataOut_Click);


            //„使用禁止ボタンの対策（ストップは例外)
            m_FormMain.buttonRunTest.EnabledChanged += new EventHandler(measButton_EnabledChanged);
            m_FormMain.buttonConnect.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonSearchStart.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlRatioEnter.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableAdd.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableAllClear.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableCheckAll.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableUncheckAll.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableDelete.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableDetail.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableOpen.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonJtlTableSave.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonMakeCSV.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonMakeHTML.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonReportSave.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            // buttonSetJtl gets a second EnabledChanged handler just below. Multicast handlers run
            // in subscription order, so oneshotButton_EnabledChanged runs before
            // buttonSetJtl_EnabledChanged.
            m_FormMain.buttonSetJtl.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);
            m_FormMain.buttonAdjustingSQA.EnabledChanged += new EventHandler(oneshotButton_EnabledChanged);

            //ジッタトレランス設定が有効になると他の設定も無効にする
            m_FormMain.buttonSetJtl.EnabledChanged += new EventHandler(buttonSetJtl_EnabledChanged);

            //グラフ表示のチェックボックスが変わるとグラフの表示/非表示を変更する。
            m_FormMain.checkBoxJtlHighlightErrorDisplay.CheckedChanged += new EventHandler(checkBoxGraphDisplay_CheckedChanged);
            // All five display check boxes share checkBoxGraphDisplay_CheckedChanged, which tells
            // them apart by comparing the sender with each field.
            m_FormMain.checkBoxJtlPAMGraphUpperDisplay.CheckedChanged += new EventHandler(checkBoxGraphDisplay_CheckedChanged);
            m_FormMain.checkBoxJtlPAMGraphMiddleDisplay.CheckedChanged += new EventHandler(checkBoxGraphDisplay_CheckedChanged);
            m_FormMain.checkBoxJtlPAMGraphLowerDisplay.CheckedChanged += new EventHandler(checkBoxGraphDisplay_CheckedChanged);
            m_FormMain.checkBoxJtlPAMGraphTotalDisplay.CheckedChanged += new EventHandler(checkBoxGraphDisplay_CheckedChanged);

            //波形補正画面を起動するボタンのイベントハンドラ
            m_FormMain.buttonAdjustingSQA.Click += new EventHandler(buttonAdjustingSQA_Click);

            //使用禁止になるOnOffパラメータを指定
            SetStateCtrl(m_FormMain.buttonJtlTableCheckAll, null);
            SetStateCtrl(m_FormMain.buttonJtlTableUncheckAll, null);
            SetStateCtrl(m_FormMain.numericUpDownJtlTableFreq, null);
            SetStateCtrl(m_FormMain.numericUpDownJtlMaskMonitor, null);
            SetStateCtrl(m_FormMain.numericUpDownJtlMaxLimitMonitor, null);
            SetStateCtrl(m_FormMain.numericUpDownJtlMinLimitMonitor, null);
            SetStateCtrl(m_FormMain.buttonJtlTableAdd, null);
            SetStateCtrl(m_FormMain.buttonJtlTableDelete, null);
            SetStateCtrl(m_FormMain.buttonJtlTableAllClear, null);
            SetStateCtrl(m_FormMain.numericUpDownJtlUpperRatio, null);
            SetStateCtrl(m_FormMain.numericUpDownJtlLowerRatio, null);
            SetStateCtrl(m_FormMain.buttonJtlRatioEnter, null);
            SetStateCtrl(m_FormMain.buttonJtlTableSave, null);
            SetStateCtrl(m_FormMain.buttonJtlTableOpen, null);
            SetStateCtrl(m_FormMain.buttonSetJtl, null);
            SetStateCtrl(m_FormMain.comboBoxJtlTableSort, null);
            // comboBoxCDR is the only control here given a condition; the others pass null. The
            // delegate reads InputClockSelection from the model each time it is invoked, so it
            // reflects the parameter's current enable flag, not the flag at construction.
            SetStateCtrl(m_FormMain.comboBoxCDR, delegate
                {
                    ParamEnum modelType = m_Model.GetParamEnum("InputClockSelection");
                    return modelType.GetEnable();
                });
            SetStateCtrl(m_FormMain.panelJtlHighErrRate, null);
            SetStateCtrl(m_FormMain.buttonAdjustingSQA, null);


            //動作確認機能
            m_FormMain.buttonSendSingleCommand.Hide();  //ボタンを非表示にする

            //同期フラグをオンにして画面を起動
           Conts.SetSyncMode(true);
        }
        /// <summary>
        /// A disconnect (connect false) changes nothing on this screen. Only a new connection
        /// reruns the CDR visibility check and clears results.
        /// </summary>
        public override void UpdateConnect(bool connect)
        {
            if (connect) //コネクトされた
            {
                //ジッタートレランス設定画面
                //SSCGENのみPCクロック使用でJTOL不可
                //Tektronix DSA8300自動取得値がPCクロックか否かでJTOLを制限
                bool IsTektronix = false;
                // Option numbers are read only when the ED module's connect key is something other
                // than NONE. With no ED connected, IsTektronix stays false and the CDR combo and
                // label are hidden.
                if (Models.ModuleManager.GetConnectKey(ParamBase.ModType.ED) != Framework.ModuleElements.ConnectKey.NONE)
                {
                    foreach (ushort num in Models.ModuleManager.GetModuleElement(ParamBase.ModType.ED).OptionNumbers)
                    {
                        // Each ushort option number is cast to short. Values up to 32767 keep
                        // their value, while larger ones become negative and cannot equal 22 or
                        // 23. The loop stops at the first match.
                        if ((short)num == 22 || (short)num == 23)   //Tektronix DSA80000
                        {
                            IsTektronix = true;
                            break;
                        }
                    }
                }
                m_FormMain.comboBoxCDR.Visible = IsTektronix;
                m_FormMain.labelCDR.Visible = IsTektronix;

                //接続時に画面のグラフをクリアする
                Param_JtlTable resultListUI = (Param_JtlTable)m_Model.GetParamList("JtlTable");
                // All results in the JtlTable parameter are cleared first, and the list and graph
                // are then redrawn from it, so points from an earlier connection do not stay on
                // screen.
                resultListUI.ClearResultAll();
                UpdateJTLTableView();
            }
        }

        #region event handler

        private void RjFilterSelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox _cb = (ComboBox)sender;
            // SelectedIndex is compared with the RJ_FILTER enum values, so the combo's item order
            // has to follow that enum. PCIEGEN2 and PCIEGEN3 show the PCIe amplitude panel.
            // PCIEGEN1, any other index and -1 (no selection) all show the user panel instead.
            switch (_cb.SelectedIndex)
            {
                case (int)Param_SscGen.RJ_FILTER.PCIEGEN1:
                    m_FormMain.panelRjAmpPcie.Hide();
                    m_FormMain.panelRjAmpUser.Show();
                    break;
                case (int)Param_SscGen.RJ_FILTER.PCIEGEN2:
                case (int)Param_SscGen.RJ_FILTER.PCIEGEN3:
                    m_FormMain.panelRjAmpPcie.Show();
                    m_FormMain.panelRjAmpUser.Hide();
                    break;
                default:
                    m_FormMain.panelRjAmpPcie.Hide();
                    m_FormMain.panelRjAmpUser.Show();
                    break;
            }
        }
        //ErrAdd
        private void ErrAddVariationSelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox _cb = (ComboBox)sender;
            int item = _cb.SelectedIndex;
            // Index 0 shows the rate combo and hides the single-shot button. Every other index,
            // including -1 when nothing is selected, does the reverse, so exactly one of the two
            // is visible.
            if(item == 0)
            {
                m_FormMain.comboBoxErrAddRate.Show();
                m_FormMain.buttonSingleErrAdd.Hide();
            }
            else
            {
                m_FormMain.buttonSingleErrAdd.Show();
                m_FormMain.comboBoxErrAddRate.Hide();
            }
        }
        //エラー検出単位
        private void JtlDetectionUnitSelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox _cb = (ComboBox)sender;
            // The switch matches the combo's display text, so renaming an item changes which
            // branch runs. Any other text, including an empty one, throws NotSupportedException
            // out of the event handler. Error Rate and Estimate both show the threshold panel, but
            // only Estimate swaps in the estimate-specific direction combo. Each case then reruns
            // the direction handler with the combo that is now visible, so the step panels match
            // the new unit.
            switch (_cb.Text)
            {
                case "Error Rate":
                    m_FormSetJtl.panelJtlErrCnt.Hide();
                    m_FormSetJtl.panelJtlErrThr.Show();
                    m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate.Hide();
                    m_FormSetJtl.comboBoxJtlDirectionSearch.Show();
                    JtlDirectionSearchSelectedIndexChanged(m_FormSetJtl.comboBoxJtlDirectionSearch, null);
                    break;
                case "Error Count":
                    m_FormSetJtl.panelJtlErrThr.Hide();
                    m_FormSetJtl.panelJtlErrCnt.Show();
                    m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate.Hide();
                    m_FormSetJtl.comboBoxJtlDirectionSearch.Show();
                    JtlDirectionSearchSelectedIndexChanged(m_FormSetJtl.comboBoxJtlDirectionSearch,null);
                    break;
                case "Estimate":
                    m_FormSetJtl.panelJtlErrCnt.Hide();
                    m_FormSetJtl.panelJtlErrThr.Show();
                    m_FormSetJtl.comboBoxJtlDirectionSearch.Hide();
                    m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate.Show();
                    JtlDirectionSearchSelectedIndexChanged(m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate, null);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        //JTL設定用SearchMode用のイベントハンドラ 0.3から追加
        private void JtlDirectionSearchSelectedIndexChanged(object sender,System.EventArgs e)
        {
            var soruce = (ComboBox)sender;

            // (上方下方検索方式が使用できないSearch Mode 上/下との整合性は取っておく）
            var sourceUnit = m_FormSetJtl.comboBoxJtlDetectionUnit;
            // These two guards drop events from the direction combo that is hidden for the current
            // unit. For example, with the unit set to Estimate, a change in
            // comboBoxJtlDirectionSearch returns at once, and only the ForEstimate combo lays out
            // the panels.
            if ((soruce == m_FormSetJtl.comboBoxJtlDirectionSearch)
                && (sourceUnit.Text == "Estimate"))
                return;

            if ((soruce == m_FormSetJtl.comboBoxJtlDirectionSearchForEstimate)
                && (sourceUnit.Text != "Estimate"))
                return;

            // Every step panel and label is hidden first, so each case only shows its own. Binary,
            // Binary+Linear and any unlisted text leave them all hidden.
            _JtlStepPanelHide();
            switch (soruce.Text)
            {
                case "Binary":
                    break;
                case "Binary+Linear":
                    break;
                case "Downwards Linear":
                case "Upwards Linear":
                    //表示
                    m_FormSetJtl.panelJtlFrequencyBandGuide.Show();   //周波数帯ガイドを表示する
                    //Linear階調設定を配置して表示
                    m_FormSetJtl.labelJtlStep.Show();
                    // The Linear and Log step panels are moved to the same point, since at most
                    // one of them is shown after this handler runs.
                    m_FormSetJtl.panelJtlLinStep.Location = new Point(149, 77);
                    m_FormSetJtl.panelJtlLinStep.Show();
                    break;
                case "Downwards Log":
                case "Upwards Log":
                    //表示
                    m_FormSetJtl.panelJtlFrequencyBandGuide.Show();

                    //Log階調設定を配置して表示
                    m_FormSetJtl.labelJtlRatio.Show();
                    m_FormSetJtl.panelJtlLogStep.Location = new Point(149, 77);
                    m_FormSetJtl.panelJtlLogStep.Show();
                    break;

            }

        }
        //Jtl設定用SearchMode用でのパネル分割
        private void _JtlStepPanelHide()
        {
            m_FormSetJtl.panelJtlFrequencyBandGuide.Hide();
            m_FormSetJtl.panelJtlStepResolution.Hide();
            m_FormSetJtl.panelJtlBinStep.Hide();
            m_FormSetJtl.panelJtlLinStep.Hide();
            m_FormSetJtl.panelJtlLogStep.Hide();
            m_FormSetJtl.labelJtlStep.Hide();
            m_FormSetJtl.labelJtlRatio.Hide();
        }

        #endregion event handler

        #region other method

        #region Pattern Parts

        /////////////////////////////////////////////////////////// 波形パターン Pattern Parts ///////////////////////////////////
        //RJ設定エリア
        public void buttonRJ_Click(object sender, EventArgs e)
        {
            // Clicking toggles this group box, and the other five are hidden either way, so at
            // most one of the six settings group boxes is visible afterwards. The BUJ, SJ1, SJ2,
            // SSC and All handlers below follow the same pattern.
            if (m_FormMain.groupBoxRJ.Visible)
            {
                m_FormMain.groupBoxRJ.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxRJ.Show();
                m_FormMain.groupBoxRJ.Location = new Point(8, 59);
                // The RJ amplitude spin box is moved to (91, 3) here and to (500, 285) by
                // buttonAll_Click, so its position depends on which of those two views was opened
                // last. The BUJ, SJ and SSC handlers leave it where it is.
                m_FormMain.numericUpDownRjAmplitude.Location = new Point(91, 3);
            }

            //他のgroupBoxは隠す
            m_FormMain.groupBoxBUJ.Hide();
            m_FormMain.groupBoxSJ1.Hide();
            m_FormMain.groupBoxSJ2.Hide();
            m_FormMain.groupBoxSSC.Hide();
            m_FormMain.groupBoxSummary.Hide();
        }
        //BUJ設定エリア
        public void buttonBUJ_Click(object sender, EventArgs e)
        {
            if (m_FormMain.groupBoxBUJ.Visible)
            {
                m_FormMain.groupBoxBUJ.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxBUJ.Show();
                m_FormMain.groupBoxBUJ.Location = new Point(8, 59);
            }

            //他のgroupBoxは隠す
            m_FormMain.groupBoxRJ.Hide();
            m_FormMain.groupBoxSJ1.Hide();
            m_FormMain.groupBoxSJ2.Hide();
            m_FormMain.groupBoxSSC.Hide();
            m_FormMain.groupBoxSummary.Hide();
        }
        //SJ1設定エリア
        public void buttonSJ1_Click(object sender, EventArgs e)
        {
            if (m_FormMain.groupBoxSJ1.Visible)
            {
                m_FormMain.groupBoxSJ1.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxSJ1.Show();
                m_FormMain.groupBoxSJ1.Location = new Point(8, 59);
            }

            //他のgroupBoxは隠す
            m_FormMain.groupBoxRJ.Hide();
            m_FormMain.groupBoxBUJ.Hide();
            m_FormMain.groupBoxSJ2.Hide();
            m_FormMain.groupBoxSSC.Hide();
            m_FormMain.groupBoxSummary.Hide();
        }
        //SJ2設定エリア
        public void buttonSJ2_Click(object sender, EventArgs e)
        {
            if (m_FormMain.groupBoxSJ2.Visible)
            {
                m_FormMain.groupBoxSJ2.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxSJ2.Show();
                m_FormMain.groupBoxSJ2.Location = new Point(8, 59);
            }

            //他のgroupBoxは隠す
            m_FormMain.groupBoxRJ.Hide();
            m_FormMain.groupBoxBUJ.Hide();
            m_FormMain.groupBoxSJ1.Hide();
            m_FormMain.groupBoxSSC.Hide();
            m_FormMain.groupBoxSummary.Hide();
        }
        //SSC設定エリア
        public void buttonSSC_Click(object sender, EventArgs e)
        {
            if (m_FormMain.groupBoxSSC.Visible)
            {
                m_FormMain.groupBoxSSC.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxSSC.Show();
                m_FormMain.groupBoxSSC.Location = new Point(8, 59);
            }

            //他のgroupBoxは隠す
            m_FormMain.groupBoxRJ.Hide();
            m_FormMain.groupBoxBUJ.Hide();
            m_FormMain.groupBoxSJ1.Hide();
            m_FormMain.groupBoxSJ2.Hide();
            m_FormMain.groupBoxSummary.Hide();
        }
        //All設定エリア
        public void buttonAll_Click(object sender, EventArgs e)
        {
            if (m_FormMain.groupBoxSummary.Visible)
            {
                m_FormMain.groupBoxSummary.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxSummary.Show();
                m_FormMain.groupBoxSummary.Location = new Point(8, 59);
                m_FormMain.numericUpDownRjAmplitude.Location = new Point(500, 285);
            }

            //他のgroupBoxは隠す
            m_FormMain.groupBoxRJ.Hide();
            m_FormMain.groupBoxBUJ.Hide();
            m_FormMain.groupBoxSJ1.Hide();
            m_FormMain.groupBoxSJ2.Hide();
            m_FormMain.groupBoxSSC.Hide();
        }
        //BERMonitorウインドウ表示
        public void buttonBERMonitor_Click(object sender, EventArgs e)
        {
            // The BER monitor toggles on its own at x 394, and the settings buttons do not hide
            // it, so it can stay open beside one of them. pictureBoxDataOut_Click closes it along
            // with the rest.
            if (m_FormMain.groupBoxBERMonitor.Visible)
            {
                m_FormMain.groupBoxBERMonitor.Hide();
            }
            else
            {
                //位置の指定
                m_FormMain.groupBoxBERMonitor.Show();
                m_FormMain.groupBoxBERMonitor.Location = new Point(394, 59);
            }
        }
        /// <summary>
        /// Hides all seven group boxes, including the BER monitor that the settings buttons leave
        /// open.
        /// </summary>
        public void pictureBoxDataOut_Click(object sender, EventArgs e)
        {
            //All設定エリアは隠す
            m_FormMain.groupBoxRJ.Hide();
            m_FormMain.groupBoxBUJ.Hide();
            m_FormMain.groupBoxSJ1.Hide();
            m_FormMain.groupBoxSJ2.Hide();
            m_FormMain.groupBoxSSC.Hide();
            m_FormMain.groupBoxSummary.Hide();
            m_FormMain.groupBoxBERMonitor.Hide();
        }
        #endregion

        /// <summary>
        /// ジッタートレランス測定周波数が変更されたときのイベントハンドラを追加
        /// </summary>
        /// <param name="sender">変更された周波数設定値</param>
        /// <param name="e"></param>
        private void JtlTableFreqChanged(object sender, EventArgs e)
        {
            // The spin box's increment is recomputed from its own value on each change, so the
            // arrow step follows whatever GetStepSjFreq returns for the current frequency.
            NumericUpDown nud = (NumericUpDown)sender;
            nud.Increment = (decimal)Param_Freq.GetStepSjFreq((double)nud.Value);

            Param_CalcMaskDataList maskdataTable = (Param_CalcMaskDataList)m_Model.GetParamList("Lst_MaskDataTable");
            Param_CalcTesterLimitList limitTable = (Param_CalcTesterLimitList)m_Model.GetParamList("Lst_TesterLimitTable");

            // The UInt64 cast drops any fraction of the frequency (1500.7 becomes 1500) before the
            // tester limit and then the mask data are computed. The same maxlimit is passed to
            // CalcMaskData.
            double maxlimit = limitTable.CalcTesterLimit((UInt64)nud.Value);
            // Maximum is set before Value because a NumericUpDown throws
            // ArgumentOutOfRangeException when Value falls outside Minimum..Maximum. The mask,
            // upper and lower values from CalcMaskData must therefore lie between the Minimum set
            // in CallJtlTableFreqChangedPrivate and maxlimit.
            m_FormMain.numericUpDownJtlMaskMonitor.Maximum = (decimal)maxlimit;
            m_FormMain.numericUpDownJtlMaxLimitMonitor.Maximum = (decimal)maxlimit;
            m_FormMain.numericUpDownJtlMinLimitMonitor.Maximum = (decimal)maxlimit;

            Param_CalcMaskDataList.MaskData data = maskdataTable.CalcMaskData((UInt64)nud.Value, maxlimit);

            m_FormMain.numericUpDownJtlMaskMonitor.Value = (decimal)data.mask;
            m_FormMain.numericUpDownJtlMaxLimitMonitor.Value = (decimal)data.upperLimit;
            m_FormMain.numericUpDownJtlMinLimitMonitor.Value = (decimal)data.lowerLimit;
        }

        /// <summary>
        /// ジッタトレランス画面起動直後にこのイベントを外すためのメソッド
        /// </summary>
        public void RemoveCallbackJtlTableFreqChanged()
        {
            // Removing with a newly built delegate works because delegates to the same method on
            // the same instance compare equal. If the handler is not subscribed, the removal does
            // nothing. CallJtlTableFreqChangedPrivate still calls the handler directly after it
            // has been removed.
            m_FormMain.numericUpDownJtlTableFreq.ValueChanged -= new EventHandler(JtlTableFreqChanged);
        }

        /// <summary>
        /// ジッタートレランス判定表を変更する直前にこのイベントを追加し、その処理自体を要求する
        /// </summary>
        public void CallJtlTableFreqChanged()
        {
            // Passes the private worker to RequestInvoke rather than running it inline; the worker
            // is the method that changes the controls.
            RequestInvoke(new RequestInvokeDelegate(CallJtlTableFreqChangedPrivate));
        }
        private void CallJtlTableFreqChangedPrivate()
        {
            Param_FreqList jtltable = (Param_FreqList)m_Model.GetParamList("JtlTable");

            // The table's jitter step becomes both the Minimum and the Increment of the three
            // limit spin boxes, so their arrows move in whole steps starting at one step.
            decimal step = (decimal)jtltable.GetJitterStep();

            m_FormMain.numericUpDownJtlMaskMonitor.Minimum = step;
            m_FormMain.numericUpDownJtlMaxLimitMonitor.Minimum = step;
            m_FormMain.numericUpDownJtlMinLimitMonitor.Minimum = step;

            m_FormMain.numericUpDownJtlMaskMonitor.Increment = step;
            m_FormMain.numericUpDownJtlMaxLimitMonitor.Increment = step;
            m_FormMain.numericUpDownJtlMinLimitMonitor.Increment = step;

            // Lowering this Maximum below the current frequency makes the spin box reduce its
            // Value. That raises ValueChanged and, while still subscribed, runs
            // JtlTableFreqChanged once before the direct call below.
            m_FormMain.numericUpDownJtlTableFreq.Maximum = (decimal)jtltable.GetFreqMax();

            // The direct call recomputes the limit monitors with the new bounds even when the
            // ValueChanged subscription has been removed. Null is passed for the unused event
            // args.
            JtlTableFreqChanged(m_FormMain.numericUpDownJtlTableFreq, null);
        }

        /// <summary>
        /// ジッタトレランスの画面の表示を初期化する。
        /// </summary>
        public void CallJtlTable_Setup_Normal()
        {
            // Restores the non-PAM layout of the JTL table and graph legend through RequestInvoke.
            RequestInvoke(new RequestInvokeDelegate(CallJtlTable_Setup_Normal_Private));
        }
        private void CallJtlTable_Setup_Normal_Private()
        {
            // Returns early when the Position column is absent, which is the state this method
            // leaves behind, so repeated calls change nothing.
            if (m_FormMain.listViewJtlTable.Columns.IndexOf(m_FormMain.columnHeaderPosition) < 0)
            {
                return;
            }

            // カラムポジションを消す
            m_FormMain.listViewJtlTable.Columns.Remove(m_FormMain.columnHeaderPosition);

            #region グラフ画面の凡例除去
            // 凡例を消す
            ClearGraphLegend(m_FormMain.zedGraphControlJtlGraph);

            // 凡例を復活
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "ActiveLine");
            // Only these eight keys are re-added, in this order: the curves used without PAM. The
            // Result, Fail and Est curve keys are not among them.
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Tester Limit");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "EstimateUI");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "MeasUI Pass");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "MeasUI Fail");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Lower Limit");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Mask");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Upper Limit");
            #endregion

            // グラフチェックボックスを消す
            m_FormMain.checkBoxJtlPAMGraphUpperDisplay.Visible = false;
            m_FormMain.checkBoxJtlPAMGraphMiddleDisplay.Visible = false;
            m_FormMain.checkBoxJtlPAMGraphLowerDisplay.Visible = false;
            m_FormMain.checkBoxJtlPAMGraphTotalDisplay.Visible = false;
        }

        /// <summary>
        /// PAM4ジッタトレランスの画面のカラム追加その１
        /// </summary>
        public void CallJtlTable_Setup_PAM()
        {
            // Switches the JTL table and graph legend to the PAM layout through RequestInvoke.
            RequestInvoke(new RequestInvokeDelegate(CallJtlTable_Setup_PAM_Private));
        }
        private void CallJtlTable_Setup_PAM_Private()
        {
            // カラムポジションを操作する
            m_FormMain.listViewJtlTable.Columns.Remove(m_FormMain.columnHeaderPosition);

            // すでにカラムが存在していないか確認する
            foreach (ColumnHeader column in m_FormMain.listViewJtlTable.Columns)
            {
                if (column == m_FormMain.columnHeaderPosition)
                {
                    return;
                }
            }

            // カラム追加
            int index = m_FormMain.columnHeaderMeasUI.DisplayIndex;
            // Removing Position before inserting it keeps a single copy however often the PAM
            // layout is requested. It is inserted at the index that the MeasUI column reports as
            // its DisplayIndex, which places it ahead of MeasUI when display order and collection
            // order agree.
            m_FormMain.listViewJtlTable.Columns.Insert(index, m_FormMain.columnHeaderPosition);

            #region グラフ画面の凡例追加
            // 凡例を消す
            ClearGraphLegend(m_FormMain.zedGraphControlJtlGraph);

            // 凡例の順序を再設定する
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "ActiveLine");

            // The PAM legend order is: the active line, then the estimates, results and fails,
            // each as Total, Upper, Middle, Lower, then the limits.
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Total");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Upper");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Middle");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Est.Lower");

            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Total");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Upper");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Middle");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Result Lower");

            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Total");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Upper");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Middle");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Fail Lower");

            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Tester Limit");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Lower Limit");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Mask");
            ReaddGraphLegend(m_FormMain.zedGraphControlJtlGraph, "Upper Limit");
            #endregion

            // グラフチェックボックスを有効にする
            m_FormMain.checkBoxJtlPAMGraphUpperDisplay.Visible = true;
            // These boxes are hidden again by the normal layout, so the per-eye toggles are only
            // reachable in PAM mode.
            m_FormMain.checkBoxJtlPAMGraphMiddleDisplay.Visible = true;
            m_FormMain.checkBoxJtlPAMGraphLowerDisplay.Visible = true;
            m_FormMain.checkBoxJtlPAMGraphTotalDisplay.Visible = true;
        }

        /// <summary>
        /// ErrorRateモードで測定を行うジッタトレランスの詳細画面を表示するメソッド
        /// </summary>
        public void CallJtlDetailTable_Column_ER()
        {
            // Sets the detail table's columns for Error Rate measurement through RequestInvoke.
            RequestInvoke(new RequestInvokeDelegate(CallJtlDetailTable_Column_ER_Private));
        }
        private void CallJtlDetailTable_Column_ER_Private()
        {
            // The branch depends on the main table's column count, but the changes go to the
            // detail table. For any count other than 9, the detail table is cut back to its first
            // six columns and given Error Rate, Meas. Judge and FL; a 12-column PAM detail layout,
            // for example, becomes 9. At exactly 9, only the text of column 6 is changed.
            if (m_FormMain.listViewJtlTable.Columns.Count != 9)
            {
                // カラム整理
                while (m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Count > 6)
                {
                    m_FormJtlDetailTable.listViewJtlDetailTable.Columns.RemoveAt(m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Count - 1);
                }

                // 初期画面表示
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Error Rate", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Meas. Judge", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("FL", 56, HorizontalAlignment.Right);
            }
            else
            {
                // 項目名の修正のみ
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns[6].Text = "Error Rate";
            }
        }

        /// <summary>
        /// ErrorCountモードで測定を行うジッタトレランスの詳細画面を表示するメソッド
        /// </summary>
        public void CallJtlDetailTable_Column_EC()
        {
            RequestInvoke(new RequestInvokeDelegate(CallJtlDetailTable_Column_EC_Private));
        }
        private void CallJtlDetailTable_Column_EC_Private()
        {
            // Works like the Error Rate variant, except that the seventh column reads Error Count.
            if (m_FormMain.listViewJtlTable.Columns.Count != 9)
            {
                // カラム整理
                while (m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Count > 6)
                {
                    m_FormJtlDetailTable.listViewJtlDetailTable.Columns.RemoveAt(m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Count - 1);
                }

                // 初期画面表示
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Error Count", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Meas. Judge", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("FL", 56, HorizontalAlignment.Right);
            }
            else
            {
                // 項目名の修正のみ
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns[6].Text = "Error Count";
            }
        }
        /// <summary>
        /// PAMモードで測定を行うジッタトレランスの詳細画面を表示するメソッド
        /// </summary>
        public void CallJtlDetailTable_Column_PAM()
        {
            RequestInvoke(new RequestInvokeDelegate(CallJtlDetailTable_Column_PAM_Private));
        }
        private void CallJtlDetailTable_Column_PAM_Private()
        {
            // Rebuilds the detail table as six base columns plus four eye columns, Meas. Judge and
            // FL, twelve in all. It does so unless the main table has 13 columns, in which case
            // the detail table is left untouched.
            if (m_FormMain.listViewJtlTable.Columns.Count != 13)
            {
                // カラム整理
                while (m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Count > 6)
                {
                    m_FormJtlDetailTable.listViewJtlDetailTable.Columns.RemoveAt(m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Count - 1);
                }

                // 初期画面表示
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Upper Eye", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Middle Eye", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Lower Eye", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Total Eye", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("Meas. Judge", 100, HorizontalAlignment.Right);
                m_FormJtlDetailTable.listViewJtlDetailTable.Columns.Add("FL", 56, HorizontalAlignment.Right);
            }
        }

        /// <summary>
        /// 同期/非同期を切り替えるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void buttonSyncMode_Click(object sender, EventArgs e)
        {
            // Flips the global sync flag held by Conts and writes the new state on the button. The
            // method is static because it uses only the sender and Conts.
            Button b = (Button)sender;
            if (Conts.GetSyncMode())
            {
                Conts.SetSyncMode(false);
                b.Text = "Synchronized setting OFF";
            }
            else
            {
                Conts.SetSyncMode(true);
                b.Text = "Synchronized setting ON";
            }
        }

        /// <summary>
        /// ジッタトレランス設定画面の表示を行うイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonJtlSettings_Click(object sender, System.EventArgs e)
        {
            //モーダルで表示する
            m_FormSetJtl.StartPosition = FormStartPosition.CenterParent;
            // ShowDialog blocks until the form closes. Close only hides a form shown this way and
            // does not dispose it, so the instance fetched in the constructor can be shown again.
            m_FormSetJtl.ShowDialog(Conts.GetMainView());
        }
        /// <summary>
        /// ジッタトレランス設定画面を閉じるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonJtlSettingsClose_Click(object sender, System.EventArgs e)
        {
            // Closing ends the modal loop started in buttonJtlSettings_Click.
            m_FormSetJtl.Close();
        }
        /// <summary>
        /// 接続設定画面を表示するイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonConnection_Click(object sender, System.EventArgs e)
        {
            //モーダルで表示する
            m_FormConnection.StartPosition = FormStartPosition.CenterParent;
            // Uses the same modal pattern as the settings form, centred on the main view.
            m_FormConnection.ShowDialog(Conts.GetMainView());
        }
        /// <summary>
        /// 接続設定画面を閉じるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonConnectionClose_Click(object sender, System.EventArgs e)
        {
            m_FormConnection.Close();
        }

        /// <summary>
        /// ジッタトレランス詳細画面を開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonJtlTableDetail_Click(object sender, EventArgs e)
        {
            //チェックされている項目がなければ表示しない
            if (m_FormMain.listViewJtlTable.CheckedItems.Count == 0)
            {
                // With no checked rows, a warning is shown and the detail dialog is not opened.
                System.Windows.Forms.MessageBox.Show(
                    "Choose item to display measurement details.",
                    "warning",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // 詳細画面を最新化する
            UpdateListView("JtlDetailTable");

            //モーダルで表示する
            m_FormJtlDetailTable.StartPosition = FormStartPosition.CenterParent;
            // The detail list was refreshed before this call because the modal loop blocks until
            // the dialog is closed.
            m_FormJtlDetailTable.ShowDialog(Conts.GetMainView());
        }
        /// <summary>
        /// ジッタトレランス詳細画面のCloseボタンを押したときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonJtlDetailTableClose_Click(object sender, System.EventArgs e)
        {
            m_FormJtlDetailTable.Close();
        }

        /// <summary>
        /// ジッタトレランス表をファイルから読み込み、それをモデルに展開してから画面を再描画する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonJtlTableOpen_Click(object sender, EventArgs e)
        {
            string fileName = ContFileUtil.GetOpenFileName();
            // An empty name is taken as a cancelled dialog, and nothing is loaded.
            if (fileName == string.Empty)
            {
                return;
            }

            ((Model.Model_SetSqa)m_Model).OpenJtlTableData(fileName);
            // The model loads the file first, and only then are the list and graph redrawn from
            // it.
            UpdateJTLTableView();
        }
        /// <summary>
        /// ジッタトレランス表をモデルから読み出しファイルに保存する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonJtlTableSave_Click(object sender, EventArgs e)
        {
            string fileName = ContFileUtil.GetSaveFileName();
            if (fileName == string.Empty)
            {
                return;
            }

            // The JtlTable items come from the model, not from the list view, so the file holds
            // what the model holds.
            var List = m_Model.GetListItems("JtlTable");

            // WriteIniFile reports failure by returning false. The error is shown, and nothing
            // else is undone.
            if (Model.ModelFileUtil.WriteIniFile(fileName,List)==false)    // ファイルへのデータ書き込みが出来なかった場合
            {
                ContFileUtil.ShowWriteError();
            }
        }
        /// <summary>
        /// ジッタトレランス表のUI上下限をUser監視上下限を考慮して適切な値に変更して表示する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonJtlRatioEnter_Click(object sender, EventArgs e)
        {
            // The named model transaction recomputes the table limits from the ratio parameters,
            // and the view is redrawn only afterwards.
            m_Model.ExecuteTransaction("UpdateJtlTableLimitFromRatioParameter");

            //更新結果をJTLテーブルに反映
            UpdateJTLTableView();
        }

        public void UpdateJTLTableView()
        {
            // Redraws the JtlTable list and both graph sources. It is the callback given with the
            // JtlTable binding and also runs after connecting, opening a file and applying ratios.
            // The tester-limit and active-line sources are not redrawn here.
            UpdateListView("JtlTable");
            UpdateZedGraph("JtlTable");
            UpdateZedGraph("JtlResultData");
        }

        /// <summary>
        /// 指定されたタブに移動する。
        /// </summary>
        /// <param name="tabname"></param>
        public void ChangeTabPage(string tabname)
        {
            // Maps the short codes to tab pages. An unknown code leaves the selected tab
            // unchanged.
            switch (tabname)
            {
                case "EQU":
                    m_FormMain.tabControl1.SelectedTab = m_FormMain.tabPageConnections;
                    break;
                case "SEQ":
                    m_FormMain.tabControl1.SelectedTab = m_FormMain.tabPageSequence;
                    break;
                case "RUNT":
                    m_FormMain.tabControl1.SelectedTab = m_FormMain.tabPageRunTest;
                    break;
                case "GRAP":
                    m_FormMain.tabControl1.SelectedTab = m_FormMain.tabPageGraph;
                    break;
                case "REP":
                    m_FormMain.tabControl1.SelectedTab = m_FormMain.tabPageReport;
                    break;
            }
        }

        /// <summary>
        /// 現在のタブページを返す
        /// </summary>
        /// <returns></returns>
        public string GetSelectedTabPage()
        {
            // Returns an empty string when the selected tab is none of the five pages, for example
            // when no tab is selected.
            if (m_FormMain.tabControl1.SelectedTab == m_FormMain.tabPageConnections)
            {
                return "EQU";
            }
            else if (m_FormMain.tabControl1.SelectedTab == m_FormMain.tabPageSequence)
            {
                return "SEQ";
            }
            else if (m_FormMain.tabControl1.SelectedTab == m_FormMain.tabPageRunTest)
            {
                return "RUNT";
            }
            else if (m_FormMain.tabControl1.SelectedTab == m_FormMain.tabPageGraph)
            {
                return "GRAP";
            }
            else if (m_FormMain.tabControl1.SelectedTab == m_FormMain.tabPageReport)
            {
                return "REP";
            }
            return "";
        }

        /// <summary>
        /// 指定されたタブが今も存在する？関数
        /// </summary>
        /// <param name="tabname"></param>
        /// <returns></returns>
        public bool CheckTab(string tabname)
        {
            var tab = new TabPage();

            // An unknown code returns false without looking at the tab control.
            switch (tabname)
            {
                case "EQU":
                    tab = m_FormMain.tabPageConnections;
                    break;
                case "SEQ":
                    tab = m_FormMain.tabPageSequence;
                    break;
                case "RUNT":
                    tab = m_FormMain.tabPageRunTest;
                    break;
                case "GRAP":
                    tab = m_FormMain.tabPageGraph;
                    break;
                case "REP":
                    tab = m_FormMain.tabPageReport;
                    break;
                default:
                    return false;
            }

            // A known code is still rejected when its page is no longer in tabControl1.TabPages,
            // for example after the page has been removed.
            if (!m_FormMain.tabControl1.TabPages.Contains(tab))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ジッタトレランス設定コマンドが実行可能になったときのイベントハンドラを追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSetJtl_EnabledChanged(object sender, EventArgs e)
        {
            Control setjtl = (Control)sender;
            // The JtlTable row check boxes end up enabled exactly when buttonSetJtl is enabled.
            base.EnableCheckBoxControlToListElement("JtlTable", setjtl.Enabled);
        }

        /// <summary>
        /// ジッタトレランスグラフのCheckBoxの表示/非表示を変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxGraphDisplay_CheckedChanged(object sender, EventArgs e)
        {
            // The highlight box controls EstimateUI on its own and each Est curve together with
            // its eye box, so an Est curve shows only when both boxes are checked. For example,
            // with the highlight on and Upper off, Est.Upper stays hidden; checking Upper later
            // shows it, because that branch combines Upper with the highlight.
            CheckBox checkbox = (CheckBox)sender;

            //Highlight設定
            if (checkbox == m_FormMain.checkBoxJtlHighlightErrorDisplay)
            {
                //常に表示/非表示設定を優勢する
                SetGraphLegendVisible(m_FormMain.zedGraphControlJtlGraph, "EstimateUI", checkbox.Checked);
                //上下設定と連動
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Upper",
                    checkbox.Checked && m_FormMain.checkBoxJtlPAMGraphUpperDisplay.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Middle",
                    checkbox.Checked && m_FormMain.checkBoxJtlPAMGraphMiddleDisplay.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Lower",
                    checkbox.Checked && m_FormMain.checkBoxJtlPAMGraphLowerDisplay.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Total",
                    checkbox.Checked && m_FormMain.checkBoxJtlPAMGraphTotalDisplay.Checked);

            }
            else if (checkbox == m_FormMain.checkBoxJtlPAMGraphUpperDisplay)
            {
                // Each eye box shows or hides its Result and Fail curves directly, but its Est
                // curve only when the highlight box is also checked, which mirrors the highlight
                // branch above.
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Result Upper",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Fail Upper",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Upper",
                    checkbox.Checked && m_FormMain.checkBoxJtlHighlightErrorDisplay.Checked);
            }
            else if (checkbox == m_FormMain.checkBoxJtlPAMGraphMiddleDisplay)
            {
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Result Middle",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Fail Middle",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Middle",
                    checkbox.Checked && m_FormMain.checkBoxJtlHighlightErrorDisplay.Checked);
            }
            else if (checkbox == m_FormMain.checkBoxJtlPAMGraphLowerDisplay)
            {
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Result Lower",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Fail Lower",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Lower",
                    checkbox.Checked && m_FormMain.checkBoxJtlHighlightErrorDisplay.Checked);
            }
            else if (checkbox == m_FormMain.checkBoxJtlPAMGraphTotalDisplay)
            {
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Result Total",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Fail Total",
                    checkbox.Checked);
                SetGraphLegendVisible(
                    m_FormMain.zedGraphControlJtlGraph,
                    "Est.Total",
                    checkbox.Checked && m_FormMain.checkBoxJtlHighlightErrorDisplay.Checked);
            }
        }

        /// <summary>
        /// グラフコントロールの右クリックメニューにSetDefaultを付加する
        /// 既存の右クリックメニューのAutoScaleから、機能を奪ってくる。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="menuStrip"></param>
        /// <param name="mousePt"></param>
        /// <param name="objState"></param>
        private void ZedGraphContextMenuBuilderHandler(ZedGraphControl sender,
            ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // Both items are looked up by name among the top-level menu items. Only when each is
            // found exactly once does the undo_all item take the set_default text, and the
            // set_default item is removed, leaving one entry that keeps the undo_all action.
            var undo_all = menuStrip.Items.Find("undo_all", false);
            var set_default = menuStrip.Items.Find("set_default", false);

            if (undo_all.Length == 1 && set_default.Length == 1)
            {
                undo_all[0].Text = set_default[0].Text;
                menuStrip.Items.Remove(set_default[0]);
            }
        }

        /// <summary>
        /// 現在のズグラフの情報を返す
        /// </summary>
        /// <returns></returns>
        public Object getCurrentZedGraphSetting()
        {
            // List.Find returns the first registered V_ZGRAPH whose graph control is the JTL
            // graph, or null when none matches.
            return m_Zgraphs.Find(delegate(V_ZGRAPH g)
            {
                return g.m_GraphCont == m_FormMain.zedGraphControlJtlGraph;
            });
        }
        /// <summary>
        /// 波形補正画面を起動するイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdjustingSQA_Click(object sender, EventArgs e)
        {
            // Adjust mode is set before the adjusting screen is shown, and the Meas_Adjust
            // measurement is started last.
            Framework.Models.SetAdjustMode(true);
            Framework.Conts.ShowAdujustingSQA();
            Meas.Start("Meas_Adjust");
        }
        #endregion
    }
}
