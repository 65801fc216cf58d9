namespace Net2BookingServer.DAOs
{
    using System;

    /// <summary>
    /// One result row holding a card number, which may be null.
    /// </summary>
    public class QueryGetCardNr
    {
        /// <summary>
        /// Gets or sets the card number.
        /// </summary>
        /// <value>The card number.</value>
        public Int32? CardNumber { get; set; }
    }
}
