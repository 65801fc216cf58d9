/*
 * Runs a periodic sync from calendar bookings to door access. CustomStart checks the settings,
 * picks a booking provider from BookingSystem, resolves each booking rule's ACUs to area IDs and
 * schedules the first tick. On each tick, OnTimerElapsed fetches bookings from the provider when
 * the fetch interval has passed and hands them to UserSyncProcessor. It then walks the users
 * loaded by the marker field, reads the schedules stored in each memo field, and either moves the
 * user to the fallback access level or sets reader areas from the active bookings. Each tick
 * schedules the next one from its finally block until CustomStop clears m_Run.
 */
namespace App.Booking
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using AzureADXS.Logic;
    using ca;
    using log4net;
    using Net2SrvBase;
    using Net2Base.DAO;
    #endregion

    /// <summary>
    /// m_settings, m_net2XS and m_scheduler are not declared in this class; they are used here as
    /// members inherited from BaseLogic&lt;BookingSettings&gt;.
    /// </summary>
    public class AccessSyncLogic : BaseLogic<BookingSettings>
    {
        private UserService m_UserService;
        /// <summary>
        /// Volatile because CustomStop writes it while a tick on the timer thread may read it in
        /// ScheduleTimer; false stops any further rescheduling.
        /// </summary>
        private volatile bool m_Run;
        private IProvider m_Provider;
        private UserSyncProcessor m_SyncProcessor;
        /// <summary>
        /// Time of the next provider fetch; ticks before it only re-check users against the
        /// bookings already stored.
        /// </summary>
        private DateTime m_NextFetch;
        /// <summary>
        /// Maps a booking rule name to its resolved area IDs, filled by ValidateAccessLevels. A
        /// rule whose ACUs resolved to no area is never added, so a booking naming it grants
        /// nothing in GetNewAccessAreasFromBookings.
        /// </summary>
        private Dictionary<string, List<int>> m_ValidatedAreaIds;
        /// <summary>
        /// Seconds between ticks, copied from LoopIntervalSeconds at start and multiplied by 1000
        /// when scheduling.
        /// </summary>
        private int m_RefreshInterval;
        /// <summary>
        /// Gathers the messages of one tick; OnTimerElapsed brackets each tick with BeginCycle and
        /// EndCycle, and HandleError asks it whether a message is a repeat.
        /// </summary>
        private B.MessageLog m_MessageLog;

        #region Constructors

        /// <summary>
        /// Creates a new instance of the AccessSyncLogic class
        /// </summary>
        public AccessSyncLogic()
        {
        }
        #endregion

        /// <summary>
        /// Called when this instance is being started
        /// </summary>
        protected override void CustomStart()
        {
            s_Log.Debug(Messages.at());
            // Start-up stops here with an exception when the setup is invalid, before any service
            // objects are built.
            if (!m_settings.IsValidSetup())
            {
                global::a.Mailer.NotifyOperator(Messages.aU());
                throw new Exception(Messages.au());
            }

            m_MessageLog = new B.MessageLog();

            // A false result also stops start-up with an exception, and UserService is only
            // created on m_net2XS after this check passes.
            if (!m_net2XS.F())
            {
                global::a.Mailer.NotifyOperator(Messages.aV());
                throw new Exception(Messages.av());
            }
            m_UserService = new UserService(m_net2XS);
            m_RefreshInterval = m_settings.LoopIntervalSeconds;
            // Setting the next fetch to the current time makes the first tick fetch at once
            // instead of waiting a full FetchIntervalMinutes.
            m_NextFetch = DateTime.Now;

            // read settings which are enough to allow the service running
            if (!m_settings.WasRead())
            {
                throw new Exception(Messages.aW());
            }
            s_Log.Info(Messages.aw());

            string l_Message;
            // check sync mode
            switch (m_settings.BookingSystem)
            {
                case BookingSettings.OutputLevel2.None:
                    s_Log.Warn(Messages.aX());
                    break;
                case BookingSettings.OutputLevel2.Minimal:
                    s_Log.Info(Messages.ax());
                    if (m_settings.IcalUrls.Count > 0)
                    {
                        m_Provider = new ResourceEventSource(m_settings.IcalUrls);
                        foreach (string l_Url in m_settings.IcalUrls)
                        {
                            s_Log.InfoFormat(Messages.aY(), l_Url);
                        }
                    }
                    else
                    {
                        s_Log.Warn(Messages.ay());
                    }
                    break;
                case BookingSettings.OutputLevel2.Normal:
                    s_Log.Info(Messages.aZ());
                    if (m_settings.IcalUrls.Count > 0)
                    {
                        m_Provider = new LocationEventSource(m_settings.IcalUrls);
                        foreach (string l_Url in m_settings.IcalUrls)
                        {
                            s_Log.InfoFormat(Messages.aY(), l_Url);
                        }
                    }
                    else
                    {
                        s_Log.Warn(Messages.ay());
                    }
                    break;
                case BookingSettings.OutputLevel2.Diagnostic:
                    s_Log.Info(Messages.az());
                    if (m_settings.IcalUrls.Count > 0)
                    {
                        // Only this source gets the booking duration, which it uses as the default
                        // meeting length for events without an end.
                        m_Provider = new LocationFieldSource(m_settings.IcalUrls, m_settings.BookingDurationMinutes);
                        foreach (string l_Url in m_settings.IcalUrls)
                        {
                            s_Log.InfoFormat(Messages.aY(), l_Url);
                        }
                    }
                    else
                    {
                        s_Log.Warn(Messages.ay());
                    }
                    s_Log.InfoFormat(Messages.BA(), m_settings.BookingDurationMinutes);
                    break;
                case BookingSettings.OutputLevel2.Detailed:
                    s_Log.Info(Messages.Ba());
                    if (m_settings.TranslationMap.Count > 0)
                    {
                        s_Log.InfoFormat(Messages.BB(), m_settings.EntraDomain);
                        s_Log.InfoFormat(Messages.Bb(), m_settings.EntraClientId);
                        s_Log.Info(Messages.BC());
                        s_Log.InfoFormat(Messages.Bc(), m_settings.IncludeAllAttendees);
                        s_Log.InfoFormat(Messages.BD(), m_settings.EntraMaxDaysBack);
                        s_Log.Info(Messages.Bd());
                        foreach (KeyValuePair<string, string> l_Room in m_settings.TranslationMap)
                        {
                            s_Log.InfoFormat(Messages.BE(), l_Room.Key, l_Room.Value);
                        }
                        // Only the TranslationMap keys are passed on, as the mailboxes to read;
                        // the values are only logged above.
                        m_Provider = new AzureCalendarSource(m_settings.TranslationMap.Keys.ToList(),
                                        m_settings.IncludeAllAttendees,
                                        m_settings.EntraDomain,
                                        m_settings.EntraClientId,
                                        m_settings.EntraClientSecret,
                                        m_settings.EntraMaxDaysBack);
                    }
                    else
                    {
                        s_Log.Warn(Messages.Be());
                    }
                    break;
                default:
                    s_Log.WarnFormat(Messages.BF(), m_settings.BookingSystem);
                    break;
            }

            s_Log.InfoFormat(Messages.Bf(), m_RefreshInterval);
            s_Log.InfoFormat(Messages.BG(), m_settings.FetchIntervalMinutes);
            l_Message = m_settings.BookerIdentifierModeText;
            // For the Table identifier mode the logged message also shows the code range begin and
            // end.
            if (m_settings.BookerIdentifierMode == BookingSettings.TemplateKind2.Table)
            {
                // Example: with range begin 1000 and end 1999 the logged mode text is followed by
                // both numbers, formatted by the Messages pattern.
                l_Message += string.Format(Messages.Bg(), m_settings.CodeRangeBegin, m_settings.CodeRangeEnd);
            }
            s_Log.InfoFormat(Messages.BH(), l_Message);
            s_Log.InfoFormat(Messages.Bh(), m_settings.DepartmentId);
            s_Log.InfoFormat(Messages.BI(), m_settings.MarkerField);
            s_Log.InfoFormat(Messages.Bi(), m_settings.FallbackAccessLevel);
            s_Log.InfoFormat(Messages.BJ(), m_settings.RemoveAfterDays);
            s_Log.InfoFormat(Messages.Bj(), m_settings.GraceMinutesBefore);
            s_Log.InfoFormat(Messages.BK(), m_settings.GraceMinutesAfter);
            if (m_settings.NotificationsEnabled)
            {
                s_Log.InfoFormat(Messages.Bk(), m_settings.NotificationSender);
                s_Log.InfoFormat(Messages.BL(), m_settings.NotificationSubject);
                s_Log.InfoFormat(Messages.Bl(), m_settings.NotificationTextTemplate);
                s_Log.InfoFormat(Messages.BM(), m_settings.NotificationHtmlTemplate);
                if (!string.IsNullOrEmpty(m_settings.TestEmailAddress))
                {
                    s_Log.WarnFormat(Messages.Bm(), m_settings.TestEmailAddress);
                }

            }
            else
            {
                s_Log.Info(Messages.BN());
            }
            // Must run after m_UserService exists, since it resolves ACUs through it. It also
            // fills m_ValidatedAreaIds, which every tick relies on. Any rule that resolves to no
            // area fails start-up here.
            if (!ValidateAccessLevels())
            {
                throw new Exception(Messages.Bn());
            }
            // Each path that set no provider ends start-up here: None, an empty URL list or
            // translation map, or an unknown BookingSystem value.
            if (m_Provider == null)
            {
                throw new Exception(Messages.BO());
            }

            s_Log.Info(Messages.Bo());
            m_SyncProcessor = new UserSyncProcessor(m_UserService, m_settings);
            // Set before ScheduleTimer, which schedules only while m_Run is true.
            m_Run = true;

            ScheduleTimer();
        }

        /// <summary>
        /// Called when this instance is being stopped
        /// </summary>
        protected override void CustomStop()
        {
            s_Log.Debug(Messages.BP());
            // A tick that is running now does not schedule the next one.
            m_Run = false;
            try
            {
                // Exceptions from stopping the scheduler are logged and not rethrown, so
                // CustomStop always returns normally.
                m_scheduler?.Stop();
            }
            catch (Exception l_ex)
            {
                s_Log.Error(Messages.Bp() + l_ex.Message);
            }
        }

        /// <summary>
        /// Called by periodic timer when it's time to refresh
        /// </summary>
        /// <param name="state">the timer state object</param>
        private void OnTimerElapsed(object state)
        {
            s_Log.Debug(Messages.BQ());

            try
            {
                // Any exception from the fetch or the user pass is handled below. A fetch failure
                // therefore skips the user pass for this tick only.
                m_MessageLog.BeginCycle();

                FetchBookingsIfDue();
                CheckAndUpdateBookings();
            }
            catch (Exception ex)
            {
                // Errors end this tick's work but do not stop the loop, because the finally block
                // still reschedules.
                HandleError(ex, Messages.Bq());
            }
            finally
            {
                if (s_Log.IsDebugEnabled)
                {
                    foreach (var l_LogEntry in m_MessageLog.Entries())
                    {
                        s_Log.DebugFormat(Messages.@as(), l_LogEntry);
                    }
                }
                m_MessageLog.EndCycle();
                // The next tick is scheduled only once this one has finished. The interval
                // therefore counts from the end of a tick, not its start.
                ScheduleTimer();
            }
        }
        /// <summary>
        /// Schedules this instance.
        /// </summary>
        private void ScheduleTimer()
        {
            // With no booking system (None) nothing is scheduled, so the service does no sync.
            if (m_Run && (BookingSettings.OutputLevel2.None != m_settings.BookingSystem))
            {
                // Example: LoopIntervalSeconds 30 gives a delay of 30000 ms.
                m_scheduler.Schedule(m_RefreshInterval * 1000d, new TimerCallback(OnTimerElapsed), null);
            }
        }
        private void FetchBookings()
        {
            // Provide throws on a failed download, and that exception propagates to
            // OnTimerElapsed. A null result simply syncs nothing.
            BookingIndex bookings = m_Provider.Provide();
            if (bookings != null)
            {
                m_SyncProcessor.Sync(bookings);
            }
        }

        private void FetchBookingsIfDue()
        {
            DateTime l_Today = DateTime.Now;

            if (l_Today >= m_NextFetch)
            {
                // The next fetch time is moved forward before fetching, so a fetch that throws is
                // not retried until the interval has passed. Example: tick at 10:00 with
                // FetchIntervalMinutes 15 gives no fetch until the first tick at or after 10:15.
                m_NextFetch = l_Today.AddMinutes(m_settings.FetchIntervalMinutes);
                FetchBookings();
                s_Log.DebugFormat(Messages.BR(), m_NextFetch.ToString(Messages.Br()));
            }
        }

        /// <summary>
        /// Checks the and update bookings.
        /// </summary>
        private void CheckAndUpdateBookings()
        {
            UserImportSet l_BookingUsers = m_UserService.LoadBookingUsers(m_settings.MarkerField);
            Dictionary<string, Net2UserInfo> l_Users = l_BookingUsers.GetUsers;
            // Each pending user ID is reported separately through HandleError, and processing
            // continues with the users that did load.
            if (l_BookingUsers.HasPending)
            {
                foreach (string l_UserName in l_BookingUsers.GetPendingIds)
                {
                    HandleError(l_UserName, Messages.ah());
                }
            }
            DateTime l_now = DateTime.Now;
            // Users with no active booking are put on this level; it is read from
            // FallbackAccessLevel.
            Int32 l_FallbackLevelId = m_settings.FallbackAccessLevel;
            foreach (Net2UserInfo l_NetUser in l_Users.Values)
            {
                String l_UserCode = m_UserService.GetUserCode(l_NetUser);
                // The memo field holds this user's stored schedules; only those whose range with
                // margins covers l_now count as active.
                List<string> l_Bookings = GetActiveBookingsFromMemo(l_NetUser.Field13_Memo, l_now);
                if (l_Bookings.Count <= 0)
                {
                    // The user is saved only when the level actually changes, so idle users cost
                    // no write on each tick. A failed save is reported, and the loop moves on.
                    if (l_NetUser.AccessLevelId != l_FallbackLevelId)
                    {
                        l_NetUser.AccessLevelId = l_FallbackLevelId;
                        s_Log.DebugFormat(Messages.BS(), l_FallbackLevelId, l_UserCode);
                        if (!m_UserService.SaveUser(l_NetUser))
                        {
                            HandleError(Messages.Bs() + l_UserCode, Messages.ah());
                        }
                    }
                    // Users without an active booking skip the area calculation entirely.
                    continue;
                }
                s_Log.DebugFormat(Messages.BT(), l_UserCode, string.Join(Messages.Bt(), l_Bookings));
                // The try is per user, so an exception for one user is reported and the remaining
                // users are still processed.
                try
                {
                    List<int> l_NewAreaIds = GetNewAccessAreasFromBookings(l_Bookings);
                    s_Log.DebugFormat(Messages.BU(), l_UserCode, string.Join(Messages.Bt(), l_NewAreaIds));
                    Boolean l_UpdateNecessary = false;
                    // An update is needed when HasMatchingAccessLevel rejects the user's current
                    // level, or when that level's areas differ from the set computed from the
                    // bookings.
                    if (!m_UserService.HasMatchingAccessLevel(l_NetUser))
                    {
                        l_UpdateNecessary = true;
                    }
                    else if (!AreaIdsUnchanged(l_NetUser.AccessLevelId, l_NewAreaIds))
                    {
                        l_UpdateNecessary = true;
                    }
                    if (l_UpdateNecessary)
                    {
                        s_Log.DebugFormat(Messages.Bu(), l_UserCode);
                        // Passes the sorted, duplicate-free area IDs. A false result is reported
                        // but does not stop the loop.
                        if (!m_UserService.SetReaderAreas(l_NetUser.UserId, l_NewAreaIds))
                        {
                            HandleError(Messages.BV() + l_UserCode, Messages.ah());
                        }
                    }
                }
                catch (Exception ex)
                {
                    HandleError(string.Format(Messages.Bv(), l_UserCode, ex.Message), Messages.Bq());
                }
            }
        }

        private List<string> GetActiveBookingsFromMemo(string p_BookingString, DateTime p_Now)
        {
            List<string> l_Result = new List<string>(); ;
            foreach (var l_Booking in AccessScheduleParser.ParseSchedules(p_BookingString))
            {
                // The margins come from GraceMinutesBefore and GraceMinutesAfter.
                DateRange l_Range = l_Booking.WithMargins(m_settings.GraceMinutesBefore, m_settings.GraceMinutesAfter);
                // Start is inclusive and end exclusive. Example: for a range that WithMargins
                // returns as 09:45–11:05, a check at 09:45 is active and a check at 11:05 is not.
                if (l_Range.StartTime <= p_Now && l_Range.EndTime > p_Now)
                {
                    // Overlapping schedules for the same item can add its name twice;
                    // GetNewAccessAreasFromBookings collapses the repeats.
                    l_Result.Add(l_Booking.ItemName);
                }
            }
            return l_Result;
        }

        /// <summary>
        /// Validates the accesslevel.
        /// </summary>
        /// <returns>if accesslevel config is ok</returns>
        private bool ValidateAccessLevels()
        {
            bool l_Result = true;
            // The dictionary is created once and then only gets entries added or replaced, never
            // removed, so a rule dropped from the settings keeps its old areas.
            if (m_ValidatedAreaIds == null)
            {
                m_ValidatedAreaIds = new Dictionary<String, List<Int32>>();
            }
            try
            {
                foreach (BookingRule l_entry in m_settings.BookingRules)
                {
                    string l_Cid = l_entry.RuleName;
                    List<Int32> l_AreaIds = m_UserService.GetAreaIdsForAcus(l_entry.AcuIds);
                    if (l_AreaIds.Count > 0)
                    {
                        if (m_ValidatedAreaIds.ContainsKey(l_Cid))
                        {
                            String l_Old = string.Join(Messages.N(), m_ValidatedAreaIds[l_Cid]);
                            String l_New = string.Join(Messages.N(), l_AreaIds);
                            // Change is detected by comparing the joined ID strings, so the same
                            // IDs in a different order also count as changed and are stored.
                            if (!l_Old.Equals(l_New))
                            {
                                m_ValidatedAreaIds[l_Cid] = l_AreaIds;
                                s_Log.DebugFormat(Messages.BW(), string.Join(Messages.N(), l_AreaIds), l_Cid);
                            }
                        }
                        else
                        {
                            m_ValidatedAreaIds[l_Cid] = l_AreaIds;
                            s_Log.DebugFormat(Messages.Bw(), string.Join(Messages.N(), l_AreaIds), l_Cid);
                        }
                    }
                    else
                    {
                        // Processing continues with the other rules, so every failing rule is
                        // reported, not just the first.
                        l_Result = false;
                        HandleError(string.Format(Messages.BX(), l_Cid), Messages.Bx());
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends validation early; rules after the failing one are not
                // resolved.
                l_Result = false;
                HandleError(Messages.BY() + ex.Message, Messages.Bq());
            }
            return l_Result;
        }

        /// <summary>
        /// Builds the union of the areas of all booked rules, ignoring names with no validated
        /// entry. The result is sorted ascending. Example: rule A with [3,1] and rule B with [1,5]
        /// give [1,3,5]; no known rule gives an empty list.
        /// </summary>
        private List<int> GetNewAccessAreasFromBookings(List<string> p_Bookings)
        {
            HashSet<int> l_Result = new HashSet<int>();
            foreach (string l_MemoCalId in p_Bookings)
            {
                if (m_ValidatedAreaIds.ContainsKey(l_MemoCalId))
                {
                    foreach (int l_Area in m_ValidatedAreaIds[l_MemoCalId])
                    {
                        l_Result.Add(l_Area);
                    }

                }
            }
            List<int> l_NewAreaIds = l_Result.ToList();
            l_NewAreaIds.Sort();
            return l_NewAreaIds;
        }

        /// <summary>
        /// Compares the new areas with those of the user's current access level as joined strings.
        /// The new list is sorted, so a match also depends on the order in which
        /// GetAreaIdsForAccessLevel returns its IDs.
        /// </summary>
        private bool AreaIdsUnchanged(Int32 p_UserAccesslevelId, List<int> p_NewAreaIds)
        {
            String l_New = String.Join(Messages.N(), p_NewAreaIds);
            List<Int32> l_OldAreaIds = m_UserService.GetAreaIdsForAccessLevel(p_UserAccesslevelId);
            String l_Old = String.Join(Messages.N(), l_OldAreaIds);
            return l_New.Equals(l_Old);
        }

        /// <summary>
        /// Always logs the message as an error. The operator is mailed only when LogRepeated
        /// returns false for this message and note.
        /// </summary>
        private void HandleError(string p_Message, string p_Note)
        {
            s_Log.Error(p_Message);
            if (!m_MessageLog.LogRepeated(p_Message, p_Note))
            {
                global::a.Mailer.NotifyOperator(p_Message);
            }

        }
        /// <summary>
        /// The exception's message is always logged. The full exception is logged and the operator
        /// mailed only when LogRepeated returns false.
        /// </summary>
        private void HandleError(Exception p_ex, string p_Note)
        {
            String l_Msg = p_ex.Message;
            s_Log.Error(l_Msg);
            if (!m_MessageLog.LogRepeated(l_Msg, p_Note))
            {
                s_Log.Error(p_ex);
                global::a.Mailer.NotifyOperator(l_Msg);
            }
        }

        /// <summary>
        /// Logger for the wrapper
        /// </summary>
        private static readonly ILog s_Log = LogManager.GetLogger(Messages.By());
    }
}
