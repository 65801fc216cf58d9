/*
 * A WinForms user control for editing notification settings: an enable check box, a sender, a
 * subject, and paths to a text template and an HTML template. The host writes and reads the values
 * through the Get/Set pairs. SetMailDisabled and SetAutoBookersWarning store flags that, combined
 * with the check box, decide whether two warning icons are shown. Ticking or clearing the check
 * box enables or disables the settings group, refreshes both icons and raises SettingsChanged.
 * Edits in the sender, subject and template boxes raise SettingsChanged directly through
 * OnSettingsChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using Net2BookingServerMgr.Resources;
using App.Messages;
using BookingForms;

namespace BookingOptions
{
    public class NotificationSettingsControl : UserControl
    {
        private ToolTip toolTip;
        /// <summary>
        /// Starts false, so the mail warning icon stays hidden until the host calls
        /// SetMailDisabled(true).
        /// </summary>
        private Boolean mailDisabled = false;
        private Boolean autoBookersWarning;

        /// <summary>
        /// Replaces the texts set in InitializeComponent with Lang strings and attaches tool tips
        /// to the given ToolTip; the title label and the group box share one caption.
        /// </summary>
        private void ApplyLanguage(ToolTip toolTip)
        {
            this.titleLabel.Text = Lang.notificationSettings;
            this.settingsGroupBox.Text = Lang.notificationSettings;
            this.senderLabel.Text = Lang.sender;
            this.subjectLabel.Text = Lang.subject;
            this.textTemplateLabel.Text = Lang.messageTextTemplate;
            this.htmlTemplateLabel.Text = Lang.messageHtmlTemplate;
            this.explainTextBox.Text = Lang.messageExplain;
            this.enableNotificationsCheckBox.Text = Lang.enableNotifications;

            toolTip.SetToolTip(this.senderTextBox, Lang.ttNotificationSender);
            toolTip.SetToolTip(this.subjectTextBox, Lang.ttNotificationSubject);
            toolTip.SetToolTip(this.textTemplateTextBox, Lang.ttMessageTextTemplate);
            toolTip.SetToolTip(this.browseTextTemplatePictureBox, Lang.ttBrowseTextTemplate);
            toolTip.SetToolTip(this.editTextTemplatePictureBox, Lang.ttEditTextTemplate);
            toolTip.SetToolTip(this.htmlTemplateTextBox, Lang.ttMessageHtmlTemplate);
            toolTip.SetToolTip(this.browseHtmlTemplatePictureBox, Lang.ttBrowseHtmlTemplate);
            toolTip.SetToolTip(this.editHtmlTemplatePictureBox, Lang.ttEditHtmlTemplate);
            toolTip.SetToolTip(this.mailWarningPictureBox, Lang.ttEnableMailFirst);
            toolTip.SetToolTip(this.autoBookersWarningPictureBox, Lang.ttWarnAutoBookersIdentifier);
        }

        /// <summary>
        /// InitializeComponent must run before ApplyLanguage, because ApplyLanguage uses the
        /// controls it creates and would fail on null fields otherwise.
        /// </summary>
        public NotificationSettingsControl(ToolTip toolTip)
        {
            InitializeComponent();
            this.ApplyLanguage(toolTip);
            this.toolTip = toolTip;
        }
        public bool GetNotificationsEnabled()
        {
            return this.enableNotificationsCheckBox.Checked;
        }
        /// <summary>
        /// Setting Checked to a new value fires CheckedChanged, which already refreshes everything.
        /// The explicit UpdateGroupEnabled covers an unchanged value. Example: the box starts
        /// unticked while the group starts enabled, so SetNotificationsEnabled(false) fires no
        /// event, and only this call disables the group.
        /// </summary>
        public void SetNotificationsEnabled(bool enabled)
        {
            this.enableNotificationsCheckBox.Checked = enabled;
            this.UpdateGroupEnabled();
        }
        public String GetSenderAddress()
        {
            return this.senderTextBox.Text;
        }
        /// <summary>
        /// Assigning a different text fires TextChanged, so loading values from the host also
        /// raises SettingsChanged.
        /// </summary>
        public void SetSenderAddress(String address)
        {
            this.senderTextBox.Text = address;
        }
        public String GetSubject()
        {
            return this.subjectTextBox.Text;
        }
        public void SetSubject(String subject)
        {
            this.subjectTextBox.Text = subject;
        }
        public String GetTextTemplatePath()
        {
            return this.textTemplateTextBox.Text;
        }
        /// <summary>
        /// The template boxes are read-only, so their paths change only through these setters or
        /// the browse dialogs.
        /// </summary>
        public void SetTextTemplatePath(String path)
        {
            this.textTemplateTextBox.Text = path;
        }
        public String GetHtmlTemplatePath()
        {
            return this.htmlTemplateTextBox.Text;
        }
        public void SetHtmlTemplatePath(String path)
        {
            this.htmlTemplateTextBox.Text = path;
        }
        /// <summary>
        /// True only when mail is disabled and the notifications check box is ticked. Either one
        /// alone gives false.
        /// </summary>
        public Boolean IsMailMissing()
        {
            return this.mailDisabled && this.GetNotificationsEnabled();
        }
        /// <summary>
        /// The stored flag feeds IsMailMissing, so the warning icon is refreshed immediately.
        /// EnableNotifications_CheckedChanged also refreshes it when the check box changes.
        /// </summary>
        public void SetMailDisabled(Boolean disabled)
        {
            this.mailDisabled = disabled;
            this.UpdateMailWarning();
        }
        /// <summary>
        /// Shows the icon only while notifications are off. For example,
        /// SetAutoBookersWarning(true) with the box ticked keeps the icon hidden until the box is
        /// cleared.
        /// </summary>
        public void SetAutoBookersWarning(Boolean warning)
        {
            this.autoBookersWarning = warning;
            this.UpdateAutoBookersWarning();
        }
        private void BrowseTextTemplate_Click(Object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = this.textTemplateTextBox.Text;
            // This must follow the FileName assignment, because SetInitialDirectory derives the
            // folder from FileName.
            this.SetInitialDirectory(openFileDialog);
            openFileDialog.Filter = MessageTable.GetText92();
            // On cancel, the stored path is left unchanged.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textTemplateTextBox.Text = openFileDialog.FileName;
            }
            openFileDialog.Dispose();
        }

        private void EditTextTemplate_Click(Object sender, EventArgs e)
        {
            // Starts the program named by MessageTable.GetText93 with the current path as its
            // argument. The HTML edit button uses the same program.
            System.Diagnostics.Process.Start(MessageTable.GetText93(), this.textTemplateTextBox.Text);
        }

        private void MailWarning_Click(Object sender, EventArgs e)
        {
            // Repeats the icon's tool tip text in a message box for users who click instead of
            // hovering.
            MessageBox.Show(Lang.ttEnableMailFirst, Lang.noMail, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void BrowseHtmlTemplate_Click(Object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = this.htmlTemplateTextBox.Text;
            this.SetInitialDirectory(openFileDialog);
            openFileDialog.Filter = MessageTable.GetText94();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.htmlTemplateTextBox.Text = openFileDialog.FileName;
            }
            openFileDialog.Dispose();
        }

        private void EditHtmlTemplate_Click(Object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(MessageTable.GetText93(), this.htmlTemplateTextBox.Text);
        }

        /// <summary>
        /// A public delegate field; subscribers attach with += and OnSettingsChanged invokes it.
        /// </summary>
        public EventHandler SettingsChanged;
        private IContainer components;
        private Panel panel;
        private Label titleLabel;
        private GroupBox settingsGroupBox;
        private Label senderLabel;
        private Label textTemplateLabel;
        private Label subjectLabel;
        private TextBox subjectTextBox;
        private TextBox senderTextBox;
        private PictureBox mailWarningPictureBox;
        private PictureBox browseTextTemplatePictureBox;
        private TextBox textTemplateTextBox;
        private PictureBox editTextTemplatePictureBox;
        private PictureBox editHtmlTemplatePictureBox;
        private PictureBox browseHtmlTemplatePictureBox;
        private TextBox htmlTemplateTextBox;
        private Label htmlTemplateLabel;
        private TextBox explainTextBox;
        private CheckBox enableNotificationsCheckBox;
        private PictureBox autoBookersWarningPictureBox;

        /// <summary>
        /// Wired straight to TextChanged of four text boxes, so sender is the text box there; from
        /// the check box handler, sender is this control. Exceptions thrown by subscribers are
        /// caught and dropped here.
        /// </summary>
        private void OnSettingsChanged(Object sender, EventArgs e)
        {
            try
            {
                if (this.SettingsChanged != null)
                {
                    this.SettingsChanged(sender, e);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Opens the dialog in the folder of the current path, but only if there is a path and its
        /// folder exists. Otherwise InitialDirectory is left unset and the dialog picks its own
        /// starting folder.
        /// </summary>
        private void SetInitialDirectory(OpenFileDialog dialog)
        {
            // The length check skips an empty path. For example, a FileName of C:\t\a.txt gives
            // the folder C:\t, which is used only if it exists.
            if (dialog != null && dialog.FileName.Length > 0)
            {
                string text = Path.GetDirectoryName(dialog.FileName);
                if (Directory.Exists(text))
                {
                    dialog.InitialDirectory = text;
                }
            }
        }

        private void UpdateGroupEnabled()
        {
            // Disabling the group box also disables every control inside it, including the browse
            // and edit icons.
            this.settingsGroupBox.Enabled = this.GetNotificationsEnabled();
        }

        private void UpdateMailWarning()
        {
            // Visible only when both mailDisabled is true and the box is ticked; for example,
            // mailDisabled true with the box unticked hides the icon.
            this.mailWarningPictureBox.Visible = this.IsMailMissing();
        }

        private void UpdateAutoBookersWarning()
        {
            // The reverse of the mail warning: this icon needs the box to be unticked.
            this.autoBookersWarningPictureBox.Visible = (autoBookersWarning && !enableNotificationsCheckBox.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The group and both icons are refreshed before SettingsChanged is raised, so subscribers
        /// see the updated state.
        /// </summary>
        private void EnableNotifications_CheckedChanged(Object sender, EventArgs e)
        {
            this.UpdateGroupEnabled();
            this.UpdateMailWarning();
            this.UpdateAutoBookersWarning();
            this.OnSettingsChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// Builds the controls, hides both warning icons at first, makes the template boxes
        /// read-only and wires the click, TextChanged and CheckedChanged handlers. Layout is
        /// suspended during setup and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(NotificationSettingsControl));
            this.panel = new System.Windows.Forms.Panel();
            this.autoBookersWarningPictureBox = new System.Windows.Forms.PictureBox();
            this.enableNotificationsCheckBox = new System.Windows.Forms.CheckBox();
            this.mailWarningPictureBox = new System.Windows.Forms.PictureBox();
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.explainTextBox = new System.Windows.Forms.TextBox();
            this.editHtmlTemplatePictureBox = new System.Windows.Forms.PictureBox();
            this.browseHtmlTemplatePictureBox = new System.Windows.Forms.PictureBox();
            this.htmlTemplateTextBox = new System.Windows.Forms.TextBox();
            this.htmlTemplateLabel = new System.Windows.Forms.Label();
            this.editTextTemplatePictureBox = new System.Windows.Forms.PictureBox();
            this.browseTextTemplatePictureBox = new System.Windows.Forms.PictureBox();
            this.textTemplateTextBox = new System.Windows.Forms.TextBox();
            this.subjectTextBox = new System.Windows.Forms.TextBox();
            this.senderTextBox = new System.Windows.Forms.TextBox();
            this.textTemplateLabel = new System.Windows.Forms.Label();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.senderLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoBookersWarningPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mailWarningPictureBox)).BeginInit();
            this.settingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editHtmlTemplatePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.browseHtmlTemplatePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTextTemplatePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.browseTextTemplatePictureBox)).BeginInit();
            this.SuspendLayout();
            this.panel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel.Controls.Add(this.autoBookersWarningPictureBox);
            this.panel.Controls.Add(this.enableNotificationsCheckBox);
            this.panel.Controls.Add(this.mailWarningPictureBox);
            this.panel.Controls.Add(this.settingsGroupBox);
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Font = new System.Drawing.Font(MessageTable.GetText10(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = MessageTable.GetText20();
            this.panel.Size = new System.Drawing.Size(574, 388);
            this.panel.TabIndex = 13;
            this.autoBookersWarningPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.autoBookersWarningPictureBox.Image = Icons.LoadBitmap();
            this.autoBookersWarningPictureBox.Location = new System.Drawing.Point(500, 13);
            this.autoBookersWarningPictureBox.Name = MessageTable.GetText95();
            this.autoBookersWarningPictureBox.Size = new System.Drawing.Size(24, 24);
            this.autoBookersWarningPictureBox.TabIndex = 58;
            this.autoBookersWarningPictureBox.TabStop = false;
            this.autoBookersWarningPictureBox.Visible = false;
            this.enableNotificationsCheckBox.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.enableNotificationsCheckBox.AutoSize = true;
            this.enableNotificationsCheckBox.Location = new System.Drawing.Point(398, 56);
            this.enableNotificationsCheckBox.Name = MessageTable.GetText96();
            this.enableNotificationsCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.enableNotificationsCheckBox.Size = new System.Drawing.Size(156, 23);
            this.enableNotificationsCheckBox.TabIndex = 57;
            this.enableNotificationsCheckBox.Text = MessageTable.GetText97();
            this.enableNotificationsCheckBox.UseVisualStyleBackColor = true;
            this.enableNotificationsCheckBox.CheckedChanged += new System.EventHandler(this.EnableNotifications_CheckedChanged);
            this.mailWarningPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mailWarningPictureBox.Image = Icons.LoadAltBitmap();
            this.mailWarningPictureBox.Location = new System.Drawing.Point(530, 13);
            this.mailWarningPictureBox.Name = MessageTable.GetText98();
            this.mailWarningPictureBox.Size = new System.Drawing.Size(24, 24);
            this.mailWarningPictureBox.TabIndex = 56;
            this.mailWarningPictureBox.TabStop = false;
            this.mailWarningPictureBox.Visible = false;
            this.mailWarningPictureBox.Click += new System.EventHandler(this.MailWarning_Click);
            this.settingsGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.settingsGroupBox.Controls.Add(this.explainTextBox);
            this.settingsGroupBox.Controls.Add(this.editHtmlTemplatePictureBox);
            this.settingsGroupBox.Controls.Add(this.browseHtmlTemplatePictureBox);
            this.settingsGroupBox.Controls.Add(this.htmlTemplateTextBox);
            this.settingsGroupBox.Controls.Add(this.htmlTemplateLabel);
            this.settingsGroupBox.Controls.Add(this.editTextTemplatePictureBox);
            this.settingsGroupBox.Controls.Add(this.browseTextTemplatePictureBox);
            this.settingsGroupBox.Controls.Add(this.textTemplateTextBox);
            this.settingsGroupBox.Controls.Add(this.subjectTextBox);
            this.settingsGroupBox.Controls.Add(this.senderTextBox);
            this.settingsGroupBox.Controls.Add(this.textTemplateLabel);
            this.settingsGroupBox.Controls.Add(this.subjectLabel);
            this.settingsGroupBox.Controls.Add(this.senderLabel);
            this.settingsGroupBox.Location = new System.Drawing.Point(19, 74);
            this.settingsGroupBox.Name = MessageTable.GetText99();
            this.settingsGroupBox.Size = new System.Drawing.Size(535, 303);
            this.settingsGroupBox.TabIndex = 36;
            this.settingsGroupBox.TabStop = false;
            this.settingsGroupBox.Text = MessageTable.GetText100();
            this.explainTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explainTextBox.Location = new System.Drawing.Point(22, 233);
            this.explainTextBox.Multiline = true;
            this.explainTextBox.Name = MessageTable.GetText101();
            this.explainTextBox.ReadOnly = true;
            this.explainTextBox.Size = new System.Drawing.Size(435, 57);
            this.explainTextBox.TabIndex = 61;
            this.explainTextBox.Text = MessageTable.GetText102();
            this.editHtmlTemplatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.editHtmlTemplatePictureBox.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(MessageTable.GetText103())));
            this.editHtmlTemplatePictureBox.Location = new System.Drawing.Point(493, 189);
            this.editHtmlTemplatePictureBox.Name = MessageTable.GetText104();
            this.editHtmlTemplatePictureBox.Size = new System.Drawing.Size(24, 24);
            this.editHtmlTemplatePictureBox.TabIndex = 60;
            this.editHtmlTemplatePictureBox.TabStop = false;
            this.editHtmlTemplatePictureBox.Click += new System.EventHandler(this.EditHtmlTemplate_Click);
            this.browseHtmlTemplatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.browseHtmlTemplatePictureBox.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(MessageTable.GetText105())));
            this.browseHtmlTemplatePictureBox.Location = new System.Drawing.Point(463, 189);
            this.browseHtmlTemplatePictureBox.Name = MessageTable.GetText106();
            this.browseHtmlTemplatePictureBox.Size = new System.Drawing.Size(24, 24);
            this.browseHtmlTemplatePictureBox.TabIndex = 59;
            this.browseHtmlTemplatePictureBox.TabStop = false;
            this.browseHtmlTemplatePictureBox.Click += new System.EventHandler(this.BrowseHtmlTemplate_Click);
            this.htmlTemplateTextBox.Location = new System.Drawing.Point(22, 189);
            this.htmlTemplateTextBox.Name = MessageTable.GetText107();
            this.htmlTemplateTextBox.ReadOnly = true;
            this.htmlTemplateTextBox.Size = new System.Drawing.Size(435, 27);
            this.htmlTemplateTextBox.TabIndex = 58;
            this.htmlTemplateTextBox.TextChanged += new System.EventHandler(this.OnSettingsChanged);
            this.htmlTemplateLabel.AutoSize = true;
            this.htmlTemplateLabel.Location = new System.Drawing.Point(18, 167);
            this.htmlTemplateLabel.Name = MessageTable.GetText108();
            this.htmlTemplateLabel.Size = new System.Drawing.Size(176, 19);
            this.htmlTemplateLabel.TabIndex = 57;
            this.htmlTemplateLabel.Text = MessageTable.GetText109();
            this.editTextTemplatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.editTextTemplatePictureBox.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(MessageTable.GetText110())));
            this.editTextTemplatePictureBox.Location = new System.Drawing.Point(493, 130);
            this.editTextTemplatePictureBox.Name = MessageTable.GetText111();
            this.editTextTemplatePictureBox.Size = new System.Drawing.Size(24, 24);
            this.editTextTemplatePictureBox.TabIndex = 56;
            this.editTextTemplatePictureBox.TabStop = false;
            this.editTextTemplatePictureBox.Click += new System.EventHandler(this.EditTextTemplate_Click);
            this.browseTextTemplatePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.browseTextTemplatePictureBox.Image = ((System.Drawing.Image)(componentResourceManager.GetObject(MessageTable.GetText112())));
            this.browseTextTemplatePictureBox.Location = new System.Drawing.Point(463, 130);
            this.browseTextTemplatePictureBox.Name = MessageTable.GetText113();
            this.browseTextTemplatePictureBox.Size = new System.Drawing.Size(24, 24);
            this.browseTextTemplatePictureBox.TabIndex = 55;
            this.browseTextTemplatePictureBox.TabStop = false;
            this.browseTextTemplatePictureBox.Click += new System.EventHandler(this.BrowseTextTemplate_Click);
            this.textTemplateTextBox.Location = new System.Drawing.Point(22, 130);
            this.textTemplateTextBox.Name = MessageTable.GetText114();
            this.textTemplateTextBox.ReadOnly = true;
            this.textTemplateTextBox.Size = new System.Drawing.Size(435, 27);
            this.textTemplateTextBox.TabIndex = 54;
            this.textTemplateTextBox.TextChanged += new System.EventHandler(this.OnSettingsChanged);
            this.subjectTextBox.Location = new System.Drawing.Point(155, 65);
            this.subjectTextBox.Name = MessageTable.GetText115();
            this.subjectTextBox.Size = new System.Drawing.Size(362, 27);
            this.subjectTextBox.TabIndex = 53;
            this.subjectTextBox.TextChanged += new System.EventHandler(this.OnSettingsChanged);
            this.senderTextBox.Location = new System.Drawing.Point(155, 23);
            this.senderTextBox.Name = MessageTable.GetText116();
            this.senderTextBox.Size = new System.Drawing.Size(362, 27);
            this.senderTextBox.TabIndex = 52;
            this.senderTextBox.TextChanged += new System.EventHandler(this.OnSettingsChanged);
            this.textTemplateLabel.AutoSize = true;
            this.textTemplateLabel.Location = new System.Drawing.Point(18, 108);
            this.textTemplateLabel.Name = MessageTable.GetText117();
            this.textTemplateLabel.Size = new System.Drawing.Size(170, 19);
            this.textTemplateLabel.TabIndex = 51;
            this.textTemplateLabel.Text = MessageTable.GetText118();
            this.subjectLabel.AutoSize = true;
            this.subjectLabel.Location = new System.Drawing.Point(18, 68);
            this.subjectLabel.Name = MessageTable.GetText119();
            this.subjectLabel.Size = new System.Drawing.Size(60, 19);
            this.subjectLabel.TabIndex = 49;
            this.subjectLabel.Text = MessageTable.GetText120();
            this.senderLabel.AutoSize = true;
            this.senderLabel.Location = new System.Drawing.Point(18, 26);
            this.senderLabel.Name = MessageTable.GetText121();
            this.senderLabel.Size = new System.Drawing.Size(57, 19);
            this.senderLabel.TabIndex = 47;
            this.senderLabel.Text = MessageTable.GetText122();
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font(MessageTable.GetText10(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(12, 4);
            this.titleLabel.Name = MessageTable.GetText14();
            this.titleLabel.Size = new System.Drawing.Size(303, 42);
            this.titleLabel.TabIndex = 32;
            this.titleLabel.Text = MessageTable.GetText100();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.panel);
            base.Name = MessageTable.GetText123();
            base.Size = new System.Drawing.Size(574, 388);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoBookersWarningPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mailWarningPictureBox)).EndInit();
            this.settingsGroupBox.ResumeLayout(false);
            this.settingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editHtmlTemplatePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.browseHtmlTemplatePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTextTemplatePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.browseTextTemplatePictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
