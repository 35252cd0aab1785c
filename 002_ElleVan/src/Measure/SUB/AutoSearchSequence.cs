/*
 * Runs the instrument's auto search as a timed sub-sequence. OnStart completes at once with
 * Enabled false when no MEASUREMENT module is connected. Otherwise WaitingTimer saves and zeroes
 * any enabled SJ, SJ2 and SSC jitter, opens the auto-search function, checks that the ED slot
 * supports it, and sends mode, direction, slot and PAM settings. SettlingTimer starts the search
 * and GaitingTimer polls its state every 1500 ms until it ends. OnStop undoes what was done,
 * guided by m_isStart, m_isOpen and the saved jitter strings.
 */
using System;
using Framework;
using Framework.Param;
using Framework.ModuleElements;

namespace ElleVan.Measure.SUB
{
  public class AutoSearchSequence : Framework.SubSequenceBase
  {
    /// <summary>
    /// Sent as the SMOD setting; the two PAM modes also send the eye chosen by PAMSelect.
    /// </summary>
    public enum ASMode
    {
      FINE,
      COARSE,
      PAM_Fine,
      PAM_Coarse
    }

    public enum ASDirection
    {
      Phase,
      Threshold,
      Threshold_Phase
    }

    /// <summary>
    /// Selects which start command SettlingTimer sends.
    /// </summary>
    public enum ASStartType
    {
      NORMAL_START,
      PCIF_START
    }

    /// <summary>
    /// Eye for PAM searches; NONE sends no PAM selection.
    /// </summary>
    public enum ASPAMType
    {
      NONE,
      PAM4_UPPER,
      PAM4_MIDDLE,
      PAM4_LOWER
    }

    private ASMode m_Mode;
    private ASDirection m_DirectionSelect;
    private ASStartType m_StartType;
    private ASPAMType m_PAMSelect;
    /// <summary>
    /// Cleared when no MEASUREMENT module is connected or the ED slot check fails; read through
    /// Enabled.
    /// </summary>
    private bool m_Enabled;
    /// <summary>
    /// Track what OnStop must undo: an opened auto-search function and a started search.
    /// </summary>
    private bool m_isOpen;
    private bool m_isStart;
    /// <summary>
    /// Jitter settings as the instrument returned them; null means there is nothing to restore.
    /// </summary>
    private string m_Sj1Amp;
    private string m_Sj2Amp;
    private string m_SscPpm;

    public ASMode Mode
    {
      set { m_Mode = value; }
      get { return m_Mode; }
    }

    public ASDirection DirectionSelect
    {
      set { m_DirectionSelect = value; }
      get { return m_DirectionSelect; }
    }

    public ASStartType StartType
    {
      set { m_StartType = value; }
      get { return m_StartType; }
    }

    public ASPAMType PAMSelect
    {
      set { m_PAMSelect = value; }
      get { return m_PAMSelect; }
    }

    public bool Enabled
    {
      get { return m_Enabled; }
    }

    //==================================================
    // State Execution Flow
    //==================================================
    public AutoSearchSequence(Framework.StateBase parent)
      : base(parent)
    {
      m_isOpen = false;
      m_isStart = false;
      m_Sj1Amp = null;
      m_Sj2Amp = null;
      m_SscPpm = null;

      m_Mode = ASMode.COARSE;
      m_DirectionSelect = ASDirection.Threshold_Phase;
      m_StartType = ASStartType.NORMAL_START;
      m_PAMSelect = ASPAMType.NONE;
      m_Enabled = true;
    }

    //==================================================
    // Start
    //==================================================
    protected override void OnStart()
    {
      // Without a measurement module the sequence completes instead of failing, with Enabled false
      // to show that no search ran.
      if (Framework.Models.ModuleManager.GetConnectKey(ParamBase.ModType.MEASUREMENT) == ConnectKey.NONE)
      {
        m_Enabled = false;
        SetCompleted();
      }
      else
      {
        Meas.StartWaitingTimer(1);
      }
    }

    //==================================================
    // AutoSearch Open
    //==================================================
    private void OpenAutoSearch()
    {
      // Jitter is checked only when a jitter module is connected. Each enabled source has its
      // value saved and then set to 0, so the search runs without it; OnStop sends the saved text
      // back.
      if (Framework.Models.ModuleManager.GetConnectKey(ParamBase.ModType.JITTER) != ConnectKey.NONE)
      {
        // Jitter Modulationの設定状態のチェック
        string jitterEnable;
        jitterEnable = Query(":SOURce:JITTer:SJ:ENABle?", ParamBase.ModType.JITTER, 30000);
        if (jitterEnable == "1")
        {
          m_Sj1Amp = Query(":SOURce:JITTer:SJ:AMPLitude?", ParamBase.ModType.JITTER, 30000);
          Send(":SOURce:JITTer:SJ:AMPLitude 0", ParamBase.ModType.JITTER);
        }

        jitterEnable = Query(":SOURce:JITTer:SJ2:ENABle?", ParamBase.ModType.JITTER, 30000);
        if (jitterEnable == "1")
        {
          m_Sj2Amp = Query(":SOURce:JITTer:SJ2:AMPLitude?", ParamBase.ModType.JITTER, 30000);
          Send(":SOURce:JITTer:SJ2:AMPLitude 0", ParamBase.ModType.JITTER);
        }

        jitterEnable = Query(":SOURce:JITTer:SSC:ENABle?", ParamBase.ModType.JITTER, 30000);
        if (jitterEnable == "1")
        {
          m_SscPpm = Query(":SOURce:JITTer:SSC:DEViation?", ParamBase.ModType.JITTER, 30000);
          Send(":SOURce:JITTer:SSC:DEViation 0", ParamBase.ModType.JITTER);
        }
      }

      // Setting m_isOpen lets OnStop switch the function off again.
      Send(":SYST:CFUN ASE32", ParamBase.ModType.MEASUREMENT);
      m_isOpen = true;
    }

    //==================================================
    // Stop
    //==================================================
    protected override void OnStop()
    {
      if (m_isStart)
      {
        // A setting conflict on stop is ignored so the rest of the cleanup still runs.
        try
        {
          Send(":SENS:MEAS:ASE:STOP", ParamBase.ModType.MEASUREMENT);
        }
        catch (Framework.Remotes.SettingConflictException)
        {
        }
        m_isStart = false;
      }
      // The function is switched off before the saved jitter values are sent back.
      if (m_isOpen)
      {
        Send(":SYST:CFUN OFF", ParamBase.ModType.MEASUREMENT);
        m_isOpen = false;
      }

      if (m_Sj1Amp != null)
      {
        Send(":SOURce:JITTer:SJ:AMPLitude " + m_Sj1Amp, ParamBase.ModType.JITTER);
        m_Sj1Amp = null;
      }
      if (m_Sj2Amp != null)
      {
        Send(":SOURce:JITTer:SJ2:AMPLitude " + m_Sj2Amp, ParamBase.ModType.JITTER);
        m_Sj2Amp = null;
      }
      if (m_SscPpm != null)
      {
        Send(":SOURce:JITTer:SSC:DEViation " + m_SscPpm, ParamBase.ModType.JITTER);
        m_SscPpm = null;
      }

      Meas.StopTimers();
    }

    public bool CheckAutoSearchEnable()
    {
      // Search is allowed only when the ED connect key is a data-interface module and the slot
      // query reply contains its DataIF text.
      ConnectKey connectKey = Framework.Models.ModuleManager.GetConnectKey(ParamBase.ModType.ED);
      ConnectKeyDataIFModule dataIFKey = connectKey as ConnectKeyDataIFModule;
      if (dataIFKey == null)
      {
        return false;
      }

      string slotQuery = string.Format(":SENSe:MEASure:ASEarch:SLOT? SLOT{0},{1}",
        dataIFKey.SlotNo, dataIFKey.UnitNo);
      string ed_unit = "";
      // A parameter error is ignored and leaves ed_unit empty, so the result then rests on the
      // containment check below; the query waits up to 1000 ms.
      try
      {
        ed_unit = Query(slotQuery, ParamBase.ModType.MEASUREMENT, 1000);
      }
      catch (Framework.Remotes.ParameterErrorException)
      {
        // pass through
      }

      if (ed_unit.IndexOf(dataIFKey.DataIF.ToString()) < 0)
      {
        return false;
      }

      return true;
    }

    //==================================================
    // WaitingTimer
    //==================================================
    public override void WaitingTimer()
    {
      // Opening comes before the check, so on failure OnStop switches the function off and
      // restores the jitter.
      OpenAutoSearch();

      m_Enabled = CheckAutoSearchEnable();
      if (!m_Enabled)
      {
        OnStop();
        // The dialog appears only under local operation; under remote control only the failed
        // state is reported.
        if (!ScpiPackBase.IsRemote())
        {
          string msg = "Auto Search disabled under following control conditions." + Environment.NewLine
                                                      + "\"Auto Adjust ON\"" + Environment.NewLine
                                                      + "\"Auto Sync OFF\"" + Environment.NewLine;
          System.Windows.Forms.MessageBox.Show(msg, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        SetFailed();
        return;
      }

      // The cast holds because CheckAutoSearchEnable just confirmed this key type.
      ConnectKeyDataIFModule connKey = (ConnectKeyDataIFModule)Framework.Models.ModuleManager.GetConnectKey(ParamBase.ModType.ED);

      Send(":SYST:CFUN ASE32", ParamBase.ModType.MEASUREMENT);
      string cmd = "";

      switch (m_Mode)
      {
        case ASMode.FINE:
          Send(":SENS:MEAS:ASE:SMOD FINE", ParamBase.ModType.MEASUREMENT);
          break;
        case ASMode.COARSE:
          Send(":SENS:MEAS:ASE:SMOD COAR", ParamBase.ModType.MEASUREMENT);
          break;
        case ASMode.PAM_Fine:
          Send(":SENS:MEAS:ASE:SMOD PAMF", ParamBase.ModType.MEASUREMENT);
          break;
        case ASMode.PAM_Coarse:
          Send(":SENS:MEAS:ASE:SMOD PAMC", ParamBase.ModType.MEASUREMENT);
          break;
      }

      switch (m_DirectionSelect)
      {
        case ASDirection.Threshold_Phase:
          Send(":SENS:MEAS:ASE:MODE PTHR", ParamBase.ModType.MEASUREMENT);
          break;
        case ASDirection.Threshold:
          Send(":SENS:MEAS:ASE:MODE THR", ParamBase.ModType.MEASUREMENT);
          break;
        case ASDirection.Phase:
          Send(":SENS:MEAS:ASE:MODE PHAS", ParamBase.ModType.MEASUREMENT);
          break;
      }

      // The placeholders are reordered: unit 1 in slot 3 gives "SLOT3,<DataIF>,ON,1", while the
      // slot query sends slot, then unit.
      cmd = string.Format(":SENS:MEAS:ASE:SELSlot SLOT{1},{2},ON,{0}", connKey.UnitNo, connKey.SlotNo, connKey.DataIF);
      Send(cmd, ParamBase.ModType.MEASUREMENT);

      string str_pam = string.Empty;
      // An eye selection is sent only for PAM modes with an eye chosen.
      if (m_Mode == ASMode.PAM_Coarse || m_Mode == ASMode.PAM_Fine)
      {
        switch (m_PAMSelect)
        {
          case ASPAMType.PAM4_UPPER:
            str_pam = "TOP";
            break;
          case ASPAMType.PAM4_MIDDLE:
            str_pam = "MIDD";
            break;
          case ASPAMType.PAM4_LOWER:
            str_pam = "BOTT";
            break;
          default:
            str_pam = string.Empty;
            break;
        }
      }
      if (str_pam != string.Empty)
      {
        cmd = string.Format(":SENS:MEAS:ASE:PAMS SLOT{1},{2},{3},{0}", connKey.UnitNo, connKey.SlotNo, connKey.DataIF, str_pam);
        Send(cmd, ParamBase.ModType.MEASUREMENT);
      }

      Meas.StartSettlingTimer(1);
    }

    //==================================================
    // SettlingTimer
    //==================================================
    public override void SettlingTimer()
    {
      if (m_StartType == ASStartType.PCIF_START)
      {
        Send(":SENS:MEAS:ASE:PCIF:STAR", ParamBase.ModType.MEASUREMENT);
      }
      else
      {
        Send(":SENS:MEAS:ASE:STAR", ParamBase.ModType.MEASUREMENT);
      }
      m_isStart = true;
      // Polling starts 1500 ms after the start command.
      Meas.StartGaitingTimer(1500);
    }

    //==================================================
    // GaitingTimer
    //==================================================
    public override void GaitingTimer()
    {
      // A reply of 0 means finished and -1 means failed; anything else keeps polling. m_isStart is
      // cleared first, so OnStop skips the stop command for a search that has already ended. A
      // non-numeric reply makes Int64.Parse throw.
      string result = Query(":SENS:MEAS:ASE:STAT?", ParamBase.ModType.MEASUREMENT);
      if (Int64.Parse(result) == 0)
      {
        m_isStart = false;
        OnStop();
        SetCompleted();
      }
      else if (Int64.Parse(result) == -1)
      {
        m_isStart = false;
        OnStop();
        SetFailed();
      }
      else
      {
        Meas.StartGaitingTimer(1500);
      }
    }
  }
}
