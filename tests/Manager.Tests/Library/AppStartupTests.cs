/*
 * Checks the error handling and single-instance helpers that AppStartup gives an entry class,
 * reached through a nested subclass. One test raises a thread exception and an unhandled one and
 * expects each message in a modal; the other runs a process under the test's own module name and
 * expects the instance check to see it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Mail.Views;
using Xunit;

namespace Manager.Tests.Library
{
    public class AppStartupTests
    {
        /// <summary>
        /// An entry class, as a program derives one, reaching the start-up helpers.
        /// </summary>
        private class Startup : AppStartup
        {
            public static void Init(string name, string version) => InitializeErrorHandling(name, version);

            public static bool OnlyInstance() => IsOnlyInstance();

            public static void AlreadyRunning(string name) => ShowAlreadyRunning(name);

            public static void Unhook()
            {
                Application.ThreadException -= OnThreadException;
                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            }

            /// <summary>
            /// Calls the handler directly with a null sender and a non-terminating exception, as a
            /// real unhandled exception would end the process.
            /// </summary>
            public static void Unhandled(Exception ex) => OnUnhandledException(null, new UnhandledExceptionEventArgs(ex, false));
        }

        [Fact]
        public void ErrorHandlersShowTheErrorToTheUser()
        {
            Ui.Run(() =>
            {
                Startup.Init("Booking manager", "1.2");
                try
                {
                    Assert.Equal("Booking manager 1.2", A.ServiceInfo.GetFriendlyName());
                    Func<string> message = Ui.CloseNextModal();
                    // Application.OnThreadException raises the ThreadException event, so this
                    // reaches the handler Init hooked instead of the WinForms error dialog.
                    Application.OnThreadException(new InvalidOperationException("boom"));
                    Assert.Contains("boom", message());
                    message = Ui.CloseNextModal();
                    Startup.Unhandled(new InvalidOperationException("bang"));
                    Assert.Contains("bang", message());
                }
                finally
                {
                    // The events are process-wide, so the handlers are removed even when an
                    // assertion fails, keeping them out of later tests.
                    Startup.Unhook();
                }
            });
        }

        [Fact]
        public void SecondInstanceIsSeenAndTold()
        {
            string name = Process.GetCurrentProcess().MainModule.ModuleName;
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            // The copied sleep program runs under the test's module name, giving a second process
            // for the instance check to count.
            File.Copy("/bin/sleep", copy);
            using (Process other = Process.Start(copy, "30"))
            {
                try
                {
                    Thread.Sleep(200);
                    Assert.False(Startup.OnlyInstance());
                }
                finally
                {
                    other.Kill();
                    other.WaitForExit();
                }
            }
            Ui.Run(() =>
            {
                Func<string> message = Ui.CloseNextModal();
                Startup.AlreadyRunning("Booking manager");
                Assert.Contains("An instance of Booking manager is already running.", message());
                Ui.PumpUntil(() => false, 300);
            });
        }
    }
}
