namespace A
{
    /// <summary>
    /// Name and version of the running program, set once at start-up.
    /// </summary>
    public static class ServiceInfo
    {
        private static string s_name = string.Empty;
        private static string s_version = string.Empty;

        public static void SetName(string name)
        {
            s_name = name ?? string.Empty;
        }

        public static void SetVersion(string version)
        {
            s_version = version ?? string.Empty;
        }

        /// <summary>
        /// The name shown to the user: the program's name, with its version when one was set.
        /// </summary>
        public static string GetFriendlyName()
        {
            return s_version.Length == 0 ? s_name : s_name + " " + s_version;
        }
    }
}
