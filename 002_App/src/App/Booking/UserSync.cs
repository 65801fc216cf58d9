/*
 * Keeps access-control users in step with a booking index. UserSyncProcessor.Sync drives each run.
 * UserService loads the tagged users into a UserImportSet keyed by their stored code. Each booking
 * key is then created or updated, given a PIN or card number, and optionally mailed through
 * UserMailer. Afterwards, users whose bookings are gone lose their schedule and, after a grace
 * period, are deleted. AccessScheduleParser turns a key's bookings into the text kept in
 * Field13_Memo and back, so a run can compare what a user stored last time with the current
 * bookings, and problems go through ReportError into a MessageLog opened and closed around each
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Net2Base;
using Net2Base.DAO;
using System.Data;
using Net2BookingServer.DAOs;
using log4net;
using System.IO;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using B;
using ca;

namespace App.Booking
{
    /// <summary>
    /// Result of one user load: users keyed by their code, plus readable messages for users that
    /// could not be keyed. GetPendingIds returns those messages, not ids.
    /// </summary>
    public class UserImportSet
    {
        private Dictionary<string, Net2UserInfo> users;
        private List<string> pending;

        /// <summary>
        /// Returns the live dictionary rather than a copy, so edits Sync makes to these user
        /// objects in one loop are seen again in its later loop.
        /// </summary>
        public Dictionary<string, Net2UserInfo> GetUsers
        {
            get { return users; }
        }

        public List<string> GetPendingIds
        {
            get { return pending; }
        }

        public bool HasPending
        {
            get { return pending.Count > 0; }
        }

        /// <summary>
        /// Returns null instead of throwing when the code is absent; LoadBookingUsers relies on
        /// this to detect duplicates before calling AddUser.
        /// </summary>
        public Net2UserInfo FindUser(string code)
        {
            if (users.ContainsKey(code))
            {
                return users[code];
            }
            return null;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a code that is already present, so callers
        /// must check FindUser first.
        /// </summary>
        public void AddUser(string code, Net2UserInfo user)
        {
            users.Add(code, user);
        }

        public void AddPending(string message)
        {
            pending.Add(message);
        }

        public UserImportSet()
        {
            users = new Dictionary<string, Net2UserInfo>();
            pending = new List<string>();
        }
    }

    /// <summary>
    /// Wraps the booking server for user records: where a user's matching code lives, tagging,
    /// loading, adding, saving and deleting users, card numbers, area ids and random code
    /// generation.
    /// </summary>
    public class UserService
    {
        private BookingServer server;
        /// <summary>
        /// Chosen once in the constructor from server.W(); true keeps the code in Field8_50, false
        /// in Field9_50. GetUserCode and StoreUserCode both read it, so they always agree on the
        /// field.
        /// </summary>
        private bool storeCodeInField8;

        /// <summary>
        /// Read once per instance; it is written into the marker field of new users and embedded in
        /// the LoadBookingUsers query, which ties the two together.
        /// </summary>
        public readonly string syncTag = Messages.b();

        /// <summary>
        /// Max attempts to generate a unique value
        /// </summary>
        public readonly int maxAttempts = 10000;

        /// <summary>
        /// Shared by all instances; NextSecureInt locks on it around each GetBytes call so
        /// concurrent callers do not use it at the same time.
        /// </summary>
        private static readonly RandomNumberGenerator secureRandom = RandomNumberGenerator.Create();

        public UserService(BookingServer bookingServer)
        {
            server = bookingServer;
            storeCodeInField8 = server.W();
        }

        public string GetUserCode(Net2UserInfo user)
        {
            if (storeCodeInField8)
            {
                return user.Field8_50;
            }
            else
            {
                return user.Field9_50;
            }
        }

        /// <summary>
        /// Maps a field name to one of thirteen custom fields and writes syncTag there;
        /// Field13_Memo has no branch because it holds the schedule text. An unmatched name throws,
        /// and since Sync does not catch it, the exception ends that run after its finally block.
        /// </summary>
        public void SetSyncTag(Net2UserInfo user, string fieldName)
        {
            if (fieldName == Messages.C())
            {
                user.Field1_100 = syncTag;
            }
            else if (fieldName == Messages.c())
            {
                user.Field2_100 = syncTag;
            }
            else if (fieldName == Messages.F())
            {
                user.Field3_50 = syncTag;
            }
            else if (fieldName == Messages.f())
            {
                user.Field4_50 = syncTag;
            }
            else if (fieldName == Messages.G())
            {
                user.Field5_50 = syncTag;
            }
            else if (fieldName == Messages.g())
            {
                user.Field6_50 = syncTag;
            }
            else if (fieldName == Messages.H())
            {
                user.Field7_50 = syncTag;
            }
            else if (fieldName == Messages.h())
            {
                user.Field8_50 = syncTag;
            }
            else if (fieldName == Messages.I())
            {
                user.Field9_50 = syncTag;
            }
            else if (fieldName == Messages.D())
            {
                user.Field10_50 = syncTag;
            }
            else if (fieldName == Messages.d())
            {
                user.Field11_50 = syncTag;
            }
            else if (fieldName == Messages.E())
            {
                user.Field12_50 = syncTag;
            }
            else if (fieldName == Messages.e())
            {
                user.Field14_50 = syncTag;
            }
            else
            {
                throw new Exception(Messages.i());
            }
        }

        /// <summary>
        /// Writes the same field GetUserCode reads, so a code stored here becomes this user's
        /// dictionary key on the next LoadBookingUsers.
        /// </summary>
        public void StoreUserCode(Net2UserInfo user, string code)
        {
            if (storeCodeInField8)
            {
                user.Field8_50 = code;
            }
            else
            {
                user.Field9_50 = code;
            }
        }

        /// <summary>
        /// Builds the query by concatenating resourceName and syncTag between fixed fragments, then
        /// copies each returned view into a Net2UserInfo keyed by its code. A blank code, or a code
        /// already taken, becomes a pending message instead. The first user with a given code wins:
        /// two users sharing one code keep the first and report the second, naming both.
        /// </summary>
        public UserImportSet LoadBookingUsers(string resourceName)
        {
            UserImportSet result = new UserImportSet();
            string query = Messages.J() + resourceName + Messages.j() + syncTag + Messages.K();
            var queryResult = server.F(query);
            var usersById = queryResult.UsersList();
            foreach (Net2Base.Net2Proxy.IUserView userView in usersById.Values)
            {
                Net2UserInfo user = new Net2UserInfo
                {
                    UserId = userView.UserId,
                    AccessLevelId = userView.AccessLevelId,
                    DepartmentId = userView.DepartmentId,
                    FirstName = userView.FirstName,
                    MiddleName = userView.MiddleName,
                    Surname = userView.Surname,
                    PinCode = userView.PIN,
                    Active = userView.Active,
                    AntiPassbackUser = userView.AntiPassbackUser,
                    AlarmUser = userView.AlarmUser,
                    Telephone = userView.Telephone,
                    Extension = userView.Extension,
                    Fax = userView.Fax,
                    ActivationDate = userView.ActivationDate,
                    ExpiryDate = userView.ExpiryDate,
                    Field1_100 = userView.Field1_100,
                    Field2_100 = userView.Field2_100,
                    Field3_50 = userView.Field3_50,
                    Field4_50 = userView.Field4_50,
                    Field5_50 = userView.Field5_50,
                    Field6_50 = userView.Field6_50,
                    Field7_50 = userView.Field7_50,
                    Field8_50 = userView.Field8_50,
                    Field9_50 = userView.Field9_50,
                    Field10_50 = userView.Field10_50,
                    Field11_50 = userView.Field11_50,
                    Field12_50 = userView.Field12_50,
                    Field13_Memo = userView.Field13_Memo,
                    Field14_50 = userView.Field14_50,
                };

                string code = GetUserCode(user);
                if (string.IsNullOrWhiteSpace(code))
                {
                    result.AddPending(string.Format(Messages.k(), user.GetFullName(true)));
                    continue;
                }
                Net2UserInfo existing = result.FindUser(code);
                if (existing != null)
                {
                    result.AddPending(string.Format(Messages.L(), user.GetFullName(true), code, existing.GetFullName(true)));
                    continue;
                }
				result.AddUser(code, user);
            }
			return result;
        }

        /// <summary>
        /// Sends every field of p, identified by its existing UserId, to server.a and returns that
        /// result. ActivationDate and ExpiryDate must both have values, because .Value throws
        /// InvalidOperationException on null.
        /// </summary>
        public bool SaveUser(Net2UserInfo p)
        {
            int userId = p.UserId;
            int accessLevelId = p.AccessLevelId;
            int departmentId = p.DepartmentId;
            bool antiPassbackUser = p.AntiPassbackUser;
            bool alarmUser = p.AlarmUser;
            string firstName = p.FirstName;
            string middleName = p.MiddleName;
            string surname = p.Surname;
            string telephone = p.Telephone;
            string extension = p.Extension;
            string pinCode = p.PinCode;
            DateTime activationDate = p.ActivationDate.Value;
            bool active = p.Active;
            string fax = p.Fax;
            DateTime expiryDate = p.ExpiryDate.Value;
            string[] customFieldValuesNoZero = p.GetCustomFieldValuesNoZero();

            return server.a(userId, accessLevelId, departmentId, antiPassbackUser, alarmUser, firstName,
                middleName, surname, telephone, extension, pinCode, activationDate, 
                active, fax, expiryDate, customFieldValuesNoZero);
        }

        /// <summary>
        /// Dates fall back to today and BookingServer.G(). The user's activation date is kept only
        /// if it is at least BookingServer.g(), and the expiry only if it is not before the chosen
        /// activation. A server result of zero or more is the new user id and is written to
        /// p.UserId; a negative one means failure. The resolved dates go only to the server, and
        /// p's own date properties are left unchanged.
        /// </summary>
        public bool AddUserToSystem(Net2UserInfo p)
        {
            DateTime activationDate = DateTime.Today;
            DateTime expiryDate = BookingServer.G();
            if (p.ActivationDate.HasValue && (p.ActivationDate >= BookingServer.g()))
            {
                activationDate = p.ActivationDate.Value;
            }
            // Compared with the resolved activationDate: an activation before BookingServer.g()
            // becomes today, and then any expiry before today is replaced by BookingServer.G() as
            // well.
            if (p.ExpiryDate.HasValue && (p.ExpiryDate >= activationDate))
            {
                expiryDate = p.ExpiryDate.Value;
            }

            int accessLevelId = p.AccessLevelId;
            int departmentId = p.DepartmentId;
            bool antiPassbackUser = p.AntiPassbackUser;
            bool alarmUser = p.AlarmUser;
            string firstName = p.FirstName;
            string middleName = p.MiddleName;
            string surname = p.Surname;
            string telephone = p.Telephone;
            string extension = p.Extension;
            string pinCode = p.PinCode;
            bool active = p.Active;
            string fax = p.Fax;
            string[] customFieldValuesNoZero = p.GetCustomFieldValuesNoZero();

            int num = server.a(accessLevelId, departmentId, antiPassbackUser, alarmUser, firstName,
                middleName, surname, telephone, extension, pinCode, activationDate,
                active, fax, expiryDate, customFieldValuesNoZero);
            if (num >= 0)
            {
                p.UserId = num;
                return true;
            }
            return false;
        }

        public bool DeleteUser(int userId)
        {
            return server.n(userId);
        }

        /// <summary>
        /// Draws digit strings of server.ag() length and returns the first one for which
        /// server.A(code, 0) is false. After maxAttempts draws without success it throws instead of
        /// looping forever.
        /// </summary>
        public string GenerateUniqueCode()
        {
            int length = server.ag();
            for (int i = 0; i < maxAttempts; i++)
            {
                string code = NextSecureDigits(length);
                if (!server.A(code, 0))
                {
                    return code;
                }
            }
            throw new Exception(Messages.l());
        }

        /// <summary>
        /// Bounds are inclusive because maxValue + 1 is passed as NextSecureInt's exclusive upper
        /// bound; for example, 1000 and 1999 yield values from 1000 to 1999. Each candidate costs a
        /// query through IsCardNrInUse. With maxValue equal to int.MaxValue, the addition wraps in
        /// an unchecked build, the range turns negative and NextSecureInt throws.
        /// </summary>
        public int GenerateRandomNumber(int minValue, int maxValue)
        {
            for (int i = 0; i < maxAttempts; i++)
            {
                int num = NextSecureInt(minValue, maxValue + 1);
                if (!IsCardNrInUse(num))
                {
                    return num;
                }
            }
            throw new Exception(Messages.M());
        }

        /// <summary>
        /// Each character is '0' plus a value from 0 to 9, so the result has exactly length digits
        /// and may start with zero.
        /// </summary>
        private static string NextSecureDigits(int length)
        {
            StringBuilder digits = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                digits.Append((char)('0' + NextSecureInt(0, 10)));
            }
            return digits.ToString();
        }

        /// <summary>
        /// Returns a value in [minValue, maxValue). The difference is taken as a long, so extreme
        /// bounds such as int.MinValue and int.MaxValue do not overflow, and equal bounds return
        /// minValue without drawing. Eight random bytes form a ulong that is reduced modulo the
        /// range; for example, NextSecureInt(0, 10) gives value % 10, a digit from 0 to 9.
        /// </summary>
        private static int NextSecureInt(int minValue, int maxValue)
        {
            long range = (long)maxValue - minValue;
            if (range < 0)
            {
                throw new ArgumentOutOfRangeException("minValue");
            }
            if (range == 0)
            {
                return minValue;
            }
            byte[] buffer = new byte[8];
            lock (secureRandom)
            {
                secureRandom.GetBytes(buffer);
            }
            ulong value = BitConverter.ToUInt64(buffer, 0);
            return (int)(minValue + (long)(value % (ulong)range));
        }

        /// <summary>
        /// Determines if the user's access level matches the one derived from the user id.
        /// <returns />
        /// </summary>
        public bool HasMatchingAccessLevel(Net2UserInfo p)
        {
            // True only when AccessLevelId equals the sum of BookingServer.eJ and UserId.
            return p.AccessLevelId == BookingServer.eJ + p.UserId;
        }

        /// <summary>
        /// The acuIds are joined into one query string, and the first column of each row must be an
        /// int. Duplicates are dropped and the result is sorted ascending; for example, rows 3, 1,
        /// 3 give [1, 3]. A null DataSet throws QueryException.
        /// </summary>
        public List<int> GetAreaIdsForAcus(List<int> acuIds)
        {
            List<int> areaIds = new List<int>();
            string p = string.Format(Messages.m(), string.Join(Messages.N(), acuIds));
            DataSet ids = server.b<QueryGetAreaIdsForAcus>(p);
            if (ids == null || ids.Tables.Count < 0)
            {
                throw new a.QueryException(Messages.n());
            }
            foreach (DataRow row in ids.Tables[0].Rows)
            {
                int areaId = (int)row[0];
                if (!areaIds.Contains(areaId))
                {
                    areaIds.Add(areaId);
                }
            }
            areaIds.Sort();
            return areaIds;
        }

        /// <summary>
        /// Gets the IDs from areas assigned to an access level
        /// </summary>
        /// <param name="accessLevelId"></param>
        /// <returns></returns>
        public List<int> GetAreaIdsForAccessLevel(int accessLevelId)
        {
            // Same de-duplication as GetAreaIdsForAcus but without sorting, so ids keep the row
            // order of their first appearance.
            List<int> areaIds = new List<int>();
            string s = string.Format(Messages.O(), accessLevelId);
            DataSet accessLevelAreaIds = server.b<QueryGetAccessLevelAreaIds>(s);
            if (accessLevelAreaIds == null || accessLevelAreaIds.Tables.Count < 0)
            {
                throw new a.QueryException(string.Format(Messages.o(), accessLevelId));
            }
            foreach (DataRow row in accessLevelAreaIds.Tables[0].Rows)
            {
                int areaId = (int)row[0];
                if (!areaIds.Contains(areaId))
                {
                    areaIds.Add(areaId);
                }
            }
            return areaIds;
        }

        /// <summary>
        /// Assigns the given areas to an access level.
        /// </summary>
        ///
        /// <param name="accessLevelId"></param>
        /// <param name="areaIds"></param>
        /// <returns></returns>
        public bool SetReaderAreas(int accessLevelId, List<int> areaIds)
        {
            // Every area gets timezone id 1 and no name. The list goes to server.A with the access
            // level id, and its result is returned unchanged.
            List<ReaderAreaView> ura = new List<ReaderAreaView>();
            foreach (int areaId in areaIds)
            {
                ura.Add(new ReaderAreaView
                {
                    AreaId = areaId,
                    ReaderAreaName = null,
                    TimezoneId = 1,
                });
            }
            return server.A(accessLevelId, ura);
        }

        /// <summary>
        /// Determines if a card nr is in use by any assigned card to user.
        /// <param name="cardNr">card nr to check.</param>
        /// </summary>
        /// <returns></returns>
        public bool IsCardNrInUse(int cardNr)
        {
            // The number is formatted into the query text and any returned row counts as in use; a
            // null DataSet throws QueryException.
            string s = string.Format(Messages.P(), cardNr);

            DataSet result = server.b<QueryCardNrInUse>(s);
            if (result == null || result.Tables.Count < 0)
            {
                throw new a.QueryException(string.Format(Messages.p(), cardNr));
            }
            return result.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Assigns a cardnr to user.
        /// </summary>
        /// <param name="cardNr"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool AssignCardNr(int cardNr, int userId)
        {
            // Passes the number as its decimal string, together with 0 and the user id, to
            // server.A. Sync treats false as a failed assignment.
            return server.A(cardNr.ToString(), 0, userId);
        }

        /// <summary>
        /// Returns the Cardnr for a user.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetCardNr(int userId)
        {
            // Returns -1 when no row comes back; otherwise it reads the first column of the first
            // row, passing -1 as RowReader.ReadInt's default. Sync treats any negative result as
            // no card assigned.
            string s = string.Format(Messages.Q(), userId);

            DataSet result = server.b<QueryGetCardNr>(s);
            if (result == null || result.Tables.Count < 0)
            { 
                throw new a.QueryException(Messages.q());
            }
            if (result.Tables[0].Rows.Count > 0)
            {
                return RowReader.ReadInt(result.Tables[0].Rows[0], 0, -1);
            }
            return -1;
        }

        /// <summary>
        /// Read from the server on every access; in this code it only enriches the error messages
        /// Sync reports.
        /// </summary>
        public string GetSiteCode
        {
            get { return server.m(); }
        }
    }

    public class SyncException : Exception
    {
        public SyncException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Sends E-Mails
    /// </summary>
    public class UserMailer
    {
        private string sender;
        private string subjectText;
        private string textTemplate;
        private string htmlTemplate;
        private Dictionary<string, string> translations;
        private static ILog logger = LogManager.GetLogger(Messages.aE());

        /// <summary>
        /// Date and time format to be used with date and time values.
        /// </summary>
        private readonly string dateFormat = Messages.R();

        /// <summary>
        /// Date and time format for booking times.
        /// </summary>
        private readonly string bookingTimeFormat = Messages.r();
        /// <summary>
        /// Both templates are read from disk as UTF-8 when the mailer is built, so a missing file
        /// throws from the UserSyncProcessor constructor rather than during a send.
        /// </summary>
        public UserMailer(string mailSender, string mailSubject, string textTemplatePath, string htmlTemplatePath, Dictionary<string, string> translationMap)
        {
            sender = mailSender;
            subjectText = mailSubject;
            textTemplate = File.ReadAllText(textTemplatePath, Encoding.UTF8);
            htmlTemplate = File.ReadAllText(htmlTemplatePath, Encoding.UTF8);
            translations = translationMap;
        }

        /// <summary>
        /// Sends a Mail with the access details to a user
        /// </summary>
        /// <param name="to"></param>
        /// <param name="user"></param>
        /// <param name="bookings"></param>
        /// <param name="cardNr"></param>
        public bool SendAccessEmail(string to, Net2UserInfo user, List<BookingItem> bookings, int cardNr)
        {
            // A card number of zero or more produces a QR image attachment; otherwise the HTML
            // body shows the PIN or, when there is none, the Messages.aA() text. Logging masks the
            // PIN. The temporary image is deleted in finally whether Send returns or throws, and
            // the mailer's result is returned.
            string path = null;
            try
            {
                if (cardNr >= 0)
                {
                    logger.DebugFormat(Messages.S(), to, cardNr, bookings.Count);
                    path = CreateBarcodeFile(user.UserId, cardNr);
                }
                else if (!string.IsNullOrWhiteSpace(user.PinCode))
                {
                    logger.DebugFormat(Messages.s(), to, "****", bookings.Count);
                }
                else
                {
                    logger.DebugFormat(Messages.T(), to, bookings.Count);
                }

                a.MailBody mailContent = new a.MailBody();
                mailContent.SetText(BuildTextBody(user, bookings));
                // The flag is true only when an image file was written, which decides the HTML
                // body's PIN placeholder.
                mailContent.SetHtml(BuildHtmlBody(user, bookings, path != null));

                // The display name is the first name and surname joined together, and the format
                // string combines it with the address.
                string recipient = string.Format(Messages.t(), string.Join(Messages.U(), new string[] { user.FirstName, user.Surname }), to);
                if (string.IsNullOrEmpty(path))
                {
                    return a.Mailer.Send(recipient, sender, subjectText, mailContent, (List<string>)null, false);
                }
                else
                {
                    return a.Mailer.Send(recipient, sender, subjectText, mailContent, path, true);
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(path))
                {
                    File.Delete(path);
                }
            }
        }

        private string HtmlEncode(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text);
        }

        /// <summary>
        /// The plain-text body inserts the PIN and names unescaped, and both dates must have
        /// values. Each booking becomes one line holding the translated name, start and end in
        /// bookingTimeFormat, ended by Messages.y(), the same string AccessScheduleParser puts
        /// between entries. The joined lines replace the Messages.Z() placeholder.
        /// </summary>
        private string BuildTextBody(Net2UserInfo user, List<BookingItem> bookings)
        {
            string str = textTemplate.Replace(Messages.u(), user.PinCode).Replace(Messages.V(),
                user.FirstName).Replace(Messages.v(), user.Surname);
            str = str.Replace(Messages.W(), user.ActivationDate.Value.ToString(dateFormat));
            // Expiry is shown 24 hours after the stored value before formatting, and BuildHtmlBody
            // applies the same shift.
            str = str.Replace(Messages.w(), user.ExpiryDate.Value.AddHours(24).ToString(dateFormat));
            StringBuilder builder = new StringBuilder();
            foreach (BookingItem item in bookings)
            {
                builder.Append(Messages.X());
                builder.Append(this.TranslateResource(item.ItemName)).Append(Messages.x());
                builder.Append(item.ItemRange.StartTime.ToString(bookingTimeFormat));
                builder.Append(Messages.Y());
                builder.Append(item.ItemRange.EndTime.ToString(bookingTimeFormat));
                builder.Append(Messages.y());
            }
            str = str.Replace(Messages.Z(), builder.ToString());
            return str;
        }

        private string BuildHtmlBody(Net2UserInfo user, List<BookingItem> bookings, bool hasQrCode)
        {
            // Names and resource names are HTML-encoded before insertion here, unlike in the text
            // body.
            string str = htmlTemplate.Replace(Messages.V(), this.HtmlEncode(user.FirstName)).Replace(Messages.v(), this.HtmlEncode(user.Surname));            

            str = str.Replace(Messages.W(), user.ActivationDate.Value.ToString(dateFormat));
            str = str.Replace(Messages.w(), user.ExpiryDate.Value.AddHours(24).ToString(dateFormat));

            // The PIN placeholder gets the QR text when an image is attached, otherwise the PIN,
            // otherwise the Messages.aA() text, matching the three logging cases in
            // SendAccessEmail.
            if (hasQrCode)
            {
                str = str.Replace(Messages.u(), Messages.z());
            }
            else if (!string.IsNullOrWhiteSpace(user.PinCode))
            {
                str = str.Replace(Messages.u(), user.PinCode);
            }
            else
            {
                str = str.Replace(Messages.u(), Messages.aA());
            }

            // Rows sit between the Messages.aa() and Messages.aD() fragments, which are added even
            // when the bookings list is empty.
            StringBuilder builder = new StringBuilder();
            builder.Append(Messages.aa());
            foreach (BookingItem item in bookings)
            {
                builder.Append(Messages.aB());
                builder.Append(this.HtmlEncode(this.TranslateResource(item.ItemName))).Append(Messages.x());
                builder.Append(Messages.ab());
                builder.Append(item.ItemRange.StartTime.ToString(bookingTimeFormat));
                builder.Append(Messages.Y());
                builder.Append(item.ItemRange.EndTime.ToString(bookingTimeFormat)).Append(Messages.aC());
                builder.Append(Messages.ac());
            }
            builder.Append(Messages.aD());
           
            str = str.Replace(Messages.Z(), builder.ToString());
            return str;
        }

        /// <summary>
        /// Creates a temporary QR code image holding the card nr.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="cardNr"></param>
        /// <returns>Path to Temp Qr code image.</returns>
        public string CreateBarcodeFile(int userId, int cardNr)
        {
            // The file name mixes the user id with DateTime.Now.Ticks, so repeated calls for one
            // user get distinct names in the temp folder. The caller owns the file, and
            // SendAccessEmail deletes it after sending.
            string path = Path.Combine(Path.GetTempPath(), String.Format(Messages.ad(), userId, DateTime.Now.Ticks));
            QR.Helper.BarcodeHelper.GetFactory(CoreFiles.BarcodeSymbology.QRCode).Draw(cardNr.ToString(), 0).Save(path);
            return path;
        }

        /// <summary>
        /// Returns the appropriate timezone name depending on given timezone
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string TranslateResource(string name)
        {
            // Falls back to the name itself when there is no map or no entry for it, so
            // untranslated resources still appear in the mail.
            if (translations != null && translations.ContainsKey(name))
            {
                return translations[name];
            }
            return name;
        }
    }

    /// <summary>
    /// Validates and converts timezone strings.
    /// </summary>
    public class AccessScheduleParser
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(Messages.aH());

        /// <summary>
        /// Separates name, start and end within one entry. A name containing '|' cannot be read
        /// back, because ParseSchedule then sees more than three parts.
        /// </summary>
        static readonly char fieldSeparator = '|';
        /// <summary>
        /// The same string that UserMailer uses to end each booking line in the text body.
        /// </summary>
        static readonly string entrySeparator = Messages.y();
        static readonly string[] entrySeparators = new[] { entrySeparator };

        private BookingIndex bookingIndex;

        public AccessScheduleParser(BookingIndex index)
        {
            bookingIndex = index;
        }

        /// <summary>
        /// Generates a string out of a booking with all appointments.
        /// <param name="email">Email adress of the tenant</param>
        /// </summary>
        /// <returns></returns>
        public string FormatSchedule(string email)
        {
            // Entries appear in the order bookingIndex.EntriesByKey returns them; Sync stores this
            // string in Field13_Memo.
            return string.Join(entrySeparator, GetScheduleEntries(email));
        }

        /// <summary>
        /// Generates a list of Timezones from a string for a tenant
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<BookingItem> ParseSchedules(string str)
        {
            // Null input gives an empty list. Empty pieces are dropped by the split and blank ones
            // after trimming. Invalid entries are skipped once ParseSchedule has logged them, so
            // one bad entry does not lose the others.
            var timezones = new List<BookingItem>();
            if (str != null)
            {
                string[] list = str.Split(entrySeparators, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in list)
                {
                    string str1 = item.Trim();
                    if (!string.IsNullOrWhiteSpace(str1))
                    {
                        BookingItem parsed = ParseSchedule(str1);
                        if (parsed != null)
                        {
                            timezones.Add(parsed);
                        }
                    }
                }
            }
            return timezones;
        }

        /// <summary>
        /// Generates a Timezone from a string. Returns null for an invalid string.
        /// </summary>
        /// <param name="str"></param>
        /// <returns>Null in case of invalid timezone string, otherwise timezone from string</returns>
        public static BookingItem ParseSchedule(string str)
        {
            // Needs exactly three '|' parts, a non-empty name and a start that is not after the
            // end; 'A|s|e|x' has four parts and yields null. Any exception from
            // DateRange.ParseDate is swallowed, and every rejected input, null included, is logged
            // as a warning.
            if (str != null)
            {
                string[] parts = str.Split(fieldSeparator);
                if (parts.Length == 3)
                {
                    try
                    {
                        string name = parts[0];
                        DateTime dt = DateRange.ParseDate(parts[1]);
                        DateTime dt2 = DateRange.ParseDate(parts[2]);
                        if (!string.IsNullOrEmpty(name) && dt <= dt2)
                        {
                            return new BookingItem(name, new DateRange(dt, dt2));
                        }
                    }
                    catch (Exception) { }
                }
            }
            logger.WarnFormat(Messages.ae(), str);
            return null;
        }

        private List<string> GetScheduleEntries(string email)
        {
            var list = bookingIndex.EntriesByKey(email);
            var list2 = new List<string>();
            foreach (var item in list)
            {
                // Uses StartText and EndText rather than the DateTime values, so CompareSchedules
                // compares stored memo entries as text.
                string[] parts = new string[] { item.ItemName, item.ItemRange.StartText, item.ItemRange.EndText };
                list2.Add(string.Join(fieldSeparator.ToString(), parts));
            }
            return list2;
        }

        /// <summary>
        /// Validates if tenant has the appropriate timezones stored. Returns true if there are any inconsistencies.
        /// <param name="str">Target timezone string to compare.</param>
        /// </summary>
        public bool CompareSchedules(string email, string str)
        {
            // Compares as sets in both directions, logging each missing entry, and returns true on
            // any difference. Order and repeats are ignored, so stored 'x' and 'x' against a
            // current 'x' compare as equal. str is split directly, so it must not be null.
            List<string> storedEntries = str.Split(entrySeparators, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
            List<string> currentEntries = this.GetScheduleEntries(email);
            bool result = false;
            foreach (string current in storedEntries)
            {
                if (!currentEntries.Contains(current))
                {
                    logger.Debug(Messages.aF() + current + Messages.af() + email + Messages.aG());
                    result = true;
                }
            }
            foreach (string current2 in currentEntries)
            {
                if (!storedEntries.Contains(current2))
                {
                    logger.Debug(Messages.ag() + current2 + Messages.af() + email + Messages.K());
                    result = true;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Controls general flow of booking and DB synchronisation
    /// </summary>
	public class UserSyncProcessor
	{
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(Messages.aT());
        private UserService userService;
        private BookingSettings settings;
        private UserMailer mailer;
        private MessageLog messageLog;
        /// <summary>
        /// When non-empty, every access mail is redirected to this address instead of the booker,
        /// with a warning logged.
        /// </summary>
        private string testRecipient;

        /// <summary>
        /// Dependency injection
        /// </summary>
        /// <param name="service"></param>
        /// <param name="config"></param>
        public UserSyncProcessor(UserService service, BookingSettings config)
        {
            // mailer and testRecipient are set only when notifications are enabled. Sync checks
            // mailer for null before mailing, so no mail goes out with notifications off.
            userService = service;
            settings = config;
            if (settings.NotificationsEnabled)
            {
                testRecipient = settings.TestEmailAddress;
                mailer = new UserMailer(settings.NotificationSender, settings.NotificationSubject, settings.NotificationTextTemplate, settings.NotificationHtmlTemplate, settings.TranslationMap);
            }
            messageLog = new MessageLog();
        }

        /// <summary>
        /// Synchronizes the bookings with the Net2 Access control system.
        /// 
        /// Steps that happen for every call:
        ///     1. Add missing users and update existing users with their booking data
        ///     2. Send notification mails to users whose access data changed
        ///     3. Remove booking data from users without bookings and delete them after the grace period
        /// </summary>
        public void Sync(BookingIndex booking)
        {
            // The finally block always flushes and closes the MessageLog cycle, even when an
            // exception from loading, SetSyncTag or GenerateUniqueCode ends the run early.
            try
            {
                messageLog.BeginCycle();
				var bookingWrapper = new AccessScheduleParser(booking);
				
                // The configured marker field selects which tagged users are loaded, and new users
                // below are tagged through SetSyncTag with the same value.
                UserImportSet bookingLogicResult = userService.LoadBookingUsers(settings.MarkerField);
				// Booking keys are looked up directly in this dictionary, and new users store
				// booker.Email as the code it is keyed by.
				var userList = bookingLogicResult.GetUsers;
				if (bookingLogicResult.HasPending)
				{
					foreach (var logicError in bookingLogicResult.GetPendingIds)
					{
						ReportError(logicError, Messages.ah());
					}
				}

				int departmentId = settings.DepartmentId;

				foreach (var email in booking.EntryKeys)
                {
					bool isDirty = false;
					int cardNrToAssignToUser = -1;
					Net2UserInfo user;
					var appointment = booking.KeyRange(email);
                    // The booking's overall range is widened by the configured grace minutes
                    // before it drives activation and expiry.
                    appointment.ExtendBy(settings.GraceMinutesBefore, settings.GraceMinutesAfter);
					
                    if (!userList.ContainsKey(email))
                    {
						logger.Debug(Messages.aI()+ email+ Messages.K());

						user = new Net2UserInfo();
						var booker = booking.ResourceByKey(email);
						user.AccessLevelId = settings.FallbackAccessLevel;
						user.DepartmentId = departmentId;
						user.FirstName = booker.FirstName;
						user.Surname = booker.Surname;
						user.Active = true;
						// The booker's e-mail is stored as the matching code. The marker field then
						// picks the field that gets the sync tag, so LoadBookingUsers finds this
						// user on the next run.
						userService.StoreUserCode(user, booker.Email);
						userService.SetSyncTag(user, settings.MarkerField);
						// Without a valid range the dates stay unset, and AddUserToSystem
						// substitutes its defaults on the server side.
						if (appointment.IsValidRange)
						{
							user.ActivationDate = DateRange.StartOfDay(appointment.StartTime);
							user.ExpiryDate= DateRange.EndOfDay(appointment.EndTime);
						}
						
						user.Field13_Memo = bookingWrapper.FormatSchedule(email);

						// No PIN code needed for cards
						if (settings.BookerIdentifierMode == BookingSettings.TemplateKind2.Override)
						{
							user.PinCode = userService.GenerateUniqueCode();
						}
						
						// A failed add skips this key entirely, so no card or mail follows; the
						// next run finds the user still missing and tries again.
						if (!userService.AddUserToSystem(user))
						{
							ReportError(Messages.ai()+ email+ Messages.aJ()+ userService.GetSiteCode, Messages.ah());
							continue;
						}
						// Table mode needs the user id from the add, so the card is assigned
						// afterwards. A failed assignment skips the mail, and the existing-user
						// branch assigns a card on a later run.
						if (settings.BookerIdentifierMode == BookingSettings.TemplateKind2.Table)
						{
							cardNrToAssignToUser = userService.GenerateRandomNumber(settings.CodeRangeBegin, settings.CodeRangeEnd);
							if (!userService.AssignCardNr(cardNrToAssignToUser, user.UserId))
							{
								ReportError(string.Format(Messages.aj(),cardNrToAssignToUser,email,userService.GetSiteCode), Messages.ah());
								continue;
							}
						}

						isDirty = true;
					}
                    else
					{
						logger.Debug(Messages.aK() + email + Messages.K());
						user = userList[email];
						bool customFieldDirty = false;
						// Only a valid range updates the dates. Moving the expiry to a different
						// calendar day marks the user dirty. A change within the same day only
						// adjusts the time in memory, which is saved only if something else causes
						// a save in this run.
						if (appointment.IsValidRange)
						{
							DateTime bookingEndDateTime = DateRange.EndOfDay(appointment.EndTime);
							if (IsSameDate(bookingEndDateTime, user.ExpiryDate))
							{
								user.ExpiryDate = bookingEndDateTime;
							}
							else
							{
								logger.Debug(string.Format(Messages.ak(),email, bookingEndDateTime));
								user.ExpiryDate = bookingEndDateTime;
								customFieldDirty = true;
								isDirty = true;
							}
							DateTime bookingStartTime = appointment.StartTime;
							// Activation only ever moves earlier; against a null ActivationDate
							// the comparison is false, so the date stays unset.
							if (bookingStartTime<user.ActivationDate)
							{
								logger.Debug(string.Format(Messages.aL(), email, appointment.StartTime));
								user.ActivationDate = appointment.StartTime;
								customFieldDirty = true;
							}
						}
						// Override mode fills only a missing PIN and keeps an existing one.
						if (settings.BookerIdentifierMode == BookingSettings.TemplateKind2.Override)
						{
							if (string.IsNullOrEmpty(user.PinCode))
							{
								user.PinCode = userService.GenerateUniqueCode();
								logger.Debug(Messages.al() + "****" + Messages.aM() + email + Messages.K());
								customFieldDirty = true;
							}
						}
						else if (settings.BookerIdentifierMode == BookingSettings.TemplateKind2.Table)
						{
							// Table mode clears any PIN and makes sure a card exists, assigning a
							// new random number when GetCardNr returns a negative value; the
							// number is kept for the mail below.
							if (!string.IsNullOrEmpty(user.PinCode))
							{
								logger.Debug(Messages.am()+ "****" + Messages.aN()+ email+ Messages.K());
								user.PinCode = Messages.aA();
								customFieldDirty = true;
							}
							cardNrToAssignToUser = userService.GetCardNr(user.UserId);
							if (cardNrToAssignToUser < 0)
							{
								cardNrToAssignToUser = userService.GenerateRandomNumber(settings.CodeRangeBegin, settings.CodeRangeEnd);
								if (!userService.AssignCardNr(cardNrToAssignToUser, user.UserId))
								{
									ReportError(string.Format(Messages.aj(), cardNrToAssignToUser, email,userService.GetSiteCode), Messages.ah());
									continue;
								}
								logger.Debug(string.Format(Messages.an(), cardNrToAssignToUser,email));
								customFieldDirty = true;
							}
						}
						// Field13_Memo is rewritten only when the stored and current entries
						// differ as sets.
						if (bookingWrapper.CompareSchedules(email, user.Field13_Memo))
						{
							user.Field13_Memo = bookingWrapper.FormatSchedule(email);
							customFieldDirty = true;
						}
						// Any change to the record triggers one SaveUser. Success marks the user
						// dirty, so the user also receives a mail.
						if (customFieldDirty)
						{
							if (!userService.SaveUser(user))
							{
								ReportError(Messages.aO()+ email+ Messages.aJ()+ userService.GetSiteCode, Messages.ah());
								continue;
							}
							isDirty = true;
						}
					}
					// Mail goes only to users created or saved in this run, and only when
					// notifications are enabled.
					if (mailer != null && isDirty)
					{
						// The schedule is read back from Field13_Memo rather than from the index,
						// so the mail lists what the user now stores.
						var bookings = AccessScheduleParser.ParseSchedules(user.Field13_Memo);
						var now = DateTime.Now;
						var filteredList = new List<BookingItem>();
						// Exclude bookings that are in the past
						foreach (var item in bookings)
						{
							// A booking ending exactly now is kept, while one that ended a second
							// ago is dropped.
							if (item.ItemRange.EndTime >= now)
							{
								filteredList.Add(item);
							}
						}
						if (filteredList.Count>0)
						{
							// When no card number is known at this point it is fetched now. A
							// missing card only causes a warning, and the mail is sent with -1,
							// which SendAccessEmail treats as no QR image.
							if (settings.BookerIdentifierMode==BookingSettings.TemplateKind2.Table && cardNrToAssignToUser<0)
							{
								cardNrToAssignToUser = userService.GetCardNr(user.UserId);
								if (cardNrToAssignToUser<0)
								{
									logger.WarnFormat(Messages.ao(), email, user.UserId);
								} 
							}
							string recientEmail = email;
							if (!String.IsNullOrEmpty(testRecipient))
							{
								logger.WarnFormat(Messages.aP(), recientEmail, testRecipient);
								recientEmail = testRecipient;
							}
							// A failed send is reported under a different category from the data
							// errors.
							if (!mailer.SendAccessEmail(recientEmail, user, filteredList, cardNrToAssignToUser))
							{
								ReportError(Messages.ap() + email + Messages.K(), Messages.aQ());
							}
						}
					}
				}

                // Second pass over every loaded user, including those handled above, since both
                // passes share the same objects; users created in this run are not in userList.
                int requiredDepartmentId = settings.DepartmentId;
				foreach (var key in userList.Keys)
                {
                    var user = userList[key];
					bool isDirty = false;
					bool hasBeenDeleted = false;
					// The department is forced back to the configured one on every run.
					if (user.DepartmentId != requiredDepartmentId)
					{
						logger.DebugFormat(Messages.aq(), key,requiredDepartmentId);
						user.DepartmentId = requiredDepartmentId;
						isDirty = true;
					}
					// Users without bookings lose their booking data
					if (!booking.EntryKeys.Contains(key))
                    {
						// Clearing the memo marks the user dirty, so the change is saved below
						// unless the user is deleted.
						if (!String.IsNullOrEmpty(user.Field13_Memo))
						{
							logger.Debug(Messages.aR() + key + Messages.K());
                            user.Field13_Memo = Messages.aA();
                            isDirty = true;
						}
						// Deletion is considered only when the memo is empty at this point, and a
						// user without an ExpiryDate is never deleted here.
						if (String.IsNullOrEmpty(user.Field13_Memo))
						{ 
							// Expire user. Have to wait a configured grace period
							if (user.ExpiryDate.HasValue)
							{
								// For example, a RemoveAfterDays of 7 deletes the user on the
								// first run at or after seven days past the stored expiry.
								var expireDateGracePeriod = user.ExpiryDate.Value.AddDays(settings.RemoveAfterDays); 
								if (DateTime.Now>=expireDateGracePeriod)
								{
									logger.Debug(Messages.ar() + key + Messages.K());									
									// The user is deleted here; a delete that fails is reported,
									// and a deleted user is not saved again.
									if (!userService.DeleteUser(user.UserId))
									{
										ReportError(Messages.aS() + key + Messages.aJ() + userService.GetSiteCode, Messages.ah());
									}
									else
									{
										hasBeenDeleted = true;
									}
								}
							}
						}
                    }

                    // A deleted user is not saved; an undeleted dirty user is saved once, whatever
                    // made it dirty.
                    if (isDirty && !hasBeenDeleted)
					{
						if (!userService.SaveUser(user))
						{
							ReportError(Messages.aO() + key + Messages.aJ() + userService.GetSiteCode, Messages.ah());
						}
					}
                }
            }
            finally {
                // Buffered entries are written only when debug logging is on, while EndCycle runs
                // either way.
                if (logger.IsDebugEnabled)
                {
                    foreach (String str in messageLog.Entries())
                    {
                        logger.DebugFormat(Messages.@as(), str);
                    }
                }
                messageLog.EndCycle();
            }            
        }

        private void ReportError(string message, string category)
        {
            // Every message goes to the error log; the operator is notified only when
            // messageLog.LogRepeated returns false for this message and category.
            logger.Error(message);
            if (!messageLog.LogRepeated(message, category))
            {
                a.Mailer.NotifyOperator(message);
            }
        }

        /// <summary>
        /// Checks if compare date is the same as target date
        /// </summary>
        /// <param name="compare"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private bool IsSameDate(DateTime compare, DateTime? target)
        {
            // Compares calendar dates only, so 08:00 and 23:59 on the same day match. A null
            // target never matches, so a user without an expiry is treated as changed.
            if (target.HasValue == false)
            {
                return false;
            }
            return DateTime.Equals(compare.Date, target.Value.Date);
        }
	}
}
