using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Licensing;
using Newtonsoft.Json;

namespace B
{
    /// <summary>
    /// Key/value settings of a service and its manager, kept as one JSON file named by
    /// <see cref="SettingsFileName"/> in the folder that <see cref="FolderVariable"/> names (the
    /// common application data folder when it is not set). The manager writes it with
    /// <see cref="WriteToRegistry"/>; the service reads it at start.
    /// </summary>
    public abstract class SettingsStore
    {
        /// <summary>
        /// Environment variable naming the folder of the settings file.
        /// </summary>
        public const string FolderVariable = "NET2BOOKING_SETTINGS_DIR";

        private const string ValidSetupKey = "ValidSetup";
        private const string CultureKey = "Culture";
        private const string LicenceKeyKey = "LicenceKey";
        private const string WebHostKey = "WebHost";
        private const string WebPortKey = "WebPort";
        private const string WebTimeoutKey = "WebTimeout";
        private const string WebUserNameKey = "WebUserName";
        private const string WebEnabledKey = "WebEnabled";
        private const string WebDatabaseKey = "WebDatabase";
        private const string WebMaxConnectionsKey = "WebMaxConnections";
        private const string WebEndpointKey = "WebEndpoint";
        private const string WebTokenKey = "WebToken";
        private const string WebCertificateKey = "WebCertificate";
        private const string WebProtocolKey = "WebProtocol";
        private const string WebPasswordKey = "WebPassword";
        private const string WebAddressKey = "WebAddress";
        private const string ServicePortKey = "ServicePort";
        private const string ServiceMessageKey = "ServiceMessage";
        private const string ServiceDataKey = "ServiceData";
        private const string UseMailKey = "UseMail";
        private const string MailServerKey = "MailServer";
        private const string SmtpHostKey = "SmtpHost";
        private const string SmtpPortKey = "SmtpPort";
        private const string SmtpUserNameKey = "SmtpUserName";
        private const string SmtpPasswordKey = "SmtpPassword";
        private const string MailFromKey = "MailFrom";
        private const string MailToKey = "MailTo";
        private const string MailLevelFilterKey = "MailLevelFilter";
        private const string MailReportFilterKey = "MailReportFilter";

        private readonly object m_lock = new object();
        private Dictionary<string, string> m_values;
        private DateTime m_fileTime;
        private bool m_read;

        public abstract string SettingsFileName { get; }

        public abstract string SettingsDisplayName { get; }

        /// <summary>
        /// Full path of the settings file.
        /// </summary>
        public string SettingsPath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(FolderVariable);
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), SettingsFileName);
                }
                return Path.Combine(folder, SettingsFileName);
            }
        }

        /// <summary>
        /// The service's log file, next to the settings file; the manager's log page shows it.
        /// </summary>
        public string LogPath => SettingsPath + ".log";

        #region Key/value primitives

        /// <summary>
        /// Reads a value; an absent key throws KeyNotFoundException.
        /// </summary>
        protected string GetValue(string key)
        {
            lock (m_lock)
            {
                if (!Values.TryGetValue(key, out string value))
                {
                    throw new KeyNotFoundException(key);
                }
                return value;
            }
        }

        protected void SetValue(string key, string value)
        {
            lock (m_lock)
            {
                Values[key] = value;
            }
        }

        /// <summary>
        /// Deletes one key; an absent key throws KeyNotFoundException.
        /// </summary>
        protected void RemoveValue(string key)
        {
            lock (m_lock)
            {
                if (!Values.Remove(key))
                {
                    throw new KeyNotFoundException(key);
                }
            }
        }

        /// <summary>
        /// Deletes every indexed key of a prefix: the prefix followed by digits only.
        /// </summary>
        protected void RemoveIndexedValues(string prefix)
        {
            lock (m_lock)
            {
                foreach (string key in Values.Keys.Where(x => x.Length > prefix.Length && x.StartsWith(prefix, StringComparison.Ordinal)
                                                              && x.Substring(prefix.Length).All(char.IsDigit)).ToList())
                {
                    Values.Remove(key);
                }
            }
        }

        private string Get(string key, string fallback)
        {
            try
            {
                return GetValue(key);
            }
            catch (KeyNotFoundException)
            {
                return fallback;
            }
        }

        private int GetInt(string key, int fallback)
        {
            return int.TryParse(Get(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : fallback;
        }

        private bool GetBool(string key, bool fallback)
        {
            return bool.TryParse(Get(key, null), out bool value) ? value : fallback;
        }

        private string GetSecret(string key)
        {
            try
            {
                return global::A.l.Decrypt(GetValue(key));
            }
            catch
            {
                return string.Empty;
            }
        }

        private void SetSecret(string key, string value)
        {
            SetValue(key, global::A.l.Encrypt(value, true));
        }

        #endregion

        #region Persistence

        /// <summary>
        /// The values, read again whenever the file changed since this instance last read or wrote
        /// it, so that a manager sees what its dialog saved and the service what the manager saved.
        /// </summary>
        private Dictionary<string, string> Values
        {
            get
            {
                string path = SettingsPath;
                DateTime fileTime = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
                if (m_values == null || fileTime != m_fileTime)
                {
                    m_values = new Dictionary<string, string>();
                    m_read = false;
                    if (File.Exists(path))
                    {
                        Dictionary<string, string> stored = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
                        if (stored != null)
                        {
                            m_values = stored;
                            m_read = true;
                        }
                    }
                    m_fileTime = fileTime;
                }
                return m_values;
            }
        }

        /// <summary>
        /// True when the stored settings were read from the file.
        /// </summary>
        public bool WasRead()
        {
            lock (m_lock)
            {
                return Values != null && m_read;
            }
        }

        /// <summary>
        /// Writes all values to the settings file.
        /// </summary>
        public void WriteToRegistry()
        {
            lock (m_lock)
            {
                string path = SettingsPath;
                string text = JsonConvert.SerializeObject(Values, Formatting.Indented);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, text);
                m_fileTime = File.GetLastWriteTimeUtc(path);
                m_read = true;
            }
        }

        /// <summary>
        /// True when the manager saved a setup in which every page was valid.
        /// </summary>
        public bool IsValidSetup()
        {
            return GetBool(ValidSetupKey, false);
        }

        public void SetValidSetup(bool valid)
        {
            SetValue(ValidSetupKey, valid.ToString());
        }

        /// <summary>
        /// True when the stored settings were read; the manager offers Start only then.
        /// </summary>
        public bool HasStoredSettings()
        {
            return WasRead();
        }

        #endregion

        #region Manager: culture, licence, start-up

        /// <summary>
        /// The saved culture name, empty when none was saved.
        /// </summary>
        public string GetCulture()
        {
            return Get(CultureKey, string.Empty);
        }

        /// <summary>
        /// Saves the culture at once, with what the file holds now.
        /// </summary>
        public void SaveCulture(string cultureName)
        {
            lock (m_lock)
            {
                SetValue(CultureKey, cultureName);
                WriteToRegistry();
            }
        }

        /// <summary>
        /// The product the licence is checked for.
        /// </summary>
        public string A()
        {
            return SettingsFileName;
        }

        /// <summary>
        /// The licence key.
        /// </summary>
        public string Q()
        {
            return Get(LicenceKeyKey, string.Empty);
        }

        public void SetLicenceKey(string key)
        {
            SetValue(LicenceKeyKey, key);
        }

        /// <summary>
        /// The licence type: no setting grants one, so it is the type that no check accepts.
        /// </summary>
        public LicenceType g()
        {
            return LicenceType.Any;
        }

        /// <summary>
        /// End of the trial: no setting grants one, so the trial has always ended.
        /// </summary>
        public DateTime B()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// The name shown on the start-up splash.
        /// </summary>
        public string GetDisplayName()
        {
            return SettingsDisplayName;
        }

        #endregion

        #region Manager: web server of the access server

        public string GetWebHost() => Get(WebHostKey, string.Empty);

        public void SetWebHost(string host) => SetValue(WebHostKey, host);

        public int GetWebPort() => GetInt(WebPortKey, 0);

        public void SetWebPort(int port) => SetValue(WebPortKey, port.ToString(CultureInfo.InvariantCulture));

        public int GetWebTimeout() => GetInt(WebTimeoutKey, 0);

        public void SetWebTimeout(int timeout) => SetValue(WebTimeoutKey, timeout.ToString(CultureInfo.InvariantCulture));

        public string GetWebUserName() => Get(WebUserNameKey, string.Empty);

        public void SetWebUserName(string userName) => SetValue(WebUserNameKey, userName);

        public bool IsWebEnabled() => GetBool(WebEnabledKey, false);

        public void SetWebEnabled(bool enabled) => SetValue(WebEnabledKey, enabled.ToString());

        public string GetWebDatabase() => Get(WebDatabaseKey, string.Empty);

        public void SetWebDatabase(string database) => SetValue(WebDatabaseKey, database);

        public int GetWebMaxConnections() => GetInt(WebMaxConnectionsKey, 0);

        public void SetWebMaxConnections(int maxConnections) => SetValue(WebMaxConnectionsKey, maxConnections.ToString(CultureInfo.InvariantCulture));

        public string GetWebEndpoint() => Get(WebEndpointKey, string.Empty);

        public void SetWebEndpoint(string endpoint) => SetValue(WebEndpointKey, endpoint);

        public string GetWebToken() => Get(WebTokenKey, string.Empty);

        public void SetWebToken(string token) => SetValue(WebTokenKey, token);

        public string GetWebCertificate() => Get(WebCertificateKey, string.Empty);

        public void SetWebCertificate(string certificate) => SetValue(WebCertificateKey, certificate);

        public string GetWebProtocol() => Get(WebProtocolKey, string.Empty);

        public void SetWebProtocol(string protocol) => SetValue(WebProtocolKey, protocol);

        public string GetWebPassword() => GetSecret(WebPasswordKey);

        public void SetWebPassword(string password) => SetSecret(WebPasswordKey, password);

        /// <summary>
        /// Address the web server is reached on, used for its firewall rule.
        /// </summary>
        public string GetWebAddress() => Get(WebAddressKey, string.Empty);

        /// <summary>
        /// Port the access server reported, used for the firewall rule.
        /// </summary>
        public int GetServicePort() => GetInt(ServicePortKey, 0);

        public void SetServicePort(int port) => SetValue(ServicePortKey, port.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// Last message the access server sent.
        /// </summary>
        public void SetServiceMessage(string message) => SetValue(ServiceMessageKey, message);

        /// <summary>
        /// Data the access server reported; never null.
        /// </summary>
        public string GetServiceData() => Get(ServiceDataKey, string.Empty) ?? string.Empty;

        public void SetServiceData(string data) => SetValue(ServiceDataKey, data);

        #endregion

        #region Mail (written by the manager's mail page, read by the service's mailer)

        public bool UseMail
        {
            get => GetBool(UseMailKey, false);
            set => SetValue(UseMailKey, value.ToString());
        }

        /// <summary>
        /// The chosen kind of mail server.
        /// </summary>
        public string MailServer
        {
            get => Get(MailServerKey, string.Empty);
            set => SetValue(MailServerKey, value);
        }

        public string SmtpHost
        {
            get => Get(SmtpHostKey, string.Empty);
            set => SetValue(SmtpHostKey, value);
        }

        public int SmtpPort
        {
            get => GetInt(SmtpPortKey, 25);
            set => SetValue(SmtpPortKey, value.ToString(CultureInfo.InvariantCulture));
        }

        public string SmtpUserName
        {
            get => Get(SmtpUserNameKey, string.Empty);
            set => SetValue(SmtpUserNameKey, value);
        }

        /// <summary>
        /// Stored encrypted.
        /// </summary>
        public string SmtpPassword
        {
            get => GetSecret(SmtpPasswordKey);
            set => SetSecret(SmtpPasswordKey, value);
        }

        public string MailFrom
        {
            get => Get(MailFromKey, string.Empty);
            set => SetValue(MailFromKey, value);
        }

        /// <summary>
        /// The operator's address that errors are mailed to.
        /// </summary>
        public string MailTo
        {
            get => Get(MailToKey, string.Empty);
            set => SetValue(MailToKey, value);
        }

        /// <summary>
        /// Levels mailed to the operator: 1 errors, 3 errors and warnings, 7 everything.
        /// </summary>
        public int MailLevelFilter
        {
            get => GetInt(MailLevelFilterKey, 1);
            set => SetValue(MailLevelFilterKey, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 1 when reports are mailed too, else 0.
        /// </summary>
        public int MailReportFilter
        {
            get => GetInt(MailReportFilterKey, 0);
            set => SetValue(MailReportFilterKey, value.ToString(CultureInfo.InvariantCulture));
        }

        #endregion
    }
}
