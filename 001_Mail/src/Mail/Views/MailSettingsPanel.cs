namespace Mail.Views {
    using System;


    /// <summary>
    ///   Provides a user control that allows for the configuration of mail settings.
    /// </summary>
    public partial class MailSettingsPanel : System.Windows.Forms.UserControl {
        /// <summary>
        /// Sets whether or not to use mail services, and locks the use-mail option when mail is in use.
        /// </summary>
        /// <param name="value">
        /// <b>true</b> to use mail services, otherwise <b>false</b>.
        /// </param>
        public void SetUseMailLocked(bool value) {
            // The check box is locked only when mail is turned on. Passing false both unchecks it
            // and makes it editable again.
            this.SetUseMail(value);
            this.chkUseMail.Enabled = !value;
        }

        /// <summary>
        /// Sets the preferred mail server, and ensures the selected option is toggled.
        /// </summary>
        /// <param name="value">
        /// <i>Required.</i> The server to prefer using for mail services.
        /// </param>
        public void SetConnectionSecurity(string value) {
            // A value matching none of the known server names leaves the current selection
            // unchanged.
            if (value == global::Localization.LocalizedStrings.Bj()) {
                this.rdoSmtpStandard.Checked = true;
            } else if (value == global::Localization.LocalizedStrings.BK()) {
                this.rdoOffice365New.Checked = true;
            } else if (value == global::Localization.LocalizedStrings.Bk()) {
                this.rdoOffice365.Checked = true;
            } else if (value == global::Localization.LocalizedStrings.BL()) {
                this.rdoMsExchange365.Checked = true;
            }

            // The enabled state is refreshed from the use-mail check box, not from the server
            // choice.
            this.UpdateEnabledState();
        }

        /// <summary>
        /// Gets the name of the preferred mail server currently selected.
        /// </summary>
        public string GetConnectionSecurity() {
            if (this.rdoMsExchange365.Checked) {
                return global::Localization.LocalizedStrings.BL();
            }

            if (this.rdoOffice365.Checked) {
                return global::Localization.LocalizedStrings.Bk();
            }

            if (this.rdoOffice365New.Checked) {
                return global::Localization.LocalizedStrings.BK();
            }

            // Standard SMTP is the fallback whenever no other server option is checked, including
            // when none is checked at all.
            return global::Localization.LocalizedStrings.Bj();
        }
        /// <summary>
        /// Gets whether or not to use mail.
        /// </summary>
        /// <returns>
        /// <b>true</b> if services should use mail, otherwise, <b>false</b>.
        /// </returns>
        public bool GetUseMail() {
            return this.chkUseMail.Checked;
        }

        /// <summary>
        /// Sets whether or not to use mail.
        /// </summary>
        public void SetUseMail(bool value) {
            this.chkUseMail.Checked = value;
            // Setting Checked raises OnUseMailCheckedChanged only when the value actually changes.
            // Calling UpdateEnabledState here keeps the groups in step even when it does not
            // change.
            this.UpdateEnabledState();
        }

        /// <summary>Gets the sender address.</summary>
        public string GetMailFrom() {
            return this.txtFrom.Text;
        }

        /// <summary>Sets the sender address.</summary>
        public void SetMailFrom(string value) {
            this.txtFrom.Text = value;
        }

        /// <summary>Gets the recipient address.</summary>
        public string GetMailTo() {
            return this.txtDestination.Text;
        }

        /// <summary>Sets the recipient address.</summary>
        public void SetMailTo(string value) {
            this.txtDestination.Text = value;
        }

        /// <summary>Gets the SMTP host.</summary>
        public string GetSmtpHost() {
            return this.txtHost.Text;
        }

        /// <summary>Sets the SMTP host.</summary>
        public void SetSmtpHost(string value) {
            this.txtHost.Text = value;
        }

        /// <summary>Gets the SMTP port.</summary>
        public int GetSmtpPort() {
            // Only the two values 25 and 587 can come back from this getter.
            return this.ReadSmtpPort();
        }

        /// <summary>Sets the SMTP port.</summary>
        public void SetSmtpPort(int value) {
            this.SelectSmtpPort(value);
        }

        /// <summary>Gets the SMTP password.</summary>
        public string GetPassword() {
            return this.txtPassword.Text;
        }

        /// <summary>Sets the SMTP password.</summary>
        public void SetPassword(string value) {
            this.txtPassword.Text = value;
        }

        /// <summary>Gets the SMTP user name.</summary>
        public string GetUserName() {
            return this.txtUserName.Text;
        }

        /// <summary>Sets the SMTP user name.</summary>
        public void SetUserName(string value) {
            this.txtUserName.Text = value;
        }

        /// <summary>
        /// Gets whether or not the message level filters are shown.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the errors/warnings/unfiltered options are shown, otherwise, <b>false</b>.
        /// </returns>
        public bool GetLevelFiltersVisible() {
            return this.levelFiltersVisible;
        }

        /// <summary>Shows or hides the message level filters.</summary>
        public void SetLevelFiltersVisible(bool value) {
            // Showing the filters always builds a new set of level controls.
            this.ShowLevelFilters(value);
        }

        /// <summary>Gets whether or not the reports filter is shown.</summary>
        public bool GetReportFiltersVisible() {
            return this.reportFiltersVisible;
        }

        /// <summary>Shows or hides the reports filter.</summary>
        public void SetReportFiltersVisible(bool value) {
            this.ShowReportFilters(value);
        }

        /// <summary>Gets the reports filter value.</summary>
        public int GetReportFilter() {
            // Returns 0 only when the reports box exists and is unchecked.
            return this.ComputeReportFilter();
        }

        /// <summary>Sets the reports filter value.</summary>
        public void SetReportFilter(int value) {
            this.ApplyReportFilter(value);
        }

        /// <summary>Gets the message level filter value.</summary>
        public int GetLevelFilter() {
            return this.ComputeLevelFilter();
        }

        /// <summary>Sets the message level filter value.</summary>
        public void SetLevelFilter(int value) {
            this.ApplyLevelFilter(value);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MailSettingsPanel"/> class.
        /// </summary>
        /// <param name="toolTip"><i>Required.</i> The tool-tip manager to apply to the form controls.</param>
        public MailSettingsPanel(System.Windows.Forms.ToolTip toolTip) {
            // The controls must exist before localized text and tool-tips are applied to them. The
            // tool-tip is stored afterwards for the filter controls created later.
            this.InitializeComponent();
            this.ApplyLocalizedText(toolTip);
            this.toolTip = toolTip;
        }

        /// <summary>
        /// Initializes the resources for the given tool-tip manager.
        /// </summary>
        /// <param name="toolTip"><i>Required.</i> The tool-tip manager to configure.</param>
        private void ApplyLocalizedText(System.Windows.Forms.ToolTip toolTip) {
            // set tooltips text
            toolTip.SetToolTip(this.chkUseMail, Net2MgrBase.Resources.Generic_lang.useMailTT);

            // set labels text
            this.grpDestinationSettings.Text = Net2MgrBase.Resources.Generic_lang.mailDestination;
            this.lblMailTo.Text = Net2MgrBase.Resources.Generic_lang.mailTo;
            this.lblMailSettings.Text = Net2MgrBase.Resources.Generic_lang.mailSettings;
            this.chkUseMail.Text = Net2MgrBase.Resources.Generic_lang.useMail;
            this.mailServerOption.Text = Net2MgrBase.Resources.Generic_lang.chooseMailServer;
            this.grpSMTPSettings.Text = Net2MgrBase.Resources.Generic_lang.smtpMailSettings;
            this.lblMailFrom.Text = Net2MgrBase.Resources.Generic_lang.mailFrom;
            this.lblPort.Text = Net2MgrBase.Resources.Generic_lang.smtpPort;
            this.lblHost.Text = Net2MgrBase.Resources.Generic_lang.smtpHost;
            this.lblPassword.Text = Net2MgrBase.Resources.Generic_lang.password;
            this.lblUserName.Text = Net2MgrBase.Resources.Generic_lang.smtpUserName;

            // set radiobuttons text
            this.rdoSmtpStandard.Text = Net2MgrBase.Resources.Generic_lang.smtpStandard;

            // set to button text
            this.btnEmailTest.Text = Net2MgrBase.Resources.Generic_lang.sendTestEmail;
        }

        protected virtual int ComputeLevelFilter() {
            // set default
            int level = 7;

            // if filters exist
            if ((this.errorsRadio != null)
                        && (this.warningsRadio != null)) {
                // if errors is checked
                if (this.errorsRadio.Checked) {
                    level = 1;
                } else if (this.warningsRadio.Checked) {
                    level = 3;
                }
            }

            return level;
        }

        protected virtual void ApplyLevelFilter(int level) {
            // if this method was called when the filters don't exist, assume they should be created first
            if ((this.errorsRadio == null)) {
                // Setting a level creates the filter controls on demand, so the radio fields below
                // are never null when the switch uses them. As a side effect the filters become
                // visible.
                this.SetLevelFiltersVisible(true);
            }

            // Values other than 1, 3 and 7 fall through and leave the current selection unchanged.
            switch (level) {
            case 3:
                this.warningsRadio.Checked = true;
                break;
            case 1:
                this.errorsRadio.Checked = true;
                break;
            case 7:
                this.unfilteredRadio.Checked = true;
                break;
            }
        }

        protected virtual int ComputeReportFilter() {
            // if the reports filter exists and is unchecked, return 0, otherwise return 1
            if ((this.reportsCheckBox != null)) {
                if ((this.reportsCheckBox.Checked == false)) {
                    return 0;
                }

                return 1;
            }

            // Without the reports check box the result is 1. An absent filter therefore counts the
            // same as a checked one.
            return 1;
        }

        protected virtual void ApplyReportFilter(int value) {
            // if there's no reports filter, create it first.
            if ((this.reportsCheckBox == null)) {
                // As with the level filter, setting a value makes the reports filter visible and
                // creates its check box first.
                this.SetReportFiltersVisible(true);
            }

            // Any positive value checks the box. Zero and negative values clear it.
            this.reportsCheckBox.Checked = value > 0;
        }

        /// <summary>Shows or hides the reports filter control.</summary>
        protected virtual void ShowReportFilters(bool visible) {
            // The flag is set before the controls are built or removed. ShowLevelFilters reads it
            // to decide whether the shared group box must survive.
            this.reportFiltersVisible = visible;
            if (visible) {
                this.EnsureFiltersGroup();

                // create reports filter control
                this.reportsCheckBox = new System.Windows.Forms.CheckBox();
                this.reportsCheckBox.AutoSize = true;
                this.reportsCheckBox.Enabled = true;
                this.reportsCheckBox.Location = new System.Drawing.Point(426, 22);
                this.reportsCheckBox.Name = global::Localization.LocalizedStrings.Bl();
                this.reportsCheckBox.Size = new System.Drawing.Size(95, 23);
                this.reportsCheckBox.TabIndex = 3;
                this.reportsCheckBox.UseVisualStyleBackColor = true;

                // reports is a generic word already exist in resources
                this.reportsCheckBox.Text = Net2MgrBase.Resources.Generic_lang.reports;

                // This uses the tool-tip stored by the constructor, so the filters can only be
                // shown after construction has finished.
                this.toolTip.SetToolTip(this.reportsCheckBox, Net2MgrBase.Resources.Generic_lang.reportsTT);
                this.filtersGroup.Controls.Add(this.reportsCheckBox);

                return;
            }

            if ((this.filtersGroup != null)) {
                if (this.levelFiltersVisible) {
                    // Matching is on the exact runtime type. CheckBox therefore removes only the
                    // reports filter and leaves the level radio buttons in place.
                    this.RemoveFilterControls(typeof(System.Windows.Forms.CheckBox));

                    return;
                }

                // No filter remains visible, so the whole group box goes and the other groups move
                // back to their positions without filters.
                this.RemoveFiltersGroup();
            }
        }

        /// <summary>Shows or hides the errors/warnings/unfiltered filter controls.</summary>
        protected virtual void ShowLevelFilters(bool visible) {
            this.levelFiltersVisible = visible;
            if (visible) {
                this.EnsureFiltersGroup();
                //create filters
                this.errorsRadio = new System.Windows.Forms.RadioButton();
                this.warningsRadio = new System.Windows.Forms.RadioButton();
                this.unfilteredRadio = new System.Windows.Forms.RadioButton();
                // The radio buttons are added to the group box before their properties are set.
                // Sharing that parent makes them one mutually exclusive set.
                this.filtersGroup.Controls.Add(this.unfilteredRadio);
                this.filtersGroup.Controls.Add(this.warningsRadio);
                this.filtersGroup.Controls.Add(this.errorsRadio);
                //
                // radErrors
                //
                this.errorsRadio.AutoSize = true;
                this.errorsRadio.Location = new System.Drawing.Point(13, 22);
                this.errorsRadio.Name = global::Localization.LocalizedStrings.BM();
                this.errorsRadio.Size = new System.Drawing.Size(71, 23);
                this.errorsRadio.TabIndex = 0;
                this.errorsRadio.UseVisualStyleBackColor = true;
                //
                // radWarning
                //
                this.warningsRadio.AutoSize = true;
                this.warningsRadio.Location = new System.Drawing.Point(99, 22);
                this.warningsRadio.Name = global::Localization.LocalizedStrings.Bm();
                this.warningsRadio.Size = new System.Drawing.Size(138, 23);
                this.warningsRadio.TabIndex = 1;
                this.warningsRadio.UseVisualStyleBackColor = true;
                //
                // radUnfiltered
                //
                this.unfilteredRadio.AutoSize = true;
                // The unfiltered option starts checked, so ComputeLevelFilter returns 7 until the
                // user picks otherwise.
                this.unfilteredRadio.Checked = true;
                this.unfilteredRadio.Location = new System.Drawing.Point(243, 22);
                this.unfilteredRadio.Name = global::Localization.LocalizedStrings.BN();
                this.unfilteredRadio.Size = new System.Drawing.Size(100, 23);
                this.unfilteredRadio.TabIndex = 2;
                this.unfilteredRadio.TabStop = true;
                this.unfilteredRadio.UseVisualStyleBackColor = true;
                //
                // Finally, set text
                //
                this.errorsRadio.Text = Net2MgrBase.Resources.Generic_lang.errors;
                this.warningsRadio.Text = Net2MgrBase.Resources.Generic_lang.warnings;
                this.unfilteredRadio.Text = Net2MgrBase.Resources.Generic_lang.unfiltered;
                // Tool-tips go through the same shared manager given to the constructor.
                this.toolTip.SetToolTip(this.errorsRadio, Net2MgrBase.Resources.Generic_lang.errorsTT);
                this.toolTip.SetToolTip(this.warningsRadio, Net2MgrBase.Resources.Generic_lang.warningsTT);
                this.toolTip.SetToolTip(this.unfilteredRadio, Net2MgrBase.Resources.Generic_lang.unfilteredTT);

                return;
            }

            if ((this.filtersGroup != null)) {
                // if the reports filter is still shown, only remove the level filter controls
                if (this.reportFiltersVisible) {
                    // Only RadioButton instances match, so the reports check box stays when the
                    // level filters are hidden.
                    this.RemoveFilterControls(typeof(System.Windows.Forms.RadioButton));

                    return;
                }

                this.RemoveFiltersGroup();
            }
        }

        private void EnsureFiltersGroup()
        {
            // create the group box if not already created
            if ((this.filtersGroup == null)) {
                // Both groups move up to make room for the filters group at y 329. At 51 pixels
                // tall it ends at 380, inside the 388-pixel panel.
                this.grpSMTPSettings.Location = new System.Drawing.Point(19, 107);
                this.grpDestinationSettings.Location = new System.Drawing.Point(19, 272);
                this.filtersGroup = new System.Windows.Forms.GroupBox();
                this.pnlMessages.Controls.Add(this.filtersGroup);
                // The group box is created once and shared by both filter kinds. Only the group
                // absent check above creates it, so repeated calls keep the existing one.
                this.filtersGroup.Enabled = true;
                this.filtersGroup.Location = new System.Drawing.Point(19, 329);
                this.filtersGroup.Name = global::Localization.LocalizedStrings.Bn();
                this.filtersGroup.Size = new System.Drawing.Size(534, 51);
                this.filtersGroup.TabIndex = 65;
                this.filtersGroup.TabStop = false;
                this.filtersGroup.Text = Net2MgrBase.Resources.Generic_lang.messageFilters;
            }
        }

        /// <summary>
        /// Removes all controls of the given type from the filters group box.
        /// </summary>
        /// <param name="controlType"><i>Required.</i> The type of control to remove.</param>
        private void RemoveFilterControls(System.Type controlType) {
            // The controls are copied first because disposing a control removes it from its
            // parent's collection. Enumerating Controls directly while disposing would change the
            // collection under the loop.
            System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[this.filtersGroup.Controls.Count];
            this.filtersGroup.Controls.CopyTo(controls, 0);
            foreach (System.Windows.Forms.Control control in controls) {
                if ((control.GetType() == controlType)) {
                    control.Dispose();
                }
            }
        }

        /// <summary>
        /// When called, removes the filters group box and controls contained in it.
        /// </summary>
        private void RemoveFiltersGroup() {
            // remove the filters group box from the form
            foreach (System.Windows.Forms.Control control in this.pnlMessages.Controls) {
                // The group box is found by the name given to it in EnsureFiltersGroup. The loop
                // breaks right after Dispose because disposal changes the collection being
                // enumerated.
                if ((control.Name == global::Localization.LocalizedStrings.Bn())) {
                    control.Dispose();

                    break;
                }
            }

            // Forgotten, so that showing a filter again creates a new group box.
            this.filtersGroup = null;

            // These are the positions used while no filters group is shown.
            this.grpSMTPSettings.Location = new System.Drawing.Point(19, 121);
            this.grpDestinationSettings.Location = new System.Drawing.Point(19, 302);
        }

        /// <summary>Reads the SMTP port from the selected port option.</summary>
        private int ReadSmtpPort() {
            // Anything other than port 25 being checked reads as 587. This includes the case where
            // neither port button is checked yet.
            if (this.rdoPort25.Checked == false) {
                return 587;
            }

            return 25;
        }

        private void SelectSmtpPort(int port) {
            // Only 25 maps to its own button, and every other value selects the automatic option.
            // For example, SetSmtpPort(465) reads back from GetSmtpPort as 587, so only 25 and 587
            // survive a round trip.
            if ((port == 25)) {
                this.rdoPort25.Checked = true;

                return;
            }

            this.rdoPortAuto.Checked = true;
        }

        /// <summary>
        /// Toggles all disableable controls in the form.
        /// </summary>
        private void UpdateEnabledState()
        {
            // The server choice, the SMTP and destination groups, and the test button all follow
            // the use-mail check box. The title and the check box itself stay enabled.
            bool enabled = this.chkUseMail.Checked;

            this.mailServerOption.Enabled = enabled;
            this.grpSMTPSettings.Enabled = enabled;
            this.grpDestinationSettings.Enabled = enabled;
            this.btnEmailTest.Enabled = enabled;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkUseMail control. Enables or disables
        /// the group box controls and raises a change notification.
        /// </summary>
        private void OnUseMailCheckedChanged(object sender, System.EventArgs e) {
            this.UpdateEnabledState();
            // A use-mail change is reported at once. Text boxes report only when focus leaves
            // them.
            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Helper event handler for when the mail user name, password, from, host, or destination text box is left.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnTextLeave(object sender, System.EventArgs e) {
            // Text edits notify listeners only when focus leaves the box, not on each keystroke. A
            // value set through the setters raises no notification.
            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Helper method to raise a change event to any listeners.
        /// </summary>
        private void RaiseSettingsChanged()
        {
            // Listeners receive null instead of EventArgs.Empty, so handlers must not dereference
            // the event arguments.
            if ((this.settingsChanged != null)) {
                this.settingsChanged(this, null);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdoSmtpStandard control.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnSmtpStandardCheckedChanged(object sender, System.EventArgs e)
        {
            // Standard SMTP replaces the host text with the same value used to clear the
            // credential boxes. Any host set by a hosted-server option is overwritten, and the
            // host becomes editable again.
            this.txtHost.Text = global::Localization.LocalizedStrings.H();
            this.txtHost.ReadOnly = false;
            this.rdoPort25.Enabled = true;
            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdoMsExchange365 control.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnMsExchange365CheckedChanged(object sender, System.EventArgs e)
        {
            // Hosted servers force the automatic port before port 25 is disabled. Checking
            // rdoPortAuto runs OnPortCheckedChanged, which re-enables the credential boxes these
            // servers need.
            this.rdoPortAuto.Checked = true;
            this.txtHost.Text = global::Localization.LocalizedStrings.BO();
            // The host is filled in for the chosen server and made read-only, so the user cannot
            // override it. Only the standard SMTP option makes it editable again.
            this.txtHost.ReadOnly = true;
            this.rdoPort25.Enabled = false;
            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdoOffice365 control.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnOffice365CheckedChanged(object sender, System.EventArgs e)
        {
            this.rdoPortAuto.Checked = true;
            this.txtHost.Text = global::Localization.LocalizedStrings.Bo();
            this.txtHost.ReadOnly = true;
            this.rdoPort25.Enabled = false;
            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdoOffice365New control.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnOffice365NewCheckedChanged(object sender, System.EventArgs e)
        {
            this.rdoPortAuto.Checked = true;
            this.txtHost.Text = global::Localization.LocalizedStrings.BP();
            this.txtHost.ReadOnly = true;
            this.rdoPort25.Enabled = false;
            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rdoPort25 and rdoPortAuto controls.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnPortCheckedChanged(object sender, System.EventArgs e)
        {
            // Both port radio buttons share this handler, and CheckedChanged fires on uncheck as
            // well as check. One switch between them therefore runs it twice and raises two change
            // notifications.
            if ((sender == this.rdoPort25)) {
                // Choosing port 25 empties and disables the credential boxes. Any user name or
                // password typed earlier is lost and must be entered again after switching back.
                this.txtPassword.Text = global::Localization.LocalizedStrings.H();
                this.txtPassword.Enabled = false;
                this.txtUserName.Text = global::Localization.LocalizedStrings.H();
                this.txtUserName.Enabled = false;
            } else {
                // Switching away from port 25 only re-enables the credential boxes. It does not
                // restore their earlier text.
                this.txtPassword.Enabled = true;
                this.txtUserName.Enabled = true;
            }

            this.RaiseSettingsChanged();
        }

        /// <summary>
        /// Handles the Click event of the btnEmailTest control.
        /// </summary>
        /// <param name="sender"><i>Required.</i> The sender of the event.</param>
        /// <param name="e"><i>Required.</i> Event arguments related to the event.</param>
        private void OnEmailTestClick(object sender, System.EventArgs e)
        {
            // The green highlight lasts only while the test handlers run synchronously on the UI
            // thread. The original color is restored as soon as they return.
            System.Drawing.Color backColor = this.btnEmailTest.BackColor;
            this.btnEmailTest.BackColor = System.Drawing.Color.LightGreen;
            // With no subscribers the click only flashes the color and does nothing else.
            this.testEmailRequested?.Invoke(this, System.EventArgs.Empty);
            this.btnEmailTest.BackColor = backColor;
        }

        /// <summary>The event handler for when an email test is requested.</summary>
        public System.EventHandler testEmailRequested;

        /// <summary>Group box holding the message filters.</summary>
        private System.Windows.Forms.GroupBox filtersGroup;

        /// <summary>Reports filter check box.</summary>
        private System.Windows.Forms.CheckBox reportsCheckBox;

        /// <summary>Unfiltered radio button.</summary>
        private System.Windows.Forms.RadioButton unfilteredRadio;

        /// <summary>Warnings radio button.</summary>
        private System.Windows.Forms.RadioButton warningsRadio;

        /// <summary>Errors radio button.</summary>
        private System.Windows.Forms.RadioButton errorsRadio;

        /// <summary>Whether or not the reports filter is shown.</summary>
        private bool reportFiltersVisible;

        /// <summary>Stores the components.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>Main message settings panel.</summary>
        private System.Windows.Forms.Panel pnlMessages;

        /// <summary>Mail settings title label.</summary>
        private System.Windows.Forms.Label lblMailSettings;

        /// <summary>Whether or not to use email.</summary>
        private System.Windows.Forms.CheckBox chkUseMail;

        /// <summary>SMTP settings group.</summary>
        private System.Windows.Forms.GroupBox grpSMTPSettings;

        /// <summary>SMTP from text box.</summary>
        private System.Windows.Forms.TextBox txtFrom;

        /// <summary>SMTP from label.</summary>
        private System.Windows.Forms.Label lblMailFrom;

        /// <summary>SMTP host text box.</summary>
        private System.Windows.Forms.TextBox txtHost;

        /// <summary>SMTP port label.</summary>
        private System.Windows.Forms.Label lblPort;

        /// <summary>SMTP host label.</summary>
        private System.Windows.Forms.Label lblHost;

        /// <summary>Destination settings group.</summary>
        private System.Windows.Forms.GroupBox grpDestinationSettings;

        /// <summary>SMTP recipients text box.</summary>
        private System.Windows.Forms.TextBox txtDestination;

        /// <summary>SMTP recipients label.</summary>
        private System.Windows.Forms.Label lblMailTo;

        /// <summary>SMTP automatic port radio button.</summary>
        private System.Windows.Forms.RadioButton rdoPortAuto;

        /// <summary>SMTP port 25 radio button.</summary>
        private System.Windows.Forms.RadioButton rdoPort25;

        /// <summary>SMTP password label.</summary>
        private System.Windows.Forms.Label lblPassword;

        /// <summary>SMTP password text box.</summary>
        private System.Windows.Forms.TextBox txtPassword;

        /// <summary>SMTP user name label.</summary>
        private System.Windows.Forms.Label lblUserName;

        /// <summary>SMTP user name text box.</summary>
        private System.Windows.Forms.TextBox txtUserName;

        /// <summary>SMTP mail server option group box.</summary>
        private System.Windows.Forms.GroupBox mailServerOption;

        /// <summary>Mail server option Office365 new.</summary>
        private System.Windows.Forms.RadioButton rdoOffice365New;

        /// <summary>Mail server option Office365</summary>
        private System.Windows.Forms.RadioButton rdoOffice365;

        /// <summary>Mail server option Exchange.</summary>
        private System.Windows.Forms.RadioButton rdoMsExchange365;

        /// <summary>Mail server option standard SMTP.</summary>
        private System.Windows.Forms.RadioButton rdoSmtpStandard;

        /// <summary>SMTP test button.</summary>
        private System.Windows.Forms.Button btnEmailTest;
    }
}
