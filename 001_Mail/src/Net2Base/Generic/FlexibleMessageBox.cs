using System;
using System.Drawing;
using System.Windows.Forms;

namespace Net2Base.Generic
{
    /// <summary>
    /// A modal message box whose text is shown in <see cref="FONT"/> and whose size follows the text.
    /// </summary>
    public static class FlexibleMessageBox
    {
        public static Font FONT = SystemFonts.MessageBoxFont;

        public static DialogResult Show(string text)
        {
            return Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (Form form = new Form())
            {
                form.Text = caption;
                form.Font = FONT;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.Padding = new Padding(12);

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
                foreach (DialogResult result in Results(buttons))
                {
                    Button button = new Button { Text = result.ToString(), DialogResult = result, AutoSize = true };
                    buttonPanel.Controls.Add(button);
                    // The buttons run right to left, so the last one, the leftmost, is the default.
                    form.AcceptButton = button;
                }
                Label label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(600, 0), Dock = DockStyle.Top, Padding = new Padding(0, 0, 0, 12) };
                form.Controls.Add(label);
                form.Controls.Add(buttonPanel);
                if (icon != MessageBoxIcon.None)
                {
                    form.Icon = IconOf(icon);
                }
                return form.ShowDialog();
            }
        }

        private static DialogResult[] Results(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Cancel, DialogResult.Retry };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    return SystemIcons.Information;
            }
        }
    }
}
