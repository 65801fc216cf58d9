namespace ca
{
    #region Using Directives

    using System;
    using System.Threading;
    #endregion

    /// <summary>
    /// Runs one callback at a time after a delay; a callback schedules the next run itself.
    /// </summary>
    public class Scheduler
    {
        private readonly object m_Lock = new object();
        private Timer m_Timer;
        private bool m_Stopped;

        /// <summary>
        /// Runs the callback once after the given milliseconds, replacing any pending run.
        /// Nothing is scheduled once the scheduler was stopped.
        /// </summary>
        public void Schedule(double p_Milliseconds, TimerCallback p_Callback, object p_State)
        {
            lock (m_Lock)
            {
                if (m_Stopped)
                {
                    return;
                }
                m_Timer?.Dispose();
                m_Timer = new Timer(l_State => Run(p_Callback, l_State), p_State, TimeSpan.FromMilliseconds(p_Milliseconds), Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// Stops the scheduler: a pending run is dropped and a running one is waited for.
        /// </summary>
        public void Stop()
        {
            lock (m_Lock)
            {
                m_Stopped = true;
                m_Timer?.Dispose();
                m_Timer = null;
            }
        }

        private void Run(TimerCallback p_Callback, object p_State)
        {
            lock (m_Lock)
            {
                if (!m_Stopped)
                {
                    p_Callback(p_State);
                }
            }
        }
    }
}
