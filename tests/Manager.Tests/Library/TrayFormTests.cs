using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using B;
using Licensing;
using Mail.Views;
using Net2MgrBase.Controller;
using Xunit;

namespace Manager.Tests.Library
{
    public class TrayFormTests
    {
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
                    Assert.True(Ui.PumpUntil(() => bar.Value == 100));
                    Assert.True(Ui.PumpUntil(() => Ui.Field<System.Windows.Forms.Timer>(tray, "stateTimer") != null));
                    Assert.False(splash.Visible);
                    tray.Close();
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
                    Item(tray, "chineseMenuItem").PerformClick();
                    Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.Equal("zh-CN", Ui.Field<TestSettings>(tray, "Settings").D());
                    Assert.Equal("Start service", Item(tray, "startMenuItem").Text);
                    Assert.Equal("Configure first", Item(tray, "configureMenuItem").Text);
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
                    var tray = TestTray.Start(() => dialog = new TestDialog());
                    Func<string> shown = Ui.CloseNextModal(form => form.DialogResult = DialogResult.Abort);
                    Item(tray, "configureMenuItem").PerformClick();
                    Assert.Contains("Test manager", shown());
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
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    bool? notified = null;
                    tray.AddStateChangedHandler((sender, running) => notified = running);
                    tray.StartService();
                    Assert.True(tray.IsServiceRunning());
                    Assert.True(notified);
                    Func<string> message = Ui.CloseNextModal();
                    Ui.Call(tray, "OnStartClick", tray, EventArgs.Empty);
                    Assert.Contains("is already running", message());

                    Assert.True(Ui.PumpUntil(() => Item(tray, "stopMenuItem").Enabled && !Item(tray, "startMenuItem").Enabled, 3000));
                    Assert.Same(Ui.Field<Icon>(tray, "runningIcon"), Ui.Field<NotifyIcon>(tray, "notifyIcon").Icon);
                    Item(tray, "stopMenuItem").PerformClick();
                    Assert.False(tray.IsServiceRunning());
                    Assert.False(notified);
                    message = Ui.CloseNextModal();
                    Ui.Call(tray, "OnStopClick", tray, EventArgs.Empty);
                    Assert.Contains("is already stopped", message());
                    Assert.True(Ui.PumpUntil(() => !Item(tray, "stopMenuItem").Enabled, 3000));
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
                Environment.SetEnvironmentVariable(A.WebServerManager<TestSettings>.FolderVariable, webServer);
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                TestSettings settings = new TestSettings();
                settings.D("web.example.com");
                settings.D(8443);
                settings.a("web-secret");
                settings.E(8443);
                settings.SetValidSetup(true);
                settings.WriteToRegistry();
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    tray.SetAccessServerUsed(true);
                    Assert.True(tray.IsWebServerInstalled());
                    tray.StartService();
                    Assert.True(tray.IsServiceRunning());
                    string state = System.IO.File.ReadAllText(System.IO.Path.Combine(webServer, "webserver.json"));
                    Assert.Contains("\"Running\": true", state);
                    Assert.Contains("web.example.com", state);
                    Assert.DoesNotContain("web-secret", state);
                    Assert.Contains("\"LocalPorts\": \"8443\"", System.IO.File.ReadAllText(System.IO.Path.Combine(folder.Path, "firewall.json")));
                    tray.StopService();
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
                    Item(tray, "exitMenuItem").PerformClick();
                    Assert.True(tray.IsDisposed);
                });
            }
        }

        [Fact]
        public void LicenceChecksRefuseAndStartIsNotOfferedWithoutALicence()
        {
            using (new TestFolder())
            {
                TestSettings settings = new TestSettings();
                settings.SetLicenceKey("ABCD-EFGH-IJKL-MNOP");
                settings.SetValidSetup(true);
                settings.WriteToRegistry();
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    foreach (LicenceType type in Enum.GetValues(typeof(LicenceType)))
                    {
                        Assert.False(tray.IsLicensed(type));
                    }
                    Assert.False(((I_LicenceControl)tray).IsLicensed());
                    Assert.False(tray.IsTrialValid());
                    Assert.False(tray.IsEvaluationLicense());
                    Assert.NotEmpty(tray.GetMachineIdentifier());
                    Ui.PumpUntil(() => false, 1500);
                    Assert.True(tray.IsServiceInstalled());
                    Assert.False(Item(tray, "startMenuItem").Enabled);
                    tray.Close();
                });
            }
        }
    }
}
