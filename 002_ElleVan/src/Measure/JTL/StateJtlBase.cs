/*
 * Shared base for JTL measurement states, bound to "Meas_JTL". Stop and FinishMeasurement stop the
 * timers and return both states to idle. They also reset an incomplete progress bar, clear the
 * active table marker, re-enable events and abort. The helpers write parameters of the "StateJtl"
 * and "SetSQA" models and refresh the matching views, so status, progress and the graph marker
 * stay in step with the state.
 */
using Framework;
using static Framework.Meas;
using Framework.Param;

namespace ElleVan.Measure.JTL
{
    public abstract class StateJtlBase : StateBase
    {
        public StateJtlBase(State state) : base(state, "Meas_JTL")
        {
        }

        public override void Stop()
        {
            UpdateMeasStatus("Measurement Aborted.");
            FinishMeasurement();
        }

        /// <summary>
        /// 측정 종료.
        /// 각종 타이머를 멈추고 Idle 상태로 전환하여 측정을 종료한다.
        /// </summary>
        public virtual void FinishMeasurement()
        {
            // Skipped when already idle, so a repeated finish does not stop the timers or reset
            // the states again.
            if (Meas.GetCurrentState() != State.S_Idle)
            {
                Meas.StopTimers();
                Meas.SetJtolState(JState.J_Idle);
                Meas.SetCurrentState(State.S_Idle);
            }
            // A finished run keeps 100, and any partial value returns to 0.
            if (GetProgressBar() < 100)
            {
                UpdateProgressBar(0);
            }
            // -1 marks the whole measurement as finished and leaves the active line list empty.
            SetActiveTbl(-1);

            if (JTLPlugIn.GetEnableEventDelegate() != null)
            {
                JTLPlugIn.GetEnableEventDelegate()();
            }

            Abort();
        }

        public override void CustomEvent()
        {
            // Both states are switched to measuring before the custom event is dispatched.
            Meas.SetCurrentState(State.S_Measure);
            Meas.SetJtolState(JState.J_Measure);
            Meas.CustomEvent(GetMeasType());
        }

        protected void UpdateMeasStatus(string txt)
        {
            var p = Models.GetParamString("StateJtl", "MeasStatus");
            p.SetText(txt);
        }

        protected void UpdateProgressBar(int num)
        {
            var p = Models.GetParamNum("StateJtl", "progressBarMeasJtl");
            p.SetText(num.ToString());

            Conts.GetCont("StateJtl").UpdateView();
        }

        protected int GetProgressBar()
        {
            var p = Models.GetParamNum("StateJtl", "progressBarMeasJtl");
            // The cast drops any fraction of the stored value.
            return (int)p.GetValue();
        }

        protected void SetActiveTbl(int setCount)
        {
            ParamString p = Models.GetParamString("StateJtl", "tblCount");
            if (setCount < 0)   //if total measure is finished, active count value is set -1
                p.SetText(setCount.ToString());
            else
            {
                ParamEnum e = Models.GetParamEnum("StateJtl", "CurrentThresholdPosition");
                // The count shown depends on the threshold position: setCount 3 at position "3"
                // gives 3*4+1 = 13, and any unlisted position keeps 3.
                switch (e.ToString())
                {
                    case "2":
                        p.SetText((setCount * 4).ToString());
                        break;
                    case "3":
                        p.SetText((setCount * 4 + 1).ToString());
                        break;
                    case "4":
                        p.SetText((setCount * 4 + 2).ToString());
                        break;
                    default:
                        p.SetText(setCount.ToString());
                        break;
                }
 
            }

            Controller.Cont_SetSqa cont = (Controller.Cont_SetSqa)Conts.GetCont("SetSQA");
            cont.UpdateJTLTableView();


            ParamList activeTableParList = Models.GetParamList("SetSQA", "Lst_ActiveMeasurementLine");
            activeTableParList.RemoveAllItems();

            // Two points share the row's Freq, at 0 and 5000, drawing a vertical marker; with -1
            // the list stays empty, so the marker disappears.
            if (setCount >= 0)
            {
                ParamList measTablePL = Models.GetParamList("SetSQA", "JtlTable");
                var item = measTablePL.GetItem("Freq", setCount);

                activeTableParList.AddItem(new object[] { item, 0 });
                activeTableParList.AddItem(new object[] { item, 5000 });
            }
            Conts.GetCont("SetSQA").UpdateZedGraph("Lst_ActiveMeasurementLine");
        }
    }
}
