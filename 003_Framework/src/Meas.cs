/*
 * Runs measurement sequences on one background worker thread behind a lazily created singleton
 * that callers reach only through static methods. Start, Stop, Unlink, CustomEvent and the elapsed
 * events of five one-shot timers look up the registered StateBase that matches the current main
 * state and measurement type, then queue one of its callbacks. The worker runs the queued
 * callbacks one at a time, in arrival order, so StateBase code never runs in parallel with itself.
 * The current state, the measurement type, the link, Jtol and Ber sub-states and the enable list
 * are shared fields, and changes to them are reported through Conts.UpdateState. Clear stops the
 * timers, drops queued work and registered states, resets the sub-states and starts a fresh
 * worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Collections;
using System.Windows.Forms;

namespace Framework
{
    /// <summary>
    /// Expanded Idea: Layered Service
    /// Bottom -> Scpi
    /// Middle -> State, StateSequence, Meas
    /// Top -> UserInterface
    /// </summary>
    public class Meas : IDisposable
    {
        /// <summary>
        /// Main state; together with the measurement type string it selects which registered
        /// StateBase handles each call.
        /// </summary>
        public enum State
        {
            S_Idle = 0,
            S_Measure,
            S_Set,
        }
        public enum LState
        {
            L_None = 0,
            L_Unlinked,
            L_Training,
            L_Linked,
        }
        public enum JState
        {
            J_None = 0,
            J_Idle,
            J_Measure,
            J_CustomProcessing,
        }
        public enum BState
        {
            B_None = 0,
            B_Idle,
            B_Measure,
        }

        /// <summary>
        /// Thrown by Start and Unlink when the measurement type was switched off through
        /// SetMeasEnable.
        /// </summary>
        public class CallDisabledMeasureException : System.Exception
        {
            public CallDisabledMeasureException(string str) : base(str) { }
        }
        
        ///-------------------------------------------------------------------
        /// Singleton
        ///-------------------------------------------------------------------
        private static Meas m_Instance = null;
        
        ///-------------------------------------------------------------------
        /// Public methods.
        ///-------------------------------------------------------------------
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Guarded by m_Disposed so a second call does nothing. The worker thread is aborted
            // whether disposing is true or false.
            if (!m_Disposed)
            {
                AbortThread();

                m_Disposed = true;
            }
        }

        ///-------------------------------------------------------------------
        /// Static
        ///-------------------------------------------------------------------
        private static Meas _Instance()
        {
            // Created on first use by any static member. The private constructor also starts the
            // worker thread, so the first call of any kind brings the worker up.
            if (m_Instance == null)
                m_Instance = new Meas();
            return m_Instance;
        }
        public static void Add(StateBase sbase)
        {
            // No duplicate check: if two entries share the same state and type, Get always returns
            // the one added first.
            _Instance().m_States.Add(sbase);
        }
        public static StateBase Get(State state, string mtype)
        {
            // List.Find returns the first match in insertion order, or null when nothing matches,
            // which is turned into KeyNotFoundException.
            StateBase sbase = _Instance().m_States.Find((s) => ((s.GetState() == state) && (s.GetMeasType() == mtype)));
            if (sbase == null)
            {
                throw new KeyNotFoundException("No such a state or mtype in Meas.Get: " + state + ":" + mtype);
            }
            return sbase;
        }
        public static void Clear()
        {
            // Stop timer.
            _Instance().m_WaitingTimer.Stop();
            _Instance().m_SettlingTimer.Stop();
            _Instance().m_GaitingTimer.Stop();
            _Instance().m_FourthTimer.Stop();
            _Instance().m_FifthTimer.Stop();

            // Kill thread and clear queue.
            AbortThread();
            // The queue is cleared only after the old worker has been aborted, under the same lock
            // that _QueueTask and the worker use.
            lock (_Instance().m_Lock)
            {
                _Instance().m_TaskQueue.Clear();
                _Instance().m_Task = null;
            }
            // Registered states are dropped as well, so every StateBase must be added again with
            // Add before Start, timers or events can find a handler.
            _Instance().m_States.Clear();
        
            // Initialize state.
            _Instance().m_CurrentState = State.S_Idle;
            // An empty type makes Stop return at once until a type is chosen again.
            _Instance().m_CurrentMeas = "";
            _Instance().m_LinkState = LState.L_None;
            _Instance().m_JtolState = JState.J_Idle;
            _Instance().m_BerState = BState.B_None;

            // Reactivate thread.
            _Instance().m_Thread = new Thread(_Instance()._ThreadPool);
            _Instance().m_Thread.Start();
        }
        public static void Start(string mtype)
        {
            // A type never passed to SetMeasEnable counts as enabled.
            if (!GetMeasEnable(mtype))
            {
                throw new CallDisabledMeasureException(mtype + " is Disabled.");
            }

            // m_CurrentMeas is assigned before the lookup, so it stays changed even when Get
            // throws KeyNotFoundException.
            _Instance().m_CurrentMeas = mtype;
            var sequence = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas).GetCurrentSequence();
            // Only queues the callback and returns before it runs. FlushTask can be used to wait
            // for the queue to drain.
            _Instance()._QueueTask(sequence.Start);
        }
        public static void Stop()
        {
            // Unlike Start, this does no enable check and does not change the type.
            if (_Instance().m_CurrentMeas == string.Empty)
                return;
            
            var sequence = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas).GetCurrentSequence();
            _Instance()._QueueTask(sequence.Stop);
        }
        public static void Unlink(string mtype)
        {
            if (!GetMeasEnable(mtype))
                throw new CallDisabledMeasureException(mtype + " is Disabled.");

            // Unlike Start, this queues a method of the StateBase itself, not of its current
            // sequence.
            Meas._Instance().m_CurrentMeas = mtype;
            var sbase = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas);
            _Instance()._QueueTask(sbase.Unlink);
        }

        ///-------------------------------------------------------------------
        /// Thread & Queue
        ///-------------------------------------------------------------------
        static void AbortThread()
        {
            // Abort raises ThreadAbortException in the worker, which _ThreadPool catches before
            // clearing m_ThreadRunning.
            if (_Instance().m_Thread != null)
            {
                _Instance().m_Thread.Abort();
                _Instance().m_Thread = null;
            }
        }

        ///-------------------------------------------------------------------
        /// Timers
        ///-------------------------------------------------------------------
        void _WaitingTimer(object sender, ElapsedEventArgs e)
        {
            // Timer events arrive on a thread-pool thread. The lookup uses the state and type
            // current at expiry, so if the state changes from S_Idle to S_Measure after the timer
            // was started, the event goes to the S_Measure sequence.
            var sequence = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas).GetCurrentSequence();
            _Instance()._QueueTask(sequence.WaitingTimer);
        }
        void _SettlingTimer(object sender, ElapsedEventArgs e)
        {
            var sequence = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas).GetCurrentSequence();
            _Instance()._QueueTask(sequence.SettlingTimer);
        }
        void _GaitingTimer(object sender, ElapsedEventArgs e)
        {
            var sequence = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas).GetCurrentSequence();
            _Instance()._QueueTask(sequence.GaitingTimer);
        }
        void _FourthTimer(object sender, ElapsedEventArgs e)
        {
            // The fourth and fifth timers are routed to the StateBase rather than to its current
            // sequence.
            var sbase = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas);
            _Instance()._QueueTask(sbase.FourthTimer);
        }
        void _FifthTimer(object sender, ElapsedEventArgs e)
        {
            var sbase = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas);
            _Instance()._QueueTask(sbase.FifthTimer);
        }
        public static void StartWaitingTimer(int t)
        {
            // Interval is in milliseconds. Because AutoReset is false, each start fires at most
            // once.
            _Instance().m_WaitingTimer.Interval = t;
            _Instance().m_WaitingTimer.Start();
        }
        public static void StartSettlingTimer(int t)
        {
            _Instance().m_SettlingTimer.Interval = t;
            _Instance().m_SettlingTimer.Start();
        }
        public static void StartGaitingTimer(int t)
        {
            _Instance().m_GaitingTimer.Interval = t;
            _Instance().m_GaitingTimer.Start();
        }
        public static void StartFourthTimer(int t)
        {
            _Instance().m_FourthTimer.Interval = t;
            _Instance().m_FourthTimer.Start();
        }
        public static void StartFifthTimer(int t)
        {
            _Instance().m_FifthTimer.Interval = t;
            _Instance().m_FifthTimer.Start();
        }
        public static void StopTimers()
        {
            _Instance().m_WaitingTimer.Stop();
            _Instance().m_SettlingTimer.Stop();
            _Instance().m_GaitingTimer.Stop();
            _Instance().m_FourthTimer.Stop();
            _Instance().m_FifthTimer.Stop();

            // Pending tasks are dropped, but a task the worker is already running keeps running to
            // its end.
            lock (_Instance().m_Lock)
            {
                _Instance().m_TaskQueue.Clear();
                _Instance().m_Task = null;
            }
        }

        ///-------------------------------------------------------------------
        /// Custom Events
        ///-------------------------------------------------------------------
        public static void CustomEvent(string mtype )
        {
            // No enable check is done here, unlike in Start and Unlink.
            _Instance().m_CurrentMeas = mtype;
            var sbase = Meas.Get(_Instance().m_CurrentState, _Instance().m_CurrentMeas);
            _Instance()._QueueTask(sbase.CustomEvent);
        }

        ///-------------------------------------------------------------------
        /// Properties
        ///-------------------------------------------------------------------
        public static State GetCurrentState() { return _Instance().m_CurrentState; }
        public static void SetCurrentState(State state) 
        {
            // Conts is notified only on an actual change. Setting the same state again is silent.
            if (_Instance().m_CurrentState != state)
            {
                _Instance().m_CurrentState = state;
                Conts.UpdateState(_Instance().m_CurrentMeas, _Instance().m_CurrentState, GetLinkState(), GetJtolkState(), GetBerMeasState());
            }
        }

        public static string GetCurrentMeas() { return _Instance().m_CurrentMeas; }
        public static void SetCurrentMeas(string mtype)
        {
            // Matches a StateBase of that type in any main state, not only the current one.
            StateBase sbase = _Instance().m_States.Find((s) => (s.GetMeasType() == mtype));
            if (sbase == null)
            {
                throw new KeyNotFoundException("No such a state or mtype in Meas.SetCurrentMeas: " + mtype);
            }

            _Instance().m_CurrentMeas = mtype;
        }
        public static void SetMeasEnable(string mtype, bool isEnable)
        {
            // Conts is notified on every call, even when the value is unchanged.
            _Instance().m_MeasEnableList[mtype] = isEnable;

            Conts.UpdateState(_Instance().m_CurrentMeas, _Instance().m_CurrentState, GetLinkState(), GetJtolkState(), GetBerMeasState());
        }
        public static bool GetMeasEnable(string mtype)
        {
            bool isEnable;
            if (!_Instance().m_MeasEnableList.TryGetValue(mtype, out isEnable))
              isEnable = true;

            return isEnable;
        }
        public static void FlushTask()
        {
            // Polls every 100 ms until the queue is empty and no task is running. If this is
            // called from inside a queued task, m_Task is that task, so the loop never ends.
            while (true)
            {
                lock (_Instance().m_Lock)
                {
                    if (!_Instance().m_TaskQueue.Any() && m_Instance.m_Task == null)
                        break;
                }
                System.Threading.Thread.Sleep(100);
            }
        }
        
        void _QueueTask(ThreadStart task)
        {
            // Calls are ignored while m_ThreadRunning is false, which is the case before the
            // worker has started its loop and after it has left on an exception or abort.
            if (!m_ThreadRunning)
                return;

            lock (m_Lock)
            {
                m_TaskQueue.Enqueue(task);
            }

            // Signal that there is a job to do.
            m_Signal.Set();
        }
        void _ThreadPool()
        {
            try
            {
                // Start
                m_ThreadRunning = true;

                // The flag is only cleared by the catch blocks and the end of this method, so the
                // loop runs until an exception ends the thread.
                while (m_ThreadRunning)
                {
                    // Wait for jobs to be posted to the queue.
                    m_Signal.WaitOne();
                    // The event is manual-reset, so it is reset before draining. A Set that
                    // arrives during draining leaves it signalled for the next pass.
                    m_Signal.Reset();

                    while (true)
                    {
                        // While hold is set, no task is taken from the queue, and queued tasks
                        // wait until SetHoldMeas(false).
                        if (!m_HoldMeas)
                        {
                            // Many threads may be trying to access the queue.
                            lock (m_Lock)
                            {
                                // Retry until queue is empty, since signal is only sent once.
                                if (!m_TaskQueue.Any())
                                    break;

                                // Get a job from the queue.
                                m_Task = m_TaskQueue.Dequeue();
                            }

                            // Execute the top task in the queue.
                            m_Task();
                            // Cleared outside the lock once the task returns. FlushTask reads it
                            // to tell whether work is still running.
                            m_Task = null;
                        }
                        else
                        {
                            // While on hold, this call repeats on every pass of the inner loop,
                            // with no wait on the signal in between.
                            Models.GetParamEnum("DAC", "ResBaudRate");
                        }
                    }

                }
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (ThreadAbortException)
            {
            }
            catch (Remotes.RemoteElementException)
            {
                // A remote element failure ends the worker: pending work is dropped and a plug-in
                // stop is requested. Later _QueueTask calls are ignored until Clear starts a new
                // thread.
                m_ThreadRunning = false;
                m_Task = null;
                m_TaskQueue.Clear();

                Models.RequestStopPlugIn();
            }
            catch (Exception e)
            {
                // Any other exception also ends the worker. A message box is shown only when not
                // running remotely.
                if (!ScpiPackBase.IsRemote())
                    MessageBox.Show(e.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            // Stop
            m_ThreadRunning = false;
        }

        ///-------------------------------------------------------------------
        /// Child States
        ///-------------------------------------------------------------------
        public static LState GetLinkState() { return _Instance().m_LinkState; }
        public static void SetLinkState(LState linkstate)
        {
            // Like SetCurrentState, this reports to Conts only on a change, passing the new value
            // together with the other current states.
            if (_Instance().m_LinkState != linkstate)
            {
                _Instance().m_LinkState = linkstate;
                Conts.UpdateState(_Instance().m_CurrentMeas, _Instance().m_CurrentState, linkstate, _Instance().m_JtolState, _Instance().m_BerState);
            }
        }

        public static JState GetJtolkState() { return _Instance().m_JtolState; }
        public static void SetJtolState(JState jstate)
        {
            if (_Instance().m_JtolState != jstate)
            {
                _Instance().m_JtolState = jstate;
                Conts.UpdateState(_Instance().m_CurrentMeas, _Instance().m_CurrentState, _Instance().m_LinkState, jstate, _Instance().m_BerState);
            }
        }

        public static BState GetBerMeasState() { return _Instance().m_BerState; }
        public static void SetBerMeasState(BState bstate)
        {
            if (_Instance().m_BerState != bstate)
            {
                _Instance().m_BerState = bstate;
                Conts.UpdateState(_Instance().m_CurrentMeas, _Instance().m_CurrentState, _Instance().m_LinkState, _Instance().m_JtolState, bstate);
            }
        }

        public static bool GetHoldMeas()
        {
            return m_Instance.m_HoldMeas;
        }

        public static void SetHoldMeas(bool bl)
        {
            // Checked by the worker before each dequeue, so a task that is already running
            // finishes first.
            m_Instance.m_HoldMeas = bl;
        }

        ///-------------------------------------------------------------------
        /// Constructor/Destructor
        ///-------------------------------------------------------------------
        Meas()
        {
            // Initialize state.
            m_CurrentState = State.S_Idle;
            // An empty string means no measurement type is selected, which Stop checks.
            m_CurrentMeas = "";
            m_LinkState = LState.L_None;
            m_JtolState = JState.J_Idle;
            m_BerState = BState.B_None;
            m_HoldMeas = false;

            // StateBase.
            m_States = new List<StateBase>();

            // Enabled/disabled Measure.
            m_MeasEnableList = new Dictionary<string, bool>(); 

            // Timers.
            m_WaitingTimer = new System.Timers.Timer();
            // Each timer is one-shot and disabled until its Start method sets the interval. Its
            // Elapsed handler only queues work for the worker.
            m_WaitingTimer.Enabled = false;
            m_WaitingTimer.AutoReset = false;
            m_WaitingTimer.Elapsed += new ElapsedEventHandler(_WaitingTimer);
            m_SettlingTimer = new System.Timers.Timer();
            m_SettlingTimer.Enabled = false;
            m_SettlingTimer.AutoReset = false;
            m_SettlingTimer.Elapsed += new ElapsedEventHandler(_SettlingTimer);
            m_GaitingTimer = new System.Timers.Timer();
            m_GaitingTimer.Enabled = false;
            m_GaitingTimer.AutoReset = false;
            m_GaitingTimer.Elapsed += new ElapsedEventHandler(_GaitingTimer);
            m_FourthTimer = new System.Timers.Timer();
            m_FourthTimer.Enabled = false;
            m_FourthTimer.AutoReset = false;
            m_FourthTimer.Elapsed += new ElapsedEventHandler(_FourthTimer);
            m_FifthTimer = new System.Timers.Timer();
            m_FifthTimer.Enabled = false;
            m_FifthTimer.AutoReset = false;
            m_FifthTimer.Elapsed += new ElapsedEventHandler(_FifthTimer);

            // Thread & Queue
            m_Lock = new object();
            // Starts unsignalled, so the worker blocks in WaitOne until the first _QueueTask.
            m_Signal = new ManualResetEvent(false);
            m_TaskQueue = new Queue<ThreadStart>();
            m_Task = null;
            m_ThreadRunning = false;
            // Started last, after the lock, event and queue exist, because _ThreadPool uses all of
            // them at once.
            m_Thread = new Thread(_ThreadPool);
            m_Thread.Start();
        }
                
        /// <summary>
        /// Set by the worker thread itself and read by _QueueTask on caller threads.
        /// </summary>
        private bool m_ThreadRunning;
        private bool m_HoldMeas = false;

        private State m_CurrentState;
        private string m_CurrentMeas;
        private LState m_LinkState;
        private JState m_JtolState;
        private BState m_BerState;
        
        /// <summary>
        /// Handlers keyed by main state and measurement type, and searched linearly by Get and
        /// SetCurrentMeas.
        /// </summary>
        List<StateBase> m_States;
        
        /// <summary>
        /// Maps a measurement type to its enabled flag. Missing keys read as enabled.
        /// </summary>
        Dictionary<string, bool> m_MeasEnableList;

        System.Timers.Timer m_WaitingTimer;
        System.Timers.Timer m_SettlingTimer;
        System.Timers.Timer m_GaitingTimer;
        System.Timers.Timer m_FourthTimer;
        System.Timers.Timer m_FifthTimer;

        object              m_Lock;
        ManualResetEvent    m_Signal;
        Thread              m_Thread;
        Queue<ThreadStart>  m_TaskQueue;
        /// <summary>
        /// The task the worker is currently running, or null when it is idle.
        /// </summary>
        ThreadStart         m_Task;
        
        bool m_Disposed = false;
    }
}
