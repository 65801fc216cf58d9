// Stand-in for the licence checker and the licence server it asks. There is no licence server
// here, so every key is refused for every licence type; the machine identifier is computed from
// this machine as the real one is.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Licensing
{
    public class LicenseChecker
    {
        private readonly string m_product;

        public LicenseChecker(string product)
        {
            m_product = product;
        }

        /// <summary>
        /// The machine identifier: a hash of this machine's id (or name) and the product.
        /// </summary>
        public string B()
        {
            const string machineIdFile = "/etc/machine-id";
            string machine = File.Exists(machineIdFile) ? File.ReadAllText(machineIdFile).Trim() : Environment.MachineName;
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(machine + "|" + m_product));
                return BitConverter.ToString(hash, 0, 8);
            }
        }

        public bool G(string key) => Check(key, LicenceType.Standard);

        public bool e(string key) => Check(key, LicenceType.Professional);

        public bool F(string key) => Check(key, LicenceType.Enterprise);

        public bool f(string key) => Check(key, LicenceType.Site);

        /// <summary>
        /// No licence server answers here: every key is refused.
        /// </summary>
        private bool Check(string key, LicenceType type)
        {
            return false;
        }
    }
}
