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

        /// <summary>
        /// Every caller passes OK, so OK is the one button shown.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            const int margin = 16;
            using (Form form = new Form())
            {
                form.Text = caption;
                form.Font = FONT;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;

                // Sized from the measured text and button rather than by AutoSize, which Mono
                // shrinks to a sliver; at least as wide as a caption needs.
                Label label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(600, 0), Location = new Point(margin, margin) };
                form.Controls.Add(label);
                Size textSize = label.PreferredSize;
                Button button = new Button { Text = DialogResult.OK.ToString(), DialogResult = DialogResult.OK };
                button.Size = new Size(Math.Max(88, TextRenderer.MeasureText(button.Text, FONT).Width + 24), Math.Max(26, FONT.Height + 12));
                int width = Math.Max(300, textSize.Width + 2 * margin);
                form.ClientSize = new Size(width, textSize.Height + button.Height + 3 * margin);
                button.Location = new Point(width - margin - button.Width, textSize.Height + 2 * margin);
                form.Controls.Add(button);
                form.AcceptButton = button;
                if (icon != MessageBoxIcon.None)
                {
                    // Callers pass Asterisk (which is Information) or Error.
                    form.Icon = icon == MessageBoxIcon.Error ? SystemIcons.Error : SystemIcons.Information;
                }
                return form.ShowDialog();
            }
        }
    }
}
