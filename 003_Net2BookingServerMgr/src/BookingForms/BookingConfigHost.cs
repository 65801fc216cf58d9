/*
 * Starts the booking configuration program: it sets up error reporting with the product name and
 * version, stops if another copy is running, and otherwise runs a ConfiguredPanel typed on
 * BookingSettings and BookingSystemOptions, given the name, the icon and a factory for the main
 * controller.
 */
namespace BookingForms
{
  internal class BookingConfigHost : global::Mail.Views.AppStartup
  {
    /// <summary>
    /// Handed over as a method group, so each call yields a new controller.
    /// </summary>
    private static global::Net2BookingServerMgr.Controller.MainBookingConfigFormCtrl CreateController()
    {
      return new global::Net2BookingServerMgr.Controller.MainBookingConfigFormCtrl();
    }

    public BookingConfigHost()
    {
    }

    /// <summary>
    /// The start: error handling, one instance only, then the tray form with the settings dialog.
    /// </summary>
    [global::System.STAThread]
    private static void Main()
    {
      string name = global::System.Windows.Forms.Application.ProductName;
      InitializeErrorHandling(name, global::System.Windows.Forms.Application.ProductVersion);
      if (!IsOnlyInstance())
      {
        ShowAlreadyRunning(name);
        return;
      }
      // Both calls must come before the first window is created, which is why they precede
      // Application.Run.
      global::System.Windows.Forms.Application.EnableVisualStyles();
      global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
      global::System.Windows.Forms.Application.Run(new global::Mail.Views.ConfiguredPanel<global::App.Booking.BookingSettings, global::BookingOptions.BookingSystemOptions>(name, global::BookingForms.Icons.LoadIcon(), CreateController));
    }
  }
}
