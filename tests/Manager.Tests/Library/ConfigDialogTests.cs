/*
 * Drives the configuration dialog through its pages and its Save and Cancel buttons, each test
 * inside a TestFolder. The first gives the dialog the tray as licence and service controller, plus
 * an extra concealed page whose Init throws, and checks that navigation passes over page 3 and
 * that Save still writes that page. The second removes the Net2 store and checks that Cancel saves
 * nothing while Save stores the setup as invalid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using B;
using Net2MgrBase.Controller;
using Xunit;

namespace Manager.Tests.Library
{
    public class ConfigDialogTests
    {
        /// <summary>
        /// A page whose Init fails, as the manager's Net2 pages do before the Net2 lists are loaded.
        /// </summary>
        private class FailingPage : I_Controller
        {
            /// <summary>
            /// Set by WriteSettings, so the test can see that Save reaches a page even though its
            /// Init failed.
            /// </summary>
            public bool Written;
            public bool MustBeConcealed { get; set; }
            public event BoolValueChangeHandler OnValidityChanged { add { } remove { } }
            public void Init() => throw new InvalidOperationException("no Net2 lists yet");
            public void Activate() { }
            public void DeActivate() { }
            public bool IsValid() => true;
            public bool IsChanged() => false;
            public void WriteSettings() => Written = true;
        }

        [Fact]
        public void NextAndBackSkipConcealedPagesAndSaveMarksTheSetupValid()
        {
            using (new TestFolder())
            {
                Ui.Run(() =>
                {
                    var tray = TestTray.Start();
                    TestDialog dialog = new TestDialog();
                    dialog.SetControllers(tray, tray);
                    FailingPage failing = new FailingPage { MustBeConcealed = true };
                    dialog.Extra.Add(failing);
                    dialog.Init();
                    // Init is expected to record the Net2 page's validity; the store the
                    // TestFolder provides makes it True here, while the second test deletes the
                    // store to get False.
                    Assert.Contains("valid Net2ConnectionCtrl`1 True", dialog.Calls);
                    // The callback runs while the dialog is modal, pressing buttons as a user
                    // would until Save closes it.
                    Ui.CloseNextModal(form =>
                    {
                        Assert.Same(dialog.Pages[0], dialog.Current);
                        Assert.False(dialog.Enabled("backButton"));
                        dialog.Press("nextButton");
                        dialog.Press("nextButton");
                        Assert.Same(dialog.Pages[2], dialog.Current);
                        // From page 2 one press lands on page 4, so page 3 is passed over, and
                        // Next is then disabled.
                        dialog.Press("nextButton");
                        Assert.Same(dialog.Pages[4], dialog.Current);
                        Assert.False(dialog.Enabled("nextButton"));
                        dialog.Press("backButton");
                        Assert.Same(dialog.Pages[2], dialog.Current);
                        dialog.Press("saveButton");
                    });
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                    // The last four calls show that page 3 was shown on neither way, forward from
                    // the licence page to the log page and back.
                    Assert.Equal(new[] { "leave LicenceCtrl", "show LogCtrl", "leave LogCtrl", "show LicenceCtrl" }, dialog.Calls.GetRange(dialog.Calls.Count - 4, 4));
                    Assert.True(failing.Written);
                    Assert.True(new TestSettings().IsValidSetup());
                    tray.Close();
                });
            }
        }

        [Fact]
        public void WithoutNet2TheSetupIsSavedInvalidAndCancelSavesNothing()
        {
            using (TestFolder folder = new TestFolder())
            {
                File.Delete(folder.Net2Store);
                Ui.Run(() =>
                {
                    TestDialog dialog = new TestDialog();
                    dialog.Init();
                    Assert.Contains("valid Net2ConnectionCtrl`1 False", dialog.Calls);
                    Ui.CloseNextModal(form => dialog.Press("cancelButton"));
                    Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                    // A fresh settings object reads the store anew; WasRead false shows that
                    // Cancel left nothing written.
                    Assert.False(new TestSettings().WasRead());

                    dialog = new TestDialog();
                    dialog.Init();
                    Ui.CloseNextModal(form => dialog.Press("saveButton"));
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                    TestSettings saved = new TestSettings();
                    Assert.True(saved.WasRead());
                    Assert.False(saved.IsValidSetup());
                });
            }
        }
    }
}
