/*
 * Provides the dialog page that shows the booking server's location and its connection state.
 * Connect builds a BookingServer, shows its location and state, and raises OnValidityChanged with
 * the result. Init connects at once and the Connect button repeats it, so validity can change
 * while the dialog is open.
 */
using System.Drawing;
using System.Windows.Forms;
using B;
using Net2Base;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The Net2 connection page: where the Net2 server is and whether it answers. It reports itself
    /// valid once connected, which lets the other pages load their Net2 lists.
    /// </summary>
    public class Net2ConnectionCtrl<TSettings> : I_Controller where TSettings : SettingsStore
    {
        private readonly TSettings m_settings;
        /// <summary>
        /// Same bounds as the service page's panel, so the panels overlap; Activate and DeActivate
        /// keep only one visible.
        /// </summary>
        private readonly Panel m_panel = new Panel { Location = new Point(38, 68), Size = new Size(574, 388), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
        private readonly TextBox m_location = new TextBox { Name = "net2Location", Location = new Point(16, 40), Size = new Size(440, 27), ReadOnly = true };
        private readonly Button m_connect = new Button { Name = "net2Connect", Text = "Connect", Location = new Point(466, 39), Size = new Size(90, 27) };
        private readonly Label m_state = new Label { Name = "net2State", Location = new Point(16, 76), Size = new Size(540, 23) };
        private bool m_connected;

        public Net2ConnectionCtrl(Form baseForm, TSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel.Controls.AddRange(new Control[] { new Label { Text = "Net2 server", Location = new Point(16, 16), AutoSize = true }, m_location, m_connect, m_state });
            tooltip.SetToolTip(m_connect, "Connect to the Net2 server");
            m_connect.Click += (sender, e) => Connect();
            baseForm.Controls.Add(m_panel);
        }

        public event BoolValueChangeHandler OnValidityChanged;

        public bool MustBeConcealed { get; set; }

        public void Init()
        {
            Connect();
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return m_connected;
        }

        public bool IsChanged()
        {
            return false;
        }

        public void WriteSettings()
        {
            // Only ever clears the flag; OnAfterSave afterwards sets it from all pages' IsValid,
            // which is false here too.
            if (!IsValid())
            {
                m_settings.SetValidSetup(false);
            }
        }

        private void Connect()
        {
            BookingServer server = new BookingServer();
            m_location.Text = server.Location;
            // A new BookingServer is made on each call, and the boolean from F is kept as the
            // connected state that IsValid returns.
            m_connected = server.F();
            m_state.Text = m_connected ? "Connected" : "Not connected";
            // With no subscribers nothing is called; during MainConfigFormCtrl.Init the dialog is
            // already subscribed, so it sees the first result.
            OnValidityChanged?.Invoke(this, m_connected);
        }
    }
}
