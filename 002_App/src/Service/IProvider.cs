namespace App.Booking
{
    /// <summary>
    /// A source of bookings.
    /// </summary>
    public interface IProvider
    {
        BookingIndex Provide();
    }
}
