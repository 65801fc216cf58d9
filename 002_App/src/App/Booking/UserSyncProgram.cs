/*
 * Program entry: logs a debug line, registers the service with the executing assembly, installs
 * AccessSyncLogic, then passes args to HandleMain.
 */
using System.Net.Mail;
using Net2SrvBase;
using log4net;
using ca;

namespace App.Booking
{
    class UserSyncProgram : BaseProgram<BookingSettings>
    {
        static void Main(string[] args)
        {
            m_logger.Debug(Messages.A());
            SetService(System.Reflection.Assembly.GetExecutingAssembly(), Messages.a(), Messages.B());
            SetLogic(new AccessSyncLogic());
            HandleMain(args);
        }
    }
}
