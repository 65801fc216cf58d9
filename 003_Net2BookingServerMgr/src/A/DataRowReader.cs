using System;
using System.Data;

namespace A
{
    /// <summary>
    /// Reads a column of a data row, giving the fallback when the value is missing or unreadable.
    /// </summary>
    public static class DataRowReader
    {
        public static int ReadInt(DataRow row, int column, int fallback)
        {
            try
            {
                return row.IsNull(column) ? fallback : Convert.ToInt32(row[column]);
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        public static string ReadString(DataRow row, int column, string fallback)
        {
            try
            {
                return row.IsNull(column) ? fallback : Convert.ToString(row[column]);
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
