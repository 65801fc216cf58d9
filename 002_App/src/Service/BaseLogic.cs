namespace Net2SrvBase
{
    #region Using Directives

    using B;
    using ca;
    using Net2Base;
    #endregion

    /// <summary>
    /// Logic base of a service: holds its settings, the Net2 server and the scheduler, and hands
    /// the settings to the mailer.
    /// </summary>
    /// <typeparam name="T">the settings of the service</typeparam>
    public abstract class BaseLogic<T> where T : SettingsStore, new()
    {
        protected T m_settings;
        protected BookingServer m_net2XS;
        protected Scheduler m_scheduler;

        protected BaseLogic()
        {
            m_settings = new T();
            m_net2XS = new BookingServer();
            m_scheduler = new Scheduler();
            global::a.Mailer.Settings = m_settings;
        }

        /// <summary>
        /// Starts the service; throws when it cannot run.
        /// </summary>
        public void Start()
        {
            CustomStart();
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public void Stop()
        {
            CustomStop();
        }

        protected abstract void CustomStart();

        protected abstract void CustomStop();
    }
}
