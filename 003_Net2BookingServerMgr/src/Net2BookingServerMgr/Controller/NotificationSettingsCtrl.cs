using BookingOptions;
using log4net;
using Net2MgrBase.Controller;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Net2BookingServerMgr.Controller
{
    public class NotificationSettingsCtrl : I_Controller
    {
        private static readonly ILog m_logger =
           LogManager.GetLogger("NSC");

        private NotificationSettingsControl m_panel;
        private BookingSettings m_settings;
        private bool m_initialized = false;

        public event BoolValueChangeHandler OnValidityChanged;

        public NotificationSettingsCtrl(Form baseForm, BookingSettings settings, ToolTip tooltip)
        {
            m_settings = settings;

            m_panel = new NotificationSettingsControl(tooltip);
            m_panel.SettingsChanged += HandleChange;

            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                    | AnchorStyles.Left)
                                    | AnchorStyles.Right;
            m_panel.Visible = false;
            baseForm.Controls.Add(m_panel);
        }

        public bool MustBeConcealed { get; set; }

        public void Init()
        { 
            m_panel.SetNotificationsEnabled(m_settings.GetNotificationsEnabled());
            m_panel.SetSenderAddress(m_settings.GetSenderAddress());
            m_panel.SetSubject(m_settings.GetSubject());
            m_panel.SetTextTemplatePath(m_settings.GetTextTemplatePath());
            m_panel.SetHtmlTemplatePath(m_settings.GetHtmlTemplatePath());
            m_initialized = true;
        }

        public bool WarnEnableMail
        {
            get
            {
                return m_panel.IsMailReady();
            }

            set
            { 
                m_panel.SetMailEnabled(value);
            }
        }

        public BookingSettings.BookerIdentifierMode BookersIdentifier
        { 
            set 
            { 
                m_panel.SetAutoBookersWarning(value != BookingSettings.BookerIdentifierMode.None);
            }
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
            return (!WarnEnableMail && AddressValidator.IsValidAddress(m_panel.GetSenderAddress()) &&
                !String.IsNullOrWhiteSpace(m_panel.GetSubject()));
        }


        public bool IsChanged()
        {
            return (
                    (
                        (((m_settings.GetNotificationsEnabled()
                           != m_panel.GetNotificationsEnabled())
                          || (m_settings.GetSenderAddress()
                              != m_panel.GetSenderAddress())
                          || (m_settings.GetSubject()
                              != m_panel.GetSubject())
                          || (m_settings.GetTextTemplatePath()
                              != m_panel.GetTextTemplatePath()))
                         || (m_settings.GetHtmlTemplatePath() != m_panel.GetHtmlTemplatePath()))
                   ));
        }


        public void WriteSettings()
        {
            if ((m_initialized == true))
            {
                m_settings.SetNotificationsEnabled(m_panel.GetNotificationsEnabled());
                m_settings.SetSenderAddress(m_panel.GetSenderAddress());
                m_settings.SetSubject(m_panel.GetSubject());
                m_settings.SetTextTemplatePath(m_panel.GetTextTemplatePath());
                m_settings.SetHtmlTemplatePath(m_panel.GetHtmlTemplatePath());
            }

            if ((IsValid() == false))
            {
                m_settings.SetValidSetup(false);
            }
        }


        private void HandleChange(Object sender, EventArgs args)
        {
            CheckValidation(true);
        }

        protected void CheckValidation(bool silent)
        {
            if ((OnValidityChanged != null))
            {
                try
                {
                    OnValidityChanged(this, IsValid());
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
