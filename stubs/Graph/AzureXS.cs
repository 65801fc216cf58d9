// Stand-in for the Microsoft Graph client: rooms and calendar events are read from JSON files in
// the folder that the GRAPH_DATA_DIR environment variable names (a sample is stubs/graph-sample):
// rooms.json holds the room mailboxes, <mailbox>.json the events of one mailbox, both in Graph's
// own JSON shape. Sign-in is not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AzureADXS.AzureDAOs;
using Newtonsoft.Json;

namespace AzureADXS.Logic
{
    public class AzureXS
    {
        /// <summary>
        /// Environment variable naming the data folder.
        /// </summary>
        public const string FolderVariable = "GRAPH_DATA_DIR";

        public AzureXS(string domain, string clientId, string clientSecret)
        {
        }

        public List<AzureRoom> GetAllRooms()
        {
            return Read<AzureRoom>("rooms.json");
        }

        /// <summary>
        /// The mailbox's events that start at or after the given UTC time.
        /// </summary>
        public List<AzureCalendarEvent> GetAllCalendarEvents(string mailbox, DateTime StartDateTime)
        {
            return Read<AzureCalendarEvent>(mailbox + ".json").Where(x => x.start == null || x.start.Utc >= StartDateTime).ToList();
        }

        private static List<T> Read<T>(string fileName)
        {
            string folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrEmpty(folder))
            {
                throw new InvalidOperationException(FolderVariable);
            }
            return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(Path.Combine(folder, fileName))) ?? new List<T>();
        }
    }
}

namespace AzureADXS.AzureDAOs
{
    public class AzureRoom
    {
        public string displayName { get; set; }

        public string emailAddress { get; set; }
    }

    public class AzureEmailAddress
    {
        public string address { get; set; }

        public string name { get; set; }
    }

    public class AzureRecipient
    {
        public AzureEmailAddress emailAddress { get; set; }
    }

    public class AzureAttendee : AzureRecipient
    {
        public string type { get; set; }
    }

    /// <summary>
    /// A time and the zone it is given in.
    /// </summary>
    public class AzureDateTimeTimeZone
    {
        public DateTime dateTime { get; set; }

        public string timeZone { get; set; }

        public DateTime Utc => TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified),
                                                             TimeZoneInfo.FindSystemTimeZoneById(string.IsNullOrEmpty(timeZone) ? "UTC" : timeZone));

        public DateTime LocalTime => Utc.ToLocalTime();
    }

    public class AzureCalendarEvent
    {
        public string iCalUid { get; set; }

        public string uid { get; set; }

        public string subject { get; set; }

        public AzureDateTimeTimeZone start { get; set; }

        public AzureDateTimeTimeZone end { get; set; }

        public AzureRecipient organizer { get; set; }

        public List<AzureAttendee> attendees { get; set; }
    }
}
