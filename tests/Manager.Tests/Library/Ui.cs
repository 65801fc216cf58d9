/*
 * Test helpers that run every test body on one background STA thread, fed through a blocking
 * queue, and let that thread pump WinForms messages, watch for modal forms and reach non-public
 * members by reflection. Run hands a body to the thread and blocks the caller until it ends,
 * rethrowing any failure. PumpUntil and CloseNextModal depend on running on that thread, since a
 * WinForms timer ticks only while its own thread pumps messages. TestFolder gives each test a
 * fresh settings folder and Net2 store through process-wide environment variables, and TestTray
 * builds the tray form over those settings.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using B;
using Xunit;

// WinForms under Mono wants one UI thread: every test runs its body on the one thread below.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Manager.Tests.Library
{
    /// <summary>
    /// Runs test bodies on one long-lived STA thread and pumps its messages.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Bodies are taken in the order added, one at a time, so two bodies never overlap.
        /// </summary>
        private static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();

        static Ui()
        {
            // Background, so this endless loop does not keep the test process alive; nothing calls
            // CompleteAdding, so the loop never ends by itself.
            Thread thread = new Thread(() =>
            {
                foreach (Action action in s_work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true };
            // The apartment state has to be set before Start, or SetApartmentState throws.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The exception is caught inside the action so a failing body neither ends the
                // worker's loop nor leaves this caller waiting forever.
                s_work.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    done.Set();
                });
                // Must not be called from inside a body, since the worker would then wait for its
                // own queued action and never return.
                done.Wait();
            }
            if (failure != null)
            {
                // Putting failure.ToString() in the message keeps the worker-side stack trace
                // visible in the test report.
                throw new Exception(failure.ToString(), failure);
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds; false when it did not within the time.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                // DoEvents runs the pending timer ticks and form events, because the worker thread
                // has no message loop of its own.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Closes the next modal form that opens (a message box or a dialog) after letting the
        /// action look at it; returns a getter of the text the form showed.
        /// </summary>
        public static Func<string> CloseNextModal(Action<Form> inspect = null)
        {
            string seen = null;
            // A WinForms timer ticks on the thread that created it, so call this on the UI thread
            // before opening the modal form; the form's ShowDialog loop then drives the ticks.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        // Stopped first so a later tick cannot handle the same form again while
                        // inspect runs.
                        timer.Stop();
                        seen = TextOf(form);
                        inspect?.Invoke(form);
                        // inspect may already have closed the form or chosen a result; only when
                        // it did neither is Cancel set, which ends the form's ShowDialog.
                        if (form.Visible && form.DialogResult == DialogResult.None)
                        {
                            form.DialogResult = DialogResult.Cancel;
                        }
                        timer.Dispose();
                        return;
                    }
                }
            };
            timer.Start();
            // The getter returns null until a tick has found a modal form.
            return () => seen;
        }

        public static T Field<T>(object owner, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared on a base class.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                // DeclaredOnly limits each lookup to one class, so the most derived declaration of
                // the name is found first.
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    method.Invoke(owner, args);
                    return;
                }
            }
            throw new MissingMethodException(name);
        }

        private static string TextOf(Control control)
        {
            // Gathers the text of the control and of all its descendants, depth first, one per
            // line, so a message box's label text is included.
            string text = control.Text;
            foreach (Control child in control.Controls)
            {
                text += "\n" + TextOf(child);
            }
            return text;
        }
    }

    public static class TestTray
    {
        /// <summary>
        /// The tray form over the test settings, once its start-up is done.
        /// </summary>
        public static Mail.Views.MainForm<TestSettings, ConfigurableBase, Mail.Views.ProgressForm> Start(
            Mail.Views.MainForm<TestSettings, ConfigurableBase, Mail.Views.ProgressForm>.ConfigControllerFactory factory = null)
        {
            var tray = new Mail.Views.MainForm<TestSettings, ConfigurableBase, Mail.Views.ProgressForm>("Test manager", System.Drawing.SystemIcons.Application, factory);
            // Pumps messages until the form's stateTimer field is set, and fails the test if that
            // takes longer than the 10-second default.
            Assert.True(Ui.PumpUntil(() => Ui.Field<System.Windows.Forms.Timer>(tray, "stateTimer") != null));
            return tray;
        }
    }

    /// <summary>
    /// A settings store in a folder of its own, with a Net2 store beside it.
    /// </summary>
    public class TestSettings : SettingsStore
    {
        public override string SettingsFileName => "test-settings.json";

        public override string SettingsDisplayName => "Test manager";
    }

    /// <summary>
    /// Points the settings folder and the Net2 store at a new temporary folder for one test.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public TestFolder()
        {
            // A new GUID per test, so folders left over from earlier runs never collide.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mgrtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Net2Store = System.IO.Path.Combine(Path, "net2.json");
            File.WriteAllText(Net2Store, "{\"UserFields\":{\"Field10_50\":\"Marker\"},\"Departments\":{\"1\":\"Sales\"},\"Acus\":{\"7\":{\"Name\":\"Front door\"}},\"AccessLevels\":{\"2\":{\"Name\":\"Staff\"}}}");
            // These variables are process-wide. Clearing the service command and the web server
            // folder makes both count as not installed.
            Environment.SetEnvironmentVariable(SettingsStore.FolderVariable, Path);
            Environment.SetEnvironmentVariable(Net2Base.BookingServer.StoreVariable, Net2Store);
            Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, null);
            Environment.SetEnvironmentVariable(A.WebServerManager<TestSettings>.FolderVariable, null);
        }

        public string Path { get; }

        public string Net2Store { get; }

        public void Dispose()
        {
            // Stops any service program a test started, killing it after 5 seconds, and deletes
            // its pid file before the folder goes.
            A.WindowsServiceControl.a(5);
            try
            {
                // An IOException here is swallowed so cleanup never fails a test.
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
