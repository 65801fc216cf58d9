namespace Net2MgrBase.Resources {

    /// <summary>
    /// Strongly typed access to the library's UI strings, looked up in the
    /// "Net2MgrBase.Resources.Generic_lang" resources of this assembly for the current UI culture.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Generic_lang {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Generic_lang() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Net2MgrBase.Resources.Generic_lang", typeof(Generic_lang).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string activeInstance {
            get {
                return ResourceManager.GetString("activeInstance", resourceCulture);
            }
        }

        internal static string alreadyActive {
            get {
                return ResourceManager.GetString("alreadyActive", resourceCulture);
            }
        }

        internal static string caseSensitive {
            get {
                return ResourceManager.GetString("caseSensitive", resourceCulture);
            }
        }

        internal static string chooseMailServer {
            get {
                return ResourceManager.GetString("chooseMailServer", resourceCulture);
            }
        }

        internal static string configure {
            get {
                return ResourceManager.GetString("configure", resourceCulture);
            }
        }

        internal static string configureFirst {
            get {
                return ResourceManager.GetString("configureFirst", resourceCulture);
            }
        }

        internal static string errors {
            get {
                return ResourceManager.GetString("errors", resourceCulture);
            }
        }

        internal static string errorsTT {
            get {
                return ResourceManager.GetString("errorsTT", resourceCulture);
            }
        }

        internal static string exit {
            get {
                return ResourceManager.GetString("exit", resourceCulture);
            }
        }

        internal static string filterText {
            get {
                return ResourceManager.GetString("filterText", resourceCulture);
            }
        }

        internal static string languageSettings {
            get {
                return ResourceManager.GetString("languageSettings", resourceCulture);
            }
        }

        internal static string mailDestination {
            get {
                return ResourceManager.GetString("mailDestination", resourceCulture);
            }
        }

        internal static string mailFrom {
            get {
                return ResourceManager.GetString("mailFrom", resourceCulture);
            }
        }

        internal static string mailSettings {
            get {
                return ResourceManager.GetString("mailSettings", resourceCulture);
            }
        }

        internal static string mailTo {
            get {
                return ResourceManager.GetString("mailTo", resourceCulture);
            }
        }

        internal static string mbErrorMessage {
            get {
                return ResourceManager.GetString("mbErrorMessage", resourceCulture);
            }
        }

        internal static string messageFilters {
            get {
                return ResourceManager.GetString("messageFilters", resourceCulture);
            }
        }

        internal static string password {
            get {
                return ResourceManager.GetString("password", resourceCulture);
            }
        }

        internal static string reports {
            get {
                return ResourceManager.GetString("reports", resourceCulture);
            }
        }

        internal static string reportsTT {
            get {
                return ResourceManager.GetString("reportsTT", resourceCulture);
            }
        }

        internal static string roleEventsOnly {
            get {
                return ResourceManager.GetString("roleEventsOnly", resourceCulture);
            }
        }

        internal static string roleStandard {
            get {
                return ResourceManager.GetString("roleStandard", resourceCulture);
            }
        }

        internal static string roleSupervisor {
            get {
                return ResourceManager.GetString("roleSupervisor", resourceCulture);
            }
        }

        internal static string roleSystemEngineer {
            get {
                return ResourceManager.GetString("roleSystemEngineer", resourceCulture);
            }
        }

        internal static string roleTimesheetAdministrator {
            get {
                return ResourceManager.GetString("roleTimesheetAdministrator", resourceCulture);
            }
        }

        internal static string roleTimesheetOnly {
            get {
                return ResourceManager.GetString("roleTimesheetOnly", resourceCulture);
            }
        }

        internal static string roleTokenAdministrator {
            get {
                return ResourceManager.GetString("roleTokenAdministrator", resourceCulture);
            }
        }

        internal static string sendTestEmail {
            get {
                return ResourceManager.GetString("sendTestEmail", resourceCulture);
            }
        }

        internal static string serviceAlreadyStopped {
            get {
                return ResourceManager.GetString("serviceAlreadyStopped", resourceCulture);
            }
        }

        internal static string serviceIsAlreadyRunning {
            get {
                return ResourceManager.GetString("serviceIsAlreadyRunning", resourceCulture);
            }
        }

        internal static string settingsManager {
            get {
                return ResourceManager.GetString("settingsManager", resourceCulture);
            }
        }

        internal static string smtpHost {
            get {
                return ResourceManager.GetString("smtpHost", resourceCulture);
            }
        }

        internal static string smtpMailSettings {
            get {
                return ResourceManager.GetString("smtpMailSettings", resourceCulture);
            }
        }

        internal static string smtpPort {
            get {
                return ResourceManager.GetString("smtpPort", resourceCulture);
            }
        }

        internal static string smtpStandard {
            get {
                return ResourceManager.GetString("smtpStandard", resourceCulture);
            }
        }

        internal static string smtpUserName {
            get {
                return ResourceManager.GetString("smtpUserName", resourceCulture);
            }
        }

        internal static string startService {
            get {
                return ResourceManager.GetString("startService", resourceCulture);
            }
        }

        internal static string stopService {
            get {
                return ResourceManager.GetString("stopService", resourceCulture);
            }
        }

        internal static string textToFilter {
            get {
                return ResourceManager.GetString("textToFilter", resourceCulture);
            }
        }

        internal static string unfiltered {
            get {
                return ResourceManager.GetString("unfiltered", resourceCulture);
            }
        }

        internal static string unfilteredTT {
            get {
                return ResourceManager.GetString("unfilteredTT", resourceCulture);
            }
        }

        internal static string useMail {
            get {
                return ResourceManager.GetString("useMail", resourceCulture);
            }
        }

        internal static string useMailTT {
            get {
                return ResourceManager.GetString("useMailTT", resourceCulture);
            }
        }

        internal static string warnings {
            get {
                return ResourceManager.GetString("warnings", resourceCulture);
            }
        }

        internal static string warningsTT {
            get {
                return ResourceManager.GetString("warningsTT", resourceCulture);
            }
        }

        internal static string wrongState {
            get {
                return ResourceManager.GetString("wrongState", resourceCulture);
            }
        }
    }
}
