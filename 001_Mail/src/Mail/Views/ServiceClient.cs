/*
 * Talks to a Windows service through a message pipe using JSON ServiceMessage envelopes, and
 * controls that service through ServiceController. Connect starts the service if needed and opens
 * the pipe. Each request method then builds a message, resets responseReceived, sends, and blocks
 * up to four seconds in WaitForResponse. Replies reach OnResponse, which dispatches on the
 * command, stores the outcome in a shared field (isGranted, response, fetchedSettings,
 * settingsReceived or settingsPushed) and sets the event. The request method returns that field,
 * so a missing reply leaves the value it cleared before sending. Shutdown or Dispose releases any
 * waiter and closes the pipe.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using Newtonsoft.Json;
using B;
using Strings = Localization.LocalizedStrings;
namespace Mail.Views
{
    public class ServiceClient<TSettings> : IDisposable where TSettings : SettingsStore
    {
        #region Constants

        public const string ServiceName = "LorvaVikWebServer";

        #endregion

        #region Variables

        /// <summary>
        /// Read by PushSettings and written by SyncFromRemote and ApplyRemoteSettings, both of
        /// which then call WriteToRegistry.
        /// </summary>
        private TSettings settings;
        /// <summary>
        /// Set by OnResponse after any reply and released by WaitForResponse. Being auto-reset, one
        /// reply wakes one waiting request; each request resets it before sending, so a reply that
        /// came after an earlier request timed out does not end the wait.
        /// </summary>
        private AutoResetEvent responseReceived = new AutoResetEvent(false);
        /// <summary>
        /// Null until Connect starts the service, and again after a failed Connect or Shutdown.
        /// Every request method returns false or null at once while it is null.
        /// </summary>
        private A.MessagePipe<string> pipe;
        /// <summary>
        /// Cleared by PushStatusRequest before sending. It becomes true only through a Strings.T()
        /// reply whose payload equals Strings.v().
        /// </summary>
        private bool isGranted;
        /// <summary>
        /// Cleared by CheckSettingsChanged. Only ApplyRemoteSettings sets it true, after it has
        /// stored the received values.
        /// </summary>
        private bool settingsReceived;
        /// <summary>
        /// True only after a Strings.U() reply. A Strings.u() reply or no reply leaves it false.
        /// </summary>
        private bool settingsPushed;
        /// <summary>
        /// Holds the result of the last WaitForConnection and is cleared again by OnPipeError.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Last parsed reply to the Strings.I() request. VerifyPermission and SyncFromRemote clear
        /// it before sending and read it after the wait.
        /// </summary>
        private ServiceResponse response;
        /// <summary>
        /// Filled by OnSettingsReceived from a Strings.t() reply and returned by FetchSettings,
        /// which clears it first.
        /// </summary>
        public ServerSettings fetchedSettings;
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(Strings.aa());

        #endregion Variables
        #region Public Functions

        public ServiceClient(TSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Opens a pipe for communication with the LorvaVik web server
        /// </summary>
        public bool Connect()
        {
            if (EnsureServiceStarted())
            {
                // Cleared before the new pipe exists, so the value reflects only this attempt.
                connected = false;
                pipe = new A.MessagePipe<string>(Strings.E(), Strings.e());
                // Both callbacks are attached before Open() and WaitForConnection(5000) are called.
                // The result of WaitForConnection(5000) becomes the connection state.
                pipe.SetResponseHandler(OnResponse);
                pipe.SetErrorHandler(OnPipeError);
                pipe.Open();
                connected = pipe.WaitForConnection(5000);
                Log.InfoFormat(Strings.F(), (connected ? Strings.G() : Strings.f()));
                return connected;
            }

            // Nulling the pipe after a failed start makes every request method return false or
            // null instead of sending.
            pipe = null;
            return false;
        }

        public bool PushStatusRequest()
        {
            if (pipe == null)
            {
                return false;
            }

            ServiceMessage message = new ServiceMessage();
            message.Command = Strings.g();
            message.Payload = Strings.H();
            // Cleared before sending, so a timeout or any other kind of reply makes the method
            // return false.
            isGranted = false;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(message);
            Log.DebugFormat(Strings.h(), json);
            responseReceived.Reset();
            pipe.Send(json);
            // A timeout is only logged. The flag keeps whatever OnResponse set, if anything.
            WaitForResponse(4000);
            return isGranted;
        }

        public bool VerifyPermission()
        {
            if (pipe == null)
            {
                return false;
            }

            ServiceMessage message = new ServiceMessage();
            // Same command and payload as SyncFromRemote. The two differ only in how they read the
            // ServiceResponse.
            message.Command = Strings.I();
            message.Payload = Strings.H();
            response = null;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(message);
            Log.DebugFormat(Strings.i(), json);

            responseReceived.Reset();
            pipe.Send(json);
            WaitForResponse(4000);
            Boolean granted = false;
            if (response != null)
            {
                // Granted only for error code 0. No reply, a reply other than Strings.V(), or an
                // unparsable payload leaves response null and gives false.
                granted = response.ErrorCode == 0;
            }

            return granted;
        }

        public bool SyncFromRemote()
        {
            if (pipe == null)
            {
                return false;
            }

            ServiceMessage message = new ServiceMessage();
            message.Command = Strings.I();
            message.Payload = Strings.H();
            response = null;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(message);
            Log.DebugFormat(Strings.i(), json);

            responseReceived.Reset();
            pipe.Send(json);
            WaitForResponse(4000);
            Boolean changed = false;
            if (response != null)
            {
                Log.InfoFormat(Strings.J(), response.Message, response.Result);
                settings.SetServiceMessage(response.Message);
                // A new port is stored only when positive, but any difference counts as a change.
                // Example: stored 8080 and Result 0 leaves 8080 in place and still returns true.
                if (settings.GetServicePort() != response.Result)
                {
                    if (response.Result > 0)
                    {
                        settings.SetServicePort(response.Result);
                    }

                    changed = true;
                }

                // The data string follows the same rule: a null or empty reply value is not
                // stored, yet it marks a change. Equals is called on the stored value, so that
                // value must not be null.
                if (!settings.GetServiceData().Equals(response.Data))
                {
                    if (!string.IsNullOrEmpty(response.Data))
                    {
                        settings.SetServiceData(response.Data);
                    }

                    changed = true;
                }

                // The store is written whenever a reply arrived, even when nothing changed,
                // because the reply's message is always stored first.
                settings.WriteToRegistry();
            }

            return changed;
        }

        public bool CheckSettingsChanged()
        {
            if (pipe == null)
            {
                return false;
            }

            ServiceMessage message = new ServiceMessage();
            message.Command = Strings.j();
            message.Payload = Strings.H();
            settingsReceived = false;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(message);
            Log.DebugFormat(Strings.K(), json);

            responseReceived.Reset();
            pipe.Send(json);
            WaitForResponse(4000);
            // This becomes true only if the reply is a Strings.l() message that
            // ApplyRemoteSettings copies into the store, so true means the store was overwritten
            // and saved.
            return settingsReceived;
        }

        public ServerSettings FetchSettings()
        {
            if (pipe == null)
            {
                return null;
            }

            ServiceMessage message = new ServiceMessage();
            message.Command = Strings.k();
            message.Payload = Strings.H();
            // Cleared so that a timeout or an unrelated reply yields null.
            fetchedSettings = null;
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(message);
            Log.DebugFormat(Strings.L(), json);

            responseReceived.Reset();
            pipe.Send(json);
            WaitForResponse(4000);
            return fetchedSettings;
        }

        public bool PushSettings()
        {
            if (pipe == null)
            {
                return false;
            }

            settingsPushed = false;
            // Copies twelve values from the store, including the password, into a ServerSettings
            // object. That object travels as a JSON string inside the envelope's payload, so the
            // receiver has to parse twice.
            ServerSettings localSettings = new ServerSettings();
            localSettings.Host = settings.GetWebHost();
            localSettings.Port = settings.GetWebPort();
            localSettings.Timeout = settings.GetWebTimeout();
            localSettings.UserName = settings.GetWebUserName();
            localSettings.Enabled = settings.IsWebEnabled();
            localSettings.Database = settings.GetWebDatabase();
            localSettings.MaxConnections = settings.GetWebMaxConnections();
            localSettings.Endpoint = settings.GetWebEndpoint();
            localSettings.Token = settings.GetWebToken();
            localSettings.Certificate = settings.GetWebCertificate();
            localSettings.Protocol = settings.GetWebProtocol();
            localSettings.Password = settings.GetWebPassword();
            ServiceMessage message = new ServiceMessage();
            message.Command = Strings.l();
            message.Payload = Newtonsoft.Json.JsonConvert.SerializeObject(localSettings);
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(message);
            // Only the command is logged here, while the other requests log the whole JSON.
            Log.DebugFormat(Strings.M(), message.Command);
            responseReceived.Reset();
            pipe.Send(json);
            WaitForResponse(4000);
            return settingsPushed;
        }

        /// <summary>
        /// Kijkt of de Server er is
        /// </summary>
        public bool IsServiceAvailable()
        {
            // Reading Status throws when no service of that name is installed, so any exception
            // here means the service is not available.
            using (ServiceController controller = new ServiceController(Strings.m()))
            {
                try
                {
                    // ReSharper disable once UnusedVariable
                    ServiceControllerStatus status = controller.Status;
                }
                catch
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Kijkt of de Server draait
        /// </summary>
        public bool IsServiceRunning()
        {
            using (ServiceController controller = new ServiceController(Strings.m()))
            {
                try
                {
                    // Any failure while reading the status counts as not running.
                    return controller.Status == ServiceControllerStatus.Running;
                }
                catch
                {
                    return false;
                }
            }
        }

        public void StopService()
        {
            using (ServiceController controller = new ServiceController(Strings.m()))
            {
                // Only a running service is stopped. The wait lasts up to 10 seconds, and a
                // timeout is only logged because the method returns nothing.
                if (controller.Status == ServiceControllerStatus.Running)
                {
                    Log.Debug(Strings.N());
                    controller.Stop();
                    try
                    {
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                        Log.Error(Strings.n());
                    }
                }
            }
        }

        /// <summary>
        /// Stops and Restarts the WebService in order to be able to handle WebService state updates
        /// </summary>
        public bool RestartService()
        {
            if (IsServiceAvailable())
            {
                Log.Debug(Strings.O());

                using (ServiceController controller = new ServiceController(Strings.m()))
                {
                    // Stop is skipped unless the service is running. A stop that does not finish
                    // within 10 seconds ends the restart with false before Start is called.
                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        Log.Debug(Strings.o());
                        controller.Stop();
                        try
                        {
                            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
                        }
                        catch (System.ServiceProcess.TimeoutException)
                        {
                            Log.Error(Strings.P());
                            return false;
                        }
                    }

                    Log.Debug(Strings.p());
                    // Start gets up to 20 seconds, twice the time EnsureServiceStarted allows.
                    controller.Start();
                    try
                    {
                        controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                        Log.Error(Strings.Q());
                        return false;
                    }

                    // The status is read again after the wait. Any state other than Running gives
                    // false with a warning.
                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        Log.Debug(Strings.q());

                        return true;
                    }

                    Log.Warn(Strings.R());
                    return false;
                }
            }

            Log.Warn(Strings.r());
            return false;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Called by the pipe for each incoming reply while a request method is blocked in
        /// WaitForResponse. The outcome reaches that method only through the shared fields.
        /// </summary>
        private void OnResponse(Licensing.ResponseEventArgs<string, string> args, string data)
        {
            Log.DebugFormat(Strings.S(), data);
            ServiceMessage message = Newtonsoft.Json.JsonConvert.DeserializeObject<ServiceMessage>(data);

            try
            {
                if (message == null)
                {
                    Log.Warn(Strings.s());
                    return;
                }

                string command = message.Command;
                if (command == Strings.T())
                {
                    // Equals is called on the payload, so a reply with this command needs a
                    // non-null payload.
                    isGranted = message.Payload.Equals(Strings.v());
                }
                else if (command == Strings.g())
                {
                    // A reply that echoes the status request command is only logged and leaves
                    // isGranted false.
                    Log.Warn(Strings.W());
                }
                else if (command == Strings.l())
                {
                    // A reply with the push-settings command copies remote values into the local
                    // store rather than confirming a push. Only Strings.U() and Strings.u() affect
                    // settingsPushed.
                    ApplyRemoteSettings(message.Payload);
                }
                else if (command == Strings.t())
                {
                    OnSettingsReceived(message.Payload);
                }
                else if (command == Strings.U())
                {
                    OnSettingsPushed();
                }
                else if (command == Strings.u())
                {
                    OnSettingsPushFailed(message.Payload);
                }
                else if (command == Strings.V())
                {
                    OnServiceResponse(message.Payload);
                }
                else
                {
                    Log.WarnFormat(Strings.w(), message.Command);
                }
            }
            finally
            {
                // Set in finally, so every parsed reply wakes the waiting request, including a
                // null message and unknown commands. The waiter cannot tell whether the reply
                // answered its own command.
                responseReceived.Set();
            }
        }

        private void OnServiceResponse(string data)
        {
            // A null result is logged and leaves response null, so VerifyPermission returns false
            // and SyncFromRemote changes nothing.
            response = Newtonsoft.Json.JsonConvert.DeserializeObject<ServiceResponse>(data);
            if (response == null)
            {
                Log.Warn(Strings.X());
            }
        }

        private void OnSettingsPushed()
        {
            settingsPushed = true;
        }

        private void OnSettingsPushFailed(string data)
        {
            settingsPushed = false;
            Log.WarnFormat(Strings.x(), data);
        }

        private void OnSettingsReceived(string data)
        {
            // FetchSettings returns whatever this assigns, so a null parse gives FetchSettings
            // null, just as a timeout does.
            fetchedSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerSettings>(data);

            if (fetchedSettings == null)
            {
                Log.Warn(Strings.Y());
                settingsReceived = false;
            }
        }

        private void ApplyRemoteSettings(string data)
        {
            // On a null parse nothing in the store is touched.
            ServerSettings remote = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerSettings>(data);
            if (remote == null)
            {
                Log.Warn(Strings.Y());
                settingsReceived = false;
                return;
            }

            settings.SetWebHost(remote.Host);
            settings.SetWebPort(remote.Port);
            settings.SetWebTimeout(remote.Timeout);
            settings.SetWebUserName(remote.UserName);
            // Any received settings mark the setup valid, whatever their values.
            settings.SetValidSetup(true);
            settings.SetWebEnabled(remote.Enabled);
            settings.SetWebDatabase(remote.Database);
            settings.SetWebMaxConnections(remote.MaxConnections);
            settings.SetWebEndpoint(remote.Endpoint);
            settings.SetWebToken(remote.Token);
            settings.SetWebCertificate(remote.Certificate);
            settings.SetWebProtocol(remote.Protocol);
            settings.SetWebPassword(remote.Password);
            settings.WriteToRegistry();
            Log.Debug(Strings.y());
            // Set only after every value has been copied and WriteToRegistry() has been called.
            settingsReceived = true;
        }

        private void OnPipeError(Exception exception)
        {
            Log.ErrorFormat(Strings.Z(), exception);
            // Only the flag changes. The pipe field stays assigned, so request methods do not
            // return early after an error.
            connected = false;
        }

        /// <summary>
        /// Used by Connect. It returns true at once when the service is running; otherwise it
        /// starts the service and waits up to 10 seconds. Unlike RestartService it never stops the
        /// service first.
        /// </summary>
        private bool EnsureServiceStarted()
        {
            if (IsServiceAvailable())
            {
                Log.Debug(Strings.O());

                using (ServiceController controller = new ServiceController(Strings.m()))
                {
                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        Log.Debug(Strings.z());
                        return true;
                    }

                    controller.Start();
                    try
                    {
                        controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                        Log.Error(Strings.Q());
                        return false;
                    }

                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        Log.Debug(Strings.q());

                        return true;
                    }

                    Log.Warn(Strings.R());
                    return false;
                }
            }

            Log.Warn(Strings.r());
            return false;
        }

        private void WaitForResponse(int milliseconds)
        {
            // WaitOne with a millisecond timeout returns false when the time runs out. The caller
            // proceeds either way.
            if (!responseReceived.WaitOne(milliseconds))
            {
                Log.Warn(Strings.aA());
            }
        }

        public void Shutdown()
        {
            // The event is set before Close so that a request blocked in WaitForResponse returns
            // instead of waiting out its timeout. The null checks make a second call do nothing.
            if (responseReceived != null)
            {
                responseReceived.Set();
                responseReceived.Close();
                responseReceived = null;
            }

            if (pipe != null)
            {
                // With the pipe null, request methods return before they touch the closed event.
                pipe.Close();
                pipe = null;
            }
        }

        #endregion Functions

        #region Dispose

        public void Dispose()
        {
            Shutdown();
        }

        #endregion
    }
}
