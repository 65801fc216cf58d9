/*
 * Binds the stored mail settings of a settings store to a MailSettingsPanel on one page of the
 * settings form. Init copies every stored value into the panel and marks the page initialized;
 * IsChanged and WriteSettings compare and copy the same ten values back, WriteSettings only after
 * Init. Any change in the panel raises OnValidityChanged with the page's current validity. The
 * panel's test button sends a test mail from the values on the page rather than the stored ones.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using B;
using Mail.Views;
using Net2Base.Generic;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The mail page: the mail settings the service's mailer uses, edited in a
    /// <see cref="MailSettingsPanel"/>, whose test button sends a test mail with them.
    /// </summary>
    public class MailSettingsCtrl<TSettings> : I_Controller where TSettings : SettingsStore
    {
        private readonly TSettings m_settings;
        private readonly MailSettingsPanel m_panel;
        /// <summary>
        /// Set by Init; until then the panel holds none of the stored values, so WriteSettings must
        /// not copy them back.
        /// </summary>
        private bool m_initialized;

        public MailSettingsCtrl(Form baseForm, TSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new MailSettingsPanel(tooltip);
            // Raised on every panel change, whether or not the validity actually changed;
            // listeners get the current value.
            m_panel.AddSettingsChanged((sender, e) => OnValidityChanged?.Invoke(this, IsValid()));
            m_panel.testEmailRequested += (sender, e) => SendTestMail();
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
            baseForm.Controls.Add(m_panel);
        }

        public event BoolValueChangeHandler OnValidityChanged;

        public bool MustBeConcealed { get; set; }

        public void Init()
        {
            // The server choice and the port overwrite the host and the credentials, so they go first.
            m_panel.SetConnectionSecurity(m_settings.MailServer);
            m_panel.SetSmtpPort(m_settings.SmtpPort);
            m_panel.SetSmtpHost(m_settings.SmtpHost);
            m_panel.SetUserName(m_settings.SmtpUserName);
            m_panel.SetPassword(m_settings.SmtpPassword);
            m_panel.SetMailFrom(m_settings.MailFrom);
            m_panel.SetMailTo(m_settings.MailTo);
            m_panel.SetLevelFilter(m_settings.MailLevelFilter);
            m_panel.SetReportFilter(m_settings.MailReportFilter);
            m_panel.SetUseMail(m_settings.UseMail);
            m_initialized = true;
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        /// <summary>
        /// Valid when mail is off, or on with a host, a sender and a recipient.
        /// </summary>
        public bool IsValid()
        {
            // Reads the panel, not the store. Example: mail on with host "  " trims to length 0,
            // so the page is invalid; mail off is valid even with every field empty.
            return !m_panel.GetUseMail()
                   || (m_panel.GetSmtpHost().Trim().Length > 0 && m_panel.GetMailFrom().Trim().Length > 0 && m_panel.GetMailTo().Trim().Length > 0);
        }

        public bool IsChanged()
        {
            // Compares untrimmed panel values, so added spaces count as a change.
            return m_settings.UseMail != m_panel.GetUseMail()
                   || m_settings.MailServer != m_panel.GetConnectionSecurity()
                   || m_settings.SmtpHost != m_panel.GetSmtpHost()
                   || m_settings.SmtpPort != m_panel.GetSmtpPort()
                   || m_settings.SmtpUserName != m_panel.GetUserName()
                   || m_settings.SmtpPassword != m_panel.GetPassword()
                   || m_settings.MailFrom != m_panel.GetMailFrom()
                   || m_settings.MailTo != m_panel.GetMailTo()
                   || m_settings.MailLevelFilter != m_panel.GetLevelFilter()
                   || m_settings.MailReportFilter != m_panel.GetReportFilter();
        }

        public void WriteSettings()
        {
            if (m_initialized)
            {
                m_settings.UseMail = m_panel.GetUseMail();
                m_settings.MailServer = m_panel.GetConnectionSecurity();
                m_settings.SmtpHost = m_panel.GetSmtpHost();
                m_settings.SmtpPort = m_panel.GetSmtpPort();
                m_settings.SmtpUserName = m_panel.GetUserName();
                m_settings.SmtpPassword = m_panel.GetPassword();
                m_settings.MailFrom = m_panel.GetMailFrom();
                m_settings.MailTo = m_panel.GetMailTo();
                m_settings.MailLevelFilter = m_panel.GetLevelFilter();
                m_settings.MailReportFilter = m_panel.GetReportFilter();
            }

            // Runs even before Init. It can only clear the valid-setup flag; nothing here sets it
            // to true.
            if (!IsValid())
            {
                m_settings.SetValidSetup(false);
            }
        }

        /// <summary>
        /// Reports the box on the page, which may differ from the stored setting until
        /// WriteSettings runs.
        /// </summary>
        public bool IsMailEnabled()
        {
            return m_panel.GetUseMail();
        }

        /// <summary>
        /// Sends a test mail to the recipient with the values on the page and tells how it went.
        /// </summary>
        private void SendTestMail()
        {
            try
            {
                // Built from the page's values so a setup can be tested before it is saved; the
                // using block disposes the client after the send.
                using (SmtpClient client = new SmtpClient(m_panel.GetSmtpHost(), m_panel.GetSmtpPort()))
                {
                    // Port 25 is plain SMTP without a login; a login goes over TLS, as the service sends it.
                    if (m_panel.GetUserName().Length > 0)
                    {
                        client.EnableSsl = true;
                        client.Credentials = new NetworkCredential(m_panel.GetUserName(), m_panel.GetPassword());
                    }
                    // Send with string addresses takes the recipient text as a comma-separated
                    // list, so several recipients in the To field each get the mail.
                    client.Send(m_panel.GetMailFrom(), m_panel.GetMailTo(), "Test mail", "This is a test mail from " + m_settings.GetDisplayName() + ".");
                }
                // Reached only when Send returned without throwing.
                FlexibleMessageBox.Show("Test mail sent to " + m_panel.GetMailTo() + ".", m_settings.GetDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any exception while building the client or sending, such as a malformed address
                // or the server refusing, ends here and is shown as an error box with its message.
                FlexibleMessageBox.Show(ex.Message, m_settings.GetDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
