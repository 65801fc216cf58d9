using A;
using App.Booking;
using AzureADXS.AzureDAOs;
using AzureADXS.Logic;
using B;
using BookingOptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Net2BookingServerMgr.Resources;
using Net2MgrBase.Controller;

namespace Net2BookingServerMgr.Controller {

    /// <summary>
    /// The controller for the Entra access configuration screen.
    /// </summary>
    public class EntraConfigCtrl : I_Controller {

        /// <summary>
        /// The panel displayed by the controller.
        /// </summary>
        private readonly EntraConfigPanel m_panel;

        /// <summary>
        /// The settings to work with.
        /// </summary>
        private readonly BookingSettings m_settings;

        /// <summary>
        /// Indicating if <see cref="Init"/> has been called, hence <see cref="WriteSettings"/> can write valid information.
        /// </summary>
        private bool m_initialized;

        /// <summary>
        /// It's bad UI to show all overridden translations if the user has never activated visibility of the sub-view controller.
        /// Hence we keep track of that here.
        /// </summary>
        private bool m_wasActivated;

        /// <summary>
        /// Fetches the available rooms in the background, as we need the names of all rooms for the translation table.
        /// </summary>
        private readonly BackgroundWorker m_bgw;

        /// <summary>
        /// Fired when the validity of the content of this controller changed. The new validity value is passed in the event args.
        /// </summary>
        public event BoolValueChangeHandler OnValidityChanged;

        /// <summary>
        /// Sets or gets if the panel is forced to be concealed, so the people won't see it even if they could (needed or not).
        /// </summary>
        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Just a regex to validate the Azure server's client ID.
        /// </summary>
        private readonly Regex UUID_REGEX = new Regex("^[0-9a-f]{8}-([0-9a-f]{4}-){3}[0-9a-f]{12}$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseForm">The form the panel will be a child of. For positioning purposes.</param>
        /// <param name="settings">The BookingSettings instance to work with.</param>
        /// <param name="tooltip">A tooltip to use with the panel.</param>
        public EntraConfigCtrl(Form baseForm, BookingSettings settings, ToolTip tooltip) {
            m_settings = settings;
            m_panel = new EntraConfigPanel(tooltip);
            // InputChanged fires on app credential edits, SelectionChanged on room selection
            // changes, and FetchRequested on the fetch request.
            m_panel.InputChanged += new EventHandler(this.HandleAppChange);
            m_panel.SelectionChanged += new EventHandler(this.HandleSelectionChange);
            m_panel.FetchRequested += new EventHandler(this.HandleFetchResources);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
            // The room query runs off the UI thread. RunWorkerCompleted is raised back on the UI
            // thread when the worker is started from there, so the completion handler can touch
            // the panel.
            m_bgw = new BackgroundWorker();
            m_bgw.DoWork += new DoWorkEventHandler(this.BackgroundWork);
            m_bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundComplete);
            baseForm.Controls.Add(m_panel);
        }

        /// <summary>
        /// Initiates the controller, populating the panel with settings.
        /// </summary>
        public void Init() {
            // Fills domain, client id, secret and the selected rooms from the settings before the
            // flag is set.
            m_panel.SetDomain(m_settings.EntraDomain);
            m_panel.SetClientId(m_settings.EntraClientId);
            m_panel.SetClientSecret(m_settings.EntraClientSecret);
            m_panel.SetIncludeAttendees(m_settings.IncludeAllAttendees);
            // The stored rooms are listed and ticked after the text boxes, whose changes clear the list.
            m_panel.SetResources(m_settings.TranslationMap.Select(room => { RoomEntry entry = new RoomEntry(); entry.SetMailbox(room.Key); entry.SetDisplayName(room.Value); return entry; }).ToList());
            m_panel.SelectResources(m_settings.TranslationMap.Keys.ToList());
            m_initialized = true;
        }

        public void Activate() {
            // Once the panel has been shown, the translations come from the panel instead of the
            // stored settings.
            m_wasActivated = true;
            m_panel.Visible = true;
        }

        public void DeActivate() {
            m_panel.Visible = false;
        }

        private bool AreAppSettingsValid {
            get {
                // The domain and secret must not be blank. The client id must be a GUID in
                // 8-4-4-4-12 hex form, case-insensitive, for example
                // "0a1b2c3d-0000-1111-2222-333344445555".
                return !string.IsNullOrWhiteSpace(this.m_panel.GetDomain())
                    && this.UUID_REGEX.IsMatch(this.m_panel.GetClientId())
                    && !string.IsNullOrWhiteSpace(this.m_panel.GetClientSecret());
            }
        }

        public Dictionary<string, string> ResourceNameTranslations {
            get {
                if (m_wasActivated) {
                    // A copy is returned, so callers cannot change the panel's table through it.
                    return new Dictionary<string, string>(m_panel.GetSelectedResources());
                }
                return m_settings.TranslationMap;
            }
        }

        /// <summary>
        /// The app settings must be valid and at least one resource must be selected.
        /// </summary>
        public bool IsValid() {
            // A concealed panel never blocks saving, reports no change and writes nothing.
            if (MustBeConcealed) {
                return true;
            }
            // Valid app settings alone are not enough; at least one room must also be selected.
            return AreAppSettingsValid && m_panel.GetSelectedResourceIds().Count > 0;
        }

        /// <summary>
        /// Checks if the content of the controlled panel changed, compared to the settings.
        /// </summary>
        public bool IsChanged() {
            if (MustBeConcealed) {
                return false;
            }
            return m_panel.GetDomain() != m_settings.EntraDomain
                || m_panel.GetClientId() != m_settings.EntraClientId
                || m_panel.GetClientSecret() != m_settings.EntraClientSecret
                || m_panel.GetIncludeAttendees() != m_settings.IncludeAllAttendees
                || this.AreDifferent(ResourceNameTranslations, m_settings.TranslationMap);
        }

        /// <summary>
        /// Writes the content of the controlled panel back into the settings.
        /// </summary>
        public void WriteSettings() {
            if (MustBeConcealed) {
                return;
            }
            if (m_initialized) {
                m_settings.EntraDomain = m_panel.GetDomain();
                m_settings.EntraClientId = m_panel.GetClientId();
                m_settings.EntraClientSecret = m_panel.GetClientSecret();
                m_settings.IncludeAllAttendees = m_panel.GetIncludeAttendees();
                // Before the first activation this writes back the stored translations unchanged.
                m_settings.TranslationMap = ResourceNameTranslations;
            }
            if (!IsValid()) {
                m_settings.SetValidSetup(false);
            }
        }

        private void HandleAppChange(object sender, EventArgs args) {
            if (m_panel != null) {
                // Changed credentials drop the fetched rooms and name list, because they belonged
                // to the old app.
                m_panel.SetSelectionEnabled(this.AreAppSettingsValid);
                m_panel.SetResources(null);
                m_panel.SelectResources(null);
            }
            this.CheckValidation();
        }
        private void HandleSelectionChange(object sender, EventArgs args) {
            this.CheckValidation();
        }
        private void HandleFetchResources(object sender, EventArgs args) {
            // Set to true here and back to false in BackgroundComplete. RunWorkerAsync throws if a
            // fetch is already running.
            m_panel.SetBusy(true);
            this.HandleAppChange(this, EventArgs.Empty);
            // The text fields are copied on the UI thread, because the worker must not read
            // controls.
            var settings = new AppSettings() {
                Domain = m_panel.GetDomain(),
                ClientId = m_panel.GetClientId(),
                ClientSecret = m_panel.GetClientSecret(),
            };
            m_bgw.RunWorkerAsync(settings);
        }

        private void BackgroundWork(object sender, DoWorkEventArgs e) {
            AppSettings requestSettings = (AppSettings)e.Argument;
            // Runs on the worker thread. Any exception ends up in e.Error and is handled in
            // BackgroundComplete.
            AzureXS azure = new AzureXS(requestSettings.Domain, requestSettings.ClientId, requestSettings.ClientSecret);
            var resources = azure.GetAllRooms();
            e.Result = resources;
        }

        private void BackgroundComplete(object sender, RunWorkerCompletedEventArgs e) {
            // Runs on both success and failure, so the busy state set before the fetch is always
            // cleared.
            m_panel.SetBusy(false);
            if (e.Error == null) {
                List<RoomEntry> resources = new List<RoomEntry>();
                if (e.Result != null) {
                    foreach (AzureRoom room in (List<AzureRoom>)e.Result) {
                        RoomEntry resource = new RoomEntry();
                        resource.SetDisplayName(room.displayName);
                        resource.SetMailbox(room.emailAddress);
                        resources.Add(resource);
                    }
                    // Sorted by display name. A room with a null display name makes CompareTo
                    // throw inside this handler.
                    resources.Sort((RoomEntry x, RoomEntry y) => { return x.GetDisplayName().CompareTo(y.GetDisplayName()); });
                }
                m_panel.SetResources(resources);
                // The stored translation keys are passed together with the new room list.
                m_panel.SelectResources(this.m_settings.TranslationMap.Keys.ToList());
            } else {
                // On failure the lists cleared by HandleAppChange stay empty, so no room stays
                // selected and IsValid stays false.
                MessageBox.Show(e.Error.Message, Lang.failed, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            this.CheckValidation();
        }

        protected void CheckValidation() {
            if (OnValidityChanged != null) {
                try {
                    OnValidityChanged(this, IsValid());
                } catch (Exception) {
                }
            }
        }

        private bool AreDifferent(Dictionary<string, string> a, Dictionary<string, string> b) {
            // A null on either side always counts as different.
            if (a == null || b == null) {
                return true;
            }
            return !a.OrderBy(kv => kv.Key).SequenceEqual(b.OrderBy(kv => kv.Key));
        }

        /// <summary>
        /// Used for the exchange of request settings between GUI and background thread, in a somewhat type-safe way.
        /// </summary>
        private class AppSettings {
            public string Domain { get; set; }
            public string ClientId { get; set; }
            public string ClientSecret { get; set; }
        }
    }
}
