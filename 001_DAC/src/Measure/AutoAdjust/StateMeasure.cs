/*
 * Runs a timer-driven measurement sequence that, for each entry of a baud rate list and each of
 * four PPG data outputs, sweeps that output's delay from 0 to 1000 while reading the scope's
 * average voltage, and records the delay where the reading deviates most from the sweep mean.
 * WaitingTimer prepares the PPGs and the rate list, then SettlingTimer sets up each rate,
 * GaitingTimer sets up each output, FourthTimer runs the sweep, and FifthTimer moves to the next
 * rate or ends. The fields m_currentTargetRate, m_currentIf, m_Chan1Res and m_targetListSize carry
 * progress between these timer callbacks. Stop, a declined prompt, a scope error and the last rate
 * all end through FinishAdjustment.
 */
using System;
using Framework.Param;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

namespace DAC.Measure.AutoAdjust
{
    /// <summary>
    /// Measure Only
    /// </summary>
    class StateMeasure : StateAutoAdjustBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StateMeasure()
            : base(Framework.Meas.State.S_Measure, "Meas_AutoAdjust")
        {
        }

        /// <summary>
        /// 調整開始
        /// </summary>
        public override void Start()
        {
        }

        /// <summary>
        /// 調整中止
        /// </summary>
        public override void Stop()
        {
            // Returns the view to its non-adjusting state before the run is closed with
            // FinishAdjustment.
            DAC.Controller.Cont_DAC cont_dac = (DAC.Controller.Cont_DAC)Framework.Conts.GetCont("DAC");
            cont_dac.UpdateViewForAdjustment(false);

            //規定回数終了
            FinishAdjustment();
        }

        /// <summary>
        /// 待ち時間
        /// </summary>
        public override void WaitingTimer()
        {
            // Resets all progress fields at the start of each run, so rate and output counting
            // restarts at 0 and no earlier channel 1 result carries over.
            m_targetListSize = 0;
            m_currentTargetRate = 0;
            m_currentIf = 0;
            m_Chan1Res = 0;

            // Clears the pattern and PRBS length values read in a previous run; they are only
            // filled again below when the combination is already configured.
            m_patternppg1 = null;
            m_patternppg2 = null;
            m_PNLength1 = null;
            m_PNLength2 = null;

            string comb64G = null;
            string comb_index = null;

            // Judge4ch picks the command family: "0" uses the COMBination commands, anything else
            // uses MCOMbination. Each family reads a second setting only when the first query
            // returns its expected value ("2" or "0"), so comb64G stays null otherwise.
            if (Framework.Models.GetParamEnum("Measure", "Judge4ch").ToString() == "0")
            {
                comb_index = this.Query(":COMBination:OPERation:CHSetting?", ParamBase.ModType.PPG, 30000);
                if (comb_index == "2")
                {
                    comb64G = this.Query(":COMBination:OPERation:PPGChsync?", ParamBase.ModType.PPG, 30000);
                }
            }
            else
            {
                comb_index = this.Query(":MCOMBination:OPERation:CHSetting?", ParamBase.ModType.PPG, 30000);
                if (comb_index == "0")
                {
                    comb64G = this.Query(":MCOMbination:OPERation:SETTing?", ParamBase.ModType.PPG, 30000);
                }
                
            }

            // With InitializeInst set to "1" the user is always prompted, whatever the combination
            // state read above.
            if (Framework.Models.GetParamEnum("DAC", "InitializeInst").ToString() == "1")
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show("It is set to 64G x2ch Combination.\nOK to initialize Data Pattern?", "Initialize", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // On Yes, the PPG memory is initialized first and then the combination is set,
                    // because the initialize command comes before the combination writes.
                    this.Send(":SYSTem:MEMory:INITialize", ParamBase.ModType.PPG);

                    if (Framework.Models.GetParamEnum("Measure", "Judge4ch").ToString() == "0")
                    {
                        this.Send(":COMBination:OPERation:CHSetting 2", ParamBase.ModType.PPG);
                        this.Send(":COMBination:OPERation:PPGChsync 4", ParamBase.ModType.PPG);
                    }
                    else
                    {
                        this.Send(":MCOMbination:OPERation:SETTing 5", ParamBase.ModType.PPG);
                    }
                }
                else
                {
                    // Declining the prompt ends the run before any pattern or output setting is
                    // changed.
                    FinishAdjustment();
                    return;
                }
            }
            else
            {
                // Only the pairs CHSetting "2" with PPGChsync "4", or CHSetting "0" with SETTing
                // "5", count as already configured. A cross pair cannot match, since comb64G is
                // only read on the matching branch above.
                if ((comb_index == "2" && comb64G == "4") || (comb_index == "0" && comb64G == "5"))
                {
                    //:SOURce:PATTern:TYPE?
                    m_patternppg1 = this.Query(":SOURce:PATTern:TYPE?", ParamBase.ModType.PPG, 30000);

                    //:SOURce:PATTern:TYPE?
                    m_patternppg2 = this.Query(":SOURce:PATTern:TYPE?", ParamBase.ModType.PPG2, 30000);

                    // The PRBS length is read only for a unit that reports PRBS, so m_PNLength1
                    // stays null for any other pattern type.
                    if (m_patternppg1 == "PRBS")
                    {
                        //:SOURce:PATTern:PRBS:LENGth?
                        m_PNLength1 = this.Query(":SOURce:PATTern:PRBS:LENGth?", ParamBase.ModType.PPG, 30000);
                    }
                    // Same check for the second PPG, done on its own so the two units may report
                    // different pattern types.
                    if (m_patternppg2 == "PRBS")
                    {
                        //:SOURce:PATTern:PRBS:LENGth?
                        m_PNLength2 = this.Query(":SOURce:PATTern:PRBS:LENGth?", ParamBase.ModType.PPG2, 30000);
                    }                    
                }
                else
                {
                    // Same prompt as above, but on Yes only the combination is written; this
                    // branch sends no memory initialize.
                    DialogResult result = System.Windows.Forms.MessageBox.Show("It is set to 64G x2ch Combination.\nOK to initialize Data Pattern?", "Initialize", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (Framework.Models.GetParamEnum("Measure", "Judge4ch").ToString() == "0")
                        {
                            this.Send(":COMBination:OPERation:CHSetting 2", ParamBase.ModType.PPG);
                            this.Send(":COMBination:OPERation:PPGChsync 4", ParamBase.ModType.PPG);
                        }
                        else
                        {
                            this.Send(":MCOMbination:OPERation:SETTing 5", ParamBase.ModType.PPG);
                        }
                    }
                    else
                    {
                        FinishAdjustment();
                        return;
                    }
                }
            }
            
            //:SOURce:PATTern:TYPE PRBS
            this.Send(":SOURce:PATTern:TYPE PRBS", ParamBase.ModType.PPG);
            // Both PPG units get the same PRBS pattern so the two halves of the combination carry
            // matching data.
            this.Send(":SOURce:PATTern:TYPE PRBS", ParamBase.ModType.PPG2);

            //:SOURce:PATTern:PRBS:LENGth 15
            this.Send(":SOURce:PATTern:PRBS:LENGth 15", ParamBase.ModType.PPG);
            // The PRBS length of 15 is also sent to both units.
            this.Send(":SOURce:PATTern:PRBS:LENGth 15", ParamBase.ModType.PPG2);

            // The clock source is set before the rate parameters below are written.
            this.SetClockSource();
            
            //固定レート1Gbpsで調整
            Framework.Models.GetParamEnum("DAC", "PPGClockRate").SetText("1");

            // AUX output is off on the first PPG and on for the second during setup.
            Framework.Models.GetParamEnum("DAC", "PPGAUXOut").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG2AUXOut").SetText("1"); // Main 1ch only in Initial setup
            Framework.Models.GetParamEnum("DAC", "PPGOutputAset").SetText("0");

            // All four offset selections and their amplitudes are zeroed, and amplitudes are set
            // to 1, while PPGOutputAset is "0". It is set back to "1" only after all of them.
            Framework.Models.GetParamEnum("DAC", "PPG_I1Offset").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG_I2Offset").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG2_I1Offset").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG2_I2Offset").SetText("0");

            Framework.Models.GetParamNum("DAC", "PPG_I1OffsetAmplitude").SetValue(0);
            Framework.Models.GetParamNum("DAC", "PPG_I2OffsetAmplitude").SetValue(0);
            Framework.Models.GetParamNum("DAC", "PPG2_I1OffsetAmplitude").SetValue(0);
            Framework.Models.GetParamNum("DAC", "PPG2_I2OffsetAmplitude").SetValue(0);

            Framework.Models.GetParamNum("DAC", "PPG_I1Amplitude").SetValue(1);
            Framework.Models.GetParamNum("DAC", "PPG_I2Amplitude").SetValue(1);
            Framework.Models.GetParamNum("DAC", "PPG2_I1Amplitude").SetValue(1);
            Framework.Models.GetParamNum("DAC", "PPG2_I2Amplitude").SetValue(1);
            // Output A set is turned back on once offsets and amplitudes are in place.
            Framework.Models.GetParamEnum("DAC", "PPGOutputAset").SetText("1");

            // m_targetListSize was zeroed above, so it stays 0 unless these list builders change
            // it. The check below depends on that value.
            this.SetCurrentBaudrateList();
            this.SetBaudrateList();

            // リスト数 0の場合は調整終了（最後にAUXオフの送信等を行う）
            if (m_targetListSize == 0)
            {
                // An empty list goes straight to FifthTimer, which sees size 0 and returns the
                // state to idle.
                Framework.Meas.StartFifthTimer(10);
                return;
            }
            // Otherwise the first rate (index 0, set above) is prepared in SettlingTimer.
            Framework.Meas.StartSettlingTimer(10);
        }

        /// <summary>
        /// 搬送周波数切換待ち時間
        /// </summary>
        public override void SettlingTimer()
        {
            // flit stays 0 if reading the list raises NotSupportedException. In that case
            // PPGBitrate is set to 0.
            double flit = 0;
            ParamList plist = Framework.Models.GetParamList("DAC", "CurrentBaudrateList");
            try
            {
                // The PPG bitrate is half of the list entry for the current rate. For example, an
                // entry of "64" gives 32.
                flit = double.Parse(plist.GetItem(0, m_currentTargetRate)) / 2;
            }catch(NotSupportedException){}

            //PPGBitrate
            Framework.Models.GetParamNum("DAC", "PPGBitrate").SetValue(flit);

            // All four outputs are switched off; GaitingTimer then turns on only the one being
            // measured.
            Framework.Models.GetParamEnum("DAC", "PPG_I1Output").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG_I2Output").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG2_I1Output").SetText("0");
            Framework.Models.GetParamEnum("DAC", "PPG2_I2Output").SetText("0");

            // Each *OPC? query blocks for up to 30000 until the scope has finished the previous
            // command, so the default reset completes before the mode change.
            this.Send(":SYSTem:DEFault", ParamBase.ModType.SCOPE);

            this.Query("*OPC?;", ( ParamBase.ModType.SCOPE), 30000);

            this.Send(":SYSTem:MODE OSCilloscope", ParamBase.ModType.SCOPE);
            
            this.Query("*OPC?;", ( ParamBase.ModType.SCOPE), 30000);

            // The output loop starts at m_currentIf, which is 0 for the first rate and is reset to
            // 0 by FifthTimer for later rates.
            Framework.Meas.StartGaitingTimer(10);
        }

        /// <summary>
        /// Collect the data to measure
        /// </summary>
        public override void GaitingTimer()
        {
            // IF 1
            if (((Framework.Models.GetParamEnum("DAC", "Channel1").ToString() == "0") && m_currentIf == 0) ||
                // IF 2
                ((Framework.Models.GetParamEnum("DAC", "Channel2").ToString() == "0") && m_currentIf == 1) ||
                // IF 3
                ((Framework.Models.GetParamEnum("DAC", "Channel3").ToString() == "0") && m_currentIf == 2))
            {
                // A disabled channel among the first three is skipped by counting up and
                // re-entering GaitingTimer, so several disabled channels are skipped one call at a
                // time.
                m_currentIf++;
                Framework.Meas.StartGaitingTimer(10);
                return;
            }
            // IF 4
            if ((Framework.Models.GetParamEnum("DAC", "Channel4").ToString() == "0") && m_currentIf == 3)
            {
                // Channel 4 is the last output, so when it is disabled the rate is finished and
                // FifthTimer decides what comes next.
                Framework.Meas.StartFifthTimer(10);
                return;
            }

            // Exactly one of the four outputs is enabled, and its data path gets the PCALibration
            // command.
            if (m_currentIf == 0)
            {
                Framework.Models.GetParamEnum("DAC", "PPG_I1Output").SetText("1");
                Framework.Models.GetParamEnum("DAC", "PPG_I2Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG2_I1Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG2_I2Output").SetText("0");
                this.Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG_I1);

            }
            else if (m_currentIf == 1)
            {
                Framework.Models.GetParamEnum("DAC", "PPG_I1Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG_I2Output").SetText("1");
                Framework.Models.GetParamEnum("DAC", "PPG2_I1Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG2_I2Output").SetText("0");
                this.Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG_I2);
            }
            else if (m_currentIf == 2)
            {
                Framework.Models.GetParamEnum("DAC", "PPG_I1Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG_I2Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG2_I1Output").SetText("1");
                Framework.Models.GetParamEnum("DAC", "PPG2_I2Output").SetText("0");
                this.Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG2_I1);
            }
            else if (m_currentIf == 3)
            {
                Framework.Models.GetParamEnum("DAC", "PPG_I1Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG_I2Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG2_I1Output").SetText("0");
                Framework.Models.GetParamEnum("DAC", "PPG2_I2Output").SetText("1");
                this.Send(":OUTPut:DATA:PCALibration", ParamBase.ModType.PPG2_I2);
            }

            // The PPG bitrate set in SettlingTimer selects the scope setup below.
            double str_ppgBitrate = Framework.Models.GetParamNum("DAC", "PPGBitrate").GetValue();

            // The status is cleared so that the *ESR? read below reflects only the channel display
            // commands.
            this.Send("*CLS", ParamBase.ModType.SCOPE);

            // ChannelSel "0" shows only scope channel 3A and "1" shows only 4A. Any other value
            // sends no display command.
            if (Framework.Models.GetParamEnum("DAC", "ChannelSel").ToString() == "0")
            {    
                this.Send(":CHAN1A:DISPlay OFF;:CHAN2A:DISPlay OFF;:CHAN4A:DISPlay OFF;" + ":CHAN3A:DISPlay ON", ParamBase.ModType.SCOPE);
            }
            else if (Framework.Models.GetParamEnum("DAC", "ChannelSel").ToString() == "1")
            {
                this.Send(":CHAN1A:DISPlay OFF;:CHAN2A:DISPlay OFF;:CHAN3A:DISPlay OFF;" + ":CHAN4A:DISPlay ON", ParamBase.ModType.SCOPE);
            }

            //*ESR?
            string scope_esr = this.Query("*ESR?", ParamBase.ModType.SCOPE, 30000);

            // Any event status other than "0" after the display commands is treated as a wrong
            // channel setup, and the run ends.
            if (scope_esr != "0")
            {
                System.Windows.Forms.MessageBox.Show("Scope Channel setting is wrong.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                FinishAdjustment();
                return;
            }

            // At 20 or above the scope uses its reference clock timebase. Lower rates use the
            // other trigger source and timebase state, and a DelayStep of "1" instead of "0".
            if (str_ppgBitrate >= 20)
            { 
                Framework.Models.GetParamEnum("DAC", "ScopeTriggerSource").SetText("0");
                Framework.Models.GetParamEnum("DAC", "TimeBaseState").SetText("1");

                if (Framework.Models.GetParamEnum("Measure", "Judge4ch").ToString() == "1")
                {
                    Framework.Models.GetParamEnum("DAC", "PPGAUXOut").SetText("0");
                }
                
                // The reference clock is a quarter of the PPG bitrate. For example, 32 gives 8.
                var cl = (str_ppgBitrate / 4);
                //ScopeRefClockFreq
                Framework.Models.GetParamNum("DAC", "ScopeRefClockFreq").SetValue(cl);

                // The timebase reference and the autoscale each end with an *OPC? wait so the next
                // setting starts on a settled scope.
                this.Send(":PTIMebase1:RTReference", ParamBase.ModType.SCOPE);

                this.Query("*OPC?;", ( ParamBase.ModType.SCOPE), 30000);

                this.Send(":SYSTem:AUToscale", ParamBase.ModType.SCOPE);

                this.Query("*OPC?;", ( ParamBase.ModType.SCOPE), 30000);

                Framework.Models.GetParamEnum("DAC", "ScopeFreqScale").SetText("0");
                Framework.Models.GetParamEnum("DAC", "DelayStep").SetText("0");
            }
            else
            {
                // For rates below 20, Judge4ch "1" also turns the first PPG's AUX output on. The
                // high-rate branch turns it off.
                Framework.Models.GetParamEnum("DAC", "TimeBaseState").SetText("0");
                Framework.Models.GetParamEnum("DAC", "ScopeTriggerSource").SetText("1");

                if (Framework.Models.GetParamEnum("Measure", "Judge4ch").ToString() == "1")
                {
                    Framework.Models.GetParamEnum("DAC", "PPGAUXOut").SetText("1");
                }
                
                // Only autoscale is run here; no reference clock frequency is set in this branch.
                this.Send(":SYSTem:AUToscale", ParamBase.ModType.SCOPE);
               
                this.Query("*OPC?;", ( ParamBase.ModType.SCOPE), 30000);

                Framework.Models.GetParamEnum("DAC", "ScopeFreqScale").SetText("1");
                Framework.Models.GetParamEnum("DAC", "DelayStep").SetText("1");
            }

            // The sweep in FourthTimer starts after a pause of 2000, longer than the 10 used
            // between other steps.
            Framework.Meas.StartFourthTimer(2000);
        }

        /// <summary>
        /// Calculation of result
        /// </summary>
        public override void FourthTimer()
        {
            int measMax = 1000; 
            int delayInput = 0;

            // The step is the SCPI argument of DelayStep, which GaitingTimer set from the bitrate.
            int delayStep = Int32.Parse(Framework.Models.GetParamEnum("DAC", "DelayStep").GetScpiArg().ToString());
            int currentPhaseSelected = 0;
            List<double> meas = new List<double>();
            string mOption = null;

            // At 10 or below, outputs 3 and 4 are not swept. Both take the channel 1 result, and
            // both result slots and both PPG2 delays are written each time either output reaches
            // this point.
            if ((Framework.Models.GetParamNum("DAC", "PPGBitrate").GetValue() <= 10) && m_currentIf >= 2 )
            {
                delayInput = this.m_Chan1Res;
                SetResult(m_currentTargetRate, 2, delayInput);
                SetResult(m_currentTargetRate, 3, delayInput);
                Framework.Models.GetParamNum("DAC", "PPG2_I1Delay").SetValue(delayInput);
                Framework.Models.GetParamNum("DAC", "PPG2_I2Delay").SetValue(delayInput);

                // Advances to the next output, or to FifthTimer after output 4.
                if (m_currentIf != 3) // IF 4
                {
                    m_currentIf++;
                    Framework.Meas.StartGaitingTimer(10);
                    return;
                }
                Framework.Meas.StartFifthTimer(10);
                return;
            }
            // mOption names the delay parameter that belongs to the current output; the sweep
            // writes only that one.
            if (m_currentIf == 0) // IF 1
            {
                mOption = "PPG_I1Delay";
            }
            else if (m_currentIf == 1) // IF 2
            {
                mOption = "PPG_I2Delay";
            }
            else if (m_currentIf == 2) // IF 3
            {
                mOption = "PPG2_I1Delay";
            }
            else if(m_currentIf == 3) // IF 4
            {
                mOption = "PPG2_I2Delay";
            }

            // Measure from 0ps to 1000ps; average each point; finally, detect the peak point
            for (var i = 0; i <= measMax; i += delayStep)
            {
                // Sweeps i from 0 to measMax inclusive. With a step of 10 this would be 0, 10, …,
                // 1000, which is 101 points, and the peak index maps back through index * step.
                Framework.Models.GetParamNum("DAC", mOption).SetValue(i);

                // A pause of 10 ms after each delay change, before the scope measurement is
                // started.
                Thread.Sleep(10);
                this.Send(":MEASure:OSCilloscope:VAVerage", ParamBase.ModType.SCOPE);

                List<double> resMeasList = new List<double>();
                // Three readings per delay point are averaged; a reading that fails to parse
                // counts as 0 and still lowers that average.
                for (int j = 0; j < 3; j++)
                {
                    //:MEAS:OSC:VAVG?
                    string res = this.Query(":MEASure:OSCilloscope:VAVerage?", ParamBase.ModType.SCOPE, 30000);
                    double measResult = 0;
                    try
                    {
                        measResult = double.Parse(res);
                    }
                    catch (NotSupportedException) { }
                    catch (FormatException) { }
                    catch (ArgumentNullException) { }
                    resMeasList.Add(measResult);
                }
                // One averaged value per delay point, in sweep order, so list position k matches
                // delay k * step.
                meas.Add(resMeasList.Average());
            }
            List<double> peakres = new List<double>();
            for (int k = 0; k < meas.Count; k++)
            {
                // Each point's distance from the mean of the whole sweep. The peak below is the
                // point that stands furthest from the mean, above or below it.
                peakres.Add(Math.Abs(meas.Average() - meas[k]));
            }
            //Peak detection
            int index = peakres.IndexOf(peakres.Max());
            // IndexOf returns the first point with the largest distance, so ties go to the smaller
            // delay.
            currentPhaseSelected = index * delayStep;

            //Characteristics of channel input 
            //Input CH to Out CH- is not uniform.
            //The total delay of each transmission channel should be adjusted 
            //to be the same as the total delay of Ch1 (standard).
            delayInput = (int)((double)(currentPhaseSelected - 500));

            // The channel 1 result is kept as the reference for the wrap check on the other
            // outputs and for the low-rate copy above.
            if (m_currentIf == 0)
            {
                // m_Chan1Res is only written here, so if channel 1 is disabled it keeps the 0 set
                // in WaitingTimer.
                m_Chan1Res = delayInput; // Record CH1 result
            }
            else
            {
                // initial setup makes CH result to round off. Therefore, if CH1 result is over Zero, (+)1000ps move to the result of CH 3-4.
                if (m_Chan1Res > 300 && delayInput < -300)
                {
                    // The result is shifted by one full 1000 span toward the channel 1 side. For
                    // example, channel 1 at 420 and this output at -460 gives 540.
                    delayInput += 1000;
                }
                // Vice Verse
                else if (m_Chan1Res < -300 && delayInput > 300)
                {
                    // Mirror case: channel 1 at -420 and this output at 460 gives -540.
                    delayInput -= 1000;
                }
            }

            // Both tests together catch odd values of either sign, since C# % keeps the dividend's
            // sign. Adding 5 makes them even. For example, 233 becomes 238 and -233 becomes -228.
            if ((delayInput % 2) == 1 || (-delayInput % 2) == 1)
            {
                delayInput += 5;
            }

            // The result is stored under the current rate and output, then applied to the same
            // delay parameter that the sweep moved.
            SetResult(m_currentTargetRate, m_currentIf, delayInput);

            Framework.Models.GetParamNum("DAC",mOption).SetValue(delayInput);

            // Moves to the next output through GaitingTimer, or after output 4 hands over to
            // FifthTimer.
            if (m_currentIf != 3) // IF 4
            {
                m_currentIf++;
                Framework.Meas.StartGaitingTimer(10);
                return;
            }
            Framework.Meas.StartFifthTimer(10);
            return;
         }
       
        /// <summary>
        /// 出力OFF、中止処理
        /// </summary>
        public override void FifthTimer()
        {
            // Size 0 means WaitingTimer found no rates. The state goes back to idle and stops
            // without calling FinishAdjustment.
            if (m_targetListSize == 0)
            {
                DAC.Controller.Cont_DAC cont_dac = (DAC.Controller.Cont_DAC)Framework.Conts.GetCont("DAC");
                cont_dac.UpdateViewForAdjustment(false);

                 // The state is set to idle before the timers are stopped and the state is
                 // aborted.
                 Framework.Meas.SetCurrentState(Framework.Meas.State.S_Idle);
                 Framework.Meas.StopTimers();
                 this.Abort();
                 return;
            }

            //次レート
            if (m_currentTargetRate + 1 != m_targetListSize)
            {
                // Moves to the next rate and restarts at output 1. m_Chan1Res is not cleared here,
                // but output 1's sweep overwrites it when channel 1 is enabled.
                m_currentTargetRate++;
                m_currentIf = 0;
                Framework.Meas.StartSettlingTimer(10);
                return;
            }

            //規定回数終了
            FinishAdjustment();
        }
    }
}
