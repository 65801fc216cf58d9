/*
 * Keeps an editable list of URL strings in a list box, fed by a text box and two buttons. SetUrls
 * loads the list and GetUrls reads it back; neither raises UrlsChanged. Every user edit (add,
 * remove, double-click) goes through Changed, which refreshes the buttons and then raises
 * UrlsChanged. Button state follows the text box and the list selection, and both controls also
 * refresh it through the handlers wired in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Messages;
using Net2BookingServerMgr.Resources;

namespace BookingOptions
{
    /// <summary>
    /// The list of iCal feed URLs: a URL typed in is added, the selected one removed, and a
    /// double-clicked one taken back into the text box to be edited and added again.
    /// </summary>
    public class ICalConfigPanel : UserControl
    {
        /// <summary>
        /// Raised whenever the list of URLs changed.
        /// </summary>
        public EventHandler UrlsChanged;

        private Panel mainPanel;
        private Label titleLabel;
        private GroupBox urlsGroup;
        private TextBox urlTextBox;
        private Button addButton;
        private ListBox urlList;
        private Button removeButton;

        public ICalConfigPanel(ToolTip toolTip)
        {
            // Runs first, because the control fields stay null until InitializeComponent has
            // created them.
            InitializeComponent();
            titleLabel.Text = Lang.icalConfiguration;
            urlsGroup.Text = Lang.icalUrls;
            addButton.Text = Lang.add;
            removeButton.Text = Lang.removeUrl;
            toolTip.SetToolTip(urlTextBox, Lang.ttCalendarUrl);
            toolTip.SetToolTip(addButton, Lang.ttAddCalendarUrl);
            toolTip.SetToolTip(removeButton, Lang.ttRemoveUrl);
        }

        /// <summary>
        /// Shows a copy of the given URLs.
        /// </summary>
        public void SetUrls(List<string> urls)
        {
            // Loading replaces all items and leaves nothing selected, so UpdateButtons afterwards
            // disables Remove.
            urlList.Items.Clear();
            foreach (string url in urls)
            {
                urlList.Items.Add(url);
            }
            UpdateButtons();
        }

        /// <summary>
        /// The URLs shown, in list order.
        /// </summary>
        public List<string> GetUrls()
        {
            List<string> urls = new List<string>();
            // The cast holds because SetUrls and AddButtonClick only ever add strings.
            foreach (string url in urlList.Items)
            {
                urls.Add(url);
            }
            return urls;
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            string url = urlTextBox.Text.Trim();
            if (url.Length == 0)
            {
                return;
            }
            urlList.Items.Add(url);
            // Clearing the text fires TextChanged, which disables Add again until something is
            // typed.
            urlTextBox.Text = string.Empty;
            Changed();
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            if (urlList.SelectedIndex >= 0)
            {
                urlList.Items.RemoveAt(urlList.SelectedIndex);
                Changed();
            }
        }

        private void UrlListDoubleClick(object sender, EventArgs e)
        {
            if (urlList.SelectedIndex >= 0)
            {
                // The text is read before RemoveAt, because SelectedItem no longer refers to this
                // entry after the removal.
                urlTextBox.Text = (string)urlList.SelectedItem;
                urlList.Items.RemoveAt(urlList.SelectedIndex);
                Changed();
            }
        }

        private void Changed()
        {
            UpdateButtons();
            UrlsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateButtons()
        {
            // Uses the same trim test as AddButtonClick, so Add is enabled exactly when a click
            // would add something.
            addButton.Enabled = urlTextBox.Text.Trim().Length > 0;
            removeButton.Enabled = urlList.SelectedIndex >= 0;
        }

        private void InitializeComponent()
        {
            mainPanel = new Panel();
            titleLabel = new Label();
            urlsGroup = new GroupBox();
            urlTextBox = new TextBox();
            addButton = new Button();
            urlList = new ListBox();
            removeButton = new Button();
            mainPanel.SuspendLayout();
            urlsGroup.SuspendLayout();
            SuspendLayout();
            mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            mainPanel.Controls.Add(urlsGroup);
            mainPanel.Controls.Add(titleLabel);
            mainPanel.Font = new Font(MessageTable.GetText10(), 12f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            mainPanel.Location = new Point(0, 0);
            mainPanel.Size = new Size(574, 388);
            titleLabel.AutoSize = true;
            titleLabel.Font = new Font(MessageTable.GetText10(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new Point(12, 4);
            urlsGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            urlsGroup.Controls.Add(urlTextBox);
            urlsGroup.Controls.Add(addButton);
            urlsGroup.Controls.Add(urlList);
            urlsGroup.Controls.Add(removeButton);
            urlsGroup.Location = new Point(19, 49);
            urlsGroup.Size = new Size(535, 321);
            urlTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            urlTextBox.Location = new Point(21, 32);
            urlTextBox.Size = new Size(383, 27);
            urlTextBox.TabIndex = 1;
            urlTextBox.TextChanged += (sender, e) => UpdateButtons();
            addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            addButton.Location = new Point(415, 30);
            addButton.Size = new Size(100, 30);
            addButton.TabIndex = 2;
            addButton.Click += new EventHandler(AddButtonClick);
            urlList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            urlList.HorizontalScrollbar = true;
            urlList.Location = new Point(21, 72);
            urlList.Size = new Size(494, 194);
            urlList.TabIndex = 3;
            urlList.SelectedIndexChanged += (sender, e) => UpdateButtons();
            urlList.DoubleClick += new EventHandler(UrlListDoubleClick);
            removeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            removeButton.Location = new Point(395, 277);
            removeButton.Size = new Size(120, 30);
            removeButton.TabIndex = 4;
            removeButton.Click += new EventHandler(RemoveButtonClick);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Size = new Size(574, 388);
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            urlsGroup.ResumeLayout(false);
            urlsGroup.PerformLayout();
            ResumeLayout(false);
        }
    }
}
