/*
 * Exposes a configuration dialog's protected form, page list, settings and current page to tests,
 * and logs three overridden hooks into Calls as text such as "show TypeName" or "valid TypeName
 * True". SetupPanels builds the page list from five standard pages of the base class and then
 * Extra. It then reads the base's private licence control into Licence, so tests can see which
 * object the dialog was given.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using B;
using Mail.Views;
using Net2MgrBase.Controller;

namespace Manager.Tests.Library
{
    /// <summary>
    /// A dialog with the library's base pages, recording the hooks it is given.
    /// </summary>
    public class TestDialog : MainConfigFormCtrl<TestSettings, ConfigurableBase, ProgressForm>
    {
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Read only when SetupPanels runs, so pages must be added before then to appear after the
        /// five standard ones.
        /// </summary>
        public readonly List<I_Controller> Extra = new List<I_Controller>();
        public I_LicenceControl Licence;

        public Form Form => m_form;

        public List<I_Controller> Pages => m_controllers;

        public TestSettings Settings => m_settings;

        public I_Controller Current => CurrentPage;

        /// <summary>
        /// Looks the name up among the form's top-level controls only: an unknown name gives null,
        /// and a control that is not a Button fails the cast.
        /// </summary>
        public void Press(string button) => ((Button)m_form.Controls[button]).PerformClick();

        public bool Enabled(string button) => m_form.Controls[button].Enabled;

        protected override void SetupPanels()
        {
            m_controllers.Add(GetNet2ConnectionController(null));
            m_controllers.Add(GetMailController());
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetServiceController(true));
            m_controllers.Add(GetLogController());
            m_controllers.AddRange(Extra);
            Licence = (I_LicenceControl)typeof(MainConfigFormCtrl<TestSettings, ConfigurableBase, ProgressForm>)
                .GetField("m_licenceControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
        }

        protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
            Calls.Add("valid " + sender.GetType().Name + " " + isNowValid);
        }

        protected override void BeforeCheckCurentPage(I_Controller controller)
        {
            Calls.Add("show " + controller.GetType().Name);
        }

        protected override void OnBeforeDeactivateCurrentPage(I_Controller controller)
        {
            Calls.Add("leave " + controller.GetType().Name);
        }
    }
}
