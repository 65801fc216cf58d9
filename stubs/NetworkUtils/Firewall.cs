// Stand-in for the Windows firewall. Its rules are kept in firewall.json in the settings folder
// (the NET2BOOKING_SETTINGS_DIR environment variable), where adding and removing act on them.
using System;
using System.Collections.Generic;
using System.IO;
using B;
using Newtonsoft.Json;

namespace NetworkUtils
{
    public class Firewall
    {
        public enum Protocol
        {
            TCP,
        }

        public string LastError { get; private set; } = string.Empty;

        private static string RulesPath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(SettingsStore.FolderVariable);
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
                return Path.Combine(folder, "firewall.json");
            }
        }

        private static List<Rule> Rules()
        {
            return File.Exists(RulesPath) ? JsonConvert.DeserializeObject<List<Rule>>(File.ReadAllText(RulesPath)) ?? new List<Rule>() : new List<Rule>();
        }

        /// <summary>
        /// Removes every rule of the name; true when there was one.
        /// </summary>
        public bool RemoveRule(string name)
        {
            List<Rule> rules = Rules();
            bool removed = rules.RemoveAll(rule => rule.Name == name) > 0;
            Save(rules);
            return removed;
        }

        /// <summary>
        /// Adds a rule letting in connections to the local ports (comma separated, a range as
        /// "from-to") on the local address from the remote addresses (empty: any).
        /// </summary>
        public bool AddInBoundRule(string name, Protocol protocol, string localPorts, string remoteAddresses, string localAddress, bool edgeTraversal)
        {
            foreach (string part in (localPorts ?? string.Empty).Split(','))
            {
                foreach (string port in part.Split('-'))
                {
                    if (!int.TryParse(port.Trim(), out int number) || number < 1 || number > 65535)
                    {
                        LastError = "invalid port: " + localPorts;
                        return false;
                    }
                }
            }
            List<Rule> rules = Rules();
            rules.Add(new Rule { Name = name, Protocol = protocol, LocalPorts = localPorts, RemoteAddresses = remoteAddresses, LocalAddress = localAddress, EdgeTraversal = edgeTraversal });
            Save(rules);
            LastError = string.Empty;
            return true;
        }

        private static void Save(List<Rule> rules)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(RulesPath));
            File.WriteAllText(RulesPath, JsonConvert.SerializeObject(rules, Formatting.Indented));
        }

        public class Rule
        {
            public string Name { get; set; }
            public Protocol Protocol { get; set; }
            public string LocalPorts { get; set; }
            public string RemoteAddresses { get; set; }
            public string LocalAddress { get; set; }
            public bool EdgeTraversal { get; set; }
        }
    }
}
