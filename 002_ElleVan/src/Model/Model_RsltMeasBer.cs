/*
 * Sets up a model of four query-only BER result parameters that are read from the instrument over
 * SCPI. The bit error rate and the error count share the :CALC:DATA:EAL header, and the two status
 * parameters share :CALC:DATA:MON. A quoted argument selects which value each query returns.
 */
using Framework;
using Framework.Param;

namespace ElleVan.Model
{
    class Model_RsltMeasBer: ModelBase
    {
        // nameを指定したコンストラクタ
        public Model_RsltMeasBer(string key) : base(false, 
            SyncType.Off, key)
        {
            //01. CMD:    :CALC:DATA:EAL?  "CURR:ER:TOT"
            ParamString m_MeasBerBitErrRate = new ParamString("MeasBerBitErrRate",  "-------");
            // Q_ONLY marks this parameter as query-only, and the header string given here is used
            // for the query.
            m_MeasBerBitErrRate.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.ED,
                ":CALC:DATA:EAL");
            // The escaped quotes send the argument as a quoted string, which is the only thing
            // separating this query from the error-count query below.
            m_MeasBerBitErrRate.SetScpiQueryCommandArg("\"CURR:ER:TOT\"");
            Add(m_MeasBerBitErrRate);

            // 02. CMD   :CALC:DATA:EAL?  "CURR:EC:TOT"
            ParamString m_MeasBerBitErrCnt = new ParamString("MeasBerBitErrCnt", "-------");
            m_MeasBerBitErrCnt.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.ED,
                ":CALC:DATA:EAL");
            m_MeasBerBitErrCnt.SetScpiQueryCommandArg("\"CURR:EC:TOT\"");
            Add(m_MeasBerBitErrCnt);

            //03. CMD   :CALC:DATA:MON?   "CLOS"
            ParamEnum m_MeasBerStatusCL = new ParamEnum("MeasBerStatusCL", 0);
            // The first string repeats across the first and third items, so only the second string
            // tells them apart.
            m_MeasBerStatusCL.AddItem("-----", "-----");
            m_MeasBerStatusCL.AddItem("Occur", "Occur");
            m_MeasBerStatusCL.AddItem("-----", "Not Occur");
            m_MeasBerStatusCL.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.ED,
                ":CALC:DATA:MON");
            // "CLOS" here and "PSL" below select which status the shared MON header reports.
            m_MeasBerStatusCL.SetScpiQueryCommandArg("\"CLOS\"");
            Add(m_MeasBerStatusCL);

            //04. CMD   :CALC:DATA:MON?    "PSL"
            ParamEnum m_MeasBerStatusSL = new ParamEnum("MeasBerStatusSL", 0);
            m_MeasBerStatusSL.AddItem("-----", "-----");
            m_MeasBerStatusSL.AddItem("Occur", "Occur");
            m_MeasBerStatusSL.AddItem("-----", "Not Occur");
            m_MeasBerStatusSL.SetScpiSetCommandFormat(
                ParamBase.ScpiCmdType.Q_ONLY,
                ParamBase.ModType.ED,
                ":CALC:DATA:MON");
            m_MeasBerStatusSL.SetScpiQueryCommandArg("\"PSL\"");
            Add(m_MeasBerStatusSL);
        }
    }
}
