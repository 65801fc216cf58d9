namespace ca
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Globalization;
    #endregion

    /// <summary>
    /// Reads values from query rows.
    /// </summary>
    public static class RowReader
    {
        /// <summary>
        /// The column's value as a number, or the default when it is empty or no number.
        /// </summary>
        public static int ReadInt(DataRow p_Row, int p_Column, int p_Default)
        {
            object l_Value = p_Row[p_Column];
            if (l_Value == null || l_Value == DBNull.Value)
            {
                return p_Default;
            }
            try
            {
                return Convert.ToInt32(l_Value, CultureInfo.InvariantCulture);
            }
            catch (Exception l_ex) when (l_ex is FormatException || l_ex is InvalidCastException || l_ex is OverflowException)
            {
                return p_Default;
            }
        }
    }
}
