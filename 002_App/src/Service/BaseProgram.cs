namespace Net2SrvBase
{
    #region Using Directives

    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using B;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Layout;
    #endregion

    /// <summary>
    /// Program base of a service: logs to the console and to the settings' log file, starts the
    /// logic and runs it in the foreground until Ctrl+C or SIGTERM, then stops it.
    /// </summary>
    /// <typeparam name="T">the settings of the service</typeparam>
    public abstract class BaseProgram<T> where T : SettingsStore, new()
    {
        protected static readonly ILog m_logger = CreateLogger();

        private static Assembly s_Assembly;
        private static string s_ServiceName;
        private static string s_DisplayName;
        private static BaseLogic<T> s_Logic;

        /// <summary>
        /// Names the service.
        /// </summary>
        protected static void SetService(Assembly p_Assembly, string p_ServiceName, string p_DisplayName)
        {
            s_Assembly = p_Assembly;
            s_ServiceName = p_ServiceName;
            s_DisplayName = p_DisplayName;
        }

        /// <summary>
        /// Sets the logic the service runs.
        /// </summary>
        protected static void SetLogic(BaseLogic<T> p_Logic)
        {
            s_Logic = p_Logic;
        }

        /// <summary>
        /// Starts the logic and waits for Ctrl+C or SIGTERM. A start that fails is logged and
        /// ends the program with exit code 1.
        /// </summary>
        protected static void HandleMain(string[] args)
        {
            using (ManualResetEventSlim l_Stop = new ManualResetEventSlim())
            using (PosixSignalRegistration l_Interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, p_Context => { p_Context.Cancel = true; l_Stop.Set(); }))
            using (PosixSignalRegistration l_Terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, p_Context => { p_Context.Cancel = true; l_Stop.Set(); }))
            {
                m_logger.InfoFormat("Starting {0} ({1}) {2}", s_DisplayName, s_ServiceName, s_Assembly.GetName().Version);
                try
                {
                    s_Logic.Start();
                }
                catch (Exception l_ex)
                {
                    m_logger.Fatal("Start failed: " + l_ex.Message);
                    Environment.ExitCode = 1;
                    return;
                }
                l_Stop.Wait();
                m_logger.InfoFormat("Stopping {0}", s_DisplayName);
                s_Logic.Stop();
                m_logger.InfoFormat("Stopped {0}", s_DisplayName);
            }
        }

        private static ILog CreateLogger()
        {
            PatternLayout l_Layout = new PatternLayout("%date %-5level %logger - %message%newline");
            l_Layout.ActivateOptions();
            ConsoleAppender l_Console = new ConsoleAppender { Layout = l_Layout };
            l_Console.ActivateOptions();
            FileAppender l_File = new FileAppender { Layout = l_Layout, File = new T().LogPath, AppendToFile = true };
            l_File.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetEntryAssembly()), l_Console, l_File);
            return LogManager.GetLogger(typeof(BaseProgram<>).FullName);
        }
    }
}
