/*
 * Idle state of the JTL measurement. Start disables events through the plug-in delegate, clears
 * the report data, switches to the measuring states and launches the measurement. Stop and the
 * timer callbacks do nothing, and Unlink throws.
 */
using Framework;
using static Framework.Meas;

namespace ElleVan.Measure.JTL
{
    public class StateIdle : StateJtlBase
    {
        public StateIdle() : base(State.S_Idle)
        {
        }

        public override void Start()
        {
            if (JTLPlugIn.GetDisableEventDelegate() != null)
            {
                JTLPlugIn.GetDisableEventDelegate()();
            }
            ((Model.Model_Report)Models.GetModel("Report")).ClearReportData();
            // Both states are set before Meas.Start, so the run begins already marked as
            // measuring.
            Meas.SetCurrentState(State.S_Measure);
            Meas.SetJtolState(JState.J_Measure);
            Meas.Start(GetMeasType());
        }

        public override void Stop()
        {
           // Do nothing. 이미 Idle 상태에서 stop 버튼이 불렸다는것은 측정종료 상태라는뜻.
        }

        public override void Unlink()
        {
            throw new System.NotSupportedException("Unlink is not supported on this measure.");
        }

        public override void WaitingTimer()
        {
        }

        public override void SettlingTimer()
        {
        }

        public override void GaitingTimer()
        {
        }

        public override void FourthTimer()
        {
        }

        public override void FifthTimer()
        {
        }
    }
}
