using log4net;

namespace A
{
    /// <summary>
    /// Receives the start-up progress, 0 to 100.
    /// </summary>
    public delegate void ProgressCallback(int percentage);

    /// <summary>
    /// The manager's start-up work, run on the start-up worker thread: it finds out whether the
    /// service program is installed and running, so the tray shows its state from the first tick.
    /// </summary>
    public class ServiceRunner
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ServiceRunner));
        private static readonly ServiceRunner s_runner = new ServiceRunner();

        public static ServiceRunner GetInstance()
        {
            return s_runner;
        }

        public void Run(ProgressCallback progress)
        {
            bool installed = WindowsServiceControl.A();
            progress(50);
            bool running = installed && WindowsServiceControl.a();
            progress(90);
            Log.InfoFormat("service installed: {0}, running: {1}", installed, running);
        }
    }
}
