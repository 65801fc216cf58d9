using System.Drawing;
using System.Windows.Forms;
using B;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The licence page: the machine identifier, the licence key, the licence type (shown only) and
    /// whether the licence or the trial holds.
    /// </summary>
    public class LicenceCtrl : I_Controller
    {
        private readonly SettingsStore m_settings;
        private readonly I_LicenceControl m_licence;
        private readonly Panel m_panel = new Panel { Location = new Point(38, 68), Size = new Size(574, 388), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
        private readonly TextBox m_machine = new TextBox { Name = "machineIdentifier", Location = new Point(160, 16), Size = new Size(396, 27), ReadOnly = true };
        private readonly TextBox m_key = new TextBox { Name = "licenceKey", Location = new Point(160, 52), Size = new Size(396, 27) };
        private readonly Label m_type = new Label { Name = "licenceType", Location = new Point(160, 92), Size = new Size(396, 23) };
        private readonly Label m_state = new Label { Name = "licenceState", Location = new Point(160, 124), Size = new Size(396, 23) };

        public LicenceCtrl(Form baseForm, SettingsStore settings, ToolTip tooltip, I_LicenceControl licence)
        {
            m_settings = settings;
            m_licence = licence;
            m_panel.Controls.AddRange(new Control[]
            {
                new Label { Text = "Machine", Location = new Point(16, 19), AutoSize = true }, m_machine,
                new Label { Text = "Licence key", Location = new Point(16, 55), AutoSize = true }, m_key,
                new Label { Text = "Licence type", Location = new Point(16, 92), AutoSize = true }, m_type,
                new Label { Text = "State", Location = new Point(16, 124), AutoSize = true }, m_state,
            });
            tooltip.SetToolTip(m_key, "The licence key for this machine");
            m_key.Leave += (sender, e) => ShowState();
            baseForm.Controls.Add(m_panel);
        }

        /// <summary>
        /// The page is always valid, so its validity never changes.
        /// </summary>
        public event BoolValueChangeHandler OnValidityChanged { add { } remove { } }

        public bool MustBeConcealed { get; set; }

        public void Init()
        {
            m_machine.Text = m_licence.GetMachineIdentifier();
            m_key.Text = m_settings.Q();
            m_type.Text = m_settings.g().ToString();
            ShowState();
        }

        public void Activate()
        {
            ShowState();
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        /// <summary>
        /// The page holds nothing invalid: the licence is checked when the service is started.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            return m_key.Text != m_settings.Q();
        }

        public void WriteSettings()
        {
            m_settings.SetLicenceKey(m_key.Text.Trim());
        }

        /// <summary>
        /// Whether the licence of the stored type or the trial holds, as the tray checks it.
        /// </summary>
        private void ShowState()
        {
            if (m_licence.IsLicensed(m_settings.g()))
            {
                m_state.Text = "Licensed";
            }
            else
            {
                m_state.Text = m_licence.IsTrialValid() ? "Trial valid until " + m_settings.B().ToShortDateString() : "Not licensed; the trial has ended";
            }
        }
    }
}
