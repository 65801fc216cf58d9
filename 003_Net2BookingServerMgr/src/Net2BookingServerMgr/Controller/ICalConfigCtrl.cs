using A;
using App.Booking;
using B;
using BookingOptions;
using Net2BookingServerMgr.Controller;
using Net2MgrBase.Controller;
using System;
using System.Windows.Forms;

namespace Net2BookingServerMgr.Controller {

    /// <summary>
    /// The controller for the iCal access configuration screen.
    /// </summary>
    public class ICalConfigCtrl : I_Controller {

        /// <summary>
        /// The panel displayed by the controller.
        /// </summary>
        private readonly ICalConfigPanel m_panel;

        /// <summary>
        /// The settings to work with.
        /// </summary>
        private readonly BookingSettings m_settings;

        /// <summary>
        /// Indicating if <see cref="Init"/> has been called, hence <see cref="WriteSettings"/> can write valid information.
        /// </summary>
        private bool m_initialized;

        /// <summary>
        /// Fired when the validity of the content of this controller changed. The new validity value is passed in the event args.
        /// </summary>
        public event BoolValueChangeHandler OnValidityChanged;

        /// <summary>
        /// Sets or gets if the panel is forced to be concealed, so the people won't see it even if they could (needed or not).
        /// </summary>
        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseForm">The form the panel will be a child of. For positioning purposes.</param>
        /// <param name="settings">The BookingSettings instance to work with.</param>
        /// <param name="tooltip">A tooltip to use with the panel.</param>
        public ICalConfigCtrl(Form baseForm, BookingSettings settings, ToolTip tooltip) {
            m_settings = settings;
            m_panel = new ICalConfigPanel(tooltip);
            m_panel.UrlsChanged += new EventHandler(this.HandleChange);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
            baseForm.Controls.Add(m_panel);
        }

        /// <summary>
        /// Initiates the controller, populating the panel with settings.
        /// </summary>
        public void Init() {
            // Loads the stored URL list before the flag is set.
            m_panel.SetUrls(m_settings.IcalUrls);
            m_initialized = true;
        }

        public void Activate() {
            m_panel.Visible = true;
        }

        public void DeActivate() {
            m_panel.Visible = false;
        }

        /// <summary>
        /// At least one URL must be defined.
        /// </summary>
        public bool IsValid() {
            if (MustBeConcealed) {
                return true;
            }
            // An empty list of URLs is invalid.
            return m_panel.GetUrls().Count > 0;
        }

        /// <summary>
        /// Checks if the content of the controlled panel changed, compared to the settings.
        /// </summary>
        public bool IsChanged() {
            if (MustBeConcealed) {
                return false;
            }
            var currentSettings = m_settings.IcalUrls;
            var panel = m_panel.GetUrls();
            // The counts must match, each stored URL must appear in the panel and each panel URL
            // among the stored ones. Order is ignored, so reordered URLs are not a change.
            if (currentSettings.Count != panel.Count) {
                return true;
            }
            foreach (var setting in currentSettings) {
                if (panel.IndexOf(setting) < 0) {
                    return true;
                }
            }
            foreach (var url in panel) {
                // With duplicates, for example stored [a, a] against panel [a, b], only this
                // check sees the change.
                if (currentSettings.IndexOf(url) < 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the content of the controlled panel back into the settings.
        /// </summary>
        public void WriteSettings() {
            if (MustBeConcealed) {
                return;
            }
            // Before Init the panel list is empty, and writing it would erase the stored URLs.
            if (m_initialized) {
                m_settings.IcalUrls = m_panel.GetUrls();
            }
            // With no URLs the store is marked invalid, even though the empty list was written
            // above.
            if (!IsValid()) {
                m_settings.SetValidSetup(false);
            }
        }

        private void HandleChange(object sender, EventArgs args) {
            CheckValidation();
        }

        protected void CheckValidation() {
            if (OnValidityChanged != null) {
                try {
                    // Listener exceptions are swallowed so that editing URLs cannot fail because
                    // of a subscriber.
                    OnValidityChanged(this, IsValid());
                } catch (Exception) {
                }
            }
        }
    }
}
