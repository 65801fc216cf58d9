using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using App.Booking;
using Newtonsoft.Json.Linq;
using Xunit;

// The tests share environment variables, the settings folder and the mailer's settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Service.Tests;

/// <summary>
/// One test's folder with the settings file, a copy of the test Net2 store and a Graph folder,
/// a feed server and an SMTP sink; the environment variables point at them.
/// </summary>
sealed class Sandbox : IDisposable
{
    public readonly string Dir = Directory.CreateTempSubdirectory("n2test").FullName;
    public readonly BookingSettings Settings;
    public readonly FeedServer Feeds = new FeedServer();
    public readonly SmtpSink Smtp = new SmtpSink();

    public Sandbox()
    {
        File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "net2.json"), StorePath);
        Directory.CreateDirectory(GraphDir);
        foreach (var (name, value) in Variables)
        {
            Environment.SetEnvironmentVariable(name, value);
        }
        Settings = new BookingSettings
        {
            BookingSystem = BookingSettings.OutputLevel2.Normal,
            IcalUrls = new List<string> { Feeds.Url("feed.ics") },
            LoopIntervalSeconds = 1,
            BookingRules = new List<BookingRule> { Rule("Room A", 101), Rule("Room B", 102, 103) },
            DepartmentId = 2,         // department
            FallbackAccessLevel = 1,  // fallback access level
            NotificationsEnabled = false,
            SmtpHost = "127.0.0.1",
            SmtpPort = Smtp.Port,
        };
        Settings.SetValidSetup(true);
    }

    public string StorePath => Path.Combine(Dir, "net2.json");

    public string GraphDir => Path.Combine(Dir, "graph");

    public (string, string)[] Variables => new[] { ("NET2BOOKING_SETTINGS_DIR", Dir), ("NET2_STORE", StorePath), ("GRAPH_DATA_DIR", GraphDir) };

    public static BookingRule Rule(string name, params int[] acus) => new BookingRule { RuleName = name, AcuIds = acus.ToList() };

    /// <summary>
    /// The users of the store; read again while the service is writing it.
    /// </summary>
    public JArray Users
    {
        get
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return (JArray)JObject.Parse(File.ReadAllText(StorePath))["Users"];
                }
                catch (Newtonsoft.Json.JsonException) when (i < 20)
                {
                    Thread.Sleep(20);
                }
            }
        }
    }

    public JObject User(string code) => Users.Cast<JObject>().SingleOrDefault(x => (string)x["Field9_50"] == code);

    /// <summary>
    /// Adds users to the store, with defaults for the fields not given.
    /// </summary>
    public void AddUsers(params object[] users)
    {
        JObject store = JObject.Parse(File.ReadAllText(StorePath));
        foreach (object user in users)
        {
            JObject added = JObject.FromObject(user);
            added.Merge(new JObject { ["Active"] = true, ["Cards"] = new JArray(), ["Areas"] = new JArray() });
            ((JArray)store["Users"]).Add(added);
        }
        File.WriteAllText(StorePath, store.ToString());
    }

    /// <summary>
    /// Saves the settings, runs the service logic until the condition holds (at most 20 s), stops it.
    /// </summary>
    public void Run(Func<bool> until)
    {
        Settings.WriteToRegistry();
        AccessSyncLogic logic = new AccessSyncLogic();
        logic.Start();
        try
        {
            for (int i = 0; i < 200 && !until(); i++)
            {
                Thread.Sleep(100);
            }
        }
        finally
        {
            logic.Stop();
        }
    }

    public void Dispose()
    {
        foreach (var (name, _) in Variables)
        {
            Environment.SetEnvironmentVariable(name, null);
        }
        Feeds.Dispose();
        Smtp.Dispose();
        Directory.Delete(Dir, true);
    }
}

/// <summary>
/// iCal text for the tests; times are given in local time and written in UTC.
/// </summary>
static class Ics
{
    public static string Calendar(params string[] events) =>
        "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//tests//EN\r\n" + string.Concat(events) + "END:VCALENDAR\r\n";

    public static string Event(string uid, DateTime start, DateTime? end, params string[] lines) =>
        "BEGIN:VEVENT\r\nUID:" + uid + "\r\nDTSTAMP:20240101T000000Z\r\nDTSTART:" + Utc(start) + "\r\n"
        + (end.HasValue ? "DTEND:" + Utc(end.Value) + "\r\n" : "") + string.Concat(lines.Select(x => x + "\r\n")) + "END:VEVENT\r\n";

    /// <summary>
    /// An event at LOCATION booked by the ORGANIZER with the common name.
    /// </summary>
    public static string Booking(string uid, string location, string name, string mail, DateTime start, DateTime end) =>
        Event(uid, start, end, "LOCATION:" + location, "ORGANIZER;CN=" + name + ":mailto:" + mail);

    public static string Utc(DateTime local) => local.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'");

    /// <summary>
    /// A time today, a number of minutes from now, to the minute.
    /// </summary>
    public static DateTime Minutes(int minutes)
    {
        DateTime now = DateTime.Now;
        return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(minutes);
    }
}

/// <summary>
/// Serves iCal feeds over HTTP on the loopback address; unknown paths get 404.
/// </summary>
sealed class FeedServer : IDisposable
{
    private readonly HttpListener m_listener = new HttpListener();
    private readonly Dictionary<string, string> m_feeds = new Dictionary<string, string>();
    private readonly int m_port = FreePort();

    public FeedServer()
    {
        m_listener.Prefixes.Add("http://127.0.0.1:" + m_port + "/");
        m_listener.Start();
        Task.Run(Serve);
    }

    public string this[string name]
    {
        set { lock (m_feeds) { m_feeds[name] = value; } }
    }

    public string Url(string name) => "http://127.0.0.1:" + m_port + "/" + name;

    public void Dispose() => m_listener.Close();

    private async Task Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await m_listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string feed;
            lock (m_feeds)
            {
                m_feeds.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out feed);
            }
            context.Response.StatusCode = feed == null ? 404 : 200;
            byte[] body = Encoding.UTF8.GetBytes(feed ?? "");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

/// <summary>
/// An SMTP listener on the loopback address that keeps every mail it is given.
/// </summary>
sealed class SmtpSink : IDisposable
{
    private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly List<Mail> m_mails = new List<Mail>();

    public SmtpSink()
    {
        m_listener.Start();
        Task.Run(Accept);
    }

    public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

    public List<Mail> Mails
    {
        get { lock (m_mails) { return m_mails.ToList(); } }
    }

    public void Dispose() => m_listener.Stop();

    private async Task Accept()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await m_listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Talk(client));
        }
    }

    private void Talk(TcpClient client)
    {
        using (client)
        using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
        using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
        {
            writer.WriteLine("220 sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "DATA")
                {
                    writer.WriteLine("354 go on");
                    StringBuilder data = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                    {
                        data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    }
                    lock (m_mails)
                    {
                        m_mails.Add(new Mail(data.ToString()));
                    }
                    writer.WriteLine("250 kept");
                }
                else if (verb == "QUIT")
                {
                    writer.WriteLine("221 bye");
                    return;
                }
                else
                {
                    writer.WriteLine("250 ok");
                }
            }
        }
    }
}

/// <summary>
/// A received mail: its headers and its decoded parts.
/// </summary>
record Mail(string Raw)
{
    public string Header(string name) => Regex.Match(Raw, "^" + name + ": (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();

    /// <summary>
    /// The decoded body of the first part of the content type, or null.
    /// </summary>
    public byte[] Part(string contentType)
    {
        Match part = Regex.Match(Raw, "^Content-Type: " + Regex.Escape(contentType) + "[^\r]*\r\n((?:[^\r]+\r\n)*)\r\n(.*?)(?:\r\n--|\\s*\\z)", RegexOptions.Multiline | RegexOptions.Singleline);
        if (!part.Success)
        {
            return null;
        }
        string body = part.Groups[2].Value;
        return part.Groups[1].Value.Contains("base64") ? Convert.FromBase64String(body.Replace("\r\n", "")) : Encoding.UTF8.GetBytes(body);
    }

    public string Text(string contentType) => Part(contentType) is byte[] body ? Encoding.UTF8.GetString(body) : null;
}
