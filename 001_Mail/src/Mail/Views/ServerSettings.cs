namespace Mail.Views
{
    /// <summary>
    /// Settings exchanged with the service as JSON, both when pushing local values and when
    /// receiving remote ones.
    /// </summary>
    public class ServerSettings
    {
        #region Properties

        private string host;
        private int port;
        private int timeout;
        private string userName;
        private bool enabled;
        private string password;
        private string database;
        private int maxConnections;
        private string protocol;
        private string certificate;
        private string endpoint;
        private string token;

        /// <summary> Gets or sets the host </summary>
        public string Host
        {
            // Property names form the JSON field names on both sides. A renamed property no longer
            // matches and is left at its default when read back.
            get { return host; }
            set { host = value; }
        }

        /// <summary> Gets or sets the port </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary> Gets or sets the timeout </summary>
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary> Gets or sets the user name </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary> Gets or sets whether it is enabled </summary>
        public bool Enabled
        {
            // When a field is missing from the JSON it keeps its default: null for text, 0 for
            // numbers and false here.
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary> Gets or sets the password </summary>
        public string Password
        {
            // Carried in the payload like every other field. PushSettings logs only the command,
            // so this value does not reach the log.
            get { return password; }
            set { password = value; }
        }

        /// <summary> Gets or sets the database </summary>
        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        /// <summary> Gets or sets the maximum number of connections </summary>
        public int MaxConnections
        {
            get { return maxConnections; }
            set { maxConnections = value; }
        }

        /// <summary> Gets or sets the protocol </summary>
        public string Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        /// <summary> Gets or sets the certificate </summary>
        public string Certificate
        {
            get { return certificate; }
            set { certificate = value; }
        }

        /// <summary> Gets or sets the endpoint </summary>
        public string Endpoint
        {
            get { return endpoint; }
            set { endpoint = value; }
        }

        /// <summary> Gets or sets the token </summary>
        public string Token
        {
            // Goes into the same payload as the password and is handled the same way.
            get { return token; }
            set { token = value; }
        }
        #endregion
    }
}
