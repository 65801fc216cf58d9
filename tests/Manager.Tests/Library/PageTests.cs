/*
 * Exercises each page of the configuration dialog on a shown, non-modal form: Net2 connection (0),
 * mail (1), licence (2), service (3) and log (4). Controls are looked up by name through Find and
 * a page's panel through Ui.Field; a test passes either the tray as licence and service controller
 * or null for none. The mail test button is checked against a small SMTP responder on a background
 * thread that records each command the client sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Mail.Views;
using Net2MgrBase.Controller;
using Xunit;

namespace Manager.Tests.Library
{
    public class PageTests
    {
        /// <summary>
        /// Searches the whole control tree; Single throws when the name is missing or found twice,
        /// and the cast throws on a control of another type.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        private static TestDialog Dialog(object tray)
        {
            TestDialog dialog = new TestDialog();
            // A null tray casts to null for both interfaces, so Dialog(null) builds a dialog
            // without licence or service control.
            dialog.SetControllers((I_LicenceControl)tray, (I_ServiceControl)tray);
            dialog.Init();
            // Show rather than ShowDialog, so the test keeps running and can click controls on the
            // open form.
            dialog.Form.Show();
            return dialog;
        }

        [Fact]
        public void Net2PageConnectsToTheNet2ServerAndReportsIt()
        {
            using (TestFolder folder = new TestFolder())
            {
                // The store's text is kept so it can be written back once the page is active, for
                // the click to find.
                string store = File.ReadAllText(folder.Net2Store);
                File.Delete(folder.Net2Store);
                Ui.Run(() =>
                {
                    TestDialog dialog = Dialog(null);
                    Assert.False(dialog.Pages[0].IsValid());
                    dialog.Pages[0].Activate();
                    File.WriteAllText(folder.Net2Store, store);
                    // Connecting after the store reappears turns the page valid and makes it
                    // report this as its latest call.
                    Find<Button>(dialog.Form, "net2Connect").PerformClick();
                    Assert.True(dialog.Pages[0].IsValid());
                    Assert.Equal("valid Net2ConnectionCtrl`1 True", dialog.Calls.Last());
                    Assert.Equal(folder.Net2Store, Find<TextBox>(dialog.Form, "net2Location").Text);
                });
            }
        }

        [Fact]
        public void MailPageKeepsTheMailerSettingsAndChecksThem()
        {
            using (new TestFolder())
            {
                TestSettings settings = new TestSettings
                {
                    UseMail = true, MailServer = "Bk", SmtpHost = "smtp.office365.com", SmtpPort = 587, SmtpUserName = "booker", SmtpPassword = "secret",
                    MailFrom = "rooms@example.com", MailTo = "desk@example.com", MailLevelFilter = 3, MailReportFilter = 1,
                };
                settings.WriteToRegistry();
                Ui.Run(() =>
                {
                    TestDialog dialog = Dialog(null);
                    var page = (MailSettingsCtrl<TestSettings>)dialog.Pages[1];
                    MailSettingsPanel panel = Ui.Field<MailSettingsPanel>(page, "m_panel");
                    Assert.Equal("smtp.office365.com", panel.GetSmtpHost());
                    Assert.Equal("booker", panel.GetUserName());
                    Assert.Equal(3, panel.GetLevelFilter());
                    Assert.True(page.IsMailEnabled());
                    Assert.False(page.IsChanged());
                    Assert.True(page.IsValid());

                    // A recipient of only whitespace makes the page invalid.
                    panel.SetMailTo(" ");
                    Assert.False(page.IsValid());
                    panel.SetMailTo("ops@example.com");
                    // Hiding both filters and showing one again brings back a live filter group.
                    panel.SetReportFiltersVisible(false);
                    panel.SetLevelFiltersVisible(false);
                    panel.SetLevelFiltersVisible(true);
                    Assert.False(Ui.Field<GroupBox>(panel, "filtersGroup").IsDisposed);
                    panel.SetLevelFilter(1);
                    page.WriteSettings();
                    Assert.Equal("ops@example.com", dialog.Settings.MailTo);
                    Assert.Equal(1, dialog.Settings.MailLevelFilter);
                    Assert.Equal("smtp.office365.com", dialog.Settings.SmtpHost);
                    // Values the page did not touch, the password among them, come through
                    // WriteSettings unchanged.
                    Assert.Equal("secret", dialog.Settings.SmtpPassword);
                });
            }
        }

        [Fact]
        public void MailPageTestButtonSendsARealMail()
        {
            using (new TestFolder())
            {
                TestSettings settings = new TestSettings { UseMail = true, SmtpHost = "localhost", SmtpPort = 25, MailFrom = "rooms@example.com", MailTo = "desk@example.com" };
                settings.WriteToRegistry();
                List<string> received = new List<string>();
                // Listens on loopback port 25, the port the settings name, so that port must be
                // free when the test runs.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 25);
                listener.Start();
                // A background thread, so a responder still waiting for a client cannot keep the
                // test process alive.
                Thread server = new Thread(() => Smtp(listener, received)) { IsBackground = true };
                server.Start();
                Ui.Run(() =>
                {
                    TestDialog dialog = Dialog(null);
                    MailSettingsPanel panel = Ui.Field<MailSettingsPanel>(dialog.Pages[1], "m_panel");
                    dialog.Pages[1].Activate();
                    Func<string> message = Ui.CloseNextModal();
                    // BQ is the panel's test button; the modal it raises is expected to name the
                    // recipient.
                    Find<Button>(panel, "BQ").PerformClick();
                    Assert.Contains("desk@example.com", message());
                });
                // Waits up to five seconds for the session to end before the recorded commands are
                // checked.
                server.Join(5000);
                listener.Stop();
                Assert.Contains("MAIL FROM:<rooms@example.com>", received);
                Assert.Contains("RCPT TO:<desk@example.com>", received);
            }
        }

        /// <summary>
        /// Answers one SMTP session and keeps the commands it got.
        /// </summary>
        private static void Smtp(TcpListener listener, List<string> received)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The list is shared with the test thread.
                    lock (received)
                    {
                        received.Add(line);
                    }
                    // Body lines up to the lone "." are read but not recorded; the 250 below then
                    // answers the end of the data, so EHLO, MAIL FROM, RCPT TO, DATA, QUIT get
                    // 250, 250, 250, 354 then 250, and 221.
                    if (line == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        while (reader.ReadLine() != ".")
                        {
                        }
                    }
                    writer.WriteLine(line == "QUIT" ? "221 bye" : "250 ok");
                    if (line == "QUIT")
                    {
                        return;
                    }
                }
            }
        }

        [Fact]
        public void LicencePageShowsTheMachineAndKeepsTheKeyButTheLicenceStaysRefused()
        {
            using (new TestFolder())
            {
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    TestDialog dialog = Dialog(tray);
                    I_Controller page = dialog.Pages[2];
                    Assert.Equal(tray.GetMachineIdentifier(), Find<TextBox>(dialog.Form, "machineIdentifier").Text);
                    Assert.Equal("Any", Find<Label>(dialog.Form, "licenceType").Text);
                    Find<TextBox>(dialog.Form, "licenceKey").Text = "KEY-1234";
                    Assert.True(page.IsChanged());
                    page.WriteSettings();
                    // The key is read back through the settings' Q; Activate then refreshes the
                    // state label, which still reports no licence.
                    Assert.Equal("KEY-1234", dialog.Settings.Q());
                    page.Activate();
                    Assert.StartsWith("Not licensed", Find<Label>(dialog.Form, "licenceState").Text);
                    // The tray refuses the licence too, so storing a key alone does not license
                    // it.
                    Assert.False(tray.IsLicensed(dialog.Settings.g()));
                    tray.Close();
                });
            }
        }

        [Fact]
        public void ServicePageShowsTheStateAndStopsButDoesNotStartWithoutALicence()
        {
            using (new TestFolder())
            {
                // Makes WindowsServiceControl report the service installed, with sleep 60 as a
                // process that lasts through the test.
                Environment.SetEnvironmentVariable(A.WindowsServiceControl.CommandVariable, "sleep 60");
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    TestDialog dialog = Dialog(tray);
                    I_Controller page = dialog.Pages[3];
                    page.Activate();
                    // Without a licence Start stays off, and Stop is off while nothing runs.
                    Assert.False(Find<Button>(dialog.Form, "serviceStart").Enabled);
                    Assert.False(Find<Button>(dialog.Form, "serviceStop").Enabled);
                    // The tray starts the service itself; Activate is called again so the page
                    // reads the new state.
                    tray.StartService();
                    page.Activate();
                    Assert.EndsWith("running", Find<Label>(dialog.Form, "serviceState").Text);
                    // Stop works without a licence, and afterwards Start is still off.
                    Find<Button>(dialog.Form, "serviceStop").PerformClick();
                    Assert.False(tray.IsServiceRunning());
                    Assert.EndsWith("stopped", Find<Label>(dialog.Form, "serviceState").Text);
                    Assert.False(Find<Button>(dialog.Form, "serviceStart").Enabled);
                    tray.Close();
                });
            }
        }

        [Fact]
        public void LogPageShowsTheServiceLogFilteredThroughTheFilterDialog()
        {
            using (new TestFolder())
            {
                // Two of the three lines contain "error" in different case, so the filter results
                // show how matching treats case.
                File.WriteAllLines(new TestSettings().LogPath, new[] { "INFO started", "ERROR Net2 down", "error again" });
                Ui.Run(() =>
                {
                    TestDialog dialog = Dialog(null);
                    dialog.Pages[4].Activate();
                    ListBox lines = Find<ListBox>(dialog.Form, "logLines");
                    Assert.Equal(3, lines.Items.Count);

                    Find<Button>(dialog.Form, "logFilter").PerformClick();
                    // The filter form is open right after the click returns, so it is shown
                    // without blocking.
                    FilterForm filter = Application.OpenForms.OfType<FilterForm>().Single();
                    Find<TextBox>(filter, "ae").Text = "error";
                    Find<Button>(filter, "ad").PerformClick();
                    // With "error" typed, ad applies the filter and both lines match regardless of
                    // case.
                    Assert.Equal(new object[] { "ERROR Net2 down", "error again" }, lines.Items.Cast<object>());
                    Find<CheckBox>(filter, "ac").Checked = true;
                    Find<Button>(filter, "ad").PerformClick();
                    // With ac checked only the lowercase line remains, so the match then respects
                    // case.
                    Assert.Equal(new object[] { "error again" }, lines.Items.Cast<object>());
                    // aF closes the filter form.
                    Find<Button>(filter, "aF").PerformClick();
                    Assert.Empty(Application.OpenForms.OfType<FilterForm>());
                });
            }
        }
    }
}
