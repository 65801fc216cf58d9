/*
 * Drives the tray manager form through its menu items and private click handlers inside Ui.Run,
 * each test within its own TestFolder. Private fields are fetched by name with Ui.Field. Modal
 * boxes are answered through Ui.CloseNextModal, set up before the click that opens them.
 * Ui.PumpUntil waits for state that changes on a timer, such as the polled service status. An
 * environment variable names the command run as the service, and the tray's own queries, menu
 * states and written files show the outcome.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using B;
using Mail.Views;
using Net2MgrBase.Controller;
using Xunit;

namespace Manager.Tests.Library
{
    public class TrayFormTests
    {
        /// <summary>
        /// Menu items are private fields of the tray, so they are read by field name rather than
        /// through the menu.
        /// </summary>
        private static ToolStripMenuItem Item(object tray, string name) => Ui.Field<ToolStripMenuItem>(tray, name);

        [Fact]
        public void StartUpShowsTheSplashWithItsProgressAndThenPollsTheState()
        {
            using (new TestFolder())
            {
                Ui.Run(() =>
                {
                    var tray = new MainForm<TestSettings, ConfigurableBase, ProgressForm>("Test manager", SystemIcons.Application, null);
                    ProgressForm splash = Ui.Field<ProgressForm>(tray, "progressForm");
                    Assert.True(splash.Visible);
                    ColorProgressBar bar = Ui.Field<ColorProgressBar>(splash, "progressBar");
                    // Waits for the start-up progress to reach 100 and then for the state timer
                    // field to be assigned, which is when polling has begun; by then the splash
                    // must be hidden.
                    Assert.True(Ui.PumpUntil(() => bar.Value == 100));
                    Assert.True(Ui.PumpUntil(() => Ui.Field<System.Windows.Forms.Timer>(tray, "stateTimer") != null));
                    Assert.False(splash.Visible);
                    tray.Close();

                    // A bar whose range starts above zero fills from its minimum: 75 of 50..100 is half.
                    using (ColorProgressBar half = new ColorProgressBar { Size = new Size(200, 16), Minimum = 50, Value = 75 })
                    using (Bitmap drawn = new Bitmap(200, 16))
                    {
                        // Half of a 200-pixel bar is filled, so the fill ends near x 100: x 150
                        // must show the unfilled grey 230,230,230 and x 50 must not.
                        half.DrawToBitmap(drawn, half.ClientRectangle);
                        Assert.Equal(Color.FromArgb(230, 230, 230).ToArgb(), drawn.GetPixel(150, 8).ToArgb());
                        Assert.NotEqual(Color.FromArgb(230, 230, 230).ToArgb(), drawn.GetPixel(50, 8).ToArgb());
                    }
                });
            }
        }

        [Fact]
        public void LanguageItemsSwitchTheCultureAndRelabelTheMenu()
        {
            using (new TestFolder())
            {
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    // The dialog saves a setup while the tray runs; the language choice keeps it.
                    TestSettings dialog = new TestSettings();
                    dialog.SetValidSetup(true);
                    dialog.WriteToRegistry();
                    Item(tray, "chineseMenuItem").PerformClick();
                    Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.Equal("zh-CN", new TestSettings().GetCulture());
                    Assert.True(new TestSettings().IsValidSetup());
                    // Expects the start item's label in English even under zh-CN.
                    Assert.Equal("Start service", Item(tray, "startMenuItem").Text);
                    tray.Close();

                    // Resetting the thread culture shows that the next tray restores zh-CN from
                    // the stored setting when it starts.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    tray = TestTray.Start();
                    Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
                    // The test expects the Windows choice to give en-US on the machine running it.
                    Item(tray, "windowsLanguageMenuItem").PerformClick();
                    Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
                    tray.Close();
                });
            }
        }

        [Fact]
        public void ConfigureOpensTheDialogAndAbortThere_ClosesTheManager()
        {
            using (new TestFolder())
            {
                Ui.Run(() =>
                {
                    TestDialog dialog = null;
                    // The factory hands the tray the dialog to open and keeps a reference to it
                    // for the checks afterwards.
                    var tray = TestTray.Start(() => dialog = new TestDialog());
                    // Arranged before the click because the dialog is modal. Answering Abort is
                    // what makes the tray close itself, and the returned function gives the text
                    // checked below.
                    Func<string> shown = Ui.CloseNextModal(form => form.DialogResult = DialogResult.Abort);
                    Item(tray, "configureMenuItem").PerformClick();
                    Assert.Contains("Test manager", shown());
                    // The dialog's licence control, read from its private base field by
                    // TestDialog, is the tray itself.
                    Assert.Same(tray, dialog.Licence);
                    Assert.True(tray.IsDisposed);
                });
            }
        }

        [Fact]
        public void StartAndStopActOnTheServiceAndTellWhenItIsAlreadySo()
        {
            using (TestFolder folder = new TestFolder())
            {
                // Set before the tray starts, so the service control runs this command as the
                // service process.
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    bool? notified = null;
                    // Keeps only the last running state reported, so the asserts after start and
                    // after stop each see that call's notification.
                    tray.AddStateChangedHandler((sender, running) => notified = running);
                    tray.StartService();
                    Assert.True(tray.IsServiceRunning());
                    Assert.True(notified);
                    string fits = null;
                    // Runs while the box is up. Sorted by Top, its parts must be a label above an
                    // OK button, all inside the client area, and the box must be at least 300 by
                    // 110. Otherwise the box's size is kept, so the failed assert shows it.
                    Func<string> message = Ui.CloseNextModal(box =>
                    {
                        // The box is as large as its text and its OK button need.
                        Control[] parts = box.Controls.Cast<Control>().OrderBy(part => part.Top).ToArray();
                        fits = box.Width >= 300 && box.Height >= 110 && parts[0] is Label && parts[1].Text == "OK" && parts[0].Bottom <= parts[1].Top
                            && parts.All(part => part.Right <= box.ClientSize.Width && part.Bottom <= box.ClientSize.Height) ? "fits" : box.Size.ToString();
                    });
                    // Called directly rather than through the menu item, which the poll below
                    // disables once the running state is seen; with the service already running it
                    // only reports.
                    Ui.Call(tray, "OnStartClick", tray, EventArgs.Empty);
                    Assert.Contains("is already running", message());
                    Assert.Equal("fits", fits);

                    // The menus follow the service only after the state timer polls, hence the
                    // wait of up to 3000 ms.
                    Assert.True(Ui.PumpUntil(() => Item(tray, "stopMenuItem").Enabled && !Item(tray, "startMenuItem").Enabled, 3000));
                    Assert.Same(Ui.Field<Icon>(tray, "runningIcon"), Ui.Field<NotifyIcon>(tray, "notifyIcon").Icon);
                    Item(tray, "stopMenuItem").PerformClick();
                    Assert.False(tray.IsServiceRunning());
                    Assert.False(notified);
                    // No action is given: the box is only closed, and its text is checked.
                    message = Ui.CloseNextModal();
                    Ui.Call(tray, "OnStopClick", tray, EventArgs.Empty);
                    Assert.Contains("is already stopped", message());
                    Assert.True(Ui.PumpUntil(() => !Item(tray, "stopMenuItem").Enabled, 3000));
                    tray.Close();
                });
            }
        }

        [Fact]
        public void StopLetsAServiceThatAnEarlierManagerStartedEndByItself()
        {
            using (TestFolder folder = new TestFolder())
            {
                string stopped = Path.Combine(folder.Path, "stopped");
                // The script loops until it gets TERM. Its trap writes the marker file and exits
                // 0, so the marker exists only if the script ended through its own handler.
                File.WriteAllText(Path.Combine(folder.Path, "service.sh"), "trap 'echo Stopped > stopped; exit 0' TERM\nwhile :; do sleep 0.1; done\n");
                // Started by another process, so not a child of this one.
                ProcessStartInfo earlier = new ProcessStartInfo("bash", "-c \"bash service.sh >/dev/null 2>&1 & echo $!\"")
                {
                    WorkingDirectory = folder.Path,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                int pid = int.Parse(Process.Start(earlier).StandardOutput.ReadLine());
                // The pid file holds the process id and its start time in ticks, separated by a
                // space; the tray must find the service running from this file alone.
                File.WriteAllText(Path.Combine(folder.Path, "Net2BookingServer.pid"), pid + " " + Process.GetProcessById(pid).StartTime.Ticks);
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    Assert.True(tray.IsServiceRunning());
                    tray.StopService();
                    Assert.False(tray.IsServiceRunning());
                    Assert.True(File.Exists(stopped));
                    tray.Close();
                });
            }
        }

        [Fact]
        public void StartWithTheAccessServerConfiguresAndRunsItsWebServerAndOpensTheFirewall()
        {
            using (TestFolder folder = new TestFolder())
            {
                string webServer = System.IO.Path.Combine(folder.Path, "webserver");
                System.IO.Directory.CreateDirectory(webServer);
                // Both variables are set before the tray starts: one gives the web server's
                // folder, the other the service command.
                Environment.SetEnvironmentVariable(A.WebServerManager<TestSettings>.FolderVariable, webServer);
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                TestSettings settings = new TestSettings();
                settings.SetWebHost("web.example.com");
                settings.SetWebPort(8443);
                settings.SetWebPassword("web-secret");
                // The service port equals the web port, and the firewall file is expected to list
                // 8443.
                settings.SetServicePort(8443);
                settings.SetValidSetup(true);
                settings.WriteToRegistry();
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    // Enabling the access server is what makes start and stop also drive the web
                    // server's state file.
                    tray.SetAccessServerUsed(true);
                    Assert.True(tray.IsWebServerInstalled());
                    tray.StartService();
                    Assert.True(tray.IsServiceRunning());
                    string state = System.IO.File.ReadAllText(System.IO.Path.Combine(webServer, "webserver.json"));
                    Assert.Contains("\"Running\": true", state);
                    Assert.Contains("web.example.com", state);
                    // The password set above must not appear in the state file.
                    Assert.DoesNotContain("web-secret", state);
                    Assert.Contains("\"LocalPorts\": \"8443\"", System.IO.File.ReadAllText(System.IO.Path.Combine(folder.Path, "firewall.json")));
                    tray.StopService();
                    // Each stop and start here rewrites Running, so the second start sets it back
                    // to true.
                    Assert.Contains("\"Running\": false", System.IO.File.ReadAllText(System.IO.Path.Combine(webServer, "webserver.json")));
                    tray.StartService();
                    Assert.Contains("\"Running\": true", System.IO.File.ReadAllText(System.IO.Path.Combine(webServer, "webserver.json")));
                    tray.StopService();
                    tray.Close();
                });
            }
        }

        [Fact]
        public void ExitClosesTheManager()
        {
            using (new TestFolder())
            {
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    bool removedFirst = false;
                    // When the tray icon is disposed, records whether the form was not yet
                    // disposing, so the icon must go before the form's own disposal begins.
                    Ui.Field<NotifyIcon>(tray, "notifyIcon").Disposed += (sender, e) => removedFirst = !tray.Disposing && !tray.IsDisposed;
                    Item(tray, "exitMenuItem").PerformClick();
                    Assert.True(removedFirst);
                    Assert.True(tray.IsDisposed);
                });
            }
        }

        [Fact]
        public void LicenceChecksRefuseAndStartIsNotOfferedWithoutALicence()
        {
            using (new TestFolder())
            {
                // No setting passes the checks: neither a stored type nor a trial date.
                System.IO.File.WriteAllText(new TestSettings().SettingsPath, "{\"ValidSetup\": \"True\", \"LicenceKey\": \"ABCD-EFGH-IJKL-MNOP\", "
                    + "\"LicenceType\": \"Evaluation\", \"TrialExpiry\": \"2099-01-01T00:00:00\"}");
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    Assert.False(((I_LicenceControl)tray).IsLicensed());
                    Assert.False(tray.IsTrialValid());
                    Assert.False(tray.IsEvaluationLicense());
                    Assert.NotEmpty(tray.GetMachineIdentifier());
                    // The condition is never true, so this is a fixed 1500 ms pump that lets the
                    // state timer update the menu.
                    Ui.PumpUntil(() => false, 1500);
                    // The service is found installed, yet start stays disabled because neither a
                    // licence nor a trial is valid.
                    Assert.True(tray.IsServiceInstalled());
                    Assert.False(Item(tray, "startMenuItem").Enabled);
                    tray.Close();
                });
            }
        }
    }
}
