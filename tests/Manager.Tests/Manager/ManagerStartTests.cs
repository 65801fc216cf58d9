/*
 * Starts the manager by calling the nonpublic static Main of a host type found by name, and checks
 * its tray icon, its menu and the order of configuration pages reached with Next. The checks run
 * from a System.Windows.Forms.Timer, whose ticks can only arrive while Main is pumping messages on
 * this thread. A second test fills each page of the booking dialog through BookingDialog and
 * presses Save. It then reads the result back with a fresh BookingSettings to check that the
 * service side sees the same values. Both tests run inside a BookingFolder scope that is disposed
 * when the test ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Booking;
using BookingOptions;
using Manager.Tests.Library;
using Net2BookingServerMgr.Controller;
using Net2MgrBase.Controller;
using Xunit;

namespace Manager.Tests.BookingManager
{
    public class ManagerStartTests
    {
        /// <summary>
        /// Passes the owner and the member name to Ui.Field, so the many lookups below stay on one
        /// short call.
        /// </summary>
        private static T Get<T>(object owner, string name) => Ui.Field<T>(owner, name);

        [Fact]
        public void StartShowsTheTrayMenuAndConfigureOpensTheBookingPagesUpToTheLicenceServiceAndLogPages()
        {
            using (new BookingFolder())
            {
                Ui.Run(() =>
                {
                    // GetType with a name string returns null when the assembly holds no such
                    // type, so a renamed host shows up as a NullReferenceException at the Main
                    // lookup.
                    Type host = typeof(MainBookingConfigFormCtrl).Assembly.GetType("BookingForms.BookingConfigHost");
                    Exception failure = null;
                    bool iconShown = false;
                    List<string> menu = null;
                    List<string> pages = new List<string>();
                    // The || short-circuits, so ++ticks only runs when a readiness check fails.
                    // After 100 such ticks of 100 ms, about ten seconds, the checks run
                    // regardless.
                    int ticks = 0;
                    // Fully qualified because System.Threading, which is also imported, has its
                    // own Timer type.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (sender, e) =>
                    {
                        // The tray is taken to be the first open form that implements
                        // I_ServiceControl.
                        Form tray = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x is I_ServiceControl);
                        // Ready once start-up is done and the state timer has set the tray icon.
                        if ((tray == null || Get<System.Windows.Forms.Timer>(tray, "stateTimer") == null || Get<NotifyIcon>(tray, "notifyIcon").Icon == null) && ++ticks < 100)
                        {
                            return;
                        }
                        // Disposing the timer on the first ready tick stops further ticks, so the
                        // menu check and the configure click happen once.
                        timer.Dispose();
                        try
                        {
                            NotifyIcon icon = Get<NotifyIcon>(tray, "notifyIcon");
                            iconShown = icon.Visible && icon.Icon != null;
                            // Collects the Name of every context menu item; the asserts below look
                            // for the designer names among them.
                            menu = icon.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(x => x.Name).ToList();
                            // Set up before the configure click below. Each loop step records the
                            // type name of the controller at m_current and presses nextButton. The
                            // loop ends once a press leaves m_current on the controller just
                            // recorded, or after 20 names. Trace: on the final page the name is
                            // added, Next does not move, the same name is found again and the loop
                            // stops, so that page is listed once.
                            Ui.CloseNextModal(form =>
                            {
                                object dialog = Get<object>(tray, "configFormController");
                                List<I_Controller> controllers = Get<List<I_Controller>>(dialog, "m_controllers");
                                do
                                {
                                    pages.Add(controllers[Get<int>(dialog, "m_current")].GetType().Name);
                                    ((Button)form.Controls["nextButton"]).PerformClick();
                                }
                                while (pages.Count < 20 && pages.Last() != controllers[Get<int>(dialog, "m_current")].GetType().Name);
                            });
                            Get<ToolStripMenuItem>(tray, "configureMenuItem").PerformClick();
                        }
                        catch (Exception ex)
                        {
                            // Kept rather than rethrown inside the tick, and asserted after Main
                            // has returned.
                            failure = ex;
                        }
                        finally
                        {
                            // Runs on success and on failure alike, so the tray is not left open
                            // after either outcome.
                            tray.Close();
                        }
                    };
                    // Started before Main, because the tick handler can only run once Main is
                    // pumping messages.
                    timer.Start();
                    try
                    {
                        // A null target and no arguments fit a static, parameterless Main.
                        // Exceptions from Main arrive wrapped in a TargetInvocationException.
                        host.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                    }
                    finally
                    {
                        // Main hooks the manager's error handlers; later tests run without them.
                        MethodInfo handler = typeof(Mail.Views.AppStartup).GetMethod("OnThreadException", BindingFlags.Static | BindingFlags.NonPublic);
                        // A delegate built from the same static method compares equal to the one
                        // Main subscribed, which is what lets -= remove it.
                        Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), handler);
                        handler = typeof(Mail.Views.AppStartup).GetMethod("OnUnhandledException", BindingFlags.Static | BindingFlags.NonPublic);
                        AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), handler);
                    }
                    // Checked first, so an exception from the tick is reported before asserts on
                    // the values that tick would have set.
                    Assert.Null(failure);
                    Assert.True(iconShown);
                    Assert.Contains("configureToolStripMenuItem", menu);
                    Assert.Contains("startToolStripMenuItem", menu);
                    // GetType().Name of a generic type ends in a backtick and its parameter count,
                    // so the two generic controllers appear with `1 whatever their type argument.
                    Assert.Equal(new[] { "Net2ConnectionCtrl`1", "BookingSystemSelectionCtrl", "ICalConfigCtrl", "ResourceAcuRelationConfigCtrl", "GenericSettingsCtrl",
                                         "MailSettingsCtrl`1", "NotificationSettingsCtrl", "LicenceCtrl", "ServiceCtrl", "LogCtrl" }, pages);
                });
            }
        }

        [Fact]
        public void ASetupSavedByTheManagerIsValidAndTheServiceReadsTheSameValues()
        {
            using (new BookingFolder())
            {
                Ui.Run(() =>
                {
                    // Drive is expected to return DialogResult.OK once saveButton is pressed at
                    // the end of the callback.
                    Assert.Equal(DialogResult.OK, BookingDialog.Drive(dialog =>
                    {
                        // The first press leaves the connection page unchanged. Each later Press
                        // moves on in the page order the first test asserts.
                        dialog.Press("nextButton");
                        // Index 3 of the system list is the one the asserts below expect to read
                        // back as OutputLevel2.Diagnostic.
                        Get<ComboBox>(BookingDialog.Panel<BookingForms.BookingSystemPanel>(dialog.Current), "systemComboBox").SelectedIndex = 3;
                        Get<NumericUpDown>(BookingDialog.Panel<BookingForms.BookingSystemPanel>(dialog.Current), "durationUpDown").Value = 90;
                        dialog.Press("nextButton");
                        ICalConfigPanel urls = BookingDialog.Panel<ICalConfigPanel>(dialog.Current);
                        Get<TextBox>(urls, "urlTextBox").Text = "http://127.0.0.1:1/feed.ics";
                        Get<Button>(urls, "addButton").PerformClick();
                        dialog.Press("nextButton");
                        // Here the controller itself is needed, since the ACU picker is its
                        // m_acuPanel field and not part of the panel.
                        ResourceAcuRelationConfigCtrl resources = dialog.Page<ResourceAcuRelationConfigCtrl>();
                        ResourceAcuRelationPanel rows = BookingDialog.Panel<ResourceAcuRelationPanel>(resources);
                        // One press adds exactly one row, which Single relies on; a second row
                        // would make it throw.
                        Get<Button>(rows, "addButton").PerformClick();
                        AcuSelectionPanel row = Get<List<AcuSelectionPanel>>(rows, "rows").Single();
                        Get<TextBox>(row, "nameTextBox").Text = "Room 1";
                        // Checks the first two picker entries, which the asserts expect back as
                        // ACU ids 101 and 102.
                        Get<Button>(row, "acuButton").PerformClick();
                        BookingForms.AcuPanel picker = Get<BookingForms.AcuPanel>(resources, "m_acuPanel");
                        Get<CheckedListBox>(picker, "acuList").SetItemChecked(0, true);
                        Get<CheckedListBox>(picker, "acuList").SetItemChecked(1, true);
                        Get<Button>(picker, "okButton").PerformClick();
                        dialog.Press("nextButton");
                        BookingSettingsPanel sync = BookingDialog.Panel<BookingSettingsPanel>(dialog.Current);
                        // These are list positions, not ids: department index 1 reads back as id
                        // 2, fallback index 1 as level 2 and marker index 2 as Field11_50.
                        Get<ComboBox>(sync, "departmentComboBox").SelectedIndex = 1;
                        Get<ComboBox>(sync, "fallbackAccessLevelComboBox").SelectedIndex = 1;
                        Get<ComboBox>(sync, "markerFieldComboBox").SelectedIndex = 2;
                        Get<NumericUpDown>(sync, "removeAfterNumeric").Value = 3;
                        Get<NumericUpDown>(sync, "graceBeforeNumeric").Value = 15;
                        Get<NumericUpDown>(sync, "graceAfterNumeric").Value = 30;
                        Get<NumericUpDown>(sync, "fetchIntervalNumeric").Value = 5;
                        // The first press leaves this settings page and the second passes the mail
                        // page unchanged, landing on the notification page.
                        dialog.Press("nextButton");
                        dialog.Press("nextButton");
                        NotificationSettingsControl notes = BookingDialog.Panel<NotificationSettingsControl>(dialog.Current);
                        Get<CheckBox>(notes, "enableNotificationsCheckBox").Checked = false;
                        Get<TextBox>(notes, "senderTextBox").Text = "Bookings <bookings@example.com>";
                        Get<TextBox>(notes, "subjectTextBox").Text = "Your booking";
                        dialog.Press("saveButton");
                    }));
                    // Built after the dialog has closed, so none of the dialog's objects take part
                    // in the values read here.
                    BookingSettings service = new BookingSettings();
                    Assert.True(service.IsValidSetup());
                    Assert.Equal(BookingSettings.OutputLevel2.Diagnostic, service.BookingSystem);
                    Assert.Equal(90, service.BookingDurationMinutes);
                    Assert.Equal(new[] { "http://127.0.0.1:1/feed.ics" }, service.IcalUrls);
                    BookingRule rule = service.BookingRules.Single();
                    Assert.Equal("Room 1", rule.RuleName);
                    Assert.Equal(new[] { 101, 102 }, rule.AcuIds);
                    // No page sets this value; Override is what the saved setup is expected to
                    // carry when no choice is made.
                    Assert.Equal(BookingSettings.TemplateKind2.Override, service.BookerIdentifierMode);
                    Assert.Equal(2, service.DepartmentId);
                    Assert.Equal(2, service.FallbackAccessLevel);
                    Assert.Equal("Field11_50", service.MarkerField);
                    Assert.Equal(3, service.RemoveAfterDays);
                    Assert.Equal(15, service.GraceMinutesBefore);
                    Assert.Equal(30, service.GraceMinutesAfter);
                    Assert.Equal(5, service.FetchIntervalMinutes);
                    Assert.False(service.NotificationsEnabled);
                    Assert.Equal("Bookings <bookings@example.com>", service.NotificationSender);
                    Assert.Equal("Your booking", service.NotificationSubject);

                    // Opened again and saved at once, the unused Entra page does not spoil the setup.
                    BookingDialog.Drive(dialog => dialog.Press("saveButton"));
                    Assert.True(new BookingSettings().IsValidSetup());
                });
            }
        }
    }
}
