using System.Collections.Generic;
using System.Data;
using System.Linq;
using A;
using Net2Base;

namespace B
{
    /// <summary>
    /// What the settings pages read from the Net2 server: user fields, departments, ACUs and the
    /// server itself for its access levels.
    /// </summary>
    public class ConfigurableBase
    {
        /// <summary>
        /// The start-up splash's second line: where the Net2 server is.
        /// </summary>
        public static string GetServerLocation()
        {
            return new BookingServer().Location;
        }

        /// <summary>
        /// True when the Net2 server keeps users' codes in Field8_50.
        /// </summary>
        public bool KeepsCodesInField8()
        {
            return GetServer().W();
        }

        /// <summary>
        /// The Net2 user fields, each with its label; every field is listed, whatever the flags.
        /// </summary>
        public IEnumerable<MarkerFieldItem> GetUserFields(bool flag1, bool flag2)
        {
            return GetServer().GetUserFields().Select(field => new MarkerFieldItem(field.Key, field.Value)).ToList();
        }

        public BookingServer GetServer()
        {
            return new BookingServer();
        }

        /// <summary>
        /// The departments: table 0 with the id in column 0 and the name in column 1.
        /// </summary>
        public DataSet GetDepartmentData()
        {
            DataTable table = new DataTable();
            table.Columns.Add("DepartmentID", typeof(int));
            table.Columns.Add("DepartmentName", typeof(string));
            foreach (KeyValuePair<int, string> department in GetServer().GetDepartments())
            {
                table.Rows.Add(department.Key, department.Value);
            }
            DataSet data = new DataSet();
            data.Tables.Add(table);
            return data;
        }

        /// <summary>
        /// ACU ids and names.
        /// </summary>
        public Dictionary<int, string> GetAllAcuDict()
        {
            return GetServer().GetAcus();
        }
    }
}
