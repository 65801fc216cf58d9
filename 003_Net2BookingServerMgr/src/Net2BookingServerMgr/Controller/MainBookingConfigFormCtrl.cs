/*
 * Coordinates the booking configuration pages, each an I_Controller, on top of the generic
 * MainConfigFormCtrl base. SetupPanels registers the page controllers in a fixed list, and the
 * override hooks pass data between pages. When the Net2 connection page turns valid, lists read
 * from Net2 are pushed into the resource and generic settings pages, and both pages are
 * re-initialized. Before certain pages are checked or left, values from one page are copied into
 * another. After a save, the combined validity of all pages is stored and the settings are written
 * to the registry.
 */
using App.Booking;
using B;
using BookingOptions;
using Mail.Views;
using log4net;
using Net2MgrBase.Controller;
using System;
using System.Windows.Forms;


namespace Net2BookingServerMgr.Controller
{
    public partial class MainBookingConfigFormCtrl : MainConfigFormCtrl<BookingSettings, BookingSystemOptions, ProgressForm>
    {
        private ResourceAcuRelationConfigCtrl m_resourceAcuRelationConfigCtrl;
        private BookingSystemSelectionCtrl m_bookingStstemSelectionCtrl;
        private ICalConfigCtrl m_iCalConfigCtrl;
        private EntraConfigCtrl m_entraConfigCtrl;
        private GenericSettingsCtrl m_genericSettingsCtrl;
        private MailSettingsCtrl<BookingSettings> m_mailSettingsCtrl;
        private NotificationSettingsCtrl m_notificationSettingsCtrl;

        public MainBookingConfigFormCtrl() : base()
        {
            
        }

        protected override void SetupPanels()
        {
            m_controllers.Add(GetNet2ConnectionController(null));
            m_controllers.Add(GetBookingSystemSelectionController());
            m_controllers.Add(GetIcalConfigController());
            m_controllers.Add(GetEntraConfigController());
            m_controllers.Add(GetResourceAcuRelationConfigController());
            m_controllers.Add(GetSyncSettingsController());
            // The mail controller is also kept in a field because the notification page later
            // needs IsMailEnabled from it.
            m_mailSettingsCtrl = (MailSettingsCtrl<BookingSettings>)GetMailController();
            m_controllers.Add(m_mailSettingsCtrl);
            m_controllers.Add(GetNotificationSettingsController());
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetServiceController(false));
            m_controllers.Add(GetLogController());
        }

        protected override void CustomControllerValidityChanged(Object sender, bool isNowValid)
        {
            // Matches only this exact closed generic type, so a subclass of the connection
            // controller would not trigger the reload.
            if (sender.GetType() == typeof(Net2ConnectionCtrl<SettingsStore>))
            {
                if (isNowValid)
                {
                    PerformNet2DependantActions();
                }
            }
        }

        private void PerformNet2DependantActions()
        {
            m_resourceAcuRelationConfigCtrl.AllAcus = m_net2.GetAllAcuDict();
            m_resourceAcuRelationConfigCtrl.Init();

            m_genericSettingsCtrl.AccessLevels = m_net2.GetAccessLevels();
            m_genericSettingsCtrl.Departments = m_net2.GetDepartments();
            m_genericSettingsCtrl.UserFields = m_net2.GetMarkerFields();

            // The lists are assigned before Init. Init then reloads the panels from the stored
            // settings, which replaces any unsaved edits on these two pages.
            m_genericSettingsCtrl.Init();            
        }


        protected override void OnAfterSave()
        {
            bool isValid = true;
            foreach (I_Controller ctrl in m_controllers)
            {
                // Short-circuits: once one page is invalid, IsValid is not called on the remaining
                // pages.
                isValid = isValid && ctrl.IsValid();
            }

            m_settings.SetValidSetup(isValid);
            m_settings.WriteToRegistry();
        }

        protected override void BeforeCheckCurentPage(I_Controller controller)
        {
            Type controllerType = controller.GetType();

            // Before the notification page is checked, it receives the current mail state and
            // booker identifier mode, both taken from other pages' unsaved panel values.
            if (controllerType == typeof(NotificationSettingsCtrl))
            {
                m_notificationSettingsCtrl.WarnEnableMail = !m_mailSettingsCtrl.IsMailEnabled();
                m_notificationSettingsCtrl.BookersIdentifier = m_genericSettingsCtrl.BookersIdentifier;
            }
            else if (controllerType == typeof(ResourceAcuRelationConfigCtrl))
            { 
                // Name translations from the Entra page are used only for the Detailed booking
                // system; for any other system, null makes the resource page clear its names.
                if (m_bookingStstemSelectionCtrl.BookingSystem == BookingSettings.OutputLevel2.Detailed)
                {
                    m_resourceAcuRelationConfigCtrl.ResourceNameTranslations = m_entraConfigCtrl.ResourceNameTranslations;
                }
                else
                {
                    m_resourceAcuRelationConfigCtrl.ResourceNameTranslations = null;
                }

            }
        }

        protected override void OnBeforeDeactivateCurrentPage(I_Controller controller)
        {
            if (controller.GetType() == typeof(BookingSystemSelectionCtrl))
            {
                // Leaving the system selection page decides which of the iCal and Entra pages is
                // concealed: Detailed hides iCal and shows Entra, and any other choice does the
                // reverse.
                if (m_bookingStstemSelectionCtrl.BookingSystem == BookingSettings.OutputLevel2.Detailed)
                {
                    m_iCalConfigCtrl.MustBeConcealed = true;
                    m_entraConfigCtrl.MustBeConcealed = false;
                }
                else
                { 
                    m_iCalConfigCtrl.MustBeConcealed = false;
                    m_entraConfigCtrl.MustBeConcealed = true;
                }
                
            }
        
        }
    }
}
