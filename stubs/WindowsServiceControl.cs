// Stand-in for the Windows service control of the booking service. The service program runs as a
// child process started from the command line in the NET2BOOKING_SERVICE environment variable
// (e.g. "dotnet /path/Net2BookingServer.dll"); its process id is kept in Net2BookingServer.pid in
// the settings folder, so a manager started later still sees and stops it.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using B;

namespace A
{
    public static class WindowsServiceControl
    {
        public const string CommandVariable = "NET2BOOKING_SERVICE";

        private static string PidPath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(SettingsStore.FolderVariable);
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
                return Path.Combine(folder, "Net2BookingServer.pid");
            }
        }

        /// <summary>
        /// Installed: a command line for the service program is set.
        /// </summary>
        public static bool A()
        {
            return !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable(CommandVariable));
        }

        /// <summary>
        /// Running: the process of the pid file is alive and is the one that was started.
        /// </summary>
        public static bool a()
        {
            return Running() != null;
        }

        /// <summary>
        /// Starts the service program unless it runs; true when it still runs half a second later
        /// (or after the given seconds, when fewer).
        /// </summary>
        public static bool A(int seconds)
        {
            if (a())
            {
                return true;
            }
            string command = Environment.GetEnvironmentVariable(CommandVariable).Trim();
            int split = command.IndexOf(' ');
            ProcessStartInfo start = new ProcessStartInfo(split < 0 ? command : command.Substring(0, split), split < 0 ? string.Empty : command.Substring(split + 1))
            {
                UseShellExecute = false,
            };
            using (Process process = Process.Start(start))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PidPath));
                File.WriteAllText(PidPath, process.Id + " " + process.StartTime.Ticks);
                return !process.WaitForExit(Math.Min(seconds * 1000, 500));
            }
        }

        /// <summary>
        /// Stops the service program: asks it to end, and ends it when it has not after the given
        /// seconds.
        /// </summary>
        public static bool a(int seconds)
        {
            using (Process process = Running())
            {
                if (process != null)
                {
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                    }
                    DateTime end = DateTime.Now.AddSeconds(seconds);
                    while (Alive(process) && DateTime.Now < end)
                    {
                        Thread.Sleep(100);
                    }
                    if (Alive(process))
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                }
            }
            File.Delete(PidPath);
            return true;
        }

        /// <summary>
        /// On Unix the process is asked with kill -0, as Mono does not see a process that is not
        /// its own child end.
        /// </summary>
        private static bool Alive(Process process)
        {
            if (process.HasExited || Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return !process.HasExited;
            }
            ProcessStartInfo probe = new ProcessStartInfo("kill", "-0 " + process.Id) { UseShellExecute = false, RedirectStandardError = true };
            using (Process kill = Process.Start(probe))
            {
                kill.StandardError.ReadToEnd();
                kill.WaitForExit();
                return kill.ExitCode == 0;
            }
        }

        private static Process Running()
        {
            try
            {
                string[] pid = File.ReadAllText(PidPath).Split(' ');
                Process process = Process.GetProcessById(int.Parse(pid[0]));
                if (!process.HasExited && Math.Abs(process.StartTime.Ticks - long.Parse(pid[1])) < TimeSpan.TicksPerSecond)
                {
                    return process;
                }
                process.Dispose();
            }
            catch (Exception)
            {
                // no pid file, or its process is gone
            }
            return null;
        }
    }
}
