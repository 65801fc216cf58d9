namespace Net2BookingServer.DAOs
{
    using System;

    /// <summary>
    /// One result row; the number sits in Column1 and may be null.
    /// </summary>
    public class QueryCardNrInUse
    {
        /// <summary>
        /// Gets or sets the Card number.
        /// </summary>
        /// <value>The Card number.</value>
        public Int32? Column1 { get; set; }
    }
}
