// Stand-in for the Net2 access-control server and the client library that talks to it. It works
// on one small JSON store, the file that the NET2_STORE environment variable names (a sample is
// stubs/net2-sample.json): users with their fields, cards and individual areas, access levels,
// departments, ACUs with their areas, and the user-field labels.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Net2Base.DAO;
using Net2Base.Net2Proxy;
using Net2BookingServer.DAOs;
using Newtonsoft.Json;

namespace Net2Base
{
    public class BookingServer
    {
        /// <summary>
        /// Environment variable naming the JSON store.
        /// </summary>
        public const string StoreVariable = "NET2_STORE";

        /// <summary>
        /// A user's individual access level has the id eJ + the user id.
        /// </summary>
        public const int eJ = 100000;

        private static readonly object s_lock = new object();

        /// <summary>
        /// Expiry of a user added without one.
        /// </summary>
        public static DateTime G() => new DateTime(2099, 12, 31, 23, 59, 59);

        /// <summary>
        /// Earliest activation date the server accepts.
        /// </summary>
        public static DateTime g() => new DateTime(2000, 1, 1);

        /// <summary>
        /// Where the store is.
        /// </summary>
        public string Location => Environment.GetEnvironmentVariable(StoreVariable) ?? string.Empty;

        /// <summary>
        /// Connection check: true when the store can be read.
        /// </summary>
        public bool F()
        {
            try
            {
                return Read(data => true);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Users whose field equals a value; the query is "field=value".
        /// </summary>
        public UsersQueryResult F(string query)
        {
            int separator = query.IndexOf('=');
            if (separator <= 0)
            {
                throw new ArgumentException(query);
            }
            var field = typeof(Net2User).GetProperty(query.Substring(0, separator));
            if (field == null)
            {
                throw new ArgumentException(query);
            }
            string value = query.Substring(separator + 1);
            return Read(data => new UsersQueryResult(data.Users.Where(x => Equals(field.GetValue(x), value))));
        }

        /// <summary>
        /// True when users' codes are kept in Field8_50, false for Field9_50.
        /// </summary>
        public bool W() => Read(data => data.CodeInField8);

        /// <summary>
        /// Updates a user; false when there is no such user or the PIN belongs to another one.
        /// </summary>
        public bool a(int userId, int accessLevelId, int departmentId, bool antiPassback, bool alarm, string firstName, string middleName,
                      string surname, string telephone, string extension, string pin, DateTime activation, bool active, string fax,
                      DateTime expiry, string[] customFields)
        {
            return Write(data =>
            {
                Net2User user = data.Users.FirstOrDefault(x => x.UserId == userId);
                if (user == null || PinInUse(data, pin, userId))
                {
                    return false;
                }
                Fill(user, accessLevelId, departmentId, antiPassback, alarm, firstName, middleName, surname, telephone, extension, pin,
                     activation, active, fax, expiry, customFields);
                return true;
            });
        }

        /// <summary>
        /// Adds a user and returns its id, or -1 when the PIN belongs to another user.
        /// </summary>
        public int a(int accessLevelId, int departmentId, bool antiPassback, bool alarm, string firstName, string middleName, string surname,
                     string telephone, string extension, string pin, DateTime activation, bool active, string fax, DateTime expiry,
                     string[] customFields)
        {
            return Write(data =>
            {
                if (PinInUse(data, pin, 0))
                {
                    return -1;
                }
                Net2User user = new Net2User { UserId = data.Users.Select(x => x.UserId).DefaultIfEmpty(0).Max() + 1 };
                Fill(user, accessLevelId, departmentId, antiPassback, alarm, firstName, middleName, surname, telephone, extension, pin,
                     activation, active, fax, expiry, customFields);
                data.Users.Add(user);
                return user.UserId;
            });
        }

        /// <summary>
        /// Deletes a user; true when it was there.
        /// </summary>
        public bool n(int userId) => Write(data => data.Users.RemoveAll(x => x.UserId == userId) > 0);

        /// <summary>
        /// Length of generated PINs.
        /// </summary>
        public int ag() => Read(data => data.PinLength);

        /// <summary>
        /// True when a user other than the given one has the PIN.
        /// </summary>
        public bool A(string pin, int exceptUserId) => Read(data => PinInUse(data, pin, exceptUserId));

        /// <summary>
        /// Runs one of the four DAO queries, chosen by its row type; the query text is its value.
        /// Null for a query it does not know.
        /// </summary>
        public DataSet b<T>(string query)
        {
            return Read(data =>
            {
                IEnumerable<int> values;
                if (typeof(T) == typeof(QueryGetAreaIdsForAcus))
                {
                    List<int> acuIds = query.Split(',').Where(x => x.Trim().Length > 0).Select(x => int.Parse(x.Trim())).ToList();
                    values = data.Acus.Where(x => acuIds.Contains(x.Key)).SelectMany(x => x.Value.Areas);
                }
                else if (typeof(T) == typeof(QueryGetAccessLevelAreaIds))
                {
                    int levelId = int.Parse(query.Trim());
                    Net2User user = data.Users.FirstOrDefault(x => x.UserId + eJ == levelId);
                    values = user != null ? user.Areas
                             : data.AccessLevels.TryGetValue(levelId, out AreaGroup level) ? level.Areas : new List<int>();
                }
                else if (typeof(T) == typeof(QueryCardNrInUse))
                {
                    int card = int.Parse(query.Trim());
                    values = data.Users.SelectMany(x => x.Cards).Where(x => x == card);
                }
                else if (typeof(T) == typeof(QueryGetCardNr))
                {
                    int userId = int.Parse(query.Trim());
                    values = data.Users.Where(x => x.UserId == userId).SelectMany(x => x.Cards);
                }
                else
                {
                    return null;
                }
                DataTable table = new DataTable(typeof(T).Name);
                table.Columns.Add(typeof(T).GetProperties()[0].Name, typeof(int));
                foreach (int value in values)
                {
                    table.Rows.Add(value);
                }
                DataSet result = new DataSet();
                result.Tables.Add(table);
                return result;
            });
        }

        /// <summary>
        /// Sets a user's individual areas and puts the user on its individual access level.
        /// </summary>
        public bool A(int userId, List<ReaderAreaView> areas)
        {
            return Write(data =>
            {
                Net2User user = data.Users.FirstOrDefault(x => x.UserId == userId);
                if (user == null)
                {
                    return false;
                }
                user.Areas = areas.Select(x => x.AreaId).ToList();
                user.AccessLevelId = eJ + userId;
                return true;
            });
        }

        /// <summary>
        /// Gives a user a card; false when there is no such user or the card is taken.
        /// </summary>
        public bool A(string cardNumber, int cardType, int userId)
        {
            return Write(data =>
            {
                int card = int.Parse(cardNumber);
                Net2User user = data.Users.FirstOrDefault(x => x.UserId == userId);
                if (user == null || data.Users.Any(x => x.Cards.Contains(card)))
                {
                    return false;
                }
                user.Cards.Add(card);
                return true;
            });
        }

        /// <summary>
        /// The site code.
        /// </summary>
        public string m() => Read(data => data.SiteCode);

        /// <summary>
        /// ACU ids and names.
        /// </summary>
        public Dictionary<int, string> GetAcus() => Read(data => data.Acus.ToDictionary(x => x.Key, x => x.Value.Name));

        /// <summary>
        /// Access level ids and names; individual levels are not listed.
        /// </summary>
        public Dictionary<int, string> AccessLevelsDictionary() => Read(data => data.AccessLevels.ToDictionary(x => x.Key, x => x.Value.Name));

        public Dictionary<int, string> GetDepartments() => Read(data => new Dictionary<int, string>(data.Departments));

        /// <summary>
        /// User field names and their labels.
        /// </summary>
        public Dictionary<string, string> GetUserFields() => Read(data => new Dictionary<string, string>(data.UserFields));

        private static bool PinInUse(Net2Data data, string pin, int exceptUserId)
        {
            return !string.IsNullOrEmpty(pin) && data.Users.Any(x => x.UserId != exceptUserId && x.PIN == pin);
        }

        private static void Fill(Net2User user, int accessLevelId, int departmentId, bool antiPassback, bool alarm, string firstName,
                                 string middleName, string surname, string telephone, string extension, string pin, DateTime activation,
                                 bool active, string fax, DateTime expiry, string[] customFields)
        {
            user.AccessLevelId = accessLevelId;
            user.DepartmentId = departmentId;
            user.AntiPassbackUser = antiPassback;
            user.AlarmUser = alarm;
            user.FirstName = firstName;
            user.MiddleName = middleName;
            user.Surname = surname;
            user.Telephone = telephone;
            user.Extension = extension;
            user.PIN = pin;
            user.ActivationDate = activation;
            user.Active = active;
            user.Fax = fax;
            user.ExpiryDate = expiry;
            // customFields holds Field1_100 to Field14_50 in order.
            string[] fields = customFields ?? new string[0];
            string Field(int index) => index < fields.Length ? fields[index] : null;
            user.Field1_100 = Field(0);
            user.Field2_100 = Field(1);
            user.Field3_50 = Field(2);
            user.Field4_50 = Field(3);
            user.Field5_50 = Field(4);
            user.Field6_50 = Field(5);
            user.Field7_50 = Field(6);
            user.Field8_50 = Field(7);
            user.Field9_50 = Field(8);
            user.Field10_50 = Field(9);
            user.Field11_50 = Field(10);
            user.Field12_50 = Field(11);
            user.Field13_Memo = Field(12);
            user.Field14_50 = Field(13);
        }

        private TResult Read<TResult>(Func<Net2Data, TResult> query)
        {
            lock (s_lock)
            {
                return query(Load());
            }
        }

        private TResult Write<TResult>(Func<Net2Data, TResult> change)
        {
            lock (s_lock)
            {
                Net2Data data = Load();
                TResult result = change(data);
                File.WriteAllText(Location, JsonConvert.SerializeObject(data, Formatting.Indented));
                return result;
            }
        }

        private Net2Data Load()
        {
            return JsonConvert.DeserializeObject<Net2Data>(File.ReadAllText(Location)) ?? throw new InvalidDataException(Location);
        }

        private class Net2Data
        {
            public string SiteCode { get; set; } = string.Empty;
            public int PinLength { get; set; } = 4;
            public bool CodeInField8 { get; set; }
            public Dictionary<string, string> UserFields { get; set; } = new Dictionary<string, string>();
            public Dictionary<int, string> Departments { get; set; } = new Dictionary<int, string>();
            public Dictionary<int, AreaGroup> AccessLevels { get; set; } = new Dictionary<int, AreaGroup>();
            public Dictionary<int, AreaGroup> Acus { get; set; } = new Dictionary<int, AreaGroup>();
            public List<Net2User> Users { get; set; } = new List<Net2User>();
        }

        private class AreaGroup
        {
            public string Name { get; set; }
            public List<int> Areas { get; set; } = new List<int>();
        }

        private class Net2User : IUserView
        {
            public int UserId { get; set; }
            public int AccessLevelId { get; set; }
            public int DepartmentId { get; set; }
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string Surname { get; set; }
            public string PIN { get; set; }
            public string Telephone { get; set; }
            public string Extension { get; set; }
            public string Fax { get; set; }
            public bool Active { get; set; }
            public bool AntiPassbackUser { get; set; }
            public bool AlarmUser { get; set; }
            public DateTime? ActivationDate { get; set; }
            public DateTime? ExpiryDate { get; set; }
            public string Field1_100 { get; set; }
            public string Field2_100 { get; set; }
            public string Field3_50 { get; set; }
            public string Field4_50 { get; set; }
            public string Field5_50 { get; set; }
            public string Field6_50 { get; set; }
            public string Field7_50 { get; set; }
            public string Field8_50 { get; set; }
            public string Field9_50 { get; set; }
            public string Field10_50 { get; set; }
            public string Field11_50 { get; set; }
            public string Field12_50 { get; set; }
            public string Field13_Memo { get; set; }
            public string Field14_50 { get; set; }
            public List<int> Cards { get; set; } = new List<int>();
            public List<int> Areas { get; set; } = new List<int>();
        }
    }

    /// <summary>
    /// Users a query found.
    /// </summary>
    public class UsersQueryResult
    {
        private readonly Dictionary<int, IUserView> m_users;

        public UsersQueryResult(IEnumerable<IUserView> users)
        {
            m_users = users.ToDictionary(x => x.UserId);
        }

        public Dictionary<int, IUserView> UsersList() => m_users;
    }
}
