using A;
using App.Booking;
using B;
using log4net;
using Net2BookingServerMgr.Controller;
using Net2MgrBase.Controller;
using System;
using System.Windows.Forms;

namespace Net2BookingServerMgr.Controller {

    /// <summary>
    /// The controller for the booking system configuration screen.
    /// </summary>
    public class BookingSystemSelectionCtrl : I_Controller {

        /// <summary>
        /// Shared logger under the short name "BSSC".
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger("BSSC");

        /// <summary>
        /// The panel displayed by the controller.
        /// </summary>
        private BookingForms.BookingSystemPanel m_panel;

        /// <summary>
        /// The settings to work with.
        /// </summary>
        private BookingSettings m_settings;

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
        public BookingSystemSelectionCtrl(Form baseForm, BookingSettings settings, ToolTip tooltip) {
            this.m_settings = settings;
            this.m_panel = new BookingForms.BookingSystemPanel(tooltip);
            this.m_panel.SettingsChanged += new EventHandler(this.HandleChange);
            // Same position and anchoring as the other configuration panels, so only the active
            // one is visible at a time in the same area.
            this.m_panel.Location = new System.Drawing.Point(38, 68);
            this.m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_panel.Visible = false;
            baseForm.Controls.Add(this.m_panel);
        }

        /// <summary>
        /// Initiates the controller, populating the panel with settings.
        /// </summary>
        public void Init() {
            // The panel gets both values before the flag is set, so WriteSettings never copies an
            // unpopulated panel into the settings.
            this.m_panel.SetSelectedSystem(this.m_settings.BookingSystem);
            this.m_panel.SetDuration(this.m_settings.BookingDurationMinutes);
            this.m_initialized = true;
        }

        public void Activate() {
            this.m_panel.Visible = true;
        }

        public void DeActivate() {
            this.m_panel.Visible = false;
        }

        /// <summary>
        /// Returns the selected booking system.
        /// </summary>
        public BookingSettings.OutputLevel2 BookingSystem {
            get {
                return this.m_panel.SelectedSystem();
            }
        }

        /// <summary>
        /// At least one booking system must be selected.
        /// </summary>
        public bool IsValid() {
            // NONE counts as invalid, so a choice is required before the settings count as valid.
            return this.m_panel.SelectedSystem() != BookingSettings.OutputLevel2.None;
        }

        /// <summary>
        /// Checks if the content of the controlled panel changed, compared to the settings.
        /// </summary>
        public bool IsChanged() {
            // A change in either the system type or the second value counts as a change.
            return this.m_settings.BookingSystem != this.m_panel.SelectedSystem() || this.m_settings.BookingDurationMinutes != this.m_panel.GetDuration();
        }

        /// <summary>
        /// Writes the booking system selections back into the settings.
        /// </summary>
        public void WriteSettings() {
            // Before Init the panel holds defaults, and copying them would overwrite the stored
            // choice.
            if (this.m_initialized) {
                m_settings.BookingSystem = m_panel.SelectedSystem();
                m_settings.BookingDurationMinutes = m_panel.GetDuration();
            }
            // An invalid selection marks the settings store with false. This also happens when the
            // values were not written.
            if (!IsValid()) {
                m_settings.SetValidSetup(false);
            }
        }

        private void HandleChange(object sender, EventArgs args) {
            // The silent argument is ignored, because CheckValidation only raises the event.
            CheckValidation(true);
        }

        protected void CheckValidation(bool silent) {
            // Exceptions from subscribers are swallowed, so a faulty listener cannot break UI
            // event handling.
            if (OnValidityChanged != null) {
                try {
                    OnValidityChanged(this, IsValid());
                } catch (Exception) {
                }
            }
        }
    }
}
