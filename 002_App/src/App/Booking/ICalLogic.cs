/*
 * Provides IProvider booking sources that turn calendar events into BookingIndex entries.
 * IcsCalendarSourceBase downloads each configured iCalendar URL over HTTP, parses it with Ical.Net
 * and passes every event to a subclass's ProcessEvent, which returns how many entries it added.
 * The three subclasses differ in where they read the booker and the resource: organizer and
 * Location, first attendee and RESOURCES, or a comma-separated Location field. AzureCalendarSource
 * does the same for mailboxes read through AzureXS. Every source skips events that both start and
 * end before today, and a failure anywhere makes Provide throw with the URL or mailbox being read.
 */
namespace App.Booking
{
    using AzureADXS.Logic;
    using Ical.Net;
    using Ical.Net.CalendarComponents;
    using Ical.Net.DataTypes;
    using ca;
    using log4net;
    using Net2Base.DAO;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Adds one entry per event: the organizer is the booker and the event's Location text is the
    /// booked resource.
    /// </summary>
    public class LocationEventSource : IcsCalendarSourceBase
    {
        public LocationEventSource(List<string> p_ICalUrl) : base(p_ICalUrl)
        {
        }

        /// <summary>
        /// Returns 0 when the event is skipped and 1 when an entry was added; the base class counts
        /// events that return 0 as not relevant.
        /// </summary>
        protected override Int32 ProcessEvent(BookingIndex p_BookingDao, CalendarEvent p_Event)
        {
            Int32 l_Result = 0;
            string l_Uid = p_Event.Uid;
            if (String.IsNullOrEmpty(p_Event.Location))
            {
                log.DebugFormat(Messages.Ci(), l_Uid);
                return l_Result;
            }
            // The start is converted to the local time zone, and ToLocalTime still converts the
            // value if it is marked UTC.
            DateTime l_BookingStart = ToLocalTime(p_Event.DtStart.ToTimeZone(TimeZoneInfo.Local.Id).Value);
            DateTime l_BookingEnd = ToLocalTime(p_Event.DtEnd.ToTimeZone(TimeZoneInfo.Local.Id).Value);
            // DateTime.Today is midnight, so only events that ended before today are dropped.
            // Example: at 14:00, yesterday's 09:00–10:00 is skipped, but today's 09:00–10:00 is
            // still added.
            DateTime l_Now = DateTime.Today;
            if (l_BookingStart < l_Now & l_BookingEnd < l_Now)
            {
                log.DebugFormat(Messages.CJ(), l_Uid);
                return l_Result;
            }
            // A null booker drops the event; CreateResourceFromOrganizer has already logged why.
            BookingResource l_Booker = CreateResourceFromOrganizer(p_Event);
            if (l_Booker == null)
            {
                return l_Result;
            }
            DateRange l_Booking = new DateRange(l_BookingStart, l_BookingEnd);
            BookingEntry l_Record = p_BookingDao.AddEntry(l_Uid, l_Booker, p_Event.Location, l_Booking, p_Event.Description);
            log.Debug(l_Record.ToString());
            l_Result++;
            return l_Result;
        }

        /// <summary>
        /// Needs a non-empty organizer value that matches organizerRegex; group 1 of the match
        /// becomes the e-mail. With no common name, the e-mail is also used as the surname.
        /// </summary>
        private BookingResource CreateResourceFromOrganizer(CalendarEvent p_Event)
        {
            if (p_Event.Organizer == null || p_Event.Organizer.Value == null || String.IsNullOrEmpty(p_Event.Organizer.Value.ToString()))
            {
                log.DebugFormat(Messages.Cj(), p_Event.Uid);
                return null;
            }
            String l_Email = p_Event.Organizer.Value.ToString();
            Match l_Match = organizerRegex.Match(l_Email);
            if (l_Match == null || !(l_Match.Success))
            {
                log.DebugFormat(Messages.CK(), p_Event.Uid);
                return null;
            }
            BookingResource l_Result = new BookingResource();
            // Group 1 of the organizer pattern becomes the e-mail.
            l_Result.Email = l_Match.Groups[1].Value;
            String l_CName = p_Event.Organizer.CommonName;
            if (l_CName == null)
            {
                l_Result.Surname = l_Result.Email;
            }
            else
            {
                // Splits the common name at the first space: "Ann Lee" gives first name "Ann" and
                // surname "Lee"; a name without a space is used as the surname only.
                String[] n = l_CName.Split(new Char[] { ' ' }, 2);
                if (n.Length == 1)
                {
                    l_Result.Surname = n[0];
                }
                else
                {
                    l_Result.FirstName = n[0];
                    l_Result.Surname = n[1];
                }
            }
            return l_Result;
        }
    }

    /// <summary>
    /// Reads the booker and the location from the event's Location field instead of the organizer,
    /// and fills in a missing end from the configured duration.
    /// </summary>
    public class LocationFieldSource : IcsCalendarSourceBase
    {
        /// <summary>
        /// Calendar variant that reads person and location from the event's location field
        /// and uses a fixed duration when the event has no end date
        /// </summary>
        /// <param name="ICalUrl">URLs of the calendar files</param>
        /// <param name="p_Duration">Planned Meeting Duration in Min</param>
        public LocationFieldSource(List<string> ICalUrl, Int32 p_Duration) : base(ICalUrl)
        {
            // Booking length in minutes, used only for events without DtEnd.
            m_Duration = p_Duration;
        }

        protected override int ProcessEvent(BookingIndex p_BookingDao, CalendarEvent p_Event)
        {
            Int32 l_Result = 0;
            String l_Uid = p_Event.Uid;
            LocationInfo l_UserData = ReadLocationInfo(p_Event);
            if (l_UserData == null)
            {
                return l_Result;
            }
            DateTime l_BookingStart = ToLocalTime(p_Event.DtStart.ToTimeZone(TimeZoneInfo.Local.Id).Value);
            DateTime l_End;
            // Example: a start of 10:00 with m_Duration 60 gives an end of 11:00.
            if (p_Event.DtEnd == null)
            {
                l_End = l_BookingStart.AddMinutes(m_Duration);
            }
            else
            {
                l_End = ToLocalTime(p_Event.DtEnd.ToTimeZone(TimeZoneInfo.Local.Id).Value);
            }
            DateTime l_Now = DateTime.Today;
            if (l_BookingStart < l_Now & l_End < l_Now)
            {
                log.DebugFormat(Messages.CJ(), l_Uid);
                return l_Result;
            }
            // Bookings of zero or negative length are rejected; for example, a duration of 0 makes
            // the end equal the start.
            if (l_End <= l_BookingStart)
            {
                log.DebugFormat(Messages.Ck(), l_Uid);
                return l_Result;
            }
            DateRange l_Booking = new DateRange(l_BookingStart, l_End);
            BookingEntry l_Record = p_BookingDao.AddEntry(l_Uid, l_UserData.GetPerson(), l_UserData.GetLocationName(), l_Booking, p_Event.Description);
            log.Debug(l_Record.ToString());
            l_Result++;
            return l_Result;
        }

        /// <summary>
        /// Reads location and person data from the event's location field
        /// </summary>
        /// <param name="p_Event"></param>
        /// <returns></returns>
        private LocationInfo ReadLocationInfo(CalendarEvent p_Event)
        {
            // The Location must split on commas into exactly three parts. The trimmed third part
            // must be a valid e-mail, and the first part must hold exactly eight lines, the first
            // of which starts with the Messages.CN() prefix. The second part is not read. Any
            // mismatch returns null.
            if (String.IsNullOrWhiteSpace(p_Event.Location))
            {
                log.DebugFormat(Messages.CL(), p_Event.Uid);
                return null;
            }
            // A comma inside the first or third part gives more than three parts, so such events
            // are skipped.
            String[] l_Parts = p_Event.Location.Split(new char[] { ',' });
            if (l_Parts.Length != 3)
            {
                log.DebugFormat(Messages.Cl(), p_Event.Uid);
                return null;
            }
            String l_Email = l_Parts[2].Trim();
            try
            {
                if (!String.IsNullOrWhiteSpace(l_Email))
                {
                    // MailAddress is built only to validate the address; it throws FormatException
                    // for malformed input, and the object is discarded.
                    new MailAddress(l_Email);
                }
                else
                {
                    // An empty address is sent to the same catch as a malformed one, so both are
                    // logged and skipped in the same way.
                    throw new FormatException(Messages.aA());
                }
            }
            catch (FormatException)
            {
                log.DebugFormat(Messages.CM(), p_Event.Uid);
                return null;
            }
            BookingResource l_Booker = new BookingResource();
            l_Booker.Email = l_Email;
            // The field carries no name, so the e-mail doubles as the surname.
            l_Booker.Surname = l_Email;
            // Trimming before the split keeps leading or trailing newlines from adding lines to
            // the count of eight.
            String[] l_PosInfo = l_Parts[0].Trim().Split(new char[] { '\n' });
            if (l_PosInfo.Length != 8)
            {
                log.DebugFormat(Messages.Cm(), p_Event.Uid);
                return null;
            }
            String l_ACS = l_PosInfo[0].Trim();
            if (!(l_ACS.StartsWith(Messages.CN())))
            {
                log.DebugFormat(Messages.Cn(), p_Event.Uid, Messages.CN());
                return null;
            }
            LocationInfo l_Result = new LocationInfo();
            // Only the text after the prefix becomes the location name; a line consisting of just
            // the prefix gives an empty name.
            l_Result.SetLocationName(l_ACS.Substring(Messages.CN().Length));
            l_Result.SetPerson(l_Booker);
            return l_Result;
        }

        /// <summary>
        /// Plain holder pairing the location name with the booker, built by ReadLocationInfo and
        /// read once by ProcessEvent.
        /// </summary>
        internal class LocationInfo
        {
            #region ACS ID as cardnumber
            private string m_LocationName;
            public string GetLocationName()
            {
                return m_LocationName;
            }
            public void SetLocationName(String value)
            {
                m_LocationName = value;
            }
            #endregion

            #region customer as surname
            private BookingResource m_Person;
            public BookingResource GetPerson()
            {
                return m_Person;
            }
            public void SetPerson(BookingResource value)
            {
                m_Person = value;
            }
            #endregion

        }


        private Int32 m_Duration;
    }

    /// <summary>
    /// Uses the event's RESOURCES list as the booked items and its first attendee as the booker.
    /// </summary>
    public class ResourceEventSource : IcsCalendarSourceBase
    {
        public ResourceEventSource(List<string> ICalUrl) : base(ICalUrl)
        {
        }

        protected override int ProcessEvent(BookingIndex p_BookingDao, CalendarEvent p_Event)
        {
            Int32 l_Result = 0;
            String l_Uid = p_Event.Uid;
            // Events without resources are skipped before any date conversion.
            if (p_Event.Resources.Count <= 0)
            {
                log.DebugFormat(Messages.CO(), l_Uid);
                return l_Result;
            }
            DateTime l_BookingStart = ToLocalTime(p_Event.DtStart.ToTimeZone(TimeZoneInfo.Local.Id).Value);
            DateTime l_BookingEnd = ToLocalTime(p_Event.DtEnd.ToTimeZone(TimeZoneInfo.Local.Id).Value);
            DateTime l_Now = DateTime.Today;
            if (l_BookingStart < l_Now & l_BookingEnd < l_Now)
            {
                log.DebugFormat(Messages.CJ(), l_Uid);
                return l_Result;
            }
            BookingResource l_Booker = CreateResourceFromAttendee(p_Event);
            if (l_Booker == null)
            {
                return l_Result;
            }
            // Each resource gets its own entry with the same UID, booker and time range. Example:
            // two resources give two entries and a return value of 2.
            foreach (string l_Resource in p_Event.Resources)
            {
                DateRange l_Booking = new DateRange(l_BookingStart, l_BookingEnd);
                BookingEntry l_Record = p_BookingDao.AddEntry(l_Uid, l_Booker, l_Resource, l_Booking, p_Event.Description);
                log.Debug(l_Record.ToString());
                l_Result++;
            }
            return l_Result;
        }

        /// <summary>
        /// Reads only the first attendee; any others are ignored. It uses the same organizerRegex
        /// and the same name split as CreateResourceFromOrganizer.
        /// </summary>
        private BookingResource CreateResourceFromAttendee(CalendarEvent p_Event)
        {
            if (p_Event.Attendees.Count <= 0)
            {
                log.DebugFormat(Messages.Co(), p_Event.Uid);
                return null;
            }
            Attendee l_Attendee = p_Event.Attendees[0];
            String l_Email = l_Attendee.Value.ToString();
            Match l_Match = organizerRegex.Match(l_Email);
            if (l_Match == null || !(l_Match.Success))
            {
                log.DebugFormat(Messages.CK(), p_Event.Uid);
                return null;
            }
            BookingResource l_Result = new BookingResource();
            l_Result.Email = l_Match.Groups[1].Value;
            String l_CName = l_Attendee.CommonName;
            if (l_CName == null)
            {
                l_Result.Surname = l_Result.Email;
            }
            else
            {
                String[] n = l_CName.Split(new Char[] { ' ' }, 2);
                if (n.Length == 1)
                {
                    l_Result.Surname = n[0];
                }
                else
                {
                    l_Result.FirstName = n[0];
                    l_Result.Surname = n[1];
                }
            }
            return l_Result;
        }
    }

    /// <summary>
    /// Shared download-and-parse loop; subclasses supply only ProcessEvent.
    /// </summary>
    public abstract class IcsCalendarSourceBase : IProvider
    {
        public IcsCalendarSourceBase(List<string> ICalUrl)
        {
            // The URL list is copied, so later changes to the caller's list do not affect this
            // source; a null list gives a source with no URLs.
            m_Urls = new List<string>();
            if (ICalUrl != null)
            {
                foreach (string l_url in ICalUrl)
                {
                    m_Urls.Add(l_url);
                }
            }
        }

        /// <summary>
        /// All URLs feed one BookingIndex. l_CurrentUrl tracks the URL being read so that the error
        /// names it; if the failure happens before the loop, the initial Messages value is used.
        /// </summary>
        public BookingIndex Provide()
        {
            log.DebugFormat(Messages.bx(), m_Urls.Count);
            String l_CurrentUrl = Messages.bY();
            try
            {
                BookingIndex l_Result = new BookingIndex();
                foreach (String l_Url in m_Urls)
                {
                    l_CurrentUrl = l_Url;
                    LoadFromUrl(l_Url, l_Result);
                }
                return l_Result;
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only the inner message; the original type and stack
                // are not carried along.
                throw new Exception(String.Format(Messages.by(), l_CurrentUrl, ex.Message));
            }
        }

        /// <summary>
        /// The response is closed in the finally block, even when parsing or ProcessEvent throws.
        /// </summary>
        private void LoadFromUrl(String p_Url, BookingIndex p_bookingDao)
        {
            log.DebugFormat(Messages.bZ(), p_Url);
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(p_Url);
            HttpWebResponse webResponse = null;
            Int32 l_RelevantEvents = 0;
            Int32 l_NrBookings = 0;
            try
            {
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                Ical.Net.Calendar l_Calendar = Ical.Net.Calendar.Load(webResponse.GetResponseStream());
                log.DebugFormat(Messages.bz(), l_Calendar.Events.Count);
                // Starts at the total event count and is lowered for each event that produced no
                // entry, so the log shows events used and entries added.
                l_RelevantEvents = l_Calendar.Events.Count;
                foreach (Ical.Net.CalendarComponents.CalendarEvent l_Event in l_Calendar.Events)
                {
                    Int32 l_CurrentBookings = ProcessEvent(p_bookingDao, l_Event);
                    if (l_CurrentBookings > 0)
                    {
                        l_NrBookings += l_CurrentBookings;
                    }
                    else
                    {
                        l_RelevantEvents--;
                    }
                }
            }
            finally
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }
            log.DebugFormat(Messages.CA(), l_RelevantEvents, l_NrBookings);
        }

        protected abstract Int32 ProcessEvent(BookingIndex p_BookingDao, CalendarEvent p_Event);
        /// <summary>
        /// UTC values are converted to local time; Local and Unspecified values are returned
        /// unchanged.
        /// </summary>
        protected DateTime ToLocalTime(DateTime p_DateTime)
        {
            if (p_DateTime.Kind == DateTimeKind.Utc)
            {
                return p_DateTime.ToLocalTime();
            }
            return p_DateTime;
        }

        /// <summary>
        /// The pattern comes from Messages and is case-insensitive; both subclasses take the e-mail
        /// from capture group 1.
        /// </summary>
        protected readonly Regex organizerRegex = new Regex(Messages.bX(), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private List<string> m_Urls;
        protected static readonly ILog log = LogManager.GetLogger(Messages.Ca());
    }

    /// <summary>
    /// Reads calendar events of the given mailboxes through AzureXS instead of iCal URLs; each
    /// mailbox address is also used as the booked resource.
    /// </summary>
    public class AzureCalendarSource : IProvider
    {
        private List<string> m_Mailboxes;
        private Boolean m_IncludeAllAttendees;
        private Int32 m_DaysBack;
        private AzureXS m_AzureXS;

        /// <summary>
        /// uses Azure backend rather than iCal URls
        /// </summary>
        /// <param name="p_Mailboxes">mail addresses for which we want to fetch the azure calender</param>
        /// <param name="p_IncludeAllAttendees">whether bookings are created for all attendees instead of the organizer</param>
        /// <param name="p_Domain">login domain</param>
        /// <param name="p_ClientId">AD client ID</param>
        /// <param name="p_ClientSecret">AD client secret</param>
        /// <param name="p_DaysBack">Fetch events starting at most this many days in the past</param>
        public AzureCalendarSource(List<string> p_Mailboxes, Boolean p_IncludeAllAttendees, string p_Domain, string p_ClientId, string p_ClientSecret, Int32 p_DaysBack)
        {
            // The mailbox list is copied and kept, both to iterate in Provide and to filter the
            // mailbox itself out in CreateResource.
            m_Mailboxes = new List<string>();
            if (p_Mailboxes != null)
            {
                foreach (string l_mail in p_Mailboxes)
                {
                    m_Mailboxes.Add(l_mail);
                }
            }
            m_IncludeAllAttendees = p_IncludeAllAttendees;
            m_DaysBack = p_DaysBack;
            // One AzureXS client is built in the constructor with the domain, client ID and
            // secret, and reused for every fetch.
            m_AzureXS = new AzureXS(p_Domain, p_ClientId, p_ClientSecret);
        }

        /// <summary>
        /// Same pattern as IcsCalendarSourceBase.Provide: one BookingIndex for all mailboxes, and a
        /// failure is rethrown naming the mailbox.
        /// </summary>
        public BookingIndex Provide()
        {
            log.DebugFormat(Messages.Cb(), m_Mailboxes.Count);
            String l_CurrentUrl = Messages.bY();
            try
            {
                BookingIndex l_Result = new BookingIndex();
                foreach (String l_Url in m_Mailboxes)
                {
                    l_CurrentUrl = l_Url;
                    LoadFromMailbox(l_Url, l_Result);
                }
                return l_Result;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(Messages.by(), l_CurrentUrl, ex.Message));
            }
        }
        private void LoadFromMailbox(String p_Email, BookingIndex p_bookingDao)
        {
            log.DebugFormat(Messages.bZ(), p_Email);

            // Example: with m_DaysBack 7, only events starting after the current UTC time minus
            // seven days are requested.
            DateTime l_filterDate = DateTime.UtcNow.Subtract(new TimeSpan(m_DaysBack, 0, 0, 0));

            List<AzureADXS.AzureDAOs.AzureCalendarEvent> events = m_AzureXS.GetAllCalendarEvents(p_Email, StartDateTime: l_filterDate);

            Int32 l_NrBookings = 0;

            Int32 l_RelevantEvents = events.Count;
            log.DebugFormat(Messages.bz(), l_RelevantEvents);
            foreach (var l_event in events)
            {
                Int32 l_CurrentBookings = ProcessEvent(p_bookingDao, l_event, p_Email);
                if (l_CurrentBookings > 0)
                {
                    l_NrBookings += l_CurrentBookings;
                }
                else
                {
                    l_RelevantEvents--;
                }
            }
            log.DebugFormat(Messages.CA(), l_RelevantEvents, l_NrBookings);
        }

        protected DateTime ToLocalTime(DateTime p_DateTime)
        {
            if (p_DateTime.Kind == DateTimeKind.Utc)
            {
                return p_DateTime.ToLocalTime();
            }
            return p_DateTime;
        }

        protected readonly Regex emailRegex = new Regex(Messages.CB(), RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Returns the number of entries added for one event: 0 when skipped, 1 for the organizer,
        /// or one per accepted attendee when m_IncludeAllAttendees is set.
        /// </summary>
        protected int ProcessEvent(BookingIndex p_BookingDao, AzureADXS.AzureDAOs.AzureCalendarEvent l_Event, String l_Email)
        {
            Int32 l_Result = 0;
            // iCalUid is preferred, and uid is used only when iCalUid is null or empty.
            string l_Uid = string.IsNullOrEmpty(l_Event.iCalUid) ? l_Event.uid : l_Event.iCalUid;
            if (string.IsNullOrEmpty(l_Uid))
            {
                // An event without any UID throws, which aborts Provide for all mailboxes, not
                // just this event.
                throw new Exception(string.Format(Messages.CC(), l_Uid, l_Email));
            }
            // This check applies even in organizer mode, so an event without an attendee list is
            // always skipped.
            if (l_Event.attendees == null)
            {
                log.DebugFormat(Messages.Cc(), l_Uid, l_Email);
                return l_Result;
            }
            if (l_Event.start == null || l_Event.end == null)
            {
                log.DebugFormat(Messages.CD(), l_Uid, l_Email);
                return l_Result;
            }
            DateTime l_BookingStart = l_Event.start.LocalTime;
            DateTime l_BookingEnd = l_Event.end.LocalTime;
            // As in the iCal sources, only events that ended before midnight today are skipped.
            DateTime l_Now = DateTime.Today;
            if (l_BookingStart < l_Now & l_BookingEnd < l_Now)
            {
                log.DebugFormat(Messages.Cd(), l_Uid, l_Email);
                return l_Result;
            }

            // In all-attendee mode each accepted attendee gets an entry. The resource is the
            // mailbox address and the subject is stored as the description.
            if (m_IncludeAllAttendees && l_Event.attendees != null && l_Event.attendees.Count > 0)
            {
                foreach (var l_Attendee in l_Event.attendees)
                {
                    BookingResource l_Booker = CreateResource(l_Uid, l_Email, l_Attendee.emailAddress, l_Attendee.type);
                    if (l_Booker != null)
                    {
                        DateRange l_Booking = new DateRange(l_BookingStart, l_BookingEnd);
                        p_BookingDao.AddEntry(l_Uid, l_Booker, l_Email, l_Booking, l_Event.subject);
                        l_Result++;
                    }
                }
            }
            else
            {
                // Organizer mode needs an organizer; without one the event adds nothing.
                if (l_Event.organizer == null)
                {
                    log.DebugFormat(Messages.CE(), l_Uid, l_Email);
                    return l_Result;
                }
                BookingResource l_Booker = CreateResource(l_Uid, l_Email, l_Event.organizer.emailAddress);
                if (l_Booker != null)
                {
                    DateRange l_Booking = new DateRange(l_BookingStart, l_BookingEnd);
                    p_BookingDao.AddEntry(l_Uid, l_Booker, l_Email, l_Booking, l_Event.subject);
                    l_Result++;
                }
                else
                {
                    log.DebugFormat(Messages.Ce());
                }
            }
            log.DebugFormat(Messages.CF(), l_Uid, l_Email, l_Result);
            return l_Result;
        }
        /// <summary>
        /// for Azure
        /// </summary>
        /// <param name="l_AzureEmailAddress"></param>
        /// <returns></returns>
        private BookingResource CreateResource(string p_EventUid, String p_Email, AzureADXS.AzureDAOs.AzureEmailAddress l_AzureEmailAddress, String pType = null)
        {
            if (l_AzureEmailAddress == null || String.IsNullOrEmpty(l_AzureEmailAddress.address))
            {
                log.DebugFormat(Messages.Cf(), p_EventUid, p_Email);
                return null;
            }
            Match l_Match = emailRegex.Match(l_AzureEmailAddress.address);
            if (l_Match == null || !(l_Match.Success))
            {
                log.DebugFormat(Messages.CG(), p_EventUid, p_Email);
                return null;
            }

            // Ignore the booking station.
            if (m_Mailboxes.Contains(l_AzureEmailAddress.address, StringComparer.OrdinalIgnoreCase) || Messages.Cg().Equals(pType))
            {
                // do not create a booking for the actual booking station!!
                return null;
            }

            // The e-mail stored is capture group 1 of emailRegex, not necessarily the full address
            // string.
            BookingResource l_Result = new BookingResource();
            l_Result.Email = l_Match.Groups[1].Value;
            String strCommonName = l_AzureEmailAddress.name;
            if (strCommonName == null)
            {
                l_Result.Surname = l_Result.Email;
            }
            else
            {
                // Splits at the first space only: "Ann Lee" gives first name "Ann" and surname
                // "Lee".
                String[] n = strCommonName.Split(new Char[] { ' ' }, 2);
                if (n.Length == 1)
                {
                    l_Result.Surname = n[0];
                }
                else
                {
                    l_Result.FirstName = n[0];
                    l_Result.Surname = n[1];
                }
            }
            return l_Result;
        }
        protected static readonly ILog log = LogManager.GetLogger(Messages.CH());

    }
}
