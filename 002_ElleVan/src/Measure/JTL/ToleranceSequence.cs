/*
 * Runs a jitter tolerance loop on timers. OnStart picks the eye position from the StateJtl
 * threshold setting, and WaitingTimer applies the calculator's current SJ amplitude. SettlingTimer
 * then starts an ED BER measurement, and GaitingTimer polls until it ends, judges the error,
 * stores results and chooses the next step. The shared ToleranceCalculator supplies the jitter
 * and, through calcJTMeasure and LastStatus, decides whether the loop repeats, completes or fails.
 * When a custom measure delegate is registered, a clock or sync loss can divert into a loopback
 * path that calls the delegate and re-measures after CallbackPCIeCustomEvent; m_customCallCount is
 * non-zero while that path is active.
 */
using System;
using System.Linq;
using System.Threading;
using Framework;
using Framework.Param;
using System.Windows.Forms;
using Framework.ModuleElements;
using ElleVan.Model.Param;

namespace ElleVan.Measure.JTL
{
  class ToleranceSequence : Framework.SubSequenceBase
  {
    /// <summary>
    /// Selects which reading judgeError compares with m_ErrThreshold: the error rate or the error
    /// count.
    /// </summary>
    public enum ErrUnit
    {
      RATE,
      COUNT,
    }

    /// <summary>
    /// Limit for m_customCallCount; judgeLoopback retries the custom event only while the count is
    /// below it, so a failing link leads to FAIL_LOOPBACK after two custom calls.
    /// </summary>
    private const int CUSTOM_CALL_MAX = 2;
    /// <summary>
    /// Outcome of judgeError; ERROR_FREE steps the jitter up, any other result steps it down, and
    /// CLOCK_LOSS or SYNC_LOSS can start the loopback path.
    /// </summary>
    private enum BERResult
    {
      ERROR_FREE,
      ERROR_DETECT,
      SYNC_LOSS,
      CLOCK_LOSS,
      CR_UNLOCK,
    }
    /// <summary>
    /// Reply to the error-rate query that judgeError treats as having no usable rate, so it stores
    /// the worst-case rate and count instead of parsing it.
    /// </summary>
    private const string ERROR_BER = "-------";
    /// <summary>
    /// Reason given for a failed run; GaitingTimer sets LoopbackError when the loopback retries are
    /// used up.
    /// </summary>
    public enum FAIL_TYPE
    {
      None,
      LoopbackError
    }

    private static readonly decimal MAX_ERROR_RATE = 1.0m;
    #region Local Fields
    private ToleranceCalculator m_ToleranceCalculator;
    private Param_CalcEstimateBERList m_EstimateList;
    private string m_Frequency;
    private ErrUnit m_ErrUnit;
    /// <summary>
    /// Limit compared with m_ErrRate or m_ErrCount according to m_ErrUnit; a reading equal to it
    /// still passes.
    /// </summary>
    private decimal m_ErrThreshold;
    private int m_SettlingWaitMsec;
    private bool m_IsCalcEstimateStop;
    private FAIL_TYPE m_FailType;
    /// <summary>
    /// Latest readings from judgeError, forced to 1 and to the JtlErrorCount maximum on clock loss,
    /// sync loss or an unusable rate reply.
    /// </summary>
    private decimal m_ErrRate;
    private decimal m_ErrCount;

    /// <summary>
    /// Set in OnStart; when m_IsJudgeTotalBER is true, each eye's rate is stored under
    /// m_BERPosition and combined into a total BER in doJTResultCheck.
    /// </summary>
    private string m_JtolPositionName;
    private Param_CalcTotalBERList.BER_POSITION m_BERPosition;
    private bool m_IsJudgeTotalBER;

    /// <summary>
    /// Passed to the custom measure delegate in CallPCIeCustomEvent.
    /// </summary>
    private Framework.StateBase m_privateParent;

    /// <summary>
    /// Number of custom-event calls in the current loopback; zero means normal measuring. It is
    /// reset only when a loopback re-measure is error free.
    /// </summary>
    private int m_customCallCount;
    /// <summary>
    /// Decision of judgeLoopback that GaitingTimer dispatches on.
    /// </summary>
    private enum LOOPBACK_STATE
    {
      NONE,
      REQUEST_LOOPBACK,
      RETRY_LOOPBACK,
      FAIL_LOOPBACK,
    }

    /// <summary>
    /// Status text saved by _StoreMeasStatus before the link-training message replaces it, and put
    /// back by _RecallMeasStatus.
    /// </summary>
    private string m_StatusTextStore;
    #endregion

    #region Public Properties

    public ToleranceCalculator ToleranceCalculator
    {
      get { return m_ToleranceCalculator; }
      set { m_ToleranceCalculator = value; }
    }

    public Param_CalcEstimateBERList EstimateList
    {
      get { return m_EstimateList; }
      set { m_EstimateList = value; }
    }

    public string Frequency
    {
      get { return m_Frequency; }
      set { m_Frequency = value; }
    }

    /// <summary>
    /// Sets the unit and the limit together, e.g. COUNT with 10 lets up to 10 errors count as error
    /// free.
    /// </summary>
    public void SetErrorThreshold(ErrUnit errUnit, decimal errorRateThreshold)
    {
      m_ErrUnit = errUnit;
      m_ErrThreshold = errorRateThreshold;
    }

    public int SettlingWaitMsec
    {
      get { return m_SettlingWaitMsec; }
      set { m_SettlingWaitMsec = value; }
    }

    /// <summary>
    /// When true, doJTResultCheck ends the run as MEASURED as soon as the estimate list reports
    /// data.
    /// </summary>
    public bool IsCalcEstimateStop
    {
      get { return m_IsCalcEstimateStop; }
      set { m_IsCalcEstimateStop = value; }
    }

    public FAIL_TYPE FailType
    {
      get { return m_FailType; }
      set { m_FailType = value; }
    }
    #endregion

    //--------------------------------------
    // Constructor
    //--------------------------------------
    public ToleranceSequence(Framework.StateBase parent)
      : base(parent)
    {
      m_ToleranceCalculator = null;
      m_EstimateList = null;
      m_Frequency = string.Empty;
      m_ErrUnit = ErrUnit.RATE;
      // A default threshold of 1 in RATE mode accepts even the forced worst-case rate of 1.
      m_ErrThreshold = new decimal(1);
      m_SettlingWaitMsec = 0;
      m_IsCalcEstimateStop = false;
      m_FailType = FAIL_TYPE.None;
      m_ErrRate = new decimal(0.0);
      m_ErrCount = new decimal(0);

      m_JtolPositionName = "";
      m_BERPosition = Param_CalcTotalBERList.BER_POSITION.Error_Rate;
      m_IsJudgeTotalBER = false;

      m_privateParent = parent;

      m_customCallCount = 0;
      m_StatusTextStore = string.Empty;
    }

    //--------------------------------------
    // custom measure call
    //--------------------------------------
    public void CallPCIeCustomEvent()
    {
      // measure status
      Meas.SetJtolState(Meas.JState.J_CustomProcessing);

      // Stop Timer
      Meas.StopTimers();

      // Hands control to the registered custom measure with the parent state. Timers were stopped
      // above, so no timer step runs meanwhile and measuring resumes through
      // CallbackPCIeCustomEvent.
      JTLPlugIn.GetCustomMeasureDelegate()(m_privateParent);

      // The current status is saved here, then replaced with the link-training message, so the
      // callback can restore it.
      _StoreMeasStatus();
      UpdateMeasStatus("Link Training...");
    }
    //--------------------------------------
    // callback from custom measure
    //--------------------------------------
    public void CallbackPCIeCustomEvent()
    {
      // measure status
      Meas.SetJtolState(Meas.JState.J_Measure);

      // Restores the status saved in CallPCIeCustomEvent, then measures BER at the current setting
      // without another settling wait.
      _RecallMeasStatus();

      doBERMeasurement();
    }
    //--------------------------------------
    // start measure
    //--------------------------------------
    protected override void OnStart()
    {
      // The setting is compared as text. "2", "3" and "4" select the upper, middle and lower eye
      // and turn on total-BER judging; any other value gives one plain result and leaves
      // m_BERPosition unchanged.
      switch (Framework.Models.GetParamEnum("StateJtl", "CurrentThresholdPosition").ToString())
      {
        case "2":
          {
            m_JtolPositionName = "Upper Eye";
            m_BERPosition = Param_CalcTotalBERList.BER_POSITION.Upper;
            m_IsJudgeTotalBER = true;
            break;
          }
        case "3":
          {
            m_JtolPositionName = "Middle Eye";
            m_BERPosition = Param_CalcTotalBERList.BER_POSITION.Middle;
            m_IsJudgeTotalBER = true;
            break;
          }
        case "4":
          {
            m_JtolPositionName = "Lower Eye";
            m_BERPosition = Param_CalcTotalBERList.BER_POSITION.Lower;
            m_IsJudgeTotalBER = true;
            break;
          }
        default:
          {
            m_JtolPositionName = "";
            m_IsJudgeTotalBER = false;
            break;
          }
      }

      // A 1 ms wait leads into WaitingTimer, which applies the first jitter value.
      Meas.StartWaitingTimer(1);
    }
    //--------------------------------------
    // stop measure
    //--------------------------------------
    protected override void OnStop()
    {
      //Start Measure　OFF
      Send(":SENSe:MEASure:STOP", ParamBase.ModType.ED);

      //Stop Timer
      Meas.StopTimers();
    }
    //--------------------------------------
    // WaitingTimer
    //--------------------------------------
    public override void WaitingTimer()
    {
      string jitterAmp, stringFreq;

      // set jitter to d.u.t
      decimal currentJitter = m_ToleranceCalculator.CurrentJitter;
      // Jitter is sent with three decimals, e.g. 0.25 UIp-p becomes "0.250"; the same text appears
      // in the status.
      jitterAmp = currentJitter.ToString("F3");
      Send(":SOUR:JITT:SJ:AMPL " + jitterAmp, ParamBase.ModType.JITTER);

      // GUIステータスバーにメッセージを表示する
      double frequency = double.Parse(m_Frequency);
      // m_Frequency must hold a number, since double.Parse throws otherwise; with comma grouping,
      // "1000000" is shown as "1,000,000".
      stringFreq = frequency.ToString("#,0");
      UpdateMeasStatus("Measurement: " + stringFreq + " Hz, " + jitterAmp + " UIp-p");

      // When the settling wait ends, SettlingTimer either measures or, during loopback, calls the
      // custom event.
      Meas.StartSettlingTimer(m_SettlingWaitMsec);
    }
    //--------------------------------------
    //
    // SettlingTimer
    //
    //--------------------------------------
    public override void SettlingTimer()
    {
      // A non-zero count means SJ was just set to 0 for a loopback request, so settling ends in
      // the custom event instead of a measurement.
      if (m_customCallCount == 0)
      {
        doBERMeasurement();
      }
      else
      {
        CallPCIeCustomEvent();
      }
    }
    //--------------------------------------
    // GaitingTimer
    //--------------------------------------
    public override void GaitingTimer()
    {
      string measureState;

      // get ED measure state
      measureState = Query(":SENSe:MEASure:EALarm:STATe?", ParamBase.ModType.ED);
      // Polls every 500 ms until the ED reports its alarm state as "0"; any other reply is treated
      // as still measuring.
      if (measureState != "0")
      {
        Meas.StartGaitingTimer(500);
        return;
      }

      // judge data
      ToleranceSequence.BERResult berResult = judgeError();
      // Results are saved and the jitter stepped only outside loopback; re-measures after a link
      // recovery are judged but not recorded.
      if (m_customCallCount == 0)
      {
        // save result
        doJTResultCheck(berResult);
      }

      // judge loopback
      ToleranceSequence.LOOPBACK_STATE loopState = judgeLoopback(berResult);
      // Loopback is decided after saving, so on a first clock or sync loss the failed point is
      // already recorded and the calculator already stepped.
      switch (loopState)
      {
        case ToleranceSequence.LOOPBACK_STATE.REQUEST_LOOPBACK:
          // set sj to 0(UIpp)
          Send(":SOUR:JITT:SJ:AMPL 0", ParamBase.ModType.JITTER);
          // SJ is zeroed before settling; SettlingTimer then sees the raised count and calls the
          // custom event.
          Meas.StartSettlingTimer(m_SettlingWaitMsec);
          break;
        case ToleranceSequence.LOOPBACK_STATE.RETRY_LOOPBACK:
          // A failed re-measure calls the custom event again directly, without setting jitter or
          // waiting.
          CallPCIeCustomEvent();
          break;
        case ToleranceSequence.LOOPBACK_STATE.FAIL_LOOPBACK:
          m_FailType = FAIL_TYPE.LoopbackError;
          SetFailed();
          break;
        case ToleranceSequence.LOOPBACK_STATE.NONE:
          // judge status
          switch (m_ToleranceCalculator.LastStatus)
          {
            case ToleranceCalculator.TOLERANCE_STATUS.MEASURING:
              // re-measure with next jitter setting
              Meas.StartWaitingTimer(1);
              break;
            case ToleranceCalculator.TOLERANCE_STATUS.MEASURED:
              // finish measure
              SetCompleted();
              break;
            case ToleranceCalculator.TOLERANCE_STATUS.OUT_OF_RANGE:
              // finish measure
              SetFailed();
              break;
            default:
              SetFailed();
              break;
          }

          // ListView update
          var cont = Framework.Conts.GetCont("SetSQA");
          cont.UpdateListView("JtlDetailTable");
          break;
      }
    }
    //--------------------------------------
    // Start measure
    //--------------------------------------
    private void doBERMeasurement()
    {
      // Starts the ED measurement; GaitingTimer takes over 500 ms later.
      Send(":SENSe:MEASure:STARt", ParamBase.ModType.ED);
      Meas.StartGaitingTimer(500);
    }
    //--------------------------------------
    // save measure result
    //--------------------------------------
    private void doJTResultCheck(ToleranceSequence.BERResult berResult)
    {
      // Saves the reading, picks the next jitter direction and advances the calculator. The detail
      // row uses this position's name, e.g. "Upper Eye", or a blank name for a plain measurement.
      Param_CalcTotalBERList totalBerList = (Param_CalcTotalBERList)Framework.Models.GetParamList("SetSQA", "Lst_TotalBERList");

      // save detail data
      saveMeasuredDetailData(m_JtolPositionName, m_ErrRate, m_ErrCount);

      if (m_IsJudgeTotalBER == true)
      {
        totalBerList.SetBER(m_Frequency, m_ToleranceCalculator.CurrentJitter, m_BERPosition, m_ErrRate);
      }
      else
      {
        totalBerList.SetNormalBER(m_Frequency, m_ToleranceCalculator.CurrentJitter, m_ErrRate, m_ErrCount);
      }

      // save measured data
      m_EstimateList.SetEstimateData((double)m_ToleranceCalculator.CurrentJitter, (double)m_ErrRate);

      ToleranceCalculator.NEXT_JITTER_DIRECTION nextJitter;
      // By default an error-free point moves the jitter Plus and any other result moves it Minus.
      if (berResult == ToleranceSequence.BERResult.ERROR_FREE)
      {
        nextJitter = ToleranceCalculator.NEXT_JITTER_DIRECTION.Plus;
      }
      else
      {
        nextJitter = ToleranceCalculator.NEXT_JITTER_DIRECTION.Minus;
      }

      if (m_IsJudgeTotalBER == true)
      {
        // judge
        Param_CalcTotalBERList.BERItem berItem = totalBerList.GetBERItem(m_Frequency, m_ToleranceCalculator.CurrentJitter);
        decimal totalBer = berItem.CalcTotalBER();
        // The first judgement checks this eye's rate and the second the combined total, both
        // against the same threshold. If they disagree, the calculator's tolerance direction
        // decides. For example, an eye at 1e-13 with a total of 2e-12 against a 1e-12 limit moves
        // Plus when Upwards and Minus otherwise.
        bool is1stJudge = m_ErrRate <= m_ErrThreshold;
        bool is2ndJudge = totalBer <= m_ErrThreshold;
        if (is1stJudge != is2ndJudge)
        {
          // change next jitter
          if (m_ToleranceCalculator.ToleranceDirection == ToleranceCalculator.TOLERANCE_DIRECTION.Upwards)
          {
            nextJitter = ToleranceCalculator.NEXT_JITTER_DIRECTION.Plus;
          }
          else
          {
            nextJitter = ToleranceCalculator.NEXT_JITTER_DIRECTION.Minus;
          }
        }

        // log exist
        string strResult = is2ndJudge ? "PASS" : "FAIL";
        // The total is logged in scientific form, e.g. 1.5e-9 as "1.5000E-09".
        Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" Calc TotalBER[{0}] ->{1}", strResult, totalBer.ToString("0.0000E-00")));

        // add total eye
        if (berItem.IsExist3EyeBER() == true)
        {
          // Once all three eye rates exist for this frequency and jitter, the total is added as
          // its own detail row with count 0 and stored under the Total position.
          saveMeasuredDetailData("Total Eye", totalBer, new decimal(0.0));
          totalBerList.SetBER(m_Frequency, m_ToleranceCalculator.CurrentJitter, Param_CalcTotalBERList.BER_POSITION.Total, totalBer);
        }
      }

      // save eye location and prepare next measurement
      m_ToleranceCalculator.calcJTMeasure(nextJitter);

      // calc estimate list stop
      if ((m_IsCalcEstimateStop == true) && (m_EstimateList.isExistData() == true))
      {
        // finish measure
        m_ToleranceCalculator.LastStatus = ToleranceCalculator.TOLERANCE_STATUS.MEASURED;
      }
    }
    //--------------------------------------
    // judge error ratio
    //--------------------------------------
    private ToleranceSequence.BERResult judgeError()
    {
      // :CALCulate:DATA:EALarm? "CURRent:AINTerval:CLOSs"
      string outerrClos;
      // Clock-loss and sync-loss alarms are both read, each with a 30 s timeout, before either is
      // checked; clock loss wins when both are set.
      outerrClos = Query(":CALC:DATA:EAL? \"CURR:AINT:CLOS\"", ParamBase.ModType.ED, 30000);

      // CALC:DATA:EAL? "CURR:AINT:PSL"
      string outerrPSL;
      outerrPSL = Query(":CALC:DATA:EAL? \"CURR:AINT:PSL\"", ParamBase.ModType.ED, 30000);
      if (outerrClos != "0")
      {
        // A loss skips the rate and count queries and stores worst-case values, so the saved row
        // shows the point as fully failed.
        m_ErrRate = 1.0m;
        m_ErrCount = (decimal)((double)(Framework.Models.GetParamNum("SetSQA", "JtlErrorCount").GetMax()));
        return ToleranceSequence.BERResult.CLOCK_LOSS;
      }
      else if (outerrPSL != "0")
      {
        m_ErrRate = 1.0m;
        m_ErrCount = (decimal)((double)(Framework.Models.GetParamNum("SetSQA", "JtlErrorCount").GetMax()));
        return ToleranceSequence.BERResult.SYNC_LOSS;
      }
      string outerrBer;
      string outerrCnt;
      outerrBer = Query(":CALC:DATA:EAL? \"CURR:ER:TOT\"", ParamBase.ModType.ED, 30000);
      outerrCnt = Query(":CALC:DATA:EAL? \"CURR:EC:TOT\"", ParamBase.ModType.ED, 30000);
      // The count reply is parsed only when the rate reply is usable.
      if (outerrBer == ToleranceSequence.ERROR_BER)
      {
        m_ErrRate = 1.0m;
        m_ErrCount = (decimal)((double)(Framework.Models.GetParamNum("SetSQA", "JtlErrorCount").GetMax()));
      }
      else
      {
        // Replies are parsed as double and converted to decimal; a reply that double.Parse cannot
        // read throws here.
        m_ErrRate = (decimal)(double.Parse(outerrBer));
        m_ErrCount = (decimal)(double.Parse(outerrCnt));
      }
      // An equal value counts as error free, e.g. RATE with a 1e-12 limit accepts exactly 1e-12.
      if (m_ErrUnit == ErrUnit.RATE)
      {
        if (m_ErrRate <= m_ErrThreshold)
        {
          return ToleranceSequence.BERResult.ERROR_FREE;
        }
      }
      else if (m_ErrUnit == ErrUnit.COUNT)
      {
        if (m_ErrCount <= m_ErrThreshold)
        {
          return ToleranceSequence.BERResult.ERROR_FREE;
        }
      }
      return ToleranceSequence.BERResult.ERROR_DETECT;
    }
    //--------------------------------------
    // judge loopback
    //--------------------------------------
    private ToleranceSequence.LOOPBACK_STATE judgeLoopback(ToleranceSequence.BERResult berResult)
    {
      // nop
      if (JTLPlugIn.GetCustomMeasureDelegate() == null)
      {
        // Without a registered custom measure, no loopback is attempted and losses go through the
        // normal status handling.
        return ToleranceSequence.LOOPBACK_STATE.NONE;
      }

      ToleranceSequence.LOOPBACK_STATE loopState;
      if (m_customCallCount == 0)
      {
        // On the first loss in normal measuring, a clock loss always requests a loopback.
        if (berResult == ToleranceSequence.BERResult.CLOCK_LOSS)
        {
          loopState = ToleranceSequence.LOOPBACK_STATE.REQUEST_LOOPBACK;
          m_customCallCount++;
          Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" PCIe Loopback Call:{0}", m_customCallCount));
        }
        else if (berResult == ToleranceSequence.BERResult.SYNC_LOSS)
        {
          // A sync loss requests loopback only if the ED frequency differs from the PPG bitrate by
          // at least 6000 ppm. The limit uses the Gbit/s value before it is scaled by 10^6 to kHz.
          // For example, 8 gives 8,000,000 kHz and a 48,000 kHz limit, so an ED reading of
          // 7,950,000 kHz, 50,000 off, requests loopback.
          double ppgBitrate = Framework.Models.GetParamNum("SetSQA", "PpgOpeBitrate").GetValue();
          string txtEDFreq;
          txtEDFreq = Query(":CALCulate:DATA:EALarm? \"CURRent:FREQuency\"", ParamBase.ModType.ED, 30000);
          double edFreq = double.Parse(txtEDFreq);		// unit:kHz
          double ppmResult = ppgBitrate * 6000;		// unit:kHz
          ppgBitrate *= System.Math.Pow(10, 6);
          double checkResult = System.Math.Abs(ppgBitrate - edFreq);	// unit:kHz

          Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" ppgOpebitrate(Gbit/s >> kHz):{0}", ppgBitrate));
          Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" edFreqCount(kHz):{0}", edFreq));
          Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" 6000ppm(kHz):{0}", ppmResult));
          Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" PPG-ED abs(kHz):{0}", checkResult));

          if (checkResult >= ppmResult)
          {
            loopState = ToleranceSequence.LOOPBACK_STATE.REQUEST_LOOPBACK;
            m_customCallCount++;
            Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" PCIe Loopback Call:{0}", m_customCallCount));
          }
          else
          {
            loopState = ToleranceSequence.LOOPBACK_STATE.NONE;
          }
        }
        else
        {
          loopState = ToleranceSequence.LOOPBACK_STATE.NONE;
        }

      }
      else
      {
        // During loopback, an error-free re-measure ends it and clears the count; otherwise it
        // retries below CUSTOM_CALL_MAX. The count is 1 after the request and 2 after the first
        // retry, and the next failure gives FAIL_LOOPBACK.
        if (berResult == ToleranceSequence.BERResult.ERROR_FREE)
        {
          loopState = ToleranceSequence.LOOPBACK_STATE.NONE;
          m_customCallCount = 0;
          Framework.Models.Log.WriteLine("JTLMeasure", " PCIe Loopback END:ERROR_FREE");
        }
        else if (m_customCallCount < CUSTOM_CALL_MAX)
        {
          loopState = ToleranceSequence.LOOPBACK_STATE.RETRY_LOOPBACK;
          m_customCallCount++;
          Framework.Models.Log.WriteLine("JTLMeasure", string.Format(" PCIe Loopback Call:{0}", m_customCallCount));
        }
        else
        {
          loopState = ToleranceSequence.LOOPBACK_STATE.FAIL_LOOPBACK;
          Framework.Models.Log.WriteLine("JTLMeasure", " PCIe Loopback END:LinkErr");
        }
      }
      return loopState;
    }

    //--------------------------------------
    // save measure result
    //--------------------------------------
    private void saveMeasuredDetailData(string position, decimal errRate, decimal errCount)
    {
      //--------------------------------------
      // External acquisition Data
      Param_JtlDetailData JtlDetailData;
      // Adds one row to the JtlDetailData list with frequency, current jitter to three decimals,
      // position name, rate and count, all as text.
      JtlDetailData = (Param_JtlDetailData)Framework.Models.GetParamList("SetSQA", "JtlDetailData");

      string StrFreq, StrJitter, StrPosition, StrErrRate, StrErrCount;

      decimal currentJitter = m_ToleranceCalculator.CurrentJitter;
      StrFreq = m_Frequency;
      StrJitter = currentJitter.ToString("F3");
      // Rates of exactly 1 or 0 are written plainly; others go in scientific form, e.g. 0.0000012
      // as "1.2000E-06".
      if (errRate == new decimal(1.0) || errRate == new decimal(0))
      {
        StrErrRate = errRate.ToString();
      }
      else
      {
        StrErrRate = errRate.ToString("0.0000E-00");
      }
      StrErrCount = errCount.ToString();
      StrPosition = position;
      JtlDetailData.AddItem(StrFreq, StrJitter, StrPosition, StrErrRate, StrErrCount);
    }

    private void UpdateMeasStatus(string txt)
    {
      // Writes the shared StateJtl MeasStatus text that the status bar shows.
      ParamString measStatus = Framework.Models.GetParamString("StateJtl", "MeasStatus");
      measStatus.SetText(txt);
    }

    private void _StoreMeasStatus()
    {
      ParamString measStatus = Framework.Models.GetParamString("StateJtl", "MeasStatus");
      m_StatusTextStore = measStatus.ToString();
    }

    private bool _RecallMeasStatus()
    {
      ParamString measStatus = Framework.Models.GetParamString("StateJtl", "MeasStatus");
      // Restores only while some status text is present, then refreshes the StateJtl view; the
      // return value tells whether it restored.
      if (measStatus.ToString() != "")
      {
        measStatus.SetText(m_StatusTextStore);
        var stateCont = Framework.Conts.GetCont("StateJtl");
        stateCont.UpdateView();

        return true;
      }
      return false;
    }
  }
}
