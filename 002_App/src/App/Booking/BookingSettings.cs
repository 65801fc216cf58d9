/*
 * Exposes typed settings over the string key/value store inherited from SettingsStore. Most scalar
 * getters read text with GetValue, parse it, and return a fixed fallback on any exception, whether
 * the key is missing or the text does not parse; most setters write the value back as text with
 * SetValue. Lists are kept under numbered keys, read from index 0 up to the first missing index.
 * The list setters first remove the stored run and then write the new list from 0. The client
 * secret passes through global::A.l in both directions, and template paths are resolved against
 * the assembly folder.
 */
using System;
using System.Collections.Generic;
using B;

namespace App.Booking {
    /// <summary>
    /// Settings for Net2BookingServer
    /// </summary>
    public class BookingSettings : SettingsStore {
        #region Constants

        public const string ServerIdentifier = "Net2BookingServer";

        public const string ServerDisplayName = "Net2 Booking Server";

        /// <summary>
        /// Also serves as the fallback upper end of the code range.
        /// </summary>
        public const int LargeLimit = 99999999;

        /// <summary>
        /// 0x00FFFFFF is 16777215, the largest value that fits in 24 bits.
        /// </summary>
        public const int MaxRgbValue = 0x00FFFFFF;

        public const int MaxInputLength = 250;



        // Keys

        private const string BookingSystemKey = "BookingSystem";

        private const string IcalUrlKey = "IcalUrl";
        private const string LoopIntervalSecondsKey = "LoopIntervalSeconds";
        private const string FetchIntervalMinutesKey = "FetchIntervalMinutes";
        private const string IncludeAllAttendeesKey = "IncludeAllAttendees";

        private const string BookingResourceNameKey = "BookingResourceName";
        private const string BookingResourceAcusKey = "BookingResouceAcus";
        private const string BookingDurationKey = "BookingDuration";

        private const string BookersDepartmentKey = "BookersDepartment";
        private const string BookersMarkerFieldKey = "BookersMarkerField";
        private const string BookersIdentifierKey = "BookersIdentifier";

        private const string ResourceTranslationNameKey = "ResourceTranslationName";
        private const string ResourceTranslationValueKey = "ResourceTranslationValue";
        private const string FallbackAccessLevelKey = "FallbackAccessLevel";

        private const string RemoveAfterDaysKey = "RemoveAfterDays";

        private const string NotificationsEnabledKey = "NotificationsEnabled";
        private const string NotificationSenderKey = "NotificationSender";
        private const string NotificationSubjectKey = "NotificationSubject";
        private const string NotificationTextTemplateKey = "NotificationTextTemplate";
        private const string NotificationHtmlTemplateKey = "NotificationHtmlTemplate";

        private const string GraceMinutesBeforeKey = "GraceMinutesBefore";
        private const string GraceMinutesAfterKey = "GraceMinutesAfter";

        // Entra
        private const string EntraDomainNameKey = "EntraDomainName";
        private const string EntraClientIdKey = "EntraClientId";
        private const string EntraClientSecretKey = "EntraClientSecret";
        private const string EntraNotifyAllKey = "EntraNotifyAll";
        private const string EntraMaxDaysBackKey = "EntraMaxDaysBack";

        // Code Generator
        private const string CodeUseWiegand26Key = "CodeUseWiegand26";
        private const string CodeRangeBeginKey = "CodeRangeBegin";
        private const string CodeRangeEndKey = "CodeRangeEnd";

        // Testing / Debug
        private const string TestEmailAddressKey = "TestEmailAddress";


        // Defaults

        private const OutputLevel2 DefaultBookingSystem = OutputLevel2.None;

        /// <summary>
        /// The int and bool defaults from here down are what the getter of the matching property
        /// returns when the key is missing or its text fails to parse. For example, an unset
        /// LoopIntervalSeconds reads as 20.
        /// </summary>
        private const int DefaultLoopIntervalSeconds = 20;
        private const int DefaultFetchIntervalMinutes = 10;
        private const bool DefaultIncludeAllAttendees = false;

        private const int DefaultBookingDurationMinutes = 60;
        private const int DefaultDepartmentId = 0;

        /// <summary>
        /// With no stored mode, BookerIdentifierMode reads as Override, so BookerIdentifierModeText
        /// returns Messages.bd().
        /// </summary>
        private const TemplateKind2 DefaultBookerIdentifierMode = TemplateKind2.Override;
        private const string DefaultMarkerField = "Field10_50";

        private const int DefaultFallbackAccessLevel = 0;
        private const int DefaultRemoveAfterDays = 7;
        private const bool DefaultNotificationsEnabled = true;

        private const string DefaultNotificationSender = "FirstName LastName <user@domain.com>";
        private const string DefaultNotificationSubject = "Access to the resource(s) you booked";
        private const string DefaultTextTemplate = "notification_template.txt";
        private const string DefaultHtmlTemplate = "notification_template.html";

        private const int DefaultGraceMinutesBefore = 0;
        private const int DefaultGraceMinutesAfter = 0;

        private const string DefaultEntraDomain = "domain.onmicrosoft.com";
        private const string DefaultEntraClientId = "12345678-9abc-def0-1234-56789abcdef0";
        private const string DefaultEntraClientSecret = "";
        private const bool DefaultCodeUseWiegand26 = false;
        private const int DefaultEntraMaxDaysBack = 3;

        private const bool DefaultTestMode = false;
        /// <summary>
        /// An unconfigured code range runs from 1 up to <see cref="LargeLimit"/>.
        /// </summary>
        private const int DefaultCodeRangeBegin = 1;
        private const int DefaultCodeRangeEnd = LargeLimit;
        private const string DefaultTestEmailAddress = "";

        #endregion



        #region SettingsStore overrides

        public override string SettingsFileName => Messages.a();

        public override string SettingsDisplayName => Messages.B();

        #endregion



        #region Properties (general)

        /// <summary>
        /// Stored by number, 0 to 4. The BookingSystem getter casts the stored number straight back
        /// to this type.
        /// </summary>
        public enum OutputLevel2 {
            None = 0,
            Minimal = 1,
            Normal = 2,
            Detailed = 3,
            Diagnostic = 4,
        }

        public OutputLevel2 BookingSystem {
            get {
                try {
                    // The cast does not check the enum, so a stored "7" yields (OutputLevel2)7,
                    // not None. Only text that fails to parse falls back.
                    return (OutputLevel2)int.Parse(GetValue(Messages.BZ()));
                } catch {
                    return DefaultBookingSystem;
                }
            }
            set {
                // Written as the numeric value: Detailed is stored as "3", which is what the
                // getter parses.
                SetValue(Messages.BZ(), ((int)value).ToString());
            }
        }

        #endregion


        #region Properties (ical handling)

        /// <summary>
        /// Reads indexes 0, 1, 2 and so on in order. A gap hides everything after it, so keys at 0,
        /// 1 and 3 yield two URLs.
        /// </summary>
        public List<string> IcalUrls {
            get {
                List<string> values = new List<string>();

                int index = 0;
                while (true) {
                    try {
                        // The loop relies on GetValue throwing for an absent key. That exception is the
                        // only way it ends.
                        string entry = GetValue(string.Format(Messages.Bz(), Messages.bA(), index));
                        values.Add(entry);
                        index++;
                    } catch {
                        break;
                    }
                }

                return values;
            }
            set {
                // Clears the contiguous run of keys from index 0 before writing, so a shorter new
                // list leaves no readable old entries after it. A null value only clears.
                int index = 0;
                while (true) {
                    try {
                        string key = string.Format(Messages.Bz(), Messages.bA(), index);
                        // The key is read first so that a missing key throws and ends the loop.
                        // Without this check RemoveValue could keep deleting indexes that do not exist.
                        GetValue(key);
                        RemoveValue(key);
                        index++;
                    } catch {
                        break;
                    }
                }
                if (value != null) {
                    index = 0;
                    foreach (string entry in value) {
                        // Indexes start again at 0 and follow the list's order, so the getter
                        // returns the same sequence.
                        SetValue(string.Format(Messages.Bz(), Messages.bA(), index), entry);
                        index++;
                    }
                }
            }
        }

        public int LoopIntervalSeconds {
            get {
                try {
                    // int.Parse uses the current culture and does no range check: "0" or "-5" come
                    // back as they are, while "abc" or an overflowing number give 20.
                    return int.Parse(GetValue(Messages.ba()));
                } catch {
                    return DefaultLoopIntervalSeconds;
                }
            }
            set {
                SetValue(Messages.ba(), value.ToString());
            }
        }

        public int FetchIntervalMinutes {
            get {
                try {
                    return int.Parse(GetValue(Messages.bB()));
                } catch {
                    return DefaultFetchIntervalMinutes;
                }
            }
            set {
                SetValue(Messages.bB(), value.ToString());
            }
        }

        public bool IncludeAllAttendees {
            get {
                try {
                    // bool.Parse accepts "True" or "False" in any case, which is what the setter's
                    // ToString writes. Text such as "1" or "yes" falls back to false.
                    return bool.Parse(GetValue(Messages.bb()));
                } catch {
                    return DefaultIncludeAllAttendees;
                }
            }
            set {
                SetValue(Messages.bb(), value.ToString());
            }
        }

        #endregion



        #region Properties (Booking dept / no visitor match handling)

        /// <summary>
        /// Rules are stored as numbered name/ACU-ids key pairs. A rule exists only while its name key
        /// exists; the ACU-ids key is optional.
        /// </summary>
        public List<BookingRule> BookingRules {
            get {
                List<BookingRule> rules = new List<BookingRule>();

                // The post-increment makes index 0 the first one read. Reading stops at the first
                // index with no name key, so the rule order is the index order.
                int index = 0;
                BookingRule rule;
                while (true) {
                    rule = ReadRule(index++);
                    if (rule == null) {
                        break;
                    }
                    rules.Add(rule);
                }

                return rules;
            }
            set {
                // Removes the stored rules from index 0 upward until ReadRule finds no name key,
                // then writes the new list from 0. A null value clears without writing.
                int index = 0;
                for (; ReadRule(index) != null; index++) {
                    RemoveRule(index);
                }
                if (value != null) {
                    index = 0;
                    foreach (BookingRule rule in value) {
                        // The index++ inside the call gives each rule the next index, starting at
                        // 0.
                        WriteRule(rule, index++);
                    }
                }
            }
        }

        public int DepartmentId {
            get {
                try {
                    return int.Parse(GetValue(Messages.bC()));
                } catch {
                    return DefaultDepartmentId;
                }
            }
            set {
                SetValue(Messages.bC(), value.ToString());
            }
        }

        public string MarkerField {
            get {
                try {
                    // Returns the stored text as it is, with no parsing. Only a failed read falls
                    // back to Messages.D().
                    return GetValue(Messages.bc());
                } catch {
                    return Messages.D();
                }
            }
            set {
                SetValue(Messages.bc(), value);
            }
        }

        /// <summary>
        /// Stored by number: None 0, Override 1, Table 2.
        /// </summary>
        public enum TemplateKind2 {
            None = 0,
            Override = 1,
            Table = 2,
        }

        public TemplateKind2 BookerIdentifierMode {
            get {
                try {
                    // As with BookingSystem, an unknown stored number passes the cast unchanged
                    // instead of falling back to Override.
                    return (TemplateKind2)int.Parse(GetValue(Messages.bD()));
                } catch {
                    return DefaultBookerIdentifierMode;
                }
            }
            set {
                SetValue(Messages.bD(), ((int)value).ToString());
            }
        }

        /// <summary>
        /// Selects a fixed message text by identifier mode. Both None and any unknown stored number
        /// fall through to the default text.
        /// </summary>
        public string BookerIdentifierModeText {
            get {
                switch (BookerIdentifierMode) {
                    case TemplateKind2.Override: return Messages.bd();
                    case TemplateKind2.Table: return Messages.bE();
                    default: return Messages.be();
                }
            }
        }

        public int FallbackAccessLevel {
            get {
                try {
                    return int.Parse(GetValue(Messages.bF()));
                } catch {
                    return DefaultFallbackAccessLevel;
                }
            }
            set {
                SetValue(Messages.bF(), value.ToString());
            }
        }

        public int RemoveAfterDays {
            get {
                try {
                    return int.Parse(GetValue(Messages.bf()));
                } catch {
                    return DefaultRemoveAfterDays;
                }
            }
            set {
                SetValue(Messages.bf(), value.ToString());
            }
        }

        /// <summary>
        /// Unlike IncludeAllAttendees, a missing or unparsable value reads as true.
        /// </summary>
        public bool NotificationsEnabled {
            get {
                try {
                    return bool.Parse(GetValue(Messages.bG()));
                } catch {
                    return DefaultNotificationsEnabled;
                }
            }
            set {
                SetValue(Messages.bG(), value.ToString());
            }
        }

        #endregion



        #region Properties (Email/SMTP notification handling)

        public string NotificationSender {
            get {
                try {
                    // Returns the stored text unparsed. A failed read falls back to Messages.bH().
                    return GetValue(Messages.bg());
                } catch {
                    return Messages.bH();
                }
            }
            set {
                SetValue(Messages.bg(), value);
            }
        }

        public string NotificationSubject {
            get {
                try {
                    return GetValue(Messages.bh());
                } catch {
                    return Messages.bI();
                }
            }
            set {
                SetValue(Messages.bh(), value);
            }
        }

        public string NotificationTextTemplate {
            get {
                try {
                    // A stored bare file name is resolved against the assembly folder, so setting
                    // "note.txt" reads back as that folder combined with "note.txt". The setter
                    // stores the text as given.
                    return ResolvePath(GetValue(Messages.bi()));
                } catch {
                    return ResolvePath(Messages.bJ());
                }
            }
            set {
                SetValue(Messages.bi(), value);
            }
        }

        public string NotificationHtmlTemplate {
            get {
                try {
                    // Same resolution as the text template. The fallback from Messages.bK() is
                    // resolved as well.
                    return ResolvePath(GetValue(Messages.bj()));
                } catch {
                    return ResolvePath(Messages.bK());
                }
            }
            set {
                SetValue(Messages.bj(), value);
            }
        }

        public int GraceMinutesBefore {
            get {
                try {
                    return int.Parse(GetValue(Messages.bk()));
                } catch {
                    return DefaultGraceMinutesBefore;
                }
            }
            set {
                SetValue(Messages.bk(), value.ToString());
            }
        }

        public int GraceMinutesAfter {
            get {
                try {
                    return int.Parse(GetValue(Messages.bL()));
                } catch {
                    return DefaultGraceMinutesAfter;
                }
            }
            set {
                SetValue(Messages.bL(), value.ToString());
            }
        }

        #endregion



        #region Properties (Entra ID push service)

        public string EntraDomain {
            get {
                try {
                    // Returned unparsed. A failed read gives Messages.bM(), and the setter stores
                    // the value as given.
                    return GetValue(Messages.bl());
                } catch {
                    return Messages.bM();
                }
            }
            set {
                SetValue(Messages.bl(), value);
            }
        }

        public string EntraClientId {
            get {
                try {
                    return GetValue(Messages.bm());
                } catch {
                    return Messages.bN();
                }
            }
            set {
                SetValue(Messages.bm(), value);
            }
        }

        public string EntraClientSecret {
            get {
                try {
                    // The stored text goes through global::A.l.Decrypt before it is returned. If
                    // the read or that call throws, Messages.aA() is returned instead.
                    return global::A.l.Decrypt(GetValue(Messages.bn()));
                } catch {
                    return Messages.aA();
                }
            }
            set {
                // The plain secret is never stored; only the output of global::A.l.Encrypt is written.
                string encrypted = global::A.l.Encrypt(value, true);
                SetValue(Messages.bn(), encrypted);
            }
        }

        public bool CodeUseWiegand26 {
            get {
                try {
                    return bool.Parse(GetValue(Messages.bO()));
                } catch {
                    return DefaultCodeUseWiegand26;
                }
            }
            set {
                SetValue(Messages.bO(), value.ToString());
            }
        }

        public int EntraMaxDaysBack {
            get {
                try {
                    return int.Parse(GetValue(Messages.bo()));
                } catch {
                    return DefaultEntraMaxDaysBack;
                }
            }
            set {
                SetValue(Messages.bo(), value.ToString());
            }
        }

        public Dictionary<string, string> TranslationMap {
            get {
                Dictionary<string, string> map = new Dictionary<string, string>();

                int index = 0;
                Tuple<string, string> pair;
                while (true) {
                    // Reads pairs from index 0 until ReadTranslation returns null. map.Add throws
                    // ArgumentException on a repeated name and nothing here catches it, so stored
                    // names must be distinct.
                    pair = ReadTranslation(index++);
                    if (pair == null) {
                        break;
                    }
                    map.Add(pair.Item1, pair.Item2);
                }

                return map;
            }
            set {
                RemoveIndexedValues(Messages.bP());
                RemoveIndexedValues(Messages.bp());
                if (value != null && value.Count > 0) {
                    // The new pairs are written in the dictionary's enumeration order, with each
                    // name and its value under the same index, which is how ReadTranslation pairs
                    // them back.
                    int index = 0;
                    foreach (KeyValuePair<string, string> pair in value) {
                        SetValue(IndexedKey(Messages.bP(), index), pair.Key);
                        SetValue(IndexedKey(Messages.bp(), index), pair.Value);
                        index++;
                    }
                }
            }
        }

        #endregion



        #region Properties (Code generator)

        public bool TestMode {
            get {
                try {
                    return bool.Parse(GetValue(Messages.bQ()));
                } catch {
                    return DefaultTestMode;
                }
            }
            set {
                SetValue(Messages.bQ(), value.ToString());
            }
        }

        public int CodeRangeBegin {
            get {
                try {
                    // Begin and end are read independently, and nothing here checks that begin is
                    // not above end.
                    return int.Parse(GetValue(Messages.bq()));
                } catch {
                    return DefaultCodeRangeBegin;
                }
            }
            set {
                SetValue(Messages.bq(), value.ToString());
            }
        }

        public int CodeRangeEnd {
            get {
                try {
                    return int.Parse(GetValue(Messages.bR()));
                } catch {
                    return DefaultCodeRangeEnd;
                }
            }
            set {
                SetValue(Messages.bR(), value.ToString());
            }
        }

        #endregion



        #region Properties (Testing / Debugging)

        public int BookingDurationMinutes {
            get {
                try {
                    return int.Parse(GetValue(Messages.br()));
                } catch {
                    return DefaultBookingDurationMinutes;
                }
            }
            set {
                SetValue(Messages.br(), value.ToString());
            }
        }

        /// <summary>
        /// Read-only here: there is no setter, and a failed read returns Messages.aA().
        /// </summary>
        public string TestEmailAddress {
            get {
                try {
                    return GetValue(Messages.bS());
                } catch {
                    return Messages.aA();
                }
            }
        }

        #endregion



        #region Internal utilities

        /// <summary>
        /// Returns null only when the name key is missing, which ends the BookingRules loop. A
        /// missing or unreadable ACU key still yields the rule, with an empty list. RuleValue is
        /// neither read nor written here, so rules read back have it null.
        /// </summary>
        private BookingRule ReadRule(int index) {
            BookingRule rule = new BookingRule();

            try {
                rule.RuleName = GetValue(IndexedKey(Messages.bs(), index));
            } catch {
                return null;
            }

            try {
                rule.AcuIds = new List<int>();
                // ACU ids are stored comma-separated. Parts that are not integers are dropped
                // silently, so "1,x,3" becomes [1, 3].
                string[] parts = GetValue(IndexedKey(Messages.bT(), index)).Split(new char[] { ',' });
                foreach (var part in parts) {
                    // int.TryParse allows white space around a number, so "1, 2" gives [1, 2]. An
                    // empty stored value splits into one empty part and gives [].
                    if (int.TryParse(part, out int number)) {
                        rule.AcuIds.Add(number);
                    }
                }
            } catch {
                rule.AcuIds = new List<int>();
            }

            return rule;
        }

        /// <summary>
        /// A pair needs both keys. A missing value key returns null just like a missing name, so
        /// TranslationMap stops at that index.
        /// </summary>
        private Tuple<string, string> ReadTranslation(int index) {
            string name;
            try {
                name = GetValue(IndexedKey(Messages.bP(), index));
            } catch {
                return null;
            }

            string translated;
            try {
                translated = GetValue(IndexedKey(Messages.bp(), index));
            } catch {
                return null;
            }

            return new Tuple<string, string>(name, translated);
        }

        /// <summary>
        /// Each removal has its own try, so a failure on one key does not stop the removal of the
        /// other.
        /// </summary>
        private void RemoveRule(int index) {
            try {
                RemoveValue(IndexedKey(Messages.bs(), index));
            } catch {
            }
            try {
                RemoveValue(IndexedKey(Messages.bT(), index));
            } catch {
            }
        }

        private void WriteRule(BookingRule rule, int index) {
            // A null rule writes nothing.
            if (rule != null) {
                SetValue(IndexedKey(Messages.bs(), index), rule.RuleName);
                // The separator comes from Messages.N(), while ReadRule splits on ','. The two
                // must match for ACU ids to round-trip.
                SetValue(IndexedKey(Messages.bT(), index), string.Join(Messages.N(), rule.AcuIds));
            }
        }

        /// <summary>
        /// Builds keys with the same Messages.Bz() format that IcalUrls uses inline, so both
        /// numbered schemes share one key shape.
        /// </summary>
        private string IndexedKey(string prefix, int index) => string.Format(Messages.Bz(), prefix, index);

        private string ResolvePath(string path) {
            // Only a path with no directory part, such as "note.txt", gets the executing
            // assembly's folder put in front of it. "templates/note.txt" or a full path is
            // returned unchanged, so a relative path that names folders stays relative.
            if (string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(path))) {
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), path);
            }
            return path;
        }

        #endregion
    }
}
