// Stand-in for the configuration of the external web server that WebServerManager manages (see
// WebServerManager.cs): the twelve values it was configured with, kept in its webserver.json.
using Newtonsoft.Json;

namespace A
{
    public class WebServerConfig
    {
        [JsonProperty] private string Host = string.Empty;
        [JsonProperty] private int Port;
        [JsonProperty] private int Timeout;
        [JsonProperty] private string UserName = string.Empty;
        [JsonProperty] private bool Enabled;
        [JsonProperty] private string Database = string.Empty;
        [JsonProperty] private int MaxConnections;
        [JsonProperty] private string Endpoint = string.Empty;
        [JsonProperty] private string Token = string.Empty;
        [JsonProperty] private string Certificate = string.Empty;
        [JsonProperty] private string Protocol = string.Empty;
        [JsonProperty] private string Password = string.Empty;

        public WebServerConfig()
        {
        }

        public WebServerConfig(B.SettingsStore settings)
        {
            Host = settings.GetWebHost();
            Port = settings.GetWebPort();
            Timeout = settings.GetWebTimeout();
            UserName = settings.GetWebUserName();
            Enabled = settings.IsWebEnabled();
            Database = settings.GetWebDatabase();
            MaxConnections = settings.GetWebMaxConnections();
            Endpoint = settings.GetWebEndpoint();
            Token = settings.GetWebToken();
            Certificate = settings.GetWebCertificate();
            Protocol = settings.GetWebProtocol();
            Password = global::A.l.Encrypt(settings.GetWebPassword(), true);
        }

        public string A() => Host;

        public int a() => Port;

        public int B() => Timeout;

        public string b() => UserName;

        public bool C() => Enabled;

        public string D() => Database;

        public int d() => MaxConnections;

        public string F() => Endpoint;

        public string f() => Token;

        public string e() => Certificate;

        public string E() => Protocol;

        public string c() => Password.Length == 0 ? string.Empty : global::A.l.Decrypt(Password);
    }
}
