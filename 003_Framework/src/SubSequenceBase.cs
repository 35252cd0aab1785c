/*
 * Base for a step run under a parent state. Start and Stop drive a RunStatus through STARTING,
 * RUNNING and ABORT, and derived classes report COMPLETE or FAILED. Each change goes to the
 * optional callback. Send and Query forward to the parent's helpers.
 */
using Framework;
using Framework.Command;
using Framework.Param;
using Framework.ModuleElements;
using System.Windows.Forms;

namespace Framework
{
    public abstract class SubSequenceBase : StateInterface
    {
        private StateBase m_Parent;
        private CallbackForStatusChanged m_Callback;
        private RunStatus m_CurrentStatus;

        public enum RunStatus
        {
            NONE,
            STARTING,
            RUNNING,
            COMPLETE,
            FAILED,
            ABORT,
        }
        public delegate void CallbackForStatusChanged(SubSequenceBase subsequence, RunStatus status);

        public CallbackForStatusChanged Callback
        {
            set
            {
                m_Callback = value;
            }
        }
        public RunStatus CurrentStatus
        {
            get
            {
                return m_CurrentStatus;
            }
        }
        private void SetCurrentStatus(RunStatus status)
        {
            // A repeated status is not reported; the callback runs only on a real change.
            if (m_CurrentStatus == status)
            {
                return;
            }
            m_CurrentStatus = status;
            if (m_Callback != null)
            {
                m_Callback(this, m_CurrentStatus);
            }
        }

        public SubSequenceBase(StateBase parent)
        {
            m_Parent = parent;
            m_Callback = null;
            m_CurrentStatus = RunStatus.NONE;
        }

        public void Start()
        {
            // STARTING is set before OnStart and RUNNING after it returns, so the parent's
            // GetCurrentSequence hands this sub-sequence out during both.
            SetCurrentStatus(RunStatus.STARTING);
            OnStart();
            SetCurrentStatus(RunStatus.RUNNING);
        }
        public void Stop()
        {
            OnStop();
            SetCurrentStatus(RunStatus.ABORT);
            // After ABORT is reported, the parent state is stopped too.
            if (m_Parent != null)
            {
                m_Parent.Stop();
            }
        }

        public abstract void WaitingTimer();
        public abstract void SettlingTimer();
        public abstract void GaitingTimer();

        protected abstract void OnStart();
        protected abstract void OnStop();

        protected void SetCompleted()
        {
            SetCurrentStatus(RunStatus.COMPLETE);
        }
        protected void SetFailed()
        {
            SetCurrentStatus(RunStatus.FAILED);
        }

        //////////////////////////////////////////////////////////////////////

        public void Send(string command, ParamBase.ModType modType)
        {
            // Send and Query use the parent directly, so unlike Stop they need a non-null parent.
            m_Parent.Send(command, modType);
        }

        public string Query(string command, ParamBase.ModType modType, uint tout = 30000)
        {
            return m_Parent.Query(command, modType, tout);
        }
    }
}
