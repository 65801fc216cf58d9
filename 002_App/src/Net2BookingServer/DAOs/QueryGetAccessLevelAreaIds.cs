namespace Net2BookingServer.DAOs
{
    using System;

    /// <summary>
    /// Returned Rows for GetAccessLevelAreaIds Query
    /// </summary>
    public class QueryGetAccessLevelAreaIds
    {
        /// <summary>
        /// Gets or sets the area ID.
        /// </summary>
        /// <value>value.</value>
        public Int32? AreaID { get; set; }
    }
}
