/*
 * Edits the notification part of a shared BookingSettings object through a
 * NotificationSettingsControl placed hidden on the base form. Init loads the five notification
 * values into the panel and marks the controller initialized. WriteSettings copies them back only
 * after that, and IsChanged compares them field by field. Validity depends on the mail warning
 * state and on the panel's sender and subject; each panel change re-checks it and reports the
 * result through OnValidityChanged. The main booking controller sets WarnEnableMail and
 * BookersIdentifier before this page is checked.
 */
using App.Booking;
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
            m_panel.SetNotificationsEnabled(m_settings.NotificationsEnabled);
            m_panel.SetSenderAddress(m_settings.NotificationSender);
            m_panel.SetSubject(m_settings.NotificationSubject);
            m_panel.SetTextTemplatePath(m_settings.NotificationTextTemplate);
            m_panel.SetHtmlTemplatePath(m_settings.NotificationHtmlTemplate);
            m_initialized = true;
        }

        /// <summary>
        /// The setter passes the main controller's "mail not enabled" flag to the panel, while the
        /// getter asks the panel whether mail is missing; IsValid relies on the getter.
        /// </summary>
        public bool WarnEnableMail
        {
            get
            {
                return m_panel.IsMailMissing();
            }

            set
            { 
                m_panel.SetMailDisabled(value);
            }
        }

        /// <summary>
        /// Any mode other than None makes the panel show its automatic bookers warning.
        /// </summary>
        public BookingSettings.TemplateKind2 BookersIdentifier
        { 
            set 
            { 
                m_panel.SetAutoBookersWarning(value != BookingSettings.TemplateKind2.None);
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

        /// <summary>
        /// Requires that mail is not missing, that AddressValidator accepts the sender, and that
        /// the subject is not null, empty or whitespace. The notifications-enabled flag is not
        /// consulted.
        /// </summary>
        public bool IsValid()
        {
            return (!WarnEnableMail && AddressValidator.IsValidAddress(m_panel.GetSenderAddress()) &&
                !String.IsNullOrWhiteSpace(m_panel.GetSubject()));
        }


        /// <summary>
        /// The string fields compare by value with C#'s != operator, and any one of the five
        /// differing makes the result true.
        /// </summary>
        public bool IsChanged()
        {
            return (
                    (
                        (((m_settings.NotificationsEnabled
                           != m_panel.GetNotificationsEnabled())
                          || (m_settings.NotificationSender
                              != m_panel.GetSenderAddress())
                          || (m_settings.NotificationSubject
                              != m_panel.GetSubject())
                          || (m_settings.NotificationTextTemplate
                              != m_panel.GetTextTemplatePath()))
                         || (m_settings.NotificationHtmlTemplate != m_panel.GetHtmlTemplatePath()))
                   ));
        }


        public void WriteSettings()
        {
            if ((m_initialized == true))
            {
                m_settings.NotificationsEnabled = m_panel.GetNotificationsEnabled();
                m_settings.NotificationSender = m_panel.GetSenderAddress();
                m_settings.NotificationSubject = m_panel.GetSubject();
                m_settings.NotificationTextTemplate = m_panel.GetTextTemplatePath();
                m_settings.NotificationHtmlTemplate = m_panel.GetHtmlTemplatePath();
            }

            // This can only clear the valid-setup flag; OnAfterSave in the main controller
            // recomputes it from all pages.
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
                // A subscriber's exception is caught and dropped so that the panel's change event
                // is not interrupted.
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
