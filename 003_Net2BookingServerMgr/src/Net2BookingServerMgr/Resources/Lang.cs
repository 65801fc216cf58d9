/*
 * Gives the program its localized strings as static properties. Each property reads the entry
 * whose key is the same as its own name from the "Net2BookingServerMgr.Resources.Lang" resources
 * of this assembly. One ResourceManager is built the first time any property is read, and it is
 * kept in a static field. Every property then calls GetString with one shared culture, so setting
 * Culture once changes the language of every later read. Callers such as the Entra controller read
 * these properties directly, for example as the caption of an error box.
 */
namespace Net2BookingServerMgr.Resources {

    /// <summary>
    /// Lang is internal and all its useful members are static, so only this assembly can reach the
    /// strings, and no caller ever needs a Lang instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Lang {
        
        /// <summary>
        /// Holds the one ResourceManager that every property uses. It stays null until
        /// ResourceManager is first read, so no resource lookup happens just because the type is
        /// loaded.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// The culture passed to every GetString call. It is null until Culture is set, and with
        /// null the lookups follow the calling thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor does nothing, because all data is reached through static members, so
        /// creating a Lang instance gives a caller nothing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
        }
        
        /// <summary>
        /// Creates the manager on the first read and returns that same instance on later reads. The
        /// base name must be the namespace plus the resource name embedded in this assembly. If it
        /// is not, ResourceManager.GetString throws MissingManifestResourceException on the first
        /// string lookup, because no resources can be found.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals tests the field against null directly, without using any
                // equality operator a type might define.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The manager is built into a local variable first and only then stored, so
                    // the field goes straight from null to a complete manager.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Net2BookingServerMgr.Resources.Lang", typeof(Lang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Culture is static, so a value set here applies at once to every property of Lang, for
        /// every caller, until it is set again.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting null sends lookups back to the thread's current UI culture. Setting a
            // specific culture makes each later read search that culture's resources first. For a
            // key that culture lacks, the search moves to the parent culture and then to the
            // neutral resources.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The key passed to GetString is the property name spelled the same way, here "add". The
        /// string is fetched again on every access and never stored here, so a change of Culture
        /// shows up on the very next read.
        /// </summary>
        internal static string add {
            get {
                return ResourceManager.GetString("add", resourceCulture);
            }
        }
        
        /// <summary>
        /// A property and its key must match exactly. A key that is in neither the chosen culture
        /// nor the neutral resources makes GetString return null, so the caller gets null, not an
        /// exception.
        /// </summary>
        internal static string appSettings {
            get {
                return ResourceManager.GetString("appSettings", resourceCulture);
            }
        }
        
        internal static string bookersDepartment {
            get {
                return ResourceManager.GetString("bookersDepartment", resourceCulture);
            }
        }
        
        internal static string bookersIdentifier {
            get {
                return ResourceManager.GetString("bookersIdentifier", resourceCulture);
            }
        }
        
        internal static string bookersMarkerField {
            get {
                return ResourceManager.GetString("bookersMarkerField", resourceCulture);
            }
        }
        
        internal static string bookingDuration {
            get {
                return ResourceManager.GetString("bookingDuration", resourceCulture);
            }
        }
        
        internal static string bookingSystem {
            get {
                return ResourceManager.GetString("bookingSystem", resourceCulture);
            }
        }
        
        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        internal static string clientId {
            get {
                return ResourceManager.GetString("clientId", resourceCulture);
            }
        }
        
        internal static string clientSecret {
            get {
                return ResourceManager.GetString("clientSecret", resourceCulture);
            }
        }
        
        internal static string days {
            get {
                return ResourceManager.GetString("days", resourceCulture);
            }
        }
        
        internal static string disabled {
            get {
                return ResourceManager.GetString("disabled", resourceCulture);
            }
        }
        
        internal static string domain {
            get {
                return ResourceManager.GetString("domain", resourceCulture);
            }
        }
        
        internal static string enableNotifications {
            get {
                return ResourceManager.GetString("enableNotifications", resourceCulture);
            }
        }
        
        internal static string entraConfiguration {
            get {
                return ResourceManager.GetString("entraConfiguration", resourceCulture);
            }
        }
        
        internal static string entraOutlook {
            get {
                return ResourceManager.GetString("entraOutlook", resourceCulture);
            }
        }
        
        internal static string entraSystemOutlook {
            get {
                return ResourceManager.GetString("entraSystemOutlook", resourceCulture);
            }
        }
        
        /// <summary>
        /// EntraConfigCtrl uses this text as the caption of the message box it shows when the
        /// background room fetch ends with an error.
        /// </summary>
        internal static string failed {
            get {
                return ResourceManager.GetString("failed", resourceCulture);
            }
        }
        
        internal static string fallbackAccessLevel {
            get {
                return ResourceManager.GetString("fallbackAccessLevel", resourceCulture);
            }
        }
        
        internal static string fetchInterval {
            get {
                return ResourceManager.GetString("fetchInterval", resourceCulture);
            }
        }
        
        internal static string fetchSelectResources {
            get {
                return ResourceManager.GetString("fetchSelectResources", resourceCulture);
            }
        }
        
        internal static string genericSettings {
            get {
                return ResourceManager.GetString("genericSettings", resourceCulture);
            }
        }
        
        internal static string graceTimeAfter {
            get {
                return ResourceManager.GetString("graceTimeAfter", resourceCulture);
            }
        }
        
        internal static string graceTimeBefore {
            get {
                return ResourceManager.GetString("graceTimeBefore", resourceCulture);
            }
        }
        
        internal static string icalConfiguration {
            get {
                return ResourceManager.GetString("icalConfiguration", resourceCulture);
            }
        }
        
        internal static string icalFeedBooked {
            get {
                return ResourceManager.GetString("icalFeedBooked", resourceCulture);
            }
        }
        
        internal static string icalFeedCatermonkey {
            get {
                return ResourceManager.GetString("icalFeedCatermonkey", resourceCulture);
            }
        }
        
        internal static string icalFeedSkedda {
            get {
                return ResourceManager.GetString("icalFeedSkedda", resourceCulture);
            }
        }
        
        internal static string icalSystemBooked {
            get {
                return ResourceManager.GetString("icalSystemBooked", resourceCulture);
            }
        }
        
        internal static string icalSystemCatermonkey {
            get {
                return ResourceManager.GetString("icalSystemCatermonkey", resourceCulture);
            }
        }
        
        internal static string icalSystemSkedda {
            get {
                return ResourceManager.GetString("icalSystemSkedda", resourceCulture);
            }
        }
        
        internal static string icalUrls {
            get {
                return ResourceManager.GetString("icalUrls", resourceCulture);
            }
        }
        
        internal static string includeAllAttendees {
            get {
                return ResourceManager.GetString("includeAllAttendees", resourceCulture);
            }
        }
        
        internal static string manual {
            get {
                return ResourceManager.GetString("manual", resourceCulture);
            }
        }
        
        internal static string messageExplain {
            get {
                return ResourceManager.GetString("messageExplain", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every other property, this one returns the stored text as it is. Anything that
        /// fills in a template or formats the text happens in the code that reads it.
        /// </summary>
        internal static string messageHtmlTemplate {
            get {
                return ResourceManager.GetString("messageHtmlTemplate", resourceCulture);
            }
        }
        
        internal static string messageTextTemplate {
            get {
                return ResourceManager.GetString("messageTextTemplate", resourceCulture);
            }
        }
        
        internal static string minutes {
            get {
                return ResourceManager.GetString("minutes", resourceCulture);
            }
        }
        
        internal static string noMail {
            get {
                return ResourceManager.GetString("noMail", resourceCulture);
            }
        }
        
        internal static string noSystem {
            get {
                return ResourceManager.GetString("noSystem", resourceCulture);
            }
        }
        
        internal static string notificationSettings {
            get {
                return ResourceManager.GetString("notificationSettings", resourceCulture);
            }
        }
        
        internal static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }
        
        internal static string pleaseSelectSystem {
            get {
                return ResourceManager.GetString("pleaseSelectSystem", resourceCulture);
            }
        }
        
        internal static string qrRange {
            get {
                return ResourceManager.GetString("qrRange", resourceCulture);
            }
        }
        
        internal static string remove {
            get {
                return ResourceManager.GetString("remove", resourceCulture);
            }
        }
        
        internal static string removeResource {
            get {
                return ResourceManager.GetString("removeResource", resourceCulture);
            }
        }
        
        internal static string removeUrl {
            get {
                return ResourceManager.GetString("removeUrl", resourceCulture);
            }
        }
        
        internal static string removeUserAfter {
            get {
                return ResourceManager.GetString("removeUserAfter", resourceCulture);
            }
        }
        
        internal static string resourceAcuRelation {
            get {
                return ResourceManager.GetString("resourceAcuRelation", resourceCulture);
            }
        }
        
        internal static string resources {
            get {
                return ResourceManager.GetString("resources", resourceCulture);
            }
        }
        
        internal static string selectAcusForResource {
            get {
                return ResourceManager.GetString("selectAcusForResource", resourceCulture);
            }
        }
        
        internal static string selectBookingSystem {
            get {
                return ResourceManager.GetString("selectBookingSystem", resourceCulture);
            }
        }
        
        internal static string sender {
            get {
                return ResourceManager.GetString("sender", resourceCulture);
            }
        }
        
        internal static string subject {
            get {
                return ResourceManager.GetString("subject", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys that start with tt are looked up exactly like all the others, because the prefix
        /// plays no part in the lookup.
        /// </summary>
        internal static string ttAddCalendarUrl {
            get {
                return ResourceManager.GetString("ttAddCalendarUrl", resourceCulture);
            }
        }
        
        internal static string ttAddResource {
            get {
                return ResourceManager.GetString("ttAddResource", resourceCulture);
            }
        }
        
        internal static string ttBookersDepartment {
            get {
                return ResourceManager.GetString("ttBookersDepartment", resourceCulture);
            }
        }
        
        internal static string ttBookersMarkerField {
            get {
                return ResourceManager.GetString("ttBookersMarkerField", resourceCulture);
            }
        }
        
        internal static string ttBookingDuration {
            get {
                return ResourceManager.GetString("ttBookingDuration", resourceCulture);
            }
        }
        
        internal static string ttBrowseHtmlTemplate {
            get {
                return ResourceManager.GetString("ttBrowseHtmlTemplate", resourceCulture);
            }
        }
        
        internal static string ttBrowseTextTemplate {
            get {
                return ResourceManager.GetString("ttBrowseTextTemplate", resourceCulture);
            }
        }
        
        internal static string ttCalendarUrl {
            get {
                return ResourceManager.GetString("ttCalendarUrl", resourceCulture);
            }
        }
        
        internal static string ttChangeAssociatedAcus {
            get {
                return ResourceManager.GetString("ttChangeAssociatedAcus", resourceCulture);
            }
        }
        
        internal static string ttCodeRangeBegin {
            get {
                return ResourceManager.GetString("ttCodeRangeBegin", resourceCulture);
            }
        }
        
        internal static string ttCodeRangeEnd {
            get {
                return ResourceManager.GetString("ttCodeRangeEnd", resourceCulture);
            }
        }
        
        internal static string ttEditHtmlTemplate {
            get {
                return ResourceManager.GetString("ttEditHtmlTemplate", resourceCulture);
            }
        }
        
        internal static string ttEditTextTemplate {
            get {
                return ResourceManager.GetString("ttEditTextTemplate", resourceCulture);
            }
        }
        
        internal static string ttEnableMailFirst {
            get {
                return ResourceManager.GetString("ttEnableMailFirst", resourceCulture);
            }
        }
        
        internal static string ttEntraClientId {
            get {
                return ResourceManager.GetString("ttEntraClientId", resourceCulture);
            }
        }
        
        internal static string ttEntraClientSecret {
            get {
                return ResourceManager.GetString("ttEntraClientSecret", resourceCulture);
            }
        }
        
        internal static string ttEntraDomain {
            get {
                return ResourceManager.GetString("ttEntraDomain", resourceCulture);
            }
        }
        
        internal static string ttFallbackAccessLevel {
            get {
                return ResourceManager.GetString("ttFallbackAccessLevel", resourceCulture);
            }
        }
        
        internal static string ttGraceMinutesAfter {
            get {
                return ResourceManager.GetString("ttGraceMinutesAfter", resourceCulture);
            }
        }
        
        internal static string ttGraceMinutesBefore {
            get {
                return ResourceManager.GetString("ttGraceMinutesBefore", resourceCulture);
            }
        }
        
        internal static string ttIncludeAllAttendees {
            get {
                return ResourceManager.GetString("ttIncludeAllAttendees", resourceCulture);
            }
        }
        
        internal static string ttMessageHtmlTemplate {
            get {
                return ResourceManager.GetString("ttMessageHtmlTemplate", resourceCulture);
            }
        }
        
        internal static string ttMessageTextTemplate {
            get {
                return ResourceManager.GetString("ttMessageTextTemplate", resourceCulture);
            }
        }
        
        internal static string ttMinimumFetchInterval {
            get {
                return ResourceManager.GetString("ttMinimumFetchInterval", resourceCulture);
            }
        }
        
        internal static string ttNotificationSender {
            get {
                return ResourceManager.GetString("ttNotificationSender", resourceCulture);
            }
        }
        
        internal static string ttNotificationSubject {
            get {
                return ResourceManager.GetString("ttNotificationSubject", resourceCulture);
            }
        }
        
        internal static string ttRemoveAfterDays {
            get {
                return ResourceManager.GetString("ttRemoveAfterDays", resourceCulture);
            }
        }
        
        internal static string ttRemoveResource {
            get {
                return ResourceManager.GetString("ttRemoveResource", resourceCulture);
            }
        }
        
        internal static string ttRemoveUrl {
            get {
                return ResourceManager.GetString("ttRemoveUrl", resourceCulture);
            }
        }
        
        internal static string ttResourceName {
            get {
                return ResourceManager.GetString("ttResourceName", resourceCulture);
            }
        }
        
        internal static string ttSelectBookingSystem {
            get {
                return ResourceManager.GetString("ttSelectBookingSystem", resourceCulture);
            }
        }
        
        internal static string ttUseWiegand {
            get {
                return ResourceManager.GetString("ttUseWiegand", resourceCulture);
            }
        }
        
        internal static string ttWarnAutoBookersIdentifier {
            get {
                return ResourceManager.GetString("ttWarnAutoBookersIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last entry. The properties are sorted alphabetically by key, from add to
        /// useWiegand26.
        /// </summary>
        internal static string useWiegand26 {
            get {
                return ResourceManager.GetString("useWiegand26", resourceCulture);
            }
        }
    }
}
