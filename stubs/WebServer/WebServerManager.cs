// Stand-in for the external web server of the access server and its management. The web server
// is installed when the folder that the NET2BOOKING_WEBSERVER_DIR environment variable names
// exists; its configuration and whether it runs are kept in webserver.json there.
using System;
using System.IO;
using B;
using Newtonsoft.Json;

namespace A
{
    public class WebServerManager<TSettings> : IDisposable where TSettings : SettingsStore
    {
        public const string FolderVariable = "NET2BOOKING_WEBSERVER_DIR";

        private readonly TSettings m_settings;
        private State m_state;

        public WebServerManager(TSettings settings)
        {
            m_settings = settings;
        }

        private static string Folder => Environment.GetEnvironmentVariable(FolderVariable) ?? string.Empty;

        private static string StatePath => Path.Combine(Folder, "webserver.json");

        /// <summary>
        /// Installed: the web server's folder exists.
        /// </summary>
        public bool d()
        {
            return Folder.Length > 0 && Directory.Exists(Folder);
        }

        /// <summary>
        /// Opens the web server's state; false when it is not installed.
        /// </summary>
        public bool A()
        {
            if (!d())
            {
                return false;
            }
            m_state = File.Exists(StatePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(StatePath)) ?? new State() : new State();
            return true;
        }

        /// <summary>
        /// Starts the web server when it has a configuration.
        /// </summary>
        public void b()
        {
            F();
        }

        /// <summary>
        /// Running.
        /// </summary>
        public bool B()
        {
            return m_state.Running;
        }

        /// <summary>
        /// Configured.
        /// </summary>
        public bool a()
        {
            return m_state.Config != null;
        }

        /// <summary>
        /// Whether the configured web server is enabled.
        /// </summary>
        public bool C()
        {
            return m_state.Config != null && m_state.Config.C();
        }

        public WebServerConfig c()
        {
            return m_state.Config;
        }

        /// <summary>
        /// Configures the web server with the settings' values.
        /// </summary>
        public bool D()
        {
            m_state.Config = new WebServerConfig(m_settings);
            return Save();
        }

        /// <summary>
        /// Starts the web server with its configuration, or again after it was configured anew;
        /// true when it runs.
        /// </summary>
        public bool F()
        {
            m_state.Running = a();
            return Save() && m_state.Running;
        }

        /// <summary>
        /// Stops it.
        /// </summary>
        public void e()
        {
            m_state.Running = false;
            Save();
        }

        public void Dispose()
        {
            m_state = null;
        }

        private bool Save()
        {
            try
            {
                File.WriteAllText(StatePath, JsonConvert.SerializeObject(m_state, Formatting.Indented));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private class State
        {
            public bool Running { get; set; }
            public WebServerConfig Config { get; set; }
        }
    }
}
