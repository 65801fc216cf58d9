using App.Booking;
using Net2MgrBase.Controller;

namespace Net2BookingServerMgr.Controller
{
    /// <summary>
    /// The booking pages of the dialog; each is built on the dialog's form with the settings and the
    /// tool-tip, and kept in the field the hooks use.
    /// </summary>
    public partial class MainBookingConfigFormCtrl
    {
        private I_Controller GetBookingSystemSelectionController()
        {
            m_bookingStstemSelectionCtrl = new BookingSystemSelectionCtrl(m_form, m_settings, m_toolTip);
            return m_bookingStstemSelectionCtrl;
        }

        /// <summary>
        /// Concealed from the start when the stored system is Entra, as leaving the selection page
        /// would do.
        /// </summary>
        private I_Controller GetIcalConfigController()
        {
            m_iCalConfigCtrl = new ICalConfigCtrl(m_form, m_settings, m_toolTip);
            m_iCalConfigCtrl.MustBeConcealed = m_settings.BookingSystem == BookingSettings.OutputLevel2.Detailed;
            return m_iCalConfigCtrl;
        }

        private I_Controller GetEntraConfigController()
        {
            m_entraConfigCtrl = new EntraConfigCtrl(m_form, m_settings, m_toolTip);
            m_entraConfigCtrl.MustBeConcealed = m_settings.BookingSystem != BookingSettings.OutputLevel2.Detailed;
            return m_entraConfigCtrl;
        }

        private I_Controller GetResourceAcuRelationConfigController()
        {
            m_resourceAcuRelationConfigCtrl = new ResourceAcuRelationConfigCtrl(m_form, m_settings, m_toolTip);
            return m_resourceAcuRelationConfigCtrl;
        }

        private I_Controller GetSyncSettingsController()
        {
            m_genericSettingsCtrl = new GenericSettingsCtrl(m_form, m_settings, m_toolTip);
            return m_genericSettingsCtrl;
        }

        private I_Controller GetNotificationSettingsController()
        {
            m_notificationSettingsCtrl = new NotificationSettingsCtrl(m_form, m_settings, m_toolTip);
            return m_notificationSettingsCtrl;
        }
    }
}
