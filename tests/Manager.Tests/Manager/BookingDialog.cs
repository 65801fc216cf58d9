using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Booking;
using Manager.Tests.Library;
using Net2BookingServerMgr.Controller;
using Net2MgrBase.Controller;

namespace Manager.Tests.BookingManager
{
    /// <summary>
    /// The manager's own dialog, with its form, pages and buttons in reach of the tests.
    /// </summary>
    public class BookingDialog : MainBookingConfigFormCtrl
    {
        public Form Form => m_form;

        public I_Controller Current => CurrentPage;

        public BookingSettings Settings => m_settings;

        public void Press(string button) => ((Button)m_form.Controls[button]).PerformClick();

        public T Page<T>() => m_controllers.OfType<T>().Single();

        /// <summary>
        /// The panel a page shows.
        /// </summary>
        public static T Panel<T>(I_Controller page) => Ui.Field<T>(page, "m_panel");

        /// <summary>
        /// Builds the dialog, shows it and runs the steps in it; a failing step is rethrown after
        /// the dialog closed.
        /// </summary>
        public static DialogResult Drive(Action<BookingDialog> steps)
        {
            BookingDialog dialog = new BookingDialog();
            dialog.Init();
            Exception failure = null;
            Ui.CloseNextModal(form =>
            {
                try
                {
                    steps(dialog);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            DialogResult result = dialog.ShowDialog();
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
            return result;
        }

        /// <summary>
        /// Lets the action look at the next modal form other than the given one, then closes it.
        /// </summary>
        public static void OnNextModal(Form shown, Action<Form> inspect)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != shown && x.Modal && x.Visible);
                if (modal != null)
                {
                    timer.Dispose();
                    inspect(modal);
                    if (modal.Visible && modal.DialogResult == DialogResult.None)
                    {
                        modal.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
        }
    }

    /// <summary>
    /// A test folder with a Net2 store of several user fields, departments, access levels and ACUs,
    /// and the Graph stand-in's rooms.
    /// </summary>
    public sealed class BookingFolder : IDisposable
    {
        private readonly TestFolder m_folder = new TestFolder();

        public BookingFolder()
        {
            File.WriteAllText(m_folder.Net2Store, "{\"CodeInField8\":false," +
                "\"UserFields\":{\"Field8_50\":\"Code 8\",\"Field9_50\":\"Code 9\",\"Field10_50\":\"Marker\",\"Field11_50\":\"Other\",\"Field13_Memo\":\"Memo\"}," +
                "\"Departments\":{\"1\":\"Staff\",\"2\":\"Bookers\"}," +
                "\"AccessLevels\":{\"1\":{\"Name\":\"No access\"},\"2\":{\"Name\":\"Lobby\"}}," +
                "\"Acus\":{\"101\":{\"Name\":\"Room A door\"},\"102\":{\"Name\":\"Main door\"}}}");
            GraphFolder = System.IO.Path.Combine(m_folder.Path, "graph");
            Directory.CreateDirectory(GraphFolder);
            File.WriteAllText(System.IO.Path.Combine(GraphFolder, "rooms.json"),
                "[{\"displayName\":\"Room B\",\"emailAddress\":\"room-b@example.com\"},{\"displayName\":\"Room A\",\"emailAddress\":\"room-a@example.com\"}]");
            Environment.SetEnvironmentVariable(AzureADXS.Logic.AzureXS.FolderVariable, GraphFolder);
        }

        public string GraphFolder { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(AzureADXS.Logic.AzureXS.FolderVariable, null);
            m_folder.Dispose();
        }
    }
}
