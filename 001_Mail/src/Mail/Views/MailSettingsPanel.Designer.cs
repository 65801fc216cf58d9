namespace Mail.Views {
    using System;


    /// <summary>
    ///   Provides a user control that allows for the configuration of mail settings.
    /// </summary>
    public partial class MailSettingsPanel {
        /// <summary>The event handler for when a value has changed.</summary>
        private System.EventHandler settingsChanged;

        /// <summary>
        /// Adds an event handler to listen for when a value has changed.
        /// </summary>
        /// <param name="handler">
        /// The event handler that will receive change notifications.
        /// </param>
        /// <remarks>This method is thread-safe.</remarks>
        public void AddSettingsChanged(System.EventHandler handler) {
            System.EventHandler current = this.settingsChanged;
            System.EventHandler original;
            do {
                original = current;
                System.EventHandler combined = (System.EventHandler)global::System.Delegate.Combine(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.settingsChanged, combined, original);
            } while (current != original);
        }

        /// <summary>
        /// Removes an event handler that listens for when a value has changed.
        /// </summary>
        /// <param name="handler">
        /// The event handler that should no longer receive change notifications.
        /// </param>
        /// <remarks>This method is thread-safe.</remarks>
        public void RemoveSettingsChanged(System.EventHandler handler) {
            System.EventHandler current = this.settingsChanged;
            System.EventHandler original;
            do {
                original = current;
                System.EventHandler reduced = (System.EventHandler)global::System.Delegate.Remove(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref this.settingsChanged, reduced, original);
            } while (current != original);
        }

        /// <summary>Whether or not the message level filters are shown.</summary>
        private bool levelFiltersVisible;

        /// <summary>The tool-tip manager applied to the controls.</summary>
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Disposes this user control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all on-form controls.
        /// </summary>
        private void InitializeComponent() {
            this.pnlMessages = new System.Windows.Forms.Panel();
            this.btnEmailTest = new System.Windows.Forms.Button();
            this.mailServerOption = new System.Windows.Forms.GroupBox();
            this.rdoOffice365New = new System.Windows.Forms.RadioButton();
            this.rdoOffice365 = new System.Windows.Forms.RadioButton();
            this.rdoMsExchange365 = new System.Windows.Forms.RadioButton();
            this.rdoSmtpStandard = new System.Windows.Forms.RadioButton();
            this.grpDestinationSettings = new System.Windows.Forms.GroupBox();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.lblMailTo = new System.Windows.Forms.Label();
            this.lblMailSettings = new System.Windows.Forms.Label();
            this.chkUseMail = new System.Windows.Forms.CheckBox();
            this.grpSMTPSettings = new System.Windows.Forms.GroupBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.rdoPortAuto = new System.Windows.Forms.RadioButton();
            this.rdoPort25 = new System.Windows.Forms.RadioButton();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.lblMailFrom = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.pnlMessages.SuspendLayout();
            this.mailServerOption.SuspendLayout();
            this.grpDestinationSettings.SuspendLayout();
            this.grpSMTPSettings.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlMessages
            //
            this.pnlMessages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                            | System.Windows.Forms.AnchorStyles.Left
                            | System.Windows.Forms.AnchorStyles.Right;
            this.pnlMessages.Controls.Add(this.btnEmailTest);
            this.pnlMessages.Controls.Add(this.mailServerOption);
            this.pnlMessages.Controls.Add(this.grpDestinationSettings);
            this.pnlMessages.Controls.Add(this.lblMailSettings);
            this.pnlMessages.Controls.Add(this.chkUseMail);
            this.pnlMessages.Controls.Add(this.grpSMTPSettings);
            this.pnlMessages.Font = new System.Drawing.Font(global::Localization.LocalizedStrings.aB(), 12F);
            this.pnlMessages.Location = new System.Drawing.Point(0, 0);
            this.pnlMessages.Name = global::Localization.LocalizedStrings.Bp();
            this.pnlMessages.Size = new System.Drawing.Size(574, 388);
            this.pnlMessages.TabIndex = 55;
            //
            // btnEmailTest
            //
            this.btnEmailTest.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnEmailTest.Location = new System.Drawing.Point(199, 346);
            this.btnEmailTest.Name = global::Localization.LocalizedStrings.BQ();
            this.btnEmailTest.Size = new System.Drawing.Size(175, 36);
            this.btnEmailTest.TabIndex = 65;
            this.btnEmailTest.Text = global::Localization.LocalizedStrings.Bq();
            this.btnEmailTest.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnEmailTest.UseVisualStyleBackColor = true;
            this.btnEmailTest.Click += new System.EventHandler(this.OnEmailTestClick);
            //
            // mailServerOption
            //
            this.mailServerOption.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mailServerOption.Controls.Add(this.rdoOffice365New);
            this.mailServerOption.Controls.Add(this.rdoOffice365);
            this.mailServerOption.Controls.Add(this.rdoMsExchange365);
            this.mailServerOption.Controls.Add(this.rdoSmtpStandard);
            this.mailServerOption.Location = new System.Drawing.Point(19, 66);
            this.mailServerOption.Name = global::Localization.LocalizedStrings.BR();
            this.mailServerOption.Size = new System.Drawing.Size(537, 50);
            this.mailServerOption.TabIndex = 64;
            this.mailServerOption.TabStop = false;
            this.mailServerOption.Text = global::Localization.LocalizedStrings.Br();
            //
            // rdoSmtpStandard
            //
            this.rdoSmtpStandard.AutoSize = true;
            this.rdoSmtpStandard.Location = new System.Drawing.Point(16, 18);
            this.rdoSmtpStandard.Name = global::Localization.LocalizedStrings.BV();
            this.rdoSmtpStandard.Size = new System.Drawing.Size(132, 23);
            this.rdoSmtpStandard.TabIndex = 1;
            this.rdoSmtpStandard.TabStop = true;
            this.rdoSmtpStandard.Text = global::Localization.LocalizedStrings.Bv();
            this.rdoSmtpStandard.UseVisualStyleBackColor = true;
            this.rdoSmtpStandard.CheckedChanged += new System.EventHandler(this.OnSmtpStandardCheckedChanged);
            //
            // rdoMsExchange365
            //
            this.rdoMsExchange365.AutoSize = true;
            this.rdoMsExchange365.Location = new System.Drawing.Point(273, 18);
            this.rdoMsExchange365.Name = global::Localization.LocalizedStrings.BU();
            this.rdoMsExchange365.Size = new System.Drawing.Size(66, 23);
            this.rdoMsExchange365.TabIndex = 2;
            this.rdoMsExchange365.TabStop = true;
            this.rdoMsExchange365.Text = global::Localization.LocalizedStrings.Bu();
            this.rdoMsExchange365.UseVisualStyleBackColor = true;
            this.rdoMsExchange365.CheckedChanged += new System.EventHandler(this.OnMsExchange365CheckedChanged);
            //
            // rdoOffice365
            //
            this.rdoOffice365.AutoSize = true;
            this.rdoOffice365.Location = new System.Drawing.Point(361, 18);
            this.rdoOffice365.Name = global::Localization.LocalizedStrings.BT();
            this.rdoOffice365.Size = new System.Drawing.Size(78, 23);
            this.rdoOffice365.TabIndex = 3;
            this.rdoOffice365.TabStop = true;
            this.rdoOffice365.Text = global::Localization.LocalizedStrings.Bt();
            this.rdoOffice365.UseVisualStyleBackColor = true;
            this.rdoOffice365.CheckedChanged += new System.EventHandler(this.OnOffice365CheckedChanged);
            //
            // rdoOffice365New
            //
            this.rdoOffice365New.AutoSize = true;
            this.rdoOffice365New.Location = new System.Drawing.Point(461, 18);
            this.rdoOffice365New.Name = global::Localization.LocalizedStrings.BS();
            this.rdoOffice365New.Size = new System.Drawing.Size(66, 23);
            this.rdoOffice365New.TabIndex = 4;
            this.rdoOffice365New.TabStop = true;
            this.rdoOffice365New.Text = global::Localization.LocalizedStrings.Bs();
            this.rdoOffice365New.UseVisualStyleBackColor = true;
            this.rdoOffice365New.CheckedChanged += new System.EventHandler(this.OnOffice365NewCheckedChanged);
            //
            // grpDestinationSettings
            //
            this.grpDestinationSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.grpDestinationSettings.Controls.Add(this.txtDestination);
            this.grpDestinationSettings.Controls.Add(this.lblMailTo);
            this.grpDestinationSettings.Location = new System.Drawing.Point(19, 286);
            this.grpDestinationSettings.Name = global::Localization.LocalizedStrings.BW();
            this.grpDestinationSettings.Size = new System.Drawing.Size(537, 57);
            this.grpDestinationSettings.TabIndex = 63;
            this.grpDestinationSettings.TabStop = false;
            this.grpDestinationSettings.Text = global::Localization.LocalizedStrings.Bw();
            //
            // txtDestination
            //
            this.txtDestination.Location = new System.Drawing.Point(133, 20);
            this.txtDestination.Name = global::Localization.LocalizedStrings.BX();
            this.txtDestination.Size = new System.Drawing.Size(388, 27);
            this.txtDestination.TabIndex = 11;
            this.txtDestination.Text = global::Localization.LocalizedStrings.Bx();
            this.txtDestination.Leave += new System.EventHandler(this.OnTextLeave);
            //
            // lblMailTo
            //
            this.lblMailTo.AutoSize = true;
            this.lblMailTo.Location = new System.Drawing.Point(9, 23);
            this.lblMailTo.Name = global::Localization.LocalizedStrings.BY();
            this.lblMailTo.Size = new System.Drawing.Size(94, 19);
            this.lblMailTo.TabIndex = 47;
            this.lblMailTo.Text = global::Localization.LocalizedStrings.By();
            //
            // lblMailSettings
            //
            this.lblMailSettings.AutoSize = true;
            this.lblMailSettings.Font = new System.Drawing.Font(global::Localization.LocalizedStrings.aB(), 26.25F);
            this.lblMailSettings.Location = new System.Drawing.Point(12, 4);
            this.lblMailSettings.Name = global::Localization.LocalizedStrings.BZ();
            this.lblMailSettings.Size = new System.Drawing.Size(200, 42);
            this.lblMailSettings.TabIndex = 62;
            this.lblMailSettings.Text = global::Localization.LocalizedStrings.Bz();
            //
            // chkUseMail
            //
            this.chkUseMail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.chkUseMail.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkUseMail.Location = new System.Drawing.Point(19, 44);
            this.chkUseMail.Name = global::Localization.LocalizedStrings.bA();
            this.chkUseMail.Size = new System.Drawing.Size(521, 23);
            this.chkUseMail.TabIndex = 0;
            this.chkUseMail.Text = global::Localization.LocalizedStrings.ba();
            this.chkUseMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkUseMail.UseVisualStyleBackColor = true;
            this.chkUseMail.CheckedChanged += new System.EventHandler(this.OnUseMailCheckedChanged);
            //
            // grpSMTPSettings
            //
            this.grpSMTPSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.grpSMTPSettings.Controls.Add(this.lblUserName);
            this.grpSMTPSettings.Controls.Add(this.txtUserName);
            this.grpSMTPSettings.Controls.Add(this.lblPassword);
            this.grpSMTPSettings.Controls.Add(this.txtPassword);
            this.grpSMTPSettings.Controls.Add(this.rdoPortAuto);
            this.grpSMTPSettings.Controls.Add(this.rdoPort25);
            this.grpSMTPSettings.Controls.Add(this.txtFrom);
            this.grpSMTPSettings.Controls.Add(this.lblMailFrom);
            this.grpSMTPSettings.Controls.Add(this.txtHost);
            this.grpSMTPSettings.Controls.Add(this.lblPort);
            this.grpSMTPSettings.Controls.Add(this.lblHost);
            this.grpSMTPSettings.Location = new System.Drawing.Point(19, 120);
            this.grpSMTPSettings.Name = global::Localization.LocalizedStrings.bB();
            this.grpSMTPSettings.Size = new System.Drawing.Size(537, 162);
            this.grpSMTPSettings.TabIndex = 54;
            this.grpSMTPSettings.TabStop = false;
            this.grpSMTPSettings.Text = global::Localization.LocalizedStrings.bb();
            //
            // lblUserName
            //
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(9, 104);
            this.lblUserName.Name = global::Localization.LocalizedStrings.bC();
            this.lblUserName.Size = new System.Drawing.Size(118, 19);
            this.lblUserName.TabIndex = 51;
            this.lblUserName.Text = global::Localization.LocalizedStrings.bc();
            //
            // txtUserName
            //
            this.txtUserName.Location = new System.Drawing.Point(133, 101);
            this.txtUserName.Name = global::Localization.LocalizedStrings.bD();
            this.txtUserName.Size = new System.Drawing.Size(388, 27);
            this.txtUserName.TabIndex = 9;
            this.txtUserName.Leave += new System.EventHandler(this.OnTextLeave);
            //
            // lblPassword
            //
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(9, 133);
            this.lblPassword.Name = global::Localization.LocalizedStrings.bd();
            this.lblPassword.Size = new System.Drawing.Size(94, 19);
            this.lblPassword.TabIndex = 49;
            this.lblPassword.Text = global::Localization.LocalizedStrings.bE();
            //
            // txtPassword
            //
            this.txtPassword.Location = new System.Drawing.Point(133, 130);
            this.txtPassword.Name = global::Localization.LocalizedStrings.be();
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(388, 27);
            this.txtPassword.TabIndex = 10;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Leave += new System.EventHandler(this.OnTextLeave);
            //
            // rdoPortAuto
            //
            this.rdoPortAuto.AutoSize = true;
            this.rdoPortAuto.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rdoPortAuto.Location = new System.Drawing.Point(470, 16);
            this.rdoPortAuto.Name = global::Localization.LocalizedStrings.bF();
            this.rdoPortAuto.Size = new System.Drawing.Size(51, 23);
            this.rdoPortAuto.TabIndex = 6;
            this.rdoPortAuto.TabStop = true;
            this.rdoPortAuto.Text = global::Localization.LocalizedStrings.bf();
            this.rdoPortAuto.UseVisualStyleBackColor = true;
            this.rdoPortAuto.CheckedChanged += new System.EventHandler(this.OnPortCheckedChanged);
            //
            // rdoPort25
            //
            this.rdoPort25.AutoSize = true;
            this.rdoPort25.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rdoPort25.Location = new System.Drawing.Point(243, 16);
            this.rdoPort25.Name = global::Localization.LocalizedStrings.bG();
            this.rdoPort25.Size = new System.Drawing.Size(43, 23);
            this.rdoPort25.TabIndex = 5;
            this.rdoPort25.TabStop = true;
            this.rdoPort25.Text = global::Localization.LocalizedStrings.bg();
            this.rdoPort25.UseVisualStyleBackColor = true;
            this.rdoPort25.CheckedChanged += new System.EventHandler(this.OnPortCheckedChanged);
            //
            // txtFrom
            //
            this.txtFrom.Location = new System.Drawing.Point(133, 43);
            this.txtFrom.Name = global::Localization.LocalizedStrings.bH();
            this.txtFrom.Size = new System.Drawing.Size(388, 27);
            this.txtFrom.TabIndex = 7;
            this.txtFrom.Leave += new System.EventHandler(this.OnTextLeave);
            //
            // lblMailFrom
            //
            this.lblMailFrom.AutoSize = true;
            this.lblMailFrom.Location = new System.Drawing.Point(9, 46);
            this.lblMailFrom.Name = global::Localization.LocalizedStrings.bh();
            this.lblMailFrom.Size = new System.Drawing.Size(76, 19);
            this.lblMailFrom.TabIndex = 43;
            this.lblMailFrom.Text = global::Localization.LocalizedStrings.bI();
            //
            // txtHost
            //
            this.txtHost.Location = new System.Drawing.Point(133, 72);
            this.txtHost.Name = global::Localization.LocalizedStrings.bi();
            this.txtHost.Size = new System.Drawing.Size(388, 27);
            this.txtHost.TabIndex = 8;
            this.txtHost.Text = global::Localization.LocalizedStrings.bJ();
            this.txtHost.Leave += new System.EventHandler(this.OnTextLeave);
            //
            // lblPort
            //
            this.lblPort.AutoEllipsis = true;
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(9, 18);
            this.lblPort.Name = global::Localization.LocalizedStrings.bj();
            this.lblPort.Size = new System.Drawing.Size(75, 19);
            this.lblPort.TabIndex = 41;
            this.lblPort.Text = global::Localization.LocalizedStrings.bK();
            //
            // lblHost
            //
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(9, 75);
            this.lblHost.Name = global::Localization.LocalizedStrings.bk();
            this.lblHost.Size = new System.Drawing.Size(77, 19);
            this.lblHost.TabIndex = 39;
            this.lblHost.Text = global::Localization.LocalizedStrings.bL();
            //
            // MailSettingsPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMessages);
            this.Name = global::Localization.LocalizedStrings.bl();
            this.Size = new System.Drawing.Size(574, 388);
            this.pnlMessages.ResumeLayout(false);
            this.pnlMessages.PerformLayout();
            this.mailServerOption.ResumeLayout(false);
            this.mailServerOption.PerformLayout();
            this.grpDestinationSettings.ResumeLayout(false);
            this.grpDestinationSettings.PerformLayout();
            this.grpSMTPSettings.ResumeLayout(false);
            this.grpSMTPSettings.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
