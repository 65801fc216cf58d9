/*
 * Runs a tray application that controls a Windows service: the form itself stays minimized, and
 * the user works through the notify icon's context menu. The constructor picks the UI language and
 * creates Settings. It then shows a progress form and runs ServiceRunner on a BackgroundWorker.
 * When that worker completes, a one-second timer starts and keeps the tray icon and the Start/Stop
 * items in step with the service state. Starting and stopping go through StartService and
 * StopService, which also bring the web server up or down when the access server is used, and then
 * raise stateChanged. The configuration dialog comes from the factory and gets this form as both
 * licence control and service control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Globalization;
using System.Threading;
using System.ServiceProcess;

using A;
using B;

using Licensing;
using Localization;
using log4net;
using NetworkUtils;
using Net2Base.Generic;
using Net2MgrBase.Controller;

namespace Mail.Views
{
    /// <summary>
    /// Manager base form; allows the service to be started and stopped, contains the licence information and
    /// the other forms for configuring the manager.
    /// </summary>
    /// <typeparam name="TSettings">The service settings type.</typeparam>
    /// <typeparam name="TDefaults">The settings defaults type.</typeparam>
    /// <typeparam name="TProgress">The progress form shown during start up.</typeparam>
    public class MainForm<TSettings, TDefaults, TProgress> : Form, I_LicenceControl, I_ServiceControl
        where TSettings : SettingsStore, new()
        where TDefaults : ConfigurableBase, new()
        where TProgress : ProgressForm, new()
    {
        /// <summary>
        /// Called on every click of the configure item, so each dialog gets a fresh controller.
        /// </summary>
        public delegate MainConfigFormCtrl<TSettings, TDefaults, TProgress> ConfigControllerFactory();
        protected static readonly ILog Log = LogManager.GetLogger(LocalizedStrings.DI());

        #region Member Variables
        /// <summary>
        /// runningIcon comes from the executable. stoppedIcon is either the constructor argument or
        /// a clone of the designer's tray icon. OnStateTimerTick and OnConfigureClick swap between
        /// the two according to IsServiceRunning.
        /// </summary>
        private Icon runningIcon;
        private Icon stoppedIcon;
        /// <summary>
        /// True while the configuration dialog is open. OnContextMenuOpening cancels the tray menu
        /// while it is set.
        /// </summary>
        private bool isConfiguring;
        private BackgroundWorker startupWorker;
        private TProgress progressForm;
        private ConfigControllerFactory configFormFactory;
        /// <summary>
        /// Non-null only while the configuration dialog is showing, so StartService can update the
        /// web URL in the open dialog.
        /// </summary>
        private MainConfigFormCtrl<TSettings, TDefaults, TProgress> configFormController;
        protected TSettings Settings;
        private System.Windows.Forms.Timer stateTimer;
        /// <summary>
        /// Together with webServerInstalled, this caches the first IsWebServerInstalled result for
        /// IsWebServerReady, so later timer ticks don't query the web server again.
        /// </summary>
        private bool webServerChecked;
        private bool webServerInstalled;
        private bool accessServerUsed;
        /// <summary>
        /// Read when the startup worker completes, not during construction, so setting it any time
        /// before completion still takes effect.
        /// </summary>
        private bool openConfigOnStart;
        /// <summary>
        /// Raised with true after StartService succeeds and with false after StopService. It is
        /// only changed through the compare-and-swap loops below.
        /// </summary>
        private OnStateChange stateChanged;
        #endregion Member Variables


        #region Properties
        public bool GetAccessServerUsed()
        {
            return accessServerUsed;
        }

        public void SetAccessServerUsed(bool used)
        {
            accessServerUsed = used;
        }

        public bool GetOpenConfigOnStart()
        {
            return openConfigOnStart;
        }

        public void SetOpenConfigOnStart(bool open)
        {
            openConfigOnStart = open;
        }

        public void AddStateChangedHandler(OnStateChange handler)
        {
            // Adds without a lock. The handler is combined with a snapshot, and the result is
            // published only if stateChanged still holds that snapshot. If another thread changed
            // it in between, CompareExchange returns the newer value and the loop retries with it.
            OnStateChange current = stateChanged;
            OnStateChange previous;
            do
            {
                previous = current;
                OnStateChange combined = (OnStateChange)System.Delegate.Combine(previous, handler);
                current = System.Threading.Interlocked.CompareExchange<OnStateChange>(ref stateChanged, combined, previous);
            }
            while (!ReferenceEquals(current, previous));
        }

        public void RemoveStateChangedHandler(OnStateChange handler)
        {
            OnStateChange current = stateChanged;
            OnStateChange previous;
            do
            {
                previous = current;
                // Same retry loop as AddStateChangedHandler. Delegate.Remove drops the last
                // matching entry, and a handler that was never added leaves the list unchanged.
                OnStateChange remaining = (OnStateChange)System.Delegate.Remove(previous, handler);
                current = System.Threading.Interlocked.CompareExchange<OnStateChange>(ref stateChanged, remaining, previous);
            }
            while (!ReferenceEquals(current, previous));
        }

        public string GetCulture()
        {
            return currentCulture;
        }

        public void SetCulture(string cultureName)
        {
            // Settings must already exist: the name is saved through Settings.SaveCulture before
            // the thread cultures are switched.
            currentCulture = cultureName;

            Settings.SaveCulture(cultureName);

            CultureInfo culture = new CultureInfo(currentCulture);

            // Sets both the UI culture, used for resource lookups such as Generic_lang, and the
            // formatting culture, on the calling thread only. RefreshMenuText then re-reads the
            // resource-backed texts.
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(currentCulture);

            RefreshMenuText();
        }

        protected void RefreshMenuText()
        {
            // Overwrites the tray tooltip with resource text, so a later language change replaces
            // the title that was given to the constructor.
            notifyIcon.Text = Net2MgrBase.Resources.Generic_lang.settingsManager;
            startMenuItem.Text = Net2MgrBase.Resources.Generic_lang.startService;
            stopMenuItem.Text = Net2MgrBase.Resources.Generic_lang.stopService;
            exitMenuItem.Text = Net2MgrBase.Resources.Generic_lang.exit;
            this.Text = Net2MgrBase.Resources.Generic_lang.settingsManager;

            languagesMenuItem.Text = Net2MgrBase.Resources.Generic_lang.languageSettings;
            // The configure item's label depends on Settings.IsValidSetup(). OnConfigureClick sets this label
            // again after the dialog closes.
            if (Settings.IsValidSetup())
            {
                configureMenuItem.Text = Net2MgrBase.Resources.Generic_lang.configure;
            }
            else
            {// 没有配置
                configureMenuItem.Text = Net2MgrBase.Resources.Generic_lang.configureFirst;
            }
        }
        #endregion Properties


        /// <summary>
        /// The field initializer runs before the constructor body, and SetCulture replaces this
        /// value during construction.
        /// </summary>
        private string currentCulture = LocalizedStrings.cH();

        #region Constructor
        public MainForm(string title, Icon icon, ConfigControllerFactory factory, List<string> languages = null, List<string> hiddenLanguages = null)
        {
            InitializeComponent();

            FlexibleMessageBox.FONT = new Font(LocalizedStrings.aB(),
                                12,
                                FontStyle.Regular,
                                GraphicsUnit.Point, 0);


            #region Deal with given languages
            // Only two values reveal the Spanish or Japanese item, both hidden by the designer.
            // Other entries simply stay in the list used to pick a default culture.
            if (languages != null)
            {
                foreach (string language in languages)
                {
                    if (language == LocalizedStrings.ch())
                    {
                        spanishMenuItem.Visible = true;
                        continue;
                    }

                    if (language == LocalizedStrings.cI())
                    {
                        japaneseMenuItem.Visible = true;
                        continue;
                    }
                }
            }
            else
            {
                // With no list given, the candidates are the Chinese item's tag and the
                // Windows-language item's tag.
                languages = new List<string>() { LocalizedStrings.ci(), LocalizedStrings.cH() };
            }

            if (hiddenLanguages != null)
            {
                // Hiding the Chinese, Spanish or Japanese item also removes its name from
                // languages, so FindUserLanguage cannot choose it. The Windows-language value
                // cannot be hidden; it is only logged as a warning and kept.
                foreach (string hiddenLanguage in hiddenLanguages)
                {
                    if (hiddenLanguage == LocalizedStrings.ci())
                    {
                        chineseMenuItem.Visible = false;
                        languages.Remove(hiddenLanguage);
                        continue;
                    }

                    if (hiddenLanguage == LocalizedStrings.cH())
                    {
                        Log.Warn(LocalizedStrings.cJ() + hiddenLanguage + LocalizedStrings.cj());
                        continue;
                    }

                    if (hiddenLanguage == LocalizedStrings.ch())
                    {
                        spanishMenuItem.Visible = false;
                        languages.Remove(hiddenLanguage);
                        continue;
                    }

                    if (hiddenLanguage == LocalizedStrings.cI())
                    {
                        japaneseMenuItem.Visible = false;
                        languages.Remove(hiddenLanguage);
                        continue;
                    }
                }
            }

            // Created here, before SetCulture, because SetCulture saves through Settings and
            // RefreshMenuText reads IsValidSetup.
            Settings = new TSettings { };
            if (string.IsNullOrEmpty(Settings.GetCulture()))
            {
                // With no saved culture, one is chosen from the remaining languages, with the
                // Windows-language value passed as fallback. SetCulture then saves it, so the next
                // start takes the stored branch.
                this.SetCulture(StringListHelper.FindUserLanguage(languages, LocalizedStrings.cH()));
            }
            else
            {
                this.SetCulture(Settings.GetCulture());
            }

            Log.DebugFormat(LocalizedStrings.cK(), this.GetCulture());
            #endregion Deal with given languages

            configFormFactory = factory;

            // additional initialisation
            runningIcon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            if (icon == null)
            {
                stoppedIcon = (Icon)notifyIcon.Icon.Clone();
            }
            else
            {
                stoppedIcon = icon;
            }

            // Set after SetCulture, so the first tooltip is the title rather than the resource
            // text written by RefreshMenuText.
            notifyIcon.Text = title;

            Log.Debug(LocalizedStrings.ck());

            // The worker is created on the UI thread, so its ProgressChanged and
            // RunWorkerCompleted handlers run there and may touch the progress form and the menus.
            startupWorker = new BackgroundWorker();
            startupWorker.DoWork += new DoWorkEventHandler(this.OnStartupWorkerDoWork);
            startupWorker.ProgressChanged += new ProgressChangedEventHandler(this.OnStartupWorkerProgressChanged);
            startupWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnStartupWorkerCompleted);
            startupWorker.WorkerReportsProgress = true;

            // Starts background startup before the constructor returns. The state timer exists
            // only after the worker completes.
            StartUp(title);
        }
        #endregion Constructor

        /// <summary>
        /// Fires every second once startup has finished. When the service is no longer installed
        /// the timer stops, and from then on the timer no longer refreshes the icon or the menu.
        /// </summary>
        private void OnStateTimerTick(Object sender, EventArgs e)
        {
            // set tray icon depending on service state
            if (IsServiceRunning())
            {
                notifyIcon.Icon = runningIcon;
            }
            else
            {
                notifyIcon.Icon = stoppedIcon;
            }

            UpdateMenuState();

            if (!IsServiceInstalled())
            {
                stateTimer.Stop();
            }
        }

        #region Background worker for start up, allows splash screen etc.
        private void OnStartupWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Reporting 0 and 100 around the run makes the progress form start busy and end idle.
            // ServiceRunner sends the values in between through ReportStartupProgress.
            startupWorker.ReportProgress(0);

            ServiceRunner.GetInstance().Run(new ProgressCallback(ReportStartupProgress));

            startupWorker.ReportProgress(100);

            // Keeps the progress form at 100 percent for three more seconds before the completion
            // handler closes it.
            System.Threading.Thread.Sleep(3000);//睡眠时间
        }

        private void ReportStartupProgress(int percentage)
        {
            startupWorker.ReportProgress(percentage);
        }

        private void OnStartupWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Example: a report of 40 keeps the form busy and shows 40, while 100 clears the busy
            // state.
            progressForm.SetBusy(e.ProgressPercentage < 100);
            progressForm.SetProgress(e.ProgressPercentage);
        }

        private void OnStartupWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether or not DoWork threw. Any exception arrives in e.Error and is logged and
            // shown, and startup still goes on to start the timer.
            progressForm.Close();

            if (e.Error != null)
            {
                Log.Error(e.Error.Message, e.Error);
                FlexibleMessageBox.Show(e.Error.Message, global::Net2MgrBase.Resources.Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = true;

            // Created here rather than in the constructor, so ticks begin only after startup.
            // Until then stateTimer is null, which is why the other Stop calls check it.
            stateTimer = new System.Windows.Forms.Timer();
            stateTimer.Interval = 1000;
            stateTimer.Tick += new EventHandler(OnStateTimerTick);
            stateTimer.Start();

            if (GetOpenConfigOnStart())
            {
                OnConfigureClick(configureMenuItem, EventArgs.Empty);
            }
        }

        private void StartUp(string title)
        {
            // Not closable by the user; OnStartupWorkerCompleted closes it.
            TProgress progress = new TProgress { Text = title, Icon = runningIcon };

            progressForm = progress;

            progress.SetClosable(false);
            progress.SetProgressVisible(true);

            progress.SetName(Settings.GetDisplayName());
            progress.SetMessage(ConfigurableBase.GetServerLocation());
            progress.SetVersion(GetExecutableVersion());

            progress.SetBusy(true);//请稍后

            progress.SetTitle(title);

            // Shown modeless, so the constructor can go on to start the worker.
            progressForm.Show();

            startupWorker.RunWorkerAsync();
        }
        #endregion

        /// <summary>
        /// When the access server is not used, the web server doesn't matter and the answer is
        /// true. Otherwise the first IsWebServerInstalled result is cached for the life of the
        /// form.
        /// </summary>
        protected bool IsWebServerReady()
        {
            if (GetAccessServerUsed())
            {
                if (webServerChecked)
                {
                    return webServerInstalled;
                }

                webServerChecked = true;
                webServerInstalled = IsWebServerInstalled();

                return webServerInstalled;
            }

            return true;
        }

        private void UpdateMenuState()
        {
            // && binds tighter than ||, so this reads as (stored settings and valid setup and web
            // server ready and any of licence, trial or evaluation) or service running. A running
            // service therefore enables Stop even when the licence checks fail.
            if ((Settings.HasStoredSettings()) && (Settings.IsValidSetup()) && (IsWebServerReady()) &&
                (
                (IsLicensed(Settings.g())) ||
                (IsTrialValid()) ||
                (IsEvaluationLicense())
                ) ||
                (IsServiceRunning()))
            {
                // Example: if the service is running, only Stop is enabled. If it is installed but
                // stopped, only Start is enabled. If it is not installed, neither is.
                if (IsServiceRunning())
                {
                    stopMenuItem.Enabled = true;
                    startMenuItem.Enabled = false;
                    return;
                }

                if (IsServiceInstalled())
                {
                    startMenuItem.Enabled = true;
                    stopMenuItem.Enabled = false;
                    return;
                }

                startMenuItem.Enabled = false;
                stopMenuItem.Enabled = false;

                return;
            }

            startMenuItem.Enabled = false;
            stopMenuItem.Enabled = false;

            return;
        }

        private string GetExecutableVersion()
        {
            // Loads the assembly at Application.ExecutablePath and reads the version from its
            // name.
            return Assembly.LoadFile(Application.ExecutablePath).GetName().Version.ToString();
        }

        private void OnConfigureClick(object sender, EventArgs e)
        {
            // Set before the dialog opens so the tray menu stays closed while the dialog is up;
            // cleared once ShowDialog returns.
            isConfiguring = true;

            // Stored in configFormController so that StartService, when called while the dialog is
            // open, can reach it. The finally block clears it again.
            configFormController = configFormFactory();

            configFormController.IsIntoAccessServerUsed = GetAccessServerUsed();
            configFormController.SetControllers(this, this);
            configFormController.Init();

            try
            {
                DialogResult result = configFormController.ShowDialog();

                // The icon and the configure label are refreshed immediately rather than on the
                // next tick, because the dialog may have started or stopped the service or changed
                // the setup.
                isConfiguring = false;

                // check current state of service
                if (IsServiceRunning())
                {
                    notifyIcon.Icon = runningIcon;
                    
                }
                else
                {
                    notifyIcon.Icon = stoppedIcon;
                }

                if (Settings.IsValidSetup())
                {
                    configureMenuItem.Text = Net2MgrBase.Resources.Generic_lang.configure;

                }
                else
                {// 没有配置
                    configureMenuItem.Text = Net2MgrBase.Resources.Generic_lang.configureFirst;
                }

                Log.DebugFormat(LocalizedStrings.cL(),
                    Settings.IsValidSetup() ? LocalizedStrings.cM() : LocalizedStrings.cl());

                // Abort from the dialog shuts the manager down: the timer is stopped if startup
                // has created it, and the form closes.
                if (result == DialogResult.Abort)
                {
                    Log.Debug(LocalizedStrings.cm());

                    if (stateTimer != null)
                    {
                        stateTimer.Stop();
                    }

                    Close();
                }
            }
            finally
            {
                configFormController = null;
            }
        }

        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling Opening keeps the tray menu from appearing while a configuration dialog
            // is open.
            e.Cancel = isConfiguring;
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            Log.Debug(LocalizedStrings.cN());

            // Polling stops before the tray icon is removed and the form closes.
            if (stateTimer != null)
            {
                stateTimer.Stop();
            }

            // The tray icon is removed while the form still exists; left to its finalizer, it
            // fails under Mono.
            notifyIcon.Dispose();
            Close();
        }

        #region Button support
        private void OnStartClick(object sender, EventArgs e)
        {
            StartServiceWithFeedback();
        }

        private void OnStopClick(object sender, EventArgs e)
        {
            StopServiceWithFeedback();
        }
        #endregion


        #region I_LicenceControl members
        /// <summary>
        /// The checker is built from Settings.A(), and the identifier is its B() result.
        /// </summary>
        public string GetMachineIdentifier()
        {
            return new LicenseChecker(Settings.A()).B();
        }

        /// <summary>
        /// Each licence tier calls a different checker method with Settings.Q(). Any other type,
        /// including Evaluation, returns false.
        /// </summary>
        public bool IsLicensed(LicenceType licenceType = LicenceType.Standard)
        {
            LicenseChecker checker = new LicenseChecker(Settings.A());

            switch (licenceType)
            {
                case LicenceType.Standard:
                    return checker.G(Settings.Q());
                case LicenceType.Professional:
                    return checker.e(Settings.Q());
                case LicenceType.Enterprise:
                    return checker.F(Settings.Q());
                case LicenceType.Site:
                    return checker.f(Settings.Q());
                default:
                    return false;
            }
        }

        public bool IsEvaluationLicense()
        {
            return Settings.g() == LicenceType.Evaluation;
        }

        /// <summary>
        /// The comparison is inclusive and uses local time, so the trial is still valid at the
        /// exact expiry moment.
        /// </summary>
        public bool IsTrialValid()
        {
            DateTime expiry = Settings.B();

            return DateTime.Now <= expiry;
        }
        #endregion

        #region I_ServiceControl members
        public bool IsServiceInstalled()
        {
            return WindowsServiceControl.A();
        }

        public bool IsServiceRunning()
        {
            return WindowsServiceControl.a();
        }

        public void StartService()
        {
            // The web server must initialise before the service starts. If it fails, the exception
            // is thrown before the service is touched and stateChanged is not raised;
            // StartServiceWithFeedback shows the message.
            if (GetAccessServerUsed())
            {
                Log.Debug(LocalizedStrings.cn());

                if (InitializeWebServer() == false)
                {
                    throw new Exception(LocalizedStrings.cO());
                }

                // Only set while the configuration dialog is open.
                if (configFormController != null)
                {
                    configFormController.SetWebUrl();
                }
            }

            Log.Debug(LocalizedStrings.co());

            WindowsServiceControl.A(10);

            // Reached only when every earlier step returned without throwing.
            stateChanged?.Invoke(this, true);
        }

        public void StopService()
        {
            Log.Debug(LocalizedStrings.cP());

            // The Windows service is stopped before the web server.
            WindowsServiceControl.a(20);

            if (GetAccessServerUsed())
            {
                StopWebServer();
            }

            stateChanged?.Invoke(this, false);
        }

        public string GetFriendlyName()
        {
            return ServiceInfo.GetFriendlyName();
        }
        #endregion

        #region Helper functions
        private void StartServiceWithFeedback()
        {
            // An already running service produces an information box instead of a second start
            // attempt. Exceptions from StartService are shown to the user, not propagated.
            if (IsServiceRunning())
            {
                FlexibleMessageBox.Show(string.Format(global::Net2MgrBase.Resources.Generic_lang.serviceIsAlreadyRunning, GetFriendlyName()), global::Net2MgrBase.Resources.Generic_lang.wrongState, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            try
            {
                StartService();
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(ex.Message, global::Net2MgrBase.Resources.Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void StopServiceWithFeedback()
        {
            // Mirrors StartServiceWithFeedback: a stopped service gets an information box, and
            // exceptions from StopService are shown.
            if (IsServiceRunning() == false)
            {
                //尚未运行
                FlexibleMessageBox.Show(string.Format(global::Net2MgrBase.Resources.Generic_lang.serviceAlreadyStopped, GetFriendlyName()),
                    global::Net2MgrBase.Resources.Generic_lang.wrongState, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            try
            {
                StopService();
            }
            catch (Exception x)
            {
                FlexibleMessageBox.Show(x.Message, global::Net2MgrBase.Resources.Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnLanguageClick(Object sender, EventArgs e)
        {
            // Each language item's Tag holds a culture name set in InitializeComponent, so the
            // clicked item picks the culture.
            SetCulture(((ToolStripItem)sender).Tag.ToString());
        }
        #endregion Helper functions

        #region Helper functions for access server
        public bool IsWebServerInstalled()
        {
            // The manager is disposed as soon as the check returns.
            using (WebServerManager<TSettings> webServer = new WebServerManager<TSettings>(Settings))
            {
                return webServer.d();
            }
        }

        private bool IsWebServerConfigCurrent(WebServerManager<TSettings> webServer)
        {
            WebServerConfig config = webServer.c();

            Log.DebugFormat(LocalizedStrings.cp(), (config != null));

            if (config != null)
            {
                // Twelve values are compared with Settings, in two groups of six. Any difference
                // means the web server must be reconfigured; a missing config is also reported as
                // not current.
                if ((config.A().Equals(Settings.GetWebHost())) &&
                (config.a() == Settings.GetWebPort()) &&
                (config.B() == Settings.GetWebTimeout()) &&
                (config.b().Equals(Settings.GetWebUserName())) &&
                (config.C() == Settings.IsWebEnabled()) &&
                (config.D().Equals(Settings.GetWebDatabase())))
                {
                    if ((config.d().Equals(Settings.GetWebMaxConnections())) &&
                    (config.F().Equals(Settings.GetWebEndpoint())) &&
                    (config.f().Equals(Settings.GetWebToken())) &&
                    (config.e().Equals(Settings.GetWebCertificate())) &&
                    (config.E().Equals(Settings.GetWebProtocol())) &&
                    (config.c().Equals(Settings.GetWebPassword())))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        private void ConfigureFirewall(string address)
        {
            Firewall firewall = new Firewall();

            // The rule is removed by name first, then added again with the current service port
            // and web address.
            firewall.RemoveRule(LocalizedStrings.cQ());

            Log.DebugFormat(LocalizedStrings.cq(),
            Settings.GetServicePort(),
            Settings.GetWebAddress());

            // Failure is reported to the user but not thrown, so web server initialisation
            // continues.
            if (firewall.AddInBoundRule(LocalizedStrings.cQ(), Firewall.Protocol.TCP, Settings.GetServicePort().ToString(), LocalizedStrings.H(), Settings.GetWebAddress(), false) == false)
            {
                FlexibleMessageBox.Show(LocalizedStrings.cR() + firewall.LastError);
            }
        }

        private void StopWebServer()
        {
            using (WebServerManager<TSettings> webServer = new WebServerManager<TSettings>(Settings))
            {
                // e() runs only when both A() and B() return true.
                if (webServer.A())
                {
                    if (webServer.B())
                    {
                        webServer.e();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true without doing anything when Settings.IsValidSetup() is false. The firewall is
        /// configured again after a reconfiguration in case its settings changed.
        /// </summary>
        public bool InitializeWebServer()
        {
            // Starts true, and only the failing branches below set it to false.
            bool result = true;

            if (Settings.IsValidSetup())
            {
                // initialise server
                using (WebServerManager<TSettings> webServer = new WebServerManager<TSettings>(Settings))
                {
                    if (webServer.A())
                    {
                        // The firewall is configured before a() is checked, and again after D()
                        // succeeds in the reconfigure branch.
                        webServer.b();

                        ConfigureFirewall(Settings.GetWebAddress());

                        if (webServer.a())
                        {
                            Log.Info(LocalizedStrings.cr());

                            // When the config already matches Settings, result stays true and
                            // nothing more is called.
                            if (IsWebServerConfigCurrent(webServer) == false)
                            {
                                Log.Info(LocalizedStrings.cS());

                                if (webServer.D())
                                {
                                    Log.Info(LocalizedStrings.cs());

                                    ConfigureFirewall(Settings.GetWebAddress());

                                    result = webServer.F();
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                        }
                        else
                        {
                            // When a() is false, D() is tried, and if it succeeds F() decides the
                            // result.
                            if (webServer.D())
                            {
                                Log.Info(LocalizedStrings.cT());

                                result = webServer.F();
                            }
                            else
                            {
                                Log.Info(LocalizedStrings.ct());

                                result = false;
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Only inspects and logs state. It returns false only when the check applies and A()
        /// fails; when Settings.HasStoredSettings() is true it returns true without checking.
        /// </summary>
        public bool GetWebServerConfiguration()
        {
            if (Settings.HasStoredSettings() == false)
            {
                using (WebServerManager<TSettings> webServer = new WebServerManager<TSettings>(Settings))
                {

                    if (webServer.A())
                    {
                        if (webServer.a())
                        {
                            if (webServer.C())
                            {
                                Log.Info(LocalizedStrings.cU());
                            }
                            else
                            {
                                Log.Info(LocalizedStrings.cu());
                            }
                        }
                        else
                        {
                            Log.Info(LocalizedStrings.cV());
                        }

                        // Returns true whenever A() succeeds, whatever a() and C() report; those
                        // only choose the log message.
                        return true;
                    }

                    // not installed
                    Log.Fatal(LocalizedStrings.cv());

                    return false;
                }                
            }

            return true;
        }
        #endregion Helper functions for access server



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Disposing components also disposes notifyIcon and contextMenuStrip, which were
            // created with that container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// 配置ToolStripMenuItem（菜单）
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem configureMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator3;
        private System.Windows.Forms.ToolStripMenuItem languagesMenuItem;
        /// <summary>
        /// Use_Windows_User_Language_Settings条菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem windowsLanguageMenuItem;
        /// <summary>
        /// 中文条菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem chineseMenuItem;
        /// <summary>
        /// The designer hides the Spanish and Japanese items; the constructor's languages list can
        /// show them.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem spanishMenuItem;
        private System.Windows.Forms.ToolStripMenuItem japaneseMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator1;

        /// <summary>
        /// Builds the tray menu: a languages submenu, then configure, start, stop and exit, with
        /// separators between groups. Each language item's Tag is the culture name read by
        /// OnLanguageClick. The form itself is a tiny minimized tool window, and the tray icon is
        /// the real user interface.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            notifyIcon = new System.Windows.Forms.NotifyIcon(components);
            contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            languagesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            windowsLanguageMenuItem = new System.Windows.Forms.ToolStripMenuItem();//使用 Windows 用户语言设置
            chineseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            spanishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            japaneseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            separator1 = new System.Windows.Forms.ToolStripSeparator();
            configureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            separator2 = new System.Windows.Forms.ToolStripSeparator();
            startMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            separator3 = new System.Windows.Forms.ToolStripSeparator();
            exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            notifyIcon.ContextMenuStrip = contextMenuStrip;
            notifyIcon.Text = "NotifyIcon";
            notifyIcon.Visible = true;
            // 
            // contextMenuStrip
            // 
            contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                languagesMenuItem,
                separator1,
                configureMenuItem,
                separator2,
                startMenuItem,
                stopMenuItem,
                separator3,
                exitMenuItem});
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new System.Drawing.Size(139, 132);
            contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
            // 
            // languagesToolStripMenuItem
            // 
            languagesMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                windowsLanguageMenuItem,
                chineseMenuItem,
                spanishMenuItem,
                japaneseMenuItem});
            languagesMenuItem.Name = "languagesToolStripMenuItem";
            languagesMenuItem.Size = new System.Drawing.Size(138, 22);
            languagesMenuItem.Text = "语言设置";
            // 
            // usesWindowsUserLanguageSettingsToolStripMenuItem
            // 
            windowsLanguageMenuItem.Name = LocalizedStrings.cY();
            windowsLanguageMenuItem.Size = new System.Drawing.Size(180, 22);
            windowsLanguageMenuItem.Tag = LocalizedStrings.cH();
            windowsLanguageMenuItem.Text = "Use Windows User Language Settings";
            windowsLanguageMenuItem.Click += new System.EventHandler(this.OnLanguageClick);
            // 
            // chineseToolStripMenuItem
            // 
            chineseMenuItem.Name = "chineseToolStripMenuItem";
            chineseMenuItem.Size = new System.Drawing.Size(180, 22);
            chineseMenuItem.Tag = LocalizedStrings.ci();
            chineseMenuItem.Text = "Chinese";
            chineseMenuItem.Click += new System.EventHandler(this.OnLanguageClick);
            // 
            // spanishToolStripMenuItem
            // 
            spanishMenuItem.Name = "spanishToolStripMenuItem";
            spanishMenuItem.Size = new System.Drawing.Size(180, 22);
            spanishMenuItem.Tag = LocalizedStrings.ch();
            spanishMenuItem.Text = "Spanish";
            spanishMenuItem.Visible = false;
            spanishMenuItem.Click += new System.EventHandler(this.OnLanguageClick);
            // 
            // japaneseToolStripMenuItem
            // 
            japaneseMenuItem.Name = "japaneseToolStripMenuItem";
            japaneseMenuItem.Size = new System.Drawing.Size(180, 22);
            japaneseMenuItem.Tag = LocalizedStrings.cI();
            japaneseMenuItem.Text = "Japanese";
            japaneseMenuItem.Visible = false;
            japaneseMenuItem.Click += new System.EventHandler(this.OnLanguageClick);
            // 
            // toolStripSeparator1
            // 
            separator1.Name = "toolStripSeparator1";
            separator1.Size = new System.Drawing.Size(135, 6);
            // 
            // configureToolStripMenuItem
            // 
            configureMenuItem.Name = "configureToolStripMenuItem";
            configureMenuItem.Size = new System.Drawing.Size(138, 22);
            configureMenuItem.Text = "Configure";
            configureMenuItem.Click += new System.EventHandler(this.OnConfigureClick);
            // 
            // toolStripSeparator2
            // 
            separator2.Name = "toolStripSeparator2";
            separator2.Size = new System.Drawing.Size(135, 6);
            // 
            // startToolStripMenuItem
            // 
            startMenuItem.Name = "startToolStripMenuItem";
            startMenuItem.Size = new System.Drawing.Size(138, 22);
            startMenuItem.Text = "Start";
            startMenuItem.Click += new System.EventHandler(this.OnStartClick);
            // 
            // stopToolStripMenuItem
            // 
            stopMenuItem.Name = "stopToolStripMenuItem";
            stopMenuItem.Size = new System.Drawing.Size(138, 22);
            stopMenuItem.Text = "Stop";
            stopMenuItem.Click += new System.EventHandler(this.OnStopClick);
            // 
            // toolStripSeparator3
            // 
            separator3.Name = LocalizedStrings.bR();
            separator3.Size = new System.Drawing.Size(135, 6);
            // 
            // exitToolStripMenuItem
            // 
            exitMenuItem.Name = "exitToolStripMenuItem";
            exitMenuItem.Size = new System.Drawing.Size(138, 22);
            exitMenuItem.Text = "Exit";
            exitMenuItem.Click += new System.EventHandler(this.OnExitClick);

            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(79, 36);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form";
            this.Text = "Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
