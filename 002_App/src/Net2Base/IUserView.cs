/*
 * Read-only interface to one Net2 user record: numeric ids, name parts, PIN and phone numbers,
 * three flags, two optional dates and fourteen custom text fields. All of them are getters only,
 * so callers cannot change the user through it.
 */
using System;

namespace Net2Base.Net2Proxy
{
    /// <summary>
    /// A Net2 user as the server returns it.
    /// </summary>
    public interface IUserView
    {
        int UserId { get; }
        int AccessLevelId { get; }
        int DepartmentId { get; }
        string FirstName { get; }
        string MiddleName { get; }
        string Surname { get; }
        string PIN { get; }
        string Telephone { get; }
        string Extension { get; }
        string Fax { get; }
        bool Active { get; }
        bool AntiPassbackUser { get; }
        bool AlarmUser { get; }
        /// <summary>
        /// Nullable, so a user can have no activation or expiry date at all.
        /// </summary>
        DateTime? ActivationDate { get; }
        DateTime? ExpiryDate { get; }
        string Field1_100 { get; }
        string Field2_100 { get; }
        string Field3_50 { get; }
        string Field4_50 { get; }
        string Field5_50 { get; }
        string Field6_50 { get; }
        string Field7_50 { get; }
        string Field8_50 { get; }
        string Field9_50 { get; }
        string Field10_50 { get; }
        string Field11_50 { get; }
        string Field12_50 { get; }
        string Field13_Memo { get; }
        string Field14_50 { get; }
    }
}
