/*
 * Drives the booking manager's dialog page by page through BookingDialog.Drive, which runs each
 * test's steps while the dialog is shown modally. Every test works over a BookingFolder whose
 * store holds fixed departments, access levels, user fields, ACUs and rooms. Pages and their
 * panels are reached through Page<T> and Panel<T>, and their private controls by field name, so
 * the tests set control values and press the dialog's buttons as a user would. After Save, a fresh
 * BookingSettings read shows what the pages stored. ChooseSystem is the shared step that picks the
 * booking system, which decides the pages that Next passes through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Booking;
using B;
using BookingForms;
using BookingOptions;
using Manager.Tests.Library;
using Net2BookingServerMgr.Controller;
using Net2MgrBase.Controller;
using Xunit;

namespace Manager.Tests.BookingManager
{
    public class BookingPagesTests
    {
        private static T Get<T>(object owner, string name) => Ui.Field<T>(owner, name);

        /// <summary>
        /// Turns list items into their ToString text so they can be compared with plain string
        /// arrays.
        /// </summary>
        private static List<string> Texts(IEnumerable<object> items) => items.Select(x => x.ToString()).ToList();

        /// <summary>
        /// Goes from the Net2 page to the booking system page and selects the system (combo index).
        /// </summary>
        private static void ChooseSystem(BookingDialog dialog, int index)
        {
            // Only the first page needs a Next press here. From any other page, the combo is set
            // through the system page object whether or not that page is shown.
            if (dialog.Current is Net2ConnectionCtrl<SettingsStore>)
            {
                dialog.Press("nextButton");
            }
            Get<ComboBox>(BookingDialog.Panel<BookingSystemPanel>(dialog.Page<BookingSystemSelectionCtrl>()), "systemComboBox").SelectedIndex = index;
        }

        [Fact]
        public void Net2PageFillsTheListsAndTheSystemChoiceLeadsToTheICalOrTheEntraPage()
        {
            using (new BookingFolder())
            {
                Ui.Run(() => BookingDialog.Drive(dialog =>
                {
                    Assert.IsType<Net2ConnectionCtrl<SettingsStore>>(dialog.Current);
                    // The generic settings and ACU lists are filled from the store while the
                    // dialog is still on the first page, in store order for departments and access
                    // levels.
                    BookingSettingsPanel generic = BookingDialog.Panel<BookingSettingsPanel>(dialog.Page<GenericSettingsCtrl>());
                    Assert.Equal(new[] { "Staff", "Bookers" }, Texts(Get<ComboBox>(generic, "departmentComboBox").Items.Cast<object>()));
                    Assert.Equal(new[] { "No access", "Lobby" }, Texts(Get<ComboBox>(generic, "fallbackAccessLevelComboBox").Items.Cast<object>()));
                    // Codes are kept in Field9_50 (CodeInField8 false) and the memo field cannot be tagged.
                    Assert.Equal(new[] { "Field8_50", "Field10_50", "Field11_50" },
                                 Get<ComboBox>(generic, "markerFieldComboBox").Items.Cast<A.MarkerFieldItem>().Select(x => x.GetName()));
                    AcuPanel picker = Get<AcuPanel>(dialog.Page<ResourceAcuRelationConfigCtrl>(), "m_acuPanel");
                    // Sorted by name rather than id: 101 Room A door and 102 Main door show as
                    // Main door, then Room A door.
                    Assert.Equal(new[] { "Main door", "Room A door" }, Texts(Get<CheckedListBox>(picker, "acuList").Items.Cast<object>()));

                    dialog.Press("nextButton");
                    BookingSystemSelectionCtrl system = dialog.Page<BookingSystemSelectionCtrl>();
                    Assert.Same(system, dialog.Current);
                    // No system is chosen yet, so the page starts invalid.
                    Assert.False(system.IsValid());
                    BookingSystemPanel panel = BookingDialog.Panel<BookingSystemPanel>(system);
                    TextBox description = Get<TextBox>(panel, "descriptionTextBox");
                    NumericUpDown duration = Get<NumericUpDown>(panel, "durationUpDown");
                    // Index 3 maps to OutputLevel2.Diagnostic and shows the duration field; index
                    // 1 hides it and shows another description.
                    ChooseSystem(dialog, 3);
                    Assert.Equal(BookingSettings.OutputLevel2.Diagnostic, system.BookingSystem);
                    Assert.True(duration.Visible);
                    string catermonkey = description.Text;
                    ChooseSystem(dialog, 1);
                    Assert.False(duration.Visible);
                    Assert.NotEqual(catermonkey, description.Text);
                    Assert.True(system.IsValid());
                    // Index 1 leads Next to the iCal page. After going back, index 4 leads to the
                    // EntraConfigCtrl page, and Next from there reaches the resource page.
                    dialog.Press("nextButton");
                    Assert.IsType<ICalConfigCtrl>(dialog.Current);
                    dialog.Press("backButton");
                    ChooseSystem(dialog, 4);
                    dialog.Press("nextButton");
                    Assert.IsType<EntraConfigCtrl>(dialog.Current);
                    dialog.Press("nextButton");
                    Assert.IsType<ResourceAcuRelationConfigCtrl>(dialog.Current);
                    dialog.Press("cancelButton");
                }));
            }
        }

        [Fact]
        public void ICalPageAddsEditsAndRemovesUrlsAndIsInvalidWithoutOne()
        {
            using (new BookingFolder())
            {
                Ui.Run(() =>
                {
                    BookingDialog.Drive(dialog =>
                    {
                        ChooseSystem(dialog, 2);
                        dialog.Press("nextButton");
                        ICalConfigCtrl page = dialog.Page<ICalConfigCtrl>();
                        ICalConfigPanel panel = BookingDialog.Panel<ICalConfigPanel>(page);
                        TextBox url = Get<TextBox>(panel, "urlTextBox");
                        ListBox list = Get<ListBox>(panel, "urlList");
                        Assert.False(page.IsValid());
                        url.Text = "http://127.0.0.1:1/a.ics";
                        Get<Button>(panel, "addButton").PerformClick();
                        url.Text = "http://127.0.0.1:1/b.ics";
                        Get<Button>(panel, "addButton").PerformClick();
                        Assert.True(page.IsValid());
                        // Removing index 0 takes out a, so b becomes index 0.
                        list.SelectedIndex = 0;
                        Get<Button>(panel, "removeButton").PerformClick();
                        list.SelectedIndex = 0;
                        // Double-clicking moves b into the text box for editing and out of the
                        // list, so the page turns invalid with no URL left.
                        Ui.Call(panel, "UrlListDoubleClick", list, EventArgs.Empty);
                        Assert.Equal("http://127.0.0.1:1/b.ics", url.Text);
                        Assert.False(page.IsValid());
                        url.Text = "http://127.0.0.1:1/c.ics";
                        Get<Button>(panel, "addButton").PerformClick();
                        Assert.True(page.IsChanged());
                        // Saving closes the dialog, so Drive returns and the stored settings can
                        // be read.
                        dialog.Press("saveButton");
                    });
                    // Only c is stored: b left the list when it was opened for editing and was
                    // never added again.
                    Assert.Equal(new[] { "http://127.0.0.1:1/c.ics" }, new BookingSettings().IcalUrls);
                });
            }
        }

        [Fact]
        public void EntraPageChecksTheCredentialsFetchesTheRoomsInTheBackgroundAndKeepsTheTickedOnes()
        {
            using (BookingFolder folder = new BookingFolder())
            {
                Ui.Run(() =>
                {
                    BookingDialog.Drive(dialog =>
                    {
                        ChooseSystem(dialog, 4);
                        dialog.Press("nextButton");
                        EntraConfigCtrl page = dialog.Page<EntraConfigCtrl>();
                        EntraConfigPanel panel = BookingDialog.Panel<EntraConfigPanel>(page);
                        Button fetch = Get<Button>(panel, "fetchButton");
                        CheckedListBox rooms = Get<CheckedListBox>(panel, "resourceList");
                        Get<TextBox>(panel, "domainTextBox").Text = "contoso.onmicrosoft.com";
                        Get<TextBox>(panel, "clientSecretTextBox").Text = "secret";
                        // Fetch stays disabled until the client id has the form of a GUID, even
                        // with the domain and secret filled in.
                        Get<TextBox>(panel, "clientIdTextBox").Text = "not-a-client-id";
                        Assert.False(fetch.Enabled);
                        Get<TextBox>(panel, "clientIdTextBox").Text = "0a1b2c3d-0000-1111-2222-333344445555";
                        Assert.True(fetch.Enabled);
                        fetch.PerformClick();
                        // The fetch runs in the background, so the test pumps until both rooms
                        // have arrived and the list is enabled again.
                        Assert.True(Ui.PumpUntil(() => rooms.Items.Count == 2 && rooms.Enabled));
                        // Stored as Room B then Room A, but shown sorted by display name.
                        Assert.Equal(new[] { "Room A", "Room B" }, Texts(rooms.Items.Cast<object>()));
                        Assert.False(page.IsValid());
                        // Index 1 is Room B after sorting; with a room ticked the page can become
                        // valid.
                        rooms.SetItemChecked(1, true);
                        Get<CheckBox>(panel, "includeAttendeesCheckBox").Checked = true;
                        Assert.True(page.IsValid());
                        dialog.Press("nextButton");
                        ResourceAcuRelationPanel resources = BookingDialog.Panel<ResourceAcuRelationPanel>(dialog.Page<ResourceAcuRelationConfigCtrl>());
                        // The ticked room becomes the single resource rule, with its mail address
                        // as RuleName and its display name as RuleValue.
                        BookingRule room = resources.GetResources().Single();
                        Assert.Equal("room-b@example.com", room.RuleName);
                        Assert.Equal("Room B", room.RuleValue);
                        dialog.Press("saveButton");
                    });
                    BookingSettings saved = new BookingSettings();
                    // System index 4 is stored as OutputLevel2.Detailed, and the translation map
                    // pairs the room's address with its name.
                    Assert.Equal(BookingSettings.OutputLevel2.Detailed, saved.BookingSystem);
                    Assert.Equal("0a1b2c3d-0000-1111-2222-333344445555", saved.EntraClientId);
                    Assert.Equal("secret", saved.EntraClientSecret);
                    Assert.True(saved.IncludeAllAttendees);
                    Assert.Equal(new Dictionary<string, string> { { "room-b@example.com", "Room B" } }, saved.TranslationMap);

                    // Opened again, the page shows the stored rooms ticked; a failed fetch says why and
                    // leaves no room ticked.
                    Environment.SetEnvironmentVariable(AzureADXS.Logic.AzureXS.FolderVariable, Path.Combine(folder.GraphFolder, "missing"));
                    string shown = null;
                    BookingDialog.Drive(dialog =>
                    {
                        EntraConfigCtrl page = dialog.Page<EntraConfigCtrl>();
                        EntraConfigPanel panel = BookingDialog.Panel<EntraConfigPanel>(page);
                        // The new dialog opens on the first page, yet the EntraConfigCtrl page is
                        // already valid from the stored settings and has the stored room selected.
                        Assert.True(page.IsValid());
                        Assert.Equal(new[] { "room-b@example.com" }, panel.GetSelectedResourceIds());
                        // Two Next presses reach that page because the stored system already
                        // routes there.
                        dialog.Press("nextButton");
                        dialog.Press("nextButton");
                        Assert.Same(page, dialog.Current);
                        // Arranged before the click, so the error box is captured and closed.
                        BookingDialog.OnNextModal(dialog.Form, box => shown = box.Text);
                        Get<Button>(panel, "fetchButton").PerformClick();
                        Assert.True(Ui.PumpUntil(() => shown != null));
                        // The failed fetch leaves no room ticked, so the page is invalid again.
                        Assert.False(page.IsValid());
                        dialog.Press("cancelButton");
                    });
                });
            }
        }

        [Fact]
        public void ResourcePageSetsTheAcusOfEachResourceWithThePicker()
        {
            using (new BookingFolder())
            {
                Ui.Run(() => BookingDialog.Drive(dialog =>
                {
                    ChooseSystem(dialog, 1);
                    dialog.Press("nextButton");
                    // With system index 1, two Next presses pass the iCal page and reach the
                    // resource page.
                    dialog.Press("nextButton");
                    ResourceAcuRelationConfigCtrl page = dialog.Page<ResourceAcuRelationConfigCtrl>();
                    Assert.Same(page, dialog.Current);
                    ResourceAcuRelationPanel panel = BookingDialog.Panel<ResourceAcuRelationPanel>(page);
                    AcuPanel picker = Get<AcuPanel>(page, "m_acuPanel");
                    CheckedListBox acus = Get<CheckedListBox>(picker, "acuList");
                    Assert.False(page.IsValid());
                    Get<Button>(panel, "addButton").PerformClick();
                    // The add button creates exactly one row, read through the panel's private
                    // rows list.
                    AcuSelectionPanel row = Get<List<AcuSelectionPanel>>(panel, "rows").Single();
                    Get<TextBox>(row, "nameTextBox").Text = "Room 1";
                    Assert.Equal("Room 1", row.GetResource().RuleName);
                    // A named resource without ACUs still keeps the page invalid.
                    Assert.False(page.IsValid());

                    Get<Button>(row, "acuButton").PerformClick();
                    Assert.True(picker.Visible);
                    // Index 1 is Room A door, id 101, in the name-sorted list; ticking alone
                    // changes nothing until OK.
                    acus.SetItemChecked(1, true);
                    Assert.False(page.IsValid());
                    Get<Button>(picker, "okButton").PerformClick();
                    Assert.False(picker.Visible);
                    Assert.Equal(new[] { 101 }, row.GetResource().AcuIds);
                    // The row shows the chosen ACU ids, here just 101.
                    Assert.Equal("101", Get<Label>(row, "acuLabel").Text);
                    Assert.True(page.IsValid());

                    Get<Button>(row, "acuButton").PerformClick();
                    // Reopening the picker shows the row's current ticks. Cancel drops the extra
                    // tick on Main door, leaving 101 alone.
                    Assert.True(acus.GetItemChecked(1));
                    acus.SetItemChecked(0, true);
                    Get<Button>(picker, "cancelButton").PerformClick();
                    Assert.Equal(new[] { 101 }, row.GetResource().AcuIds);
                    Assert.True(page.IsValid());

                    Get<Button>(row, "removeButton").PerformClick();
                    // Removing the only row empties the resources and makes the page invalid
                    // again.
                    Assert.Empty(panel.GetResources());
                    Assert.False(page.IsValid());
                    dialog.Press("cancelButton");
                }));
            }
        }

        [Fact]
        public void ACodeRangeOfUnder250CodesKeepsTheSyncPageAndTheSetupInvalid()
        {
            using (new BookingFolder())
            {
                Ui.Run(() =>
                {
                    BookingDialog.Drive(dialog =>
                    {
                        GenericSettingsCtrl page = dialog.Page<GenericSettingsCtrl>();
                        BookingSettingsPanel panel = BookingDialog.Panel<BookingSettingsPanel>(page);
                        // Choosing the code range mode enables its panel of bounds.
                        Get<RadioButton>(panel, "codeRangeRadioButton").Checked = true;
                        Assert.True(Get<Panel>(panel, "codeRangePanel").Enabled);
                        // The range counts both ends: 1000 to 1248 is 249 codes and invalid, while
                        // 1000 to 1249 is 250 codes and valid.
                        Get<NumericUpDown>(panel, "codeRangeBeginNumeric").Value = 1000;
                        Get<NumericUpDown>(panel, "codeRangeEndNumeric").Value = 1248;
                        Assert.False(page.IsValid());
                        Get<NumericUpDown>(panel, "codeRangeEndNumeric").Value = 1249;
                        Assert.True(page.IsValid());
                        // Saved with a 201-code range, so the page stays invalid but its values
                        // are still stored.
                        Get<NumericUpDown>(panel, "codeRangeEndNumeric").Value = 1200;
                        Get<ComboBox>(panel, "departmentComboBox").SelectedIndex = 1;
                        dialog.Press("saveButton");
                    });
                    BookingSettings saved = new BookingSettings();
                    // The code range mode is stored as TemplateKind2.Table and department index 1
                    // as id 2, and the setup is marked invalid.
                    Assert.Equal(BookingSettings.TemplateKind2.Table, saved.BookerIdentifierMode);
                    Assert.Equal(1000, saved.CodeRangeBegin);
                    Assert.Equal(1200, saved.CodeRangeEnd);
                    Assert.Equal(2, saved.DepartmentId);
                    Assert.False(saved.IsValidSetup());
                });
            }
        }

        [Fact]
        public void NotificationPageBrowsesTheTemplatesAndWarnsOfMailOffAndUntoldCodes()
        {
            using (BookingFolder folder = new BookingFolder())
            {
                // Any existing file serves as the template to pick, so the store's rooms file is
                // used.
                string template = Path.Combine(folder.GraphFolder, "rooms.json");
                Ui.Run(() => BookingDialog.Drive(dialog =>
                {
                    NotificationSettingsCtrl page = dialog.Page<NotificationSettingsCtrl>();
                    NotificationSettingsControl panel = BookingDialog.Panel<NotificationSettingsControl>(page);
                    // Presses Next until the notification page shows, at most seven times, so a
                    // page that blocks Next cannot make this loop forever.
                    for (int i = 0; i < 7 && dialog.Current != page; i++)
                    {
                        dialog.Press("nextButton");
                    }
                    // Mail is off and notifications are on: the mail warning shows and explains itself.
                    PictureBox mailWarning = Get<PictureBox>(panel, "mailWarningPictureBox");
                    PictureBox codesWarning = Get<PictureBox>(panel, "autoBookersWarningPictureBox");
                    Assert.True(mailWarning.Visible);
                    Assert.False(codesWarning.Visible);
                    // With mail off, notifications being on make the page invalid.
                    Assert.False(page.IsValid());
                    string explained = null;
                    BookingDialog.OnNextModal(dialog.Form, box => explained = box.Text);
                    // The private click handler is called directly; OnNextModal captures and
                    // closes the box it opens.
                    Ui.Call(panel, "MailWarning_Click", mailWarning, EventArgs.Empty);
                    Assert.NotNull(explained);

                    // Bookers get generated codes, so turning notifications off warns that nobody tells them.
                    Get<CheckBox>(panel, "enableNotificationsCheckBox").Checked = false;
                    Assert.False(mailWarning.Visible);
                    Assert.True(codesWarning.Visible);
                    // Valid again with notifications off, as long as the sender parses as an
                    // address, including the form with a name and angle brackets.
                    Assert.True(page.IsValid());
                    Get<TextBox>(panel, "senderTextBox").Text = "not an address";
                    Assert.False(page.IsValid());
                    Get<TextBox>(panel, "senderTextBox").Text = "Bookings <bookings@example.com>";
                    Assert.True(page.IsValid());

                    Get<CheckBox>(panel, "enableNotificationsCheckBox").Checked = true;
                    // An empty path opens the dialog as well.
                    panel.SetHtmlTemplatePath("");
                    // The file dialog is left to OnNextModal, which closes it with Cancel, so the
                    // path stays empty.
                    BookingDialog.OnNextModal(dialog.Form, fileDialog => { });
                    Ui.Call(panel, "BrowseHtmlTemplate_Click", null, EventArgs.Empty);
                    Assert.Equal("", panel.GetHtmlTemplatePath());
                    BookingDialog.OnNextModal(dialog.Form, fileDialog =>
                    {
                        List<ComboBox> boxes = new List<ComboBox>();
                        Collect(fileDialog, boxes);
                        // Inside the file dialog, the last control of exactly type ComboBox takes
                        // the path. The button whose text reads Open once its ampersand is
                        // stripped then confirms the choice.
                        boxes.Last(x => x.GetType() == typeof(ComboBox)).Text = template;
                        List<Button> buttons = new List<Button>();
                        Collect(fileDialog, buttons);
                        buttons.First(x => x.Text.Replace("&", "") == "Open").PerformClick();
                    });
                    Ui.Call(panel, "BrowseTextTemplate_Click", null, EventArgs.Empty);
                    // Confirming sets the text template path to the chosen file.
                    Assert.Equal(template, panel.GetTextTemplatePath());
                    dialog.Press("cancelButton");
                }));
            }
        }

        /// <summary>
        /// Walks the control tree depth first, adding each match before searching its children.
        /// </summary>
        private static void Collect<T>(Control control, List<T> found) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T match)
                {
                    found.Add(match);
                }
                Collect(child, found);
            }
        }
    }
}
