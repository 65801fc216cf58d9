/*
 * Runs whole jobs of the booking service inside a Sandbox. Each test first sets box.Settings, feed
 * text in box.Feeds, Graph JSON files in box.GraphDir or stored users. It then calls box.Run with
 * a predicate naming the state to reach, and asserts on the users and mails left behind. Memo
 * builds an expected Field13_Memo line from DateRange text, so expected and stored times are
 * formatted alike. Areas reads a user's area ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Booking;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Service.Tests;

/// <summary>
/// Each job of the service as AccessSyncLogic runs it: feed or Graph folder -> Net2 store ->
/// mails.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The shape is item|start|end. A Room A booking on 1 Jan 2030 from 8:00 to 9:00 gives Room
    /// A|2030-01-01 08:00|2030-01-01 09:00, the format the memo test in RuleTests asserts.
    /// </summary>
    private static string Memo(string item, DateTime start, DateTime end) => item + "|" + new DateRange(start, end).StartText + "|" + new DateRange(start, end).EndText;

    /// <summary>
    /// Throws when the user has no Areas entry, since the indexer then yields null.
    /// </summary>
    private static int[] Areas(JObject user) => user["Areas"].ToObject<int[]>();

    [Theory]
    [InlineData(BookingSettings.OutputLevel2.Minimal)]
    [InlineData(BookingSettings.OutputLevel2.Normal)]
    [InlineData(BookingSettings.OutputLevel2.Diagnostic)]
    [InlineData(BookingSettings.OutputLevel2.Detailed)]
    public void FetchReadsTheBookingsOfEachBookingSystem(BookingSettings.OutputLevel2 system)
    {
        using Sandbox box = new Sandbox();
        // 9:00 tomorrow plus 45 minutes keeps the booking in the future and matches
        // BookingDurationMinutes. The Diagnostic case, whose event has no end, therefore expects
        // the same 9:00 to 9:45 range.
        DateTime start = DateTime.Today.AddDays(1).AddHours(9), end = start.AddMinutes(45);
        string item = "Room A";
        box.Settings.BookingSystem = system;
        box.Settings.BookingDurationMinutes = 45;
        switch (system)
        {
            case BookingSettings.OutputLevel2.Minimal:
                // Two resources and two attendees. The memo gets one line per resource, and the
                // second attendee is expected not to be stored.
                box.Feeds["feed.ics"] = Ics.Calendar(Ics.Event("1", start, end, "RESOURCES:Room A,Room B", "ATTENDEE;CN=Ann Lee:mailto:ann@x.com", "ATTENDEE;CN=Bob:mailto:bob@x.com"));
                break;
            case BookingSettings.OutputLevel2.Normal:
                box.Feeds["feed.ics"] = Ics.Calendar(Ics.Booking("1", "Room A", "Ann Lee", "ann@x.com", start, end));
                break;
            case BookingSettings.OutputLevel2.Diagnostic:
                // The end is null, so it comes from the 45-minute duration. The location carries
                // the item with a CN prefix, eight lines and comma-separated parts ending in the
                // mail.
                box.Feeds["feed.ics"] = Ics.Calendar(Ics.Event("1", start, null, @"LOCATION:CNRoom A\n2\n3\n4\n5\n6\n7\n8\,x\,ann@x.com"));
                break;
            case BookingSettings.OutputLevel2.Detailed:
                // Here the item is the mailbox address: the translation map links it to Room A and
                // the rule links it to ACU 101. Events come from a JSON file named after the
                // mailbox instead of a feed.
                item = "room-a@x.com";
                box.Settings.TranslationMap = new Dictionary<string, string> { [item] = "Room A" };
                box.Settings.BookingRules = new List<BookingRule> { Sandbox.Rule(item, 101) };
                File.WriteAllText(Path.Combine(box.GraphDir, item + ".json"), new JArray(new JObject
                {
                    ["iCalUid"] = "1",
                    ["start"] = new JObject { ["dateTime"] = start.ToUniversalTime(), ["timeZone"] = "UTC" },
                    ["end"] = new JObject { ["dateTime"] = end.ToUniversalTime(), ["timeZone"] = "UTC" },
                    ["organizer"] = JObject.Parse("{'emailAddress': {'address': 'ann@x.com', 'name': 'Ann Lee'}}"),
                    ["attendees"] = new JArray(),
                }).ToString());
                break;
        }
        // Runs until the booker has been stored.
        box.Run(() => box.User("ann@x.com") != null);

        JObject ann = box.User("ann@x.com");
        Assert.NotNull(ann);
        List<string> expected = new List<string> { Memo(item, start, end) };
        if (system == BookingSettings.OutputLevel2.Minimal)
        {
            expected.Add(Memo("Room B", start, end));
        }
        // Memo lines are split on '\n'; for Minimal a second line for Room B is expected.
        Assert.Equal(expected, ((string)ann["Field13_Memo"]).Split('\n'));
        // Only the Diagnostic location carries no name, and there the surname is expected to be
        // the mail address. The other systems keep the last word of the name.
        Assert.Equal(system == BookingSettings.OutputLevel2.Diagnostic ? "ann@x.com" : "Lee", (string)ann["Surname"]);
        Assert.Null(box.User("bob@x.com"));
    }

    [Fact]
    public void SyncAddsNewBookersUpdatesManagedUsersAndRemovesExpiredOnes()
    {
        using Sandbox box = new Sandbox();
        // The start is two days ahead at 00:10, so 30 grace minutes before it fall at 23:40 on the
        // day before.
        DateTime start = DateTime.Today.AddDays(2).AddMinutes(10), end = start.AddHours(1);
        box.Settings.GraceMinutesBefore = 30;   // minutes before a booking
        box.Settings.GraceMinutesAfter = 30;    // minutes after a booking
        box.Settings.RemoveAfterDays = 1;       // days after expiry before removal
        // User 50 is managed and expired long ago, 51 is managed and expires today, and 52 is
        // managed and holds later dates. User 53 lacks the Field10_50 value the others carry.
        box.AddUsers(
            new { UserId = 50, AccessLevelId = 1, DepartmentId = 2, Field9_50 = "old@x.com", Field10_50 = "b", Field13_Memo = "Room A|2000-01-01 10:00|2000-01-01 11:00", ActivationDate = new DateTime(2000, 1, 1), ExpiryDate = new DateTime(2000, 1, 1, 23, 59, 59) },
            new { UserId = 51, AccessLevelId = 1, DepartmentId = 1, Field9_50 = "keep@x.com", Field10_50 = "b", Field13_Memo = "Room A|2000-01-01 10:00|2000-01-01 11:00", ActivationDate = new DateTime(2000, 1, 1), ExpiryDate = DateTime.Today },
            new { UserId = 52, AccessLevelId = 1, DepartmentId = 2, Field9_50 = "ann@x.com", Field10_50 = "b", Field13_Memo = "", ActivationDate = DateTime.Today.AddDays(3), ExpiryDate = DateTime.Today.AddDays(3) },
            new { UserId = 53, AccessLevelId = 1, DepartmentId = 1, Field9_50 = "stranger@x.com" });
        box.Feeds["feed.ics"] = Ics.Calendar(
            Ics.Booking("1", "Room A", "Ann Lee", "ann@x.com", start, end),
            Ics.Booking("2", "Room B", "Nina New", "nina@x.com", start, end.AddDays(1)));
        // Runs until user 50 is gone, the new booker exists and user 51's memo is empty.
        box.Run(() => box.User("old@x.com") == null && box.User("nina@x.com") != null && (string)box.User("keep@x.com")["Field13_Memo"] == "");

        JObject nina = box.User("nina@x.com"), ann = box.User("ann@x.com"), keep = box.User("keep@x.com");
        // A new booker's two-word name is split into first name and surname. It gets Field10_50 b,
        // department 2 and access level 1.
        Assert.Equal(("Nina", "New", "b", 2, 1), ((string)nina["FirstName"], (string)nina["Surname"], (string)nina["Field10_50"], (int)nina["DepartmentId"], (int)nina["AccessLevelId"]));
        // Trace: today+2 at 00:10 minus 30 minutes is today+1 at 23:40. A new user is expected to
        // activate at midnight of that day, while user 52 below gets the exact 23:40.
        Assert.Equal(DateTime.Today.AddDays(1), (DateTime)nina["ActivationDate"]);
        // Expiry is the end of the day on which the booking ends, here one day after its start.
        Assert.Equal(DateRange.EndOfDay(end.AddDays(1)), (DateTime)nina["ExpiryDate"]);
        Assert.Equal(Memo("Room B", start, end.AddDays(1)), (string)nina["Field13_Memo"]);
        // PINs are four digits, and the two bookers are expected to get different ones.
        Assert.Matches("^[0-9]{4}$", (string)nina["PIN"]);
        Assert.Matches("^[0-9]{4}$", (string)ann["PIN"]);
        Assert.NotEqual((string)nina["PIN"], (string)ann["PIN"]);
        Assert.Equal(start.AddMinutes(-30), (DateTime)ann["ActivationDate"]);
        Assert.Equal(DateRange.EndOfDay(end), (DateTime)ann["ExpiryDate"]);
        Assert.Equal(Memo("Room A", start, end), (string)ann["Field13_Memo"]);
        // User 51 expires today, within the one day of RemoveAfterDays, so it stays with its memo
        // cleared and moves to department 2. User 53 keeps department 1.
        Assert.Equal(2, (int)keep["DepartmentId"]);
        Assert.Equal(1, (int)box.User("stranger@x.com")["DepartmentId"]);
    }

    [Fact]
    public void AccessUpdateGivesActiveBookersTheAreasOfTheirResourcesAndOthersTheFallbackLevel()
    {
        using Sandbox box = new Sandbox();
        // Both of the first booker's bookings straddle now, while the third booking starts
        // tomorrow. User 60 holds a memo from 2000 and level 100060.
        DateTime now = Ics.Minutes(0);
        box.AddUsers(new { UserId = 60, AccessLevelId = 100060, DepartmentId = 2, Field9_50 = "carl@x.com", Field10_50 = "b", Field13_Memo = "Room A|2000-01-01 10:00|2000-01-01 11:00", ActivationDate = DateTime.Today, ExpiryDate = DateTime.Today.AddDays(5), Areas = new[] { 10 } });
        box.Feeds["feed.ics"] = Ics.Calendar(
            Ics.Booking("1", "Room A", "Ann Lee", "ann@x.com", now.AddHours(-1), now.AddHours(1)),
            Ics.Booking("2", "Room B", "Ann Lee", "ann@x.com", now.AddHours(-1), now.AddHours(2)),
            Ics.Booking("3", "Room B", "Bob King", "bob@x.com", now.AddDays(1), now.AddDays(1).AddHours(1)));
        // Runs until the booker has areas and user 60 is back on level 1.
        box.Run(() => box.User("ann@x.com") is JObject ann && Areas(ann).Length > 0 && (int)box.User("carl@x.com")["AccessLevelId"] == 1);

        JObject annUser = box.User("ann@x.com");
        // The areas of both rooms held at once are merged into one list: 10, 20 and 30.
        Assert.Equal(new[] { 10, 20, 30 }, Areas(annUser));
        // An active booker gets a level of its own: 100000 plus the user id, just as 100060 was
        // for user 60.
        Assert.Equal(100000 + (int)annUser["UserId"], (int)annUser["AccessLevelId"]);
        // This booker is booked for tomorrow only, so it gets fallback level 1. User 60 drops to
        // the same level once its booking is past.
        Assert.Equal(1, (int)box.User("bob@x.com")["AccessLevelId"]);
        Assert.Equal(1, (int)box.User("carl@x.com")["AccessLevelId"]);
    }

    [Fact]
    public void StartFailsWhenARuleResourceHasNoAreaAndMailsTheOperator()
    {
        using Sandbox box = new Sandbox();
        // Room C with ACU 104 is the resource expected to lack areas. Mail settings are filled so
        // the failure can be sent.
        box.Settings.BookingRules = new List<BookingRule> { Sandbox.Rule("Room A", 101), Sandbox.Rule("Room C", 104) };
        box.Settings.UseMail = true;
        box.Settings.MailTo = "operator@x.com";
        box.Settings.MailFrom = "service@x.com";

        // The predicate is always true, so the only outcome under test is the exception thrown by
        // the run itself.
        Exception error = Assert.Throws<Exception>(() => box.Run(() => true));
        // The message and the mail text are pinned exactly; the mail names the failing resource,
        // Room C.
        Assert.Equal("Bn", error.Message);
        Mail mail = Assert.Single(box.Smtp.Mails);
        Assert.Contains("operator@x.com", mail.Header("To"));
        Assert.Equal("BX Room C", mail.Text("text/plain"));
    }

    [Fact]
    public void NotificationMailInPinModeCarriesNameDatesPinAndOnlyTheComingBookings()
    {
        using Sandbox box = new Sandbox();
        // The first booking ends at midnight today, before the second one starts.
        DateTime today = DateTime.Today, later = Ics.Minutes(180);
        box.Settings.NotificationsEnabled = true;
        box.Settings.NotificationSender = "Bookings <bookings@x.com>";
        box.Settings.NotificationSubject = "Your access";
        box.Feeds["feed.ics"] = Ics.Calendar(
            Ics.Booking("1", "Room A", "Ann Lee", "ann@x.com", today.AddHours(-1), today),
            Ics.Booking("2", "Room B", "Ann Lee", "ann@x.com", later, later.AddHours(1)));
        // Runs until a mail is sent.
        box.Run(() => box.Smtp.Mails.Count > 0);

        Mail mail = Assert.Single(box.Smtp.Mails);
        JObject ann = box.User("ann@x.com");
        Assert.Equal("\"Ann Lee\" <ann@x.com>", mail.Header("To"));
        Assert.Equal("Your access", mail.Header("Subject"));
        string text = mail.Text("text/plain"), html = mail.Text("text/html");
        Assert.Contains("Hello Ann Lee,", text);
        Assert.Contains("Your PIN: " + (string)ann["PIN"], text);
        // Dates use the current culture's short date pattern. The range starts a day before today
        // and ends a day after the coming booking's last day.
        Assert.Contains("from " + today.AddDays(-1).ToString("d") + " to " + DateRange.EndOfDay(later.AddHours(1)).AddDays(1).ToString("d"), text);
        Assert.Contains("XRoom Bx" + new DateRange(later, later).StartText + "Y", text);
        // The booking that ended at midnight is left out of both the text and the html part.
        Assert.DoesNotContain("Room A", text);
        Assert.Contains("<p>Your PIN: " + (string)ann["PIN"] + "</p>", html);
        Assert.Contains("<ul><li>Room Bx", html);
        // PIN mode attaches no image.
        Assert.Null(mail.Part("image/png"));
    }

    [Fact]
    public void NotificationMailInCardModeAttachesTheQrCodeOfACardFromTheRangeAndGoesToTheTestAddress()
    {
        using Sandbox box = new Sandbox();
        DateTime later = Ics.Minutes(120);
        box.Settings.NotificationsEnabled = true;
        // Table mode with a range of 5 to 6 leaves card 6 as the one the booker is expected to
        // get, 5 being taken as noted on CodeRangeBegin.
        box.Settings.BookerIdentifierMode = BookingSettings.TemplateKind2.Table;
        box.Settings.CodeRangeBegin = 5;     // lowest card number; 5 is the site manager's card
        box.Settings.CodeRangeEnd = 6;       // highest card number
        // Written first so the file exists. Replace then inserts a "bS" entry after every opening
        // brace, and with it the mail is expected at the test address rather than the booker's.
        box.Settings.WriteToRegistry();
        File.WriteAllText(box.Settings.SettingsPath, File.ReadAllText(box.Settings.SettingsPath).Replace("{", "{\"bS\": \"test@x.com\","));
        box.Feeds["feed.ics"] = Ics.Calendar(Ics.Booking("1", "Room A", "Ann Lee", "ann@x.com", later, later.AddHours(1)));
        box.Run(() => box.Smtp.Mails.Count > 0);

        Mail mail = Assert.Single(box.Smtp.Mails);
        JObject ann = box.User("ann@x.com");
        Assert.Equal(new[] { 6 }, ann["Cards"].ToObject<int[]>());
        // Card mode leaves the PIN field unset.
        Assert.Null((string)ann["PIN"]);
        Assert.Contains("<test@x.com>", mail.Header("To"));
        Assert.Contains("<p>Your PIN: z</p>", mail.Text("text/html"));
        // The image is checked only by its first four bytes, the start of the PNG file signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, mail.Part("image/png").Take(4));
    }
}
