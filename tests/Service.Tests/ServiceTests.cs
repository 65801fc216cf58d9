/*
 * Starts the built service as a child dotnet process, with the sandbox's settings saved and its
 * environment variables passed on, then reads its standard output. One test waits for a log line,
 * sends SIGTERM and checks a clean exit. The other makes the setup not valid and checks the exit
 * code and the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace Service.Tests;

/// <summary>
/// The service program as it is started: its configuration and first fetch in the log, the
/// refusal of a setup that is not valid, and the stop on SIGTERM.
/// </summary>
public class ServiceTests
{
    /// <summary>
    /// Uses libc's kill, which returns 0 on success, so these tests need a platform where libc can
    /// be loaded.
    /// </summary>
    [DllImport("libc", SetLastError = true)]
    private static extern int kill(int pid, int signal);

    private static Process Start(Sandbox box)
    {
        // The child reads the saved settings, so they must be written before it starts.
        box.Settings.WriteToRegistry();
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Net2BookingServer.dll"))
        {
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        foreach (var (name, value) in box.Variables)
        {
            // Set on the child's environment, not on the test process's environment.
            start.Environment[name] = value;
        }
        return Process.Start(start);
    }

    [Fact]
    public void StartsWithTheSampleFeedLogsConfigurationAndFirstFetchAndStopsOnSigterm()
    {
        using Sandbox box = new Sandbox();
        string feed = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "sample-feed.ics"));
        box.Feeds["feed.ics"] = feed.Replace("20300101", DateTime.Today.AddDays(1).ToString("yyyyMMdd"));
        using Process service = Start(box);
        string log = "";
        Stopwatch watch = Stopwatch.StartNew();
        // ReadLine blocks, so the 60 s limit is only checked between lines.
        while (!log.Contains("CA 2 2") && !service.HasExited && watch.Elapsed.TotalSeconds < 60)
        {
            log += service.StandardOutput.ReadLine() + "\n";
        }

        // Signal 15 is SIGTERM; the service must then exit by itself with code 0.
        Assert.Equal(0, kill(service.Id, 15));
        log += service.StandardOutput.ReadToEnd();
        Assert.True(service.WaitForExit(10000));
        Assert.Equal(0, service.ExitCode);
        Assert.Contains("aY " + box.Feeds.Url("feed.ics"), log);
        Assert.Contains("bZ " + box.Feeds.Url("feed.ics"), log);
        Assert.Contains(" BP", log);
        Assert.Contains("aY " + box.Feeds.Url("feed.ics"), File.ReadAllText(box.Settings.LogPath));
        Assert.NotNull(box.User("ann.lee@example.com"));
    }

    [Fact]
    public void RefusesToStartWithoutAValidSetup()
    {
        using Sandbox box = new Sandbox();
        // Undoes the valid setup that the Sandbox constructor sets.
        box.Settings.SetValidSetup(false);
        using Process service = Start(box);
        // Returns only when the child closes its output, which is normally at exit.
        string log = service.StandardOutput.ReadToEnd();

        Assert.True(service.WaitForExit(10000));
        Assert.Equal(1, service.ExitCode);
        Assert.Contains("Start failed: au", log);
        Assert.DoesNotContain("By - aw", log);
    }
}
