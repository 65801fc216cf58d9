/*
 * Tests single rules of the booking service. Each event source turns feed or Graph data into a
 * BookingIndex, and AccessScheduleParser writes and reads the memo text. The tests also cover
 * grace margins on access, card numbers from UserService, and which stored users LoadBookingUsers
 * leaves out. Fetch serves one feed through the Sandbox and hands its URL to a source factory.
 * Bookings flattens an index into sorted strings, so a whole result compares with one
 * Assert.Equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Booking;
using Net2Base;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Service.Tests;

/// <summary>
/// The rules the jobs rest on: which events become bookings, how feeds are read, the memo
/// format, the grace margins, the card range and the users the sync cannot match.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Each booking of the index as "uid item booker".
    /// </summary>
    private static string[] Bookings(BookingIndex index) =>
        index.AllEntries().Select(x => x.EntryName + " " + x.ItemName + " " + x.Resource.Email).OrderBy(x => x).ToArray();

    /// <summary>
    /// The feed is always stored as feed.ics, so each call replaces the previous one, and the
    /// factory gets a list holding only its URL.
    /// </summary>
    private static BookingIndex Fetch(Sandbox box, Func<List<string>, IProvider> source, string feed)
    {
        box.Feeds["feed.ics"] = feed;
        return source(new List<string> { box.Feeds.Url("feed.ics") }).Provide();
    }

    [Fact]
    public void LocationFeedSkipsEventsWithoutLocationOrMailOrganizerAndThoseEndedBeforeToday()
    {
        using Sandbox box = new Sandbox();
        // The endsToday booking runs from 00:01 to 00:02 today, and the yesterday one ends at
        // 23:00 yesterday. This puts the cut-off at the start of today rather than at now.
        DateTime soon = Ics.Minutes(60), today = DateTime.Today;
        BookingIndex index = Fetch(box, x => new LocationEventSource(x), Ics.Calendar(
            Ics.Booking("ok", "Room A", "Ann Lee", "ann@x.com", soon, soon.AddHours(1)),
            Ics.Booking("endsToday", "Room B", "Ann Lee", "ann@x.com", today.AddMinutes(1), today.AddMinutes(2)),
            Ics.Booking("yesterday", "Room A", "Ann Lee", "ann@x.com", today.AddHours(-2), today.AddHours(-1)),
            Ics.Event("noLocation", soon, soon.AddHours(1), "ORGANIZER;CN=Ann Lee:mailto:ann@x.com"),
            Ics.Event("noOrganizer", soon, soon.AddHours(1), "LOCATION:Room A"),
            Ics.Event("noMail", soon, soon.AddHours(1), "LOCATION:Room A", "ORGANIZER;CN=Ann Lee:urn:ann")));

        // Kept are events with a location and a mailto organizer that end today or later. Dropped
        // are the ones with no location, no organizer, a urn organizer or a past end.
        Assert.Equal(new[] { "endsToday Room B ann@x.com", "ok Room A ann@x.com" }, Bookings(index));
        // The CN name is split into first name and surname.
        Assert.Equal(("Ann", "Lee"), (index.ResourceByKey("ann@x.com").FirstName, index.ResourceByKey("ann@x.com").Surname));
    }

    [Fact]
    public void ResourceFeedBooksEveryResourceForTheFirstAttendeeAndSkipsEventsWithoutEither()
    {
        using Sandbox box = new Sandbox();
        DateTime soon = Ics.Minutes(60);
        // RESOURCES lists two rooms, and both become bookings of the first attendee; the second
        // attendee is not booked.
        BookingIndex index = Fetch(box, x => new ResourceEventSource(x), Ics.Calendar(
            Ics.Event("ok", soon, soon.AddHours(1), "RESOURCES:Room A,Room B", "ATTENDEE;CN=Ann:mailto:ann@x.com", "ATTENDEE:mailto:bob@x.com"),
            Ics.Event("noResource", soon, soon.AddHours(1), "ATTENDEE:mailto:bob@x.com"),
            Ics.Event("noAttendee", soon, soon.AddHours(1), "RESOURCES:Room A")));

        Assert.Equal(new[] { "ok Room A ann@x.com", "ok Room B ann@x.com" }, Bookings(index));
        // A one-word CN ends up as the surname, with no first name.
        Assert.Equal((null, "Ann"), (index.ResourceByKey("ann@x.com").FirstName, index.ResourceByKey("ann@x.com").Surname));
    }

    [Fact]
    public void LocationFieldFeedNeedsThreePartsAMailEightLinesAndThePrefixAndFillsAMissingEnd()
    {
        using Sandbox box = new Sandbox();
        DateTime soon = Ics.Minutes(60);
        string Location(string first, string mail) => @"LOCATION:" + first + @"\n2\n3\n4\n5\n6\n7\n8\,x\," + mail;
        BookingIndex index = Fetch(box, x => new LocationFieldSource(x, 45), Ics.Calendar(
            Ics.Event("ok", soon, null, Location("CNRoom A", "ann@x.com")),
            Ics.Event("twoParts", soon, null, @"LOCATION:CNRoom A\,ann@x.com"),
            Ics.Event("badMail", soon, null, Location("CNRoom A", "ann")),
            Ics.Event("sevenLines", soon, null, Location("CNRoom A", "ann@x.com").Replace(@"\n8", "")),
            Ics.Event("noPrefix", soon, null, Location("Room A", "ann@x.com")),
            Ics.Event("endsAtStart", soon, soon, Location("CNRoom B", "ann@x.com"))));

        Assert.Equal(new[] { "ok Room A ann@x.com" }, Bookings(index));
        // With no end given, the end is the start plus the 45 minutes passed to the source.
        Assert.Equal(soon.AddMinutes(45), index.AllEntries()[0].ItemRange.EndTime);
    }

    [Fact]
    public void GraphSourceBooksTheOrganizerOrEveryAttendeeButNeverARoom()
    {
        using Sandbox box = new Sandbox();
        // Converted to UTC because the JSON states timeZone UTC.
        DateTime soon = Ics.Minutes(60).ToUniversalTime();
        JObject Event(string uid, bool withTimes) => JObject.FromObject(new
        {
            iCalUid = uid,
            start = withTimes ? new { dateTime = soon, timeZone = "UTC" } : null,
            end = new { dateTime = soon.AddHours(1), timeZone = "UTC" },
            organizer = new { emailAddress = new { address = "ann@x.com", name = "Ann Lee" } },
            attendees = new object[]
            {
                new { type = "required", emailAddress = new { address = "bob@x.com", name = "Bob" } },
                new { type = "required", emailAddress = new { address = "room@x.com", name = "Room" } },
                new { type = "resource", emailAddress = new { address = "hall@x.com", name = "Hall" } },
            },
        });
        // The file is named after the mailbox the source is asked for. noStart has a null start
        // and is expected to be dropped.
        File.WriteAllText(Path.Combine(box.GraphDir, "room@x.com.json"), new JArray(Event("ok", true), Event("noStart", false)).ToString());

        // With false the organizer is booked. With true the attendees are booked, minus the
        // mailbox itself and the one typed resource, which leaves one of the three.
        Assert.Equal(new[] { "ok room@x.com ann@x.com" }, Bookings(new AzureCalendarSource(new List<string> { "room@x.com" }, false, "d", "c", "s", 1).Provide()));
        Assert.Equal(new[] { "ok room@x.com bob@x.com" }, Bookings(new AzureCalendarSource(new List<string> { "room@x.com" }, true, "d", "c", "s", 1).Provide()));
    }

    [Fact]
    public void FeedsFillOneIndexInLocalTimeAndAFailingFeedIsNamed()
    {
        using Sandbox box = new Sandbox();
        // Tomorrow at 9:00 local time. The second feed replaces its UTC DTSTART and DTEND lines by
        // TZID=Asia/Tokyo lines with the same clock time.
        DateTime tokyo = DateTime.Today.AddDays(1).AddHours(9);
        box.Feeds["utc.ics"] = Ics.Calendar(Ics.Booking("utc", "Room A", "Ann Lee", "ann@x.com", tokyo, tokyo.AddHours(1)));
        box.Feeds["tokyo.ics"] = Ics.Calendar(Ics.Event("tokyo", tokyo, tokyo.AddHours(1), "LOCATION:Room B", "ORGANIZER:mailto:bob@x.com")
            .Replace("DTSTART:" + Ics.Utc(tokyo), "DTSTART;TZID=Asia/Tokyo:" + tokyo.ToString("yyyyMMdd'T'HHmmss"))
            .Replace("DTEND:" + Ics.Utc(tokyo.AddHours(1)), "DTEND;TZID=Asia/Tokyo:" + tokyo.AddHours(1).ToString("yyyyMMdd'T'HHmmss")));
        // Two feeds given to one source fill a single index.
        BookingIndex index = new LocationEventSource(new List<string> { box.Feeds.Url("utc.ics"), box.Feeds.Url("tokyo.ics") }).Provide();

        Assert.Equal(new[] { "tokyo Room B bob@x.com", "utc Room A ann@x.com" }, Bookings(index));
        // The UTC event reads back at the local time it was built from.
        Assert.Equal(tokyo, index.KeyRange("ann@x.com").StartTime);
        // The Tokyo event is expected at 9:00 Tokyo time converted to the machine's local zone.
        Assert.Equal(TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(tokyo, DateTimeKind.Unspecified), TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo"), TimeZoneInfo.Local), index.KeyRange("bob@x.com").StartTime);
        Exception error = Assert.Throws<Exception>(() => new LocationEventSource(new List<string> { box.Feeds.Url("utc.ics"), box.Feeds.Url("missing.ics") }).Provide());
        // A failing feed is named in the message after "by" and before a space, even though the
        // other feed loads.
        Assert.StartsWith("by " + box.Feeds.Url("missing.ics") + " ", error.Message);
    }

    [Fact]
    public void MemoFormatReadsBackWhatItWritesAndDropsBrokenEntries()
    {
        BookingIndex index = new BookingIndex();
        BookingResource ann = new BookingResource { Email = "ann@x.com" };
        // Entries are added out of order, and the memo is expected in start order.
        index.AddEntry("2", ann, "Room B", new DateRange(new DateTime(2030, 1, 2, 8, 0, 0), new DateTime(2030, 1, 2, 9, 30, 0)), null);
        index.AddEntry("1", ann, "Room A", new DateRange(new DateTime(2030, 1, 1, 8, 0, 0), new DateTime(2030, 1, 1, 9, 0, 0)), null);
        AccessScheduleParser parser = new AccessScheduleParser(index);
        string memo = parser.FormatSchedule("ann@x.com");

        // Entries are joined by \n, with times written as yyyy-MM-dd HH:mm.
        Assert.Equal("Room A|2030-01-01 08:00|2030-01-01 09:00\nRoom B|2030-01-02 08:00|2030-01-02 09:30", memo);
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fi-FI");   // '.' between hours and minutes
        try
        {
            // The same text under fi-FI shows that the times do not follow the current culture.
            Assert.Equal(memo, parser.FormatSchedule("ann@x.com"));
        }
        finally
        {
            // Restored in finally, so a failure here does not leave later tests running under
            // fi-FI.
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(new[] { "Room A", "Room B" }, AccessScheduleParser.ParseSchedules(memo).Select(x => x.ItemName));
        Assert.Equal(new DateTime(2030, 1, 2, 9, 30, 0), AccessScheduleParser.ParseSchedules(memo)[1].ItemRange.EndTime);
        // false means the memo matches: swapped lines still match, while a missing or an extra
        // line gives true.
        Assert.False(parser.CompareSchedules("ann@x.com", memo.Split('\n')[1] + "\n" + memo.Split('\n')[0]));
        Assert.True(parser.CompareSchedules("ann@x.com", memo.Split('\n')[0]));
        Assert.True(parser.CompareSchedules("ann@x.com", memo + "\nRoom C|2030-01-01 08:00|2030-01-01 09:00"));
        // Each line is broken in one way: end before start, empty item, dates without a time, or
        // too few parts. All are dropped.
        Assert.Empty(AccessScheduleParser.ParseSchedules("Room A|2030-01-01 09:00|2030-01-01 08:00\n|2030-01-01 08:00|2030-01-01 09:00\nRoom A|2030-01-01|2030-01-02\nRoom A|x"));
    }

    [Fact]
    public void GraceMarginsWidenTheActiveBookingsEvenWhenTheFetchFails()
    {
        using Sandbox box = new Sandbox();
        box.Settings.GraceMinutesBefore = 15;   // minutes before a booking
        box.Settings.GraceMinutesAfter = 15;    // minutes after a booking
        // Each user holds one Room A booking between the given minutes, a level of its own and
        // area 99.
        object User(int id, int from, int to) => new
        {
            UserId = id, AccessLevelId = 100000 + id, DepartmentId = 2, Field9_50 = id + "@x.com", Field10_50 = "b",
            Field13_Memo = Memo(Ics.Minutes(from), Ics.Minutes(to)), ActivationDate = DateTime.Today, ExpiryDate = DateTime.Today.AddDays(2), Areas = new[] { 99 },
        };
        // With 15 grace minutes, 71 starting in 10 and 72 ended 10 ago fall inside the margin. 73
        // starting in 20 and 74 ended 20 ago fall outside it.
        box.AddUsers(User(71, 10, 60), User(72, -60, -10), User(73, 20, 60), User(74, -60, -20));
        // Runs until three users are on level 1.
        box.Run(() => box.Users.Cast<JObject>().Count(x => (int)x["AccessLevelId"] == 1) == 3);

        // Users inside the margin get area 10 in place of the 99 they held.
        Assert.Equal(new[] { 10 }, box.User("71@x.com")["Areas"].ToObject<int[]>());
        Assert.Equal(new[] { 10 }, box.User("72@x.com")["Areas"].ToObject<int[]>());
        Assert.Equal(1, (int)box.User("73@x.com")["AccessLevelId"]);
        Assert.Equal(1, (int)box.User("74@x.com")["AccessLevelId"]);
    }

    private static string Memo(DateTime start, DateTime end) => "Room A|" + new DateRange(start, end).StartText + "|" + new DateRange(start, end).EndText;

    [Fact]
    public void CardNumbersComeFromTheWholeRangeAndSkipCardsInUse()
    {
        using Sandbox box = new Sandbox();
        // User 80 holds cards 6 and 7.
        box.AddUsers(new { UserId = 80, Cards = new[] { 6, 7 } });
        UserService service = new UserService(new BookingServer());

        // Of 5 to 8, with 6 and 7 in use, 8 is the only number expected back.
        Assert.Equal(8, service.GenerateRandomNumber(5, 8));
        // GetCardNr is expected to give 6 for user 80, so the sum is 7.
        Assert.Equal(7, service.GetCardNr(80) + 1);
        // In 5 to 7 no free number is expected, and the call throws with the message M.
        Assert.Equal("M", Assert.Throws<Exception>(() => service.GenerateRandomNumber(5, 7)).Message);
    }

    [Fact]
    public void UsersWithoutACodeOrWithAnotherUsersCodeAreReportedNotSynced()
    {
        using Sandbox box = new Sandbox();
        // Users 90 and 91 share a mail and 92 has none. Only 93 lacks Field10_50.
        box.AddUsers(
            new { UserId = 90, FirstName = "Ann", Surname = "Lee", Field9_50 = "ann@x.com", Field10_50 = "b" },
            new { UserId = 91, FirstName = "Ann", Surname = "Twin", Field9_50 = "ann@x.com", Field10_50 = "b" },
            new { UserId = 92, FirstName = "No", Surname = "Code", Field10_50 = "b" },
            new { UserId = 93, FirstName = "Not", Surname = "Managed", Field9_50 = "bob@x.com" });
        UserImportSet users = new UserService(new BookingServer()).LoadBookingUsers("Field10_50");

        // Only user 90 is loaded; of the two that share a mail, the first is kept.
        Assert.Equal(90, Assert.Single(users.GetUsers).Value.UserId);
        // Users 91 and 92 are listed as pending with the codes shown, and 93 is not listed at all.
        Assert.Equal(new[] { "L Ann Twin ann@x.com Ann Lee", "k No Code" }, users.GetPendingIds);
    }
}
