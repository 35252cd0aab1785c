namespace Framework
{
    /// <summary>
    /// What Meas calls on the current state or on its running sub-sequence.
    /// </summary>
    public interface StateInterface
    {
        void Start();
        void Stop();
        void WaitingTimer();
        void SettlingTimer();
        void GaitingTimer();
    }
}
