/*
 * Settable model of one Net2 user with the same fields as the read-only user view, where the PIN
 * is named PinCode. It adds two helpers: one joins the name parts into a display name, the other
 * returns the fourteen custom fields as an array.
 */
namespace Net2Base.DAO
{
    #region Using Directives

    using System;
    using System.Linq;
    #endregion

    /// <summary>
    /// A Net2 user as the service reads, changes and saves it.
    /// </summary>
    public class Net2UserInfo
    {
        public int UserId { get; set; }
        public int AccessLevelId { get; set; }
        public int DepartmentId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string PinCode { get; set; }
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

        /// <summary>
        /// First, middle (when asked) and last name, separated by spaces.
        /// </summary>
        public string GetFullName(bool p_WithMiddleName)
        {
            // MiddleName is replaced by null when not asked for, so the filter below drops it just
            // like an empty part.
            string[] l_Names = { FirstName, p_WithMiddleName ? MiddleName : null, Surname };
            // Null and empty parts are skipped, so no double spaces appear: "Ann", empty middle
            // name and "Lee" give "Ann Lee", and three empty parts give an empty string.
            return string.Join(" ", l_Names.Where(x => !string.IsNullOrEmpty(x)));
        }

        /// <summary>
        /// The custom fields Field1_100 to Field14_50 in order, starting at index 0.
        /// </summary>
        public string[] GetCustomFieldValuesNoZero()
        {
            // A new array on each call, so writing into it leaves the properties unchanged; index
            // 0 holds Field1_100 and index 13 holds Field14_50.
            return new[]
            {
                Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50, Field7_50,
                Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50,
            };
        }
    }
}
