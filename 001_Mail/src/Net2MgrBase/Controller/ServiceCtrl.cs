/*
 * Shows the service's state on a dialog page and starts or stops it through I_ServiceControl.
 * ShowState reads the installed and running state plus the licence status, and sets the label and
 * both buttons from them. It runs at Init, on every Activate and after every start or stop
 * attempt. The page stores no settings and is always valid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using B;
using Licensing;
using Net2Base.Generic;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The service page: whether the service is installed and runs, with start and stop. Start is
    /// offered only with a licence, a valid trial or an evaluation licence, as in the tray.
    /// </summary>
    public class ServiceCtrl : I_Controller
    {
        private readonly SettingsStore m_settings;
        private readonly I_ServiceControl m_service;
        private readonly I_LicenceControl m_licence;
        private readonly Panel m_panel = new Panel { Location = new Point(38, 68), Size = new Size(574, 388), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
        private readonly Label m_state = new Label { Name = "serviceState", Location = new Point(16, 16), Size = new Size(540, 23) };
        private readonly Button m_start = new Button { Name = "serviceStart", Text = "Start", Location = new Point(16, 52), Size = new Size(90, 27) };
        private readonly Button m_stop = new Button { Name = "serviceStop", Text = "Stop", Location = new Point(116, 52), Size = new Size(90, 27) };

        public ServiceCtrl(Form baseForm, SettingsStore settings, ToolTip tooltip, I_ServiceControl service, I_LicenceControl licence)
        {
            m_settings = settings;
            m_service = service;
            m_licence = licence;
            m_panel.Controls.AddRange(new Control[] { m_state, m_start, m_stop });
            tooltip.SetToolTip(m_start, "Start the service");
            tooltip.SetToolTip(m_stop, "Stop the service");
            m_start.Click += (sender, e) => Run(m_service.StartService);
            m_stop.Click += (sender, e) => Run(m_service.StopService);
            baseForm.Controls.Add(m_panel);
        }

        /// <summary>
        /// The page is always valid, so its validity never changes.
        /// </summary>
        public event BoolValueChangeHandler OnValidityChanged { add { } remove { } }

        public bool MustBeConcealed { get; set; }

        public void Init()
        {
            ShowState();
        }

        public void Activate()
        {
            // Refreshed on each activation, so the page shows the service state at the time it is
            // shown, not as of Init.
            ShowState();
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            return false;
        }

        public void WriteSettings()
        {
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // A failed start or stop is shown in a message box titled with the service's name,
                // instead of propagating out of the click handler.
                FlexibleMessageBox.Show(ex.Message, m_service.GetFriendlyName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after success or failure alike, so the label and buttons follow the state the
            // service reports afterwards.
            ShowState();
        }

        private void ShowState()
        {
            bool installed = m_service.IsServiceInstalled();
            // The running state is only queried when the service is installed; an uninstalled
            // service counts as not running.
            bool running = installed && m_service.IsServiceRunning();
            bool licensed = m_licence.IsLicensed(m_settings.g()) || m_licence.IsTrialValid() || m_settings.g() == LicenceType.Evaluation;
            // For example, an installed service that is not running gives "<name>: stopped".
            m_state.Text = m_service.GetFriendlyName() + ": " + (!installed ? "not installed" : running ? "running" : "stopped");
            // Start needs installed, stopped and licensed; Stop needs only running, which here
            // implies installed.
            m_start.Enabled = installed && !running && licensed;
            m_stop.Enabled = running;
        }
    }
}
