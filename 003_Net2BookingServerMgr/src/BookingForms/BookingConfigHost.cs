namespace BookingForms
{
  internal class BookingConfigHost : global::B.BookingConfigBase
  {
    /// <summary>
    /// Each call builds a new controller; nothing is cached or shared.
    /// </summary>
    private static global::Net2BookingServerMgr.Controller.MainBookingConfigFormCtrl CreateController()
    {
      return new global::Net2BookingServerMgr.Controller.MainBookingConfigFormCtrl();
    }

    public BookingConfigHost()
    {
    }
  }
}
