namespace Net2BookingServer.DAOs
{
    using System;

    /// <summary>
    /// Represents return row after calling of SP GetAreaIdsForAcus
    /// </summary>
    public class QueryGetAreaIdsForAcus
    {
        /// <summary>
        /// Gets or sets the target area ID.
        /// </summary>
        /// <value>The target area ID.</value>
        public Int32? ToAreaID { get; set; }
    }
}
