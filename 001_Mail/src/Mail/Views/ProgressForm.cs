using System.Drawing;
using System.Windows.Forms;

namespace Mail.Views
{
    /// <summary>
    /// The start-up splash: title, program name, a second line, version and the progress in a
    /// <see cref="ColorProgressBar"/>.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label titleLabel = new Label { Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold), Location = new Point(12, 12), Size = new Size(376, 28) };
        private readonly Label nameLabel = new Label { Location = new Point(12, 48), Size = new Size(376, 20) };
        private readonly Label messageLabel = new Label { Location = new Point(12, 72), Size = new Size(376, 20) };
        private readonly Label versionLabel = new Label { Location = new Point(12, 96), Size = new Size(376, 20) };
        private readonly ColorProgressBar progressBar = new ColorProgressBar { Location = new Point(12, 124), Size = new Size(376, 18) };

        public ProgressForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 156);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { titleLabel, nameLabel, messageLabel, versionLabel, progressBar });
        }

        /// <summary>
        /// Whether the user can close the splash.
        /// </summary>
        public void SetClosable(bool closable)
        {
            ControlBox = closable;
        }

        /// <summary>
        /// Whether the progress bar is shown.
        /// </summary>
        public void SetProgressVisible(bool showProgress)
        {
            progressBar.Visible = showProgress;
        }

        /// <summary>
        /// Whether the start-up is still busy: the splash shows the wait cursor meanwhile.
        /// </summary>
        public void SetBusy(bool busy)
        {
            UseWaitCursor = busy;
        }

        public void SetTitle(string title)
        {
            titleLabel.Text = title;
        }

        public void SetName(string name)
        {
            nameLabel.Text = name;
        }

        public void SetMessage(string message)
        {
            messageLabel.Text = message;
        }

        public void SetVersion(string version)
        {
            versionLabel.Text = version;
        }

        /// <summary>
        /// Shows the progress, 0 to 100.
        /// </summary>
        public void SetProgress(int percentage)
        {
            progressBar.Value = percentage;
        }
    }
}
