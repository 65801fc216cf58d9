/*
 * Runs a multi-page settings dialog. A subclass's SetupPanels fills m_controllers with pages, and
 * Init subscribes to their validity events and initialises them. ShowDialog then activates the
 * first page that is not concealed. Back and next deactivate the current page and activate the
 * nearest non-concealed page in that direction. Save has every page write into the shared
 * TSettings store, then OnAfterSave records whether all pages are valid and writes the store to
 * its file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using B;
using log4net;
using Mail.Views;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The configuration dialog: its pages, built by <see cref="SetupPanels"/>, are shown one at a
    /// time with back, next, save and cancel; save writes every page and then calls
    /// <see cref="OnAfterSave"/>.
    /// </summary>
    public abstract class MainConfigFormCtrl<TSettings, TDefaults, TProgress>
        where TSettings : SettingsStore, new()
        where TDefaults : ConfigurableBase, new()
        where TProgress : ProgressForm, new()
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(MainConfigFormCtrl<TSettings, TDefaults, TProgress>));

        protected List<I_Controller> m_controllers = new List<I_Controller>();
        protected TSettings m_settings;
        protected TDefaults m_net2;
        protected Form m_form;
        protected ToolTip m_toolTip;

        private readonly Button m_backButton = new Button { Name = "backButton", Text = "< Back", Location = new Point(338, 470), Size = new Size(75, 27), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly Button m_nextButton = new Button { Name = "nextButton", Text = "Next >", Location = new Point(419, 470), Size = new Size(75, 27), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly Button m_saveButton = new Button { Name = "saveButton", Text = "Save", Location = new Point(500, 470), Size = new Size(75, 27), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly Button m_cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(581, 470), Size = new Size(75, 27), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly LinkLabel m_webUrl = new LinkLabel { Name = "webUrl", Location = new Point(12, 475), Size = new Size(320, 20), Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Visible = false };
        private I_LicenceControl m_licenceControl;
        private I_ServiceControl m_serviceControl;
        private bool m_accessServerUsed;
        private int m_current = -1;

        protected MainConfigFormCtrl()
        {
            m_settings = new TSettings();
            m_net2 = new TDefaults();
            m_toolTip = new ToolTip();
            m_form = new Form
            {
                Text = m_settings.GetDisplayName(),
                ClientSize = new Size(668, 509),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                MaximizeBox = false,
                MinimizeBox = false,
            };
            m_form.Controls.AddRange(new Control[] { m_backButton, m_nextButton, m_saveButton, m_cancelButton, m_webUrl });
            m_backButton.Click += (sender, e) => ShowPreviousPage();
            m_nextButton.Click += (sender, e) => ShowNextPage();
            m_saveButton.Click += (sender, e) => SaveAndClose();
            m_cancelButton.Click += (sender, e) => CancelAndClose();
            // Escape clicks the cancel button, which sets DialogResult to Cancel, and assigning a
            // DialogResult to a form shown with ShowDialog closes it; the save button closes the
            // dialog the same way with OK.
            m_form.CancelButton = m_cancelButton;
        }

        /// <summary>
        /// Whether the access server's web server is used: its URL is then shown.
        /// </summary>
        public bool IsIntoAccessServerUsed
        {
            set { m_accessServerUsed = value; }
        }

        /// <summary>
        /// Call this before Init. The licence and service page getters pass these fields to the
        /// pages they build. A null service control makes ServiceCtrl.Init throw, which Init only
        /// logs.
        /// </summary>
        public void SetControllers(I_LicenceControl licenceControl, I_ServiceControl serviceControl)
        {
            m_licenceControl = licenceControl;
            m_serviceControl = serviceControl;
        }

        /// <summary>
        /// Builds the pages and initialises each; a page whose Init fails is logged and left as it
        /// is, the others go on.
        /// </summary>
        public void Init()
        {
            SetupPanels();
            foreach (I_Controller controller in m_controllers)
            {
                // Subscribing before any Init runs matters because a page may raise its validity
                // event during Init, as the Net2 connection page does when it connects.
                controller.OnValidityChanged += CustomControllerValidityChanged;
            }
            foreach (I_Controller controller in m_controllers)
            {
                try
                {
                    controller.Init();
                }
                catch (Exception ex)
                {
                    // The failed page stays in m_controllers, so it is still shown, checked and
                    // asked to write its settings like the others.
                    Log.Warn("page " + controller.GetType().Name + " not initialised", ex);
                }
            }
        }

        /// <summary>
        /// Shows the first page and the dialog.
        /// </summary>
        public DialogResult ShowDialog()
        {
            // Starting from -1 makes index 0 the first candidate. If no page is visible on first
            // show, ShowPage gets -1, activates nothing and disables both buttons.
            ShowPage(NextVisible(-1, 1));
            return m_form.ShowDialog();
        }

        /// <summary>
        /// Shows the URL the web server answers on, when it is used.
        /// </summary>
        public void SetWebUrl()
        {
            m_webUrl.Text = m_settings.GetWebProtocol() + "://" + m_settings.GetWebHost() + ":" + m_settings.GetWebPort() + "/" + m_settings.GetWebEndpoint();
            // Visibility follows the flag as it is at this call, so IsIntoAccessServerUsed must be
            // set first; changing the flag later does not update the link.
            m_webUrl.Visible = m_accessServerUsed;
        }

        /// <summary>
        /// The page shown, null before the dialog is shown.
        /// </summary>
        protected I_Controller CurrentPage => m_current < 0 ? null : m_controllers[m_current];

        protected abstract void SetupPanels();

        protected virtual void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
        }

        /// <summary>
        /// Marks the setup valid when every page is, and saves the settings.
        /// </summary>
        protected virtual void OnAfterSave()
        {
            bool valid = true;
            foreach (I_Controller controller in m_controllers)
            {
                // The && short-circuits, so after the first invalid page IsValid is not called on
                // later pages; with no pages, valid stays true.
                valid = valid && controller.IsValid();
            }
            m_settings.SetValidSetup(valid);
            m_settings.WriteToRegistry();
        }

        /// <summary>
        /// Hook run just before Activate, also when the same page is activated again because no
        /// further page was found.
        /// </summary>
        protected virtual void BeforeCheckCurentPage(I_Controller controller)
        {
        }

        /// <summary>
        /// Hook run before the shown page is deactivated on back or next, not on save or cancel.
        /// </summary>
        protected virtual void OnBeforeDeactivateCurrentPage(I_Controller controller)
        {
        }

        /// <summary>
        /// The page is typed on the base SettingsStore but shares m_settings with every other page,
        /// so what it writes goes to the same file.
        /// </summary>
        protected I_Controller GetNet2ConnectionController(string unused)
        {
            return new Net2ConnectionCtrl<SettingsStore>(m_form, m_settings, m_toolTip);
        }

        protected I_Controller GetMailController()
        {
            return new MailSettingsCtrl<TSettings>(m_form, m_settings, m_toolTip);
        }

        protected I_Controller GetLicenceController()
        {
            return new LicenceCtrl(m_form, m_settings, m_toolTip, m_licenceControl);
        }

        /// <param name="concealed">True to leave the page out of the dialog.</param>
        protected I_Controller GetServiceController(bool concealed)
        {
            // A concealed page is still initialised, validated and saved; only NextVisible skips
            // it.
            return new ServiceCtrl(m_form, m_settings, m_toolTip, m_serviceControl, m_licenceControl) { MustBeConcealed = concealed };
        }

        protected I_Controller GetLogController()
        {
            return new LogCtrl(m_form, m_settings, m_toolTip);
        }

        protected void ShowNextPage()
        {
            // The page is deactivated before the search, so if none is found ShowPage keeps
            // m_current and activates the same page again.
            LeaveCurrentPage();
            ShowPage(NextVisible(m_current, 1));
        }

        protected void ShowPreviousPage()
        {
            LeaveCurrentPage();
            ShowPage(NextVisible(m_current, -1));
        }

        protected void SaveAndClose()
        {
            foreach (I_Controller controller in m_controllers)
            {
                // Every page writes, concealed ones included, in list order. An exception here
                // leaves the dialog open, because DialogResult is not yet set and OnAfterSave does
                // not run.
                controller.WriteSettings();
            }
            OnAfterSave();
            m_form.DialogResult = DialogResult.OK;
        }

        protected void CancelAndClose()
        {
            m_form.DialogResult = DialogResult.Cancel;
        }

        private void LeaveCurrentPage()
        {
            if (CurrentPage != null)
            {
                OnBeforeDeactivateCurrentPage(CurrentPage);
                CurrentPage.DeActivate();
            }
        }

        /// <summary>
        /// Shows a page; with none (-1) the page shown stays.
        /// </summary>
        private void ShowPage(int index)
        {
            if (index >= 0)
            {
                m_current = index;
            }
            if (CurrentPage != null)
            {
                BeforeCheckCurentPage(CurrentPage);
                CurrentPage.Activate();
            }
            // With pages A, B (concealed) and C, and A shown, next skips B and finds C, so Next is
            // enabled; back finds nothing below index 0, so Back is disabled.
            m_backButton.Enabled = NextVisible(m_current, -1) >= 0;
            m_nextButton.Enabled = NextVisible(m_current, 1) >= 0;
        }

        /// <summary>
        /// The next page in the direction that is not concealed, -1 when there is none.
        /// </summary>
        private int NextVisible(int from, int direction)
        {
            // Starts one step away from from, so the page itself is never returned. Callers pass 1
            // or -1, and the loop stops at either end of the list.
            for (int index = from + direction; index >= 0 && index < m_controllers.Count; index += direction)
            {
                if (!m_controllers[index].MustBeConcealed)
                {
                    return index;
                }
            }
            return -1;
        }
    }
}
