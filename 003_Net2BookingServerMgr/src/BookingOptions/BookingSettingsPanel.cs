/*
 * Exposes the booking settings as Get/Set pairs over the designer's controls, so callers load
 * values in and read them back without touching the controls. The constructor builds the controls,
 * replaces their texts and tooltips with Lang strings, then brings the code-range panel's
 * enablement and numeric limits in line with the initial selections. Changes of identifier mode,
 * the Wiegand box and the code-range values all go through raiseSettingsChanged to the public
 * SettingsChanged delegate. The three combo boxes are filled by the list setters and then selected
 * by id or name.
 */
using A;
using App.Booking;
using Net2BookingServerMgr.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BookingOptions {
    public partial class BookingSettingsPanel : UserControl {
        /// <summary>
        /// InitializeComponent must run first because the later calls use its fields. The two
        /// update calls each raise SettingsChanged, which does nothing while no handler is
        /// attached.
        /// </summary>
        public BookingSettingsPanel(ToolTip toolTip) {
            InitializeComponent();
            initComponentsManual(toolTip);
            updateTimeSpanBoxStates();
            updateInputStates();
        }

        #region Getter Setter

        public void SetDepartments(List<AccessLevel> items) {
            departmentComboBox.Items.Clear();
            foreach (AccessLevel item in items) {
                departmentComboBox.Items.Add(item);
            }
            // With an empty list, setting SelectedIndex to 0 throws ArgumentOutOfRangeException,
            // so the list must have at least one item. The same holds for the other two list
            // setters.
            departmentComboBox.SelectedIndex = 0;
        }

        public void SetMarkerFields(List<MarkerFieldItem> items) {
            markerFieldComboBox.Items.Clear();
            foreach (MarkerFieldItem item in items) {
                markerFieldComboBox.Items.Add(item);
            }
            markerFieldComboBox.SelectedIndex = 0;
        }
        public void SetFallbackAccessLevels(List<AccessLevel> items) {
            fallbackAccessLevelComboBox.Items.Clear();
            foreach(AccessLevel item in items) {
                fallbackAccessLevelComboBox.Items.Add(item);
            }
            fallbackAccessLevelComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The three radio buttons share contentPanel, so only one is checked: automatic maps to
        /// Override, code range to Table, anything else (manual) to None.
        /// </summary>
        public BookingSettings.TemplateKind2 GetSyncMode() {
            if (automaticRadioButton.Checked)
                return BookingSettings.TemplateKind2.Override;
            if (codeRangeRadioButton.Checked)
                return BookingSettings.TemplateKind2.Table;
            return BookingSettings.TemplateKind2.None;
        }
        /// <summary>
        /// Checking a button fires identifierModeCheckedChanged, which enables or disables the
        /// code-range panel and raises SettingsChanged.
        /// </summary>
        public void SetSyncMode(BookingSettings.TemplateKind2 mode) {
            switch (mode) {
                case BookingSettings.TemplateKind2.Override:
                    automaticRadioButton.Checked = true;
                    break;
                case BookingSettings.TemplateKind2.Table:
                    codeRangeRadioButton.Checked = true;
                    break;
                case BookingSettings.TemplateKind2.None:
                default:
                    manualRadioButton.Checked = true;
                    break;
            }
        }
        public bool GetUseWiegand() {
            return useWiegandCheckBox.Checked;
        }
        /// <summary>
        /// The explicit updateInputStates call also applies the limits when the checked state is
        /// unchanged and CheckedChanged does not fire.
        /// </summary>
        public void SetUseWiegand(bool useWiegand) {
            useWiegandCheckBox.Checked = useWiegand;
            updateInputStates();
        }
        public int GetCodeRangeBegin() {
            return (int)codeRangeBeginNumeric.Value;
        }
        /// <summary>
        /// Value outside Minimum..Maximum throws; with Wiegand on the maximum is 16777215, so
        /// restore the Wiegand flag before the range values.
        /// </summary>
        public void SetCodeRangeBegin(int value) {
            codeRangeBeginNumeric.Value = value;
        }
        public int GetCodeRangeEnd() {
            return (int)codeRangeEndNumeric.Value;
        }
        public void SetCodeRangeEnd(int value) {
            codeRangeEndNumeric.Value = value;
        }
        public int GetDepartmentId() {
            object value = departmentComboBox.SelectedItem;
            // Returns 0 when nothing is selected.
            return value == null ? 0 : (value as AccessLevel).GetId();
        }
        /// <summary>
        /// The first item with a matching id is selected; if none matches, index 0 is selected,
        /// which throws when the list is empty.
        /// </summary>
        public void SelectDepartmentById(int Id) {
            for (int i = 0; i < departmentComboBox.Items.Count; i++) {
                if (((AccessLevel)departmentComboBox.Items[i]).GetId() == Id) {
                    departmentComboBox.SelectedIndex = i;
                    return;
                }
            }
            departmentComboBox.SelectedIndex = 0;
        }
        public string GetMarkerField() {
            object value = markerFieldComboBox.SelectedItem;
            // When nothing is selected, a fixed message-table text is returned instead of an
            // item's GetName().
            return value == null ? App.Messages.MessageTable.GetText124() : (value as MarkerFieldItem).GetName();
        }
        /// <summary>
        /// There is no break, so the last item with a matching name wins; if none matches, the
        /// selection stays as it was, unlike the id-based selectors.
        /// </summary>
        public void SelectMarkerField(string Id) {
            foreach (MarkerFieldItem item in markerFieldComboBox.Items) {
                if (item.GetName().Equals(Id))
                    markerFieldComboBox.SelectedItem = item;
            }
        }
        public int GetFallbackAccessLevelId() {
            object value = fallbackAccessLevelComboBox.SelectedItem;
            return value == null ? 0 : (value as AccessLevel).GetId();
        }
        public void SelectFallbackAccessLevel(int Id) {
            for (int i = 0; i < fallbackAccessLevelComboBox.Items.Count; i++) {
                if (((AccessLevel)fallbackAccessLevelComboBox.Items[i]).GetId() == Id) {
                    fallbackAccessLevelComboBox.SelectedIndex = i;
                    return;
                }
            }
            fallbackAccessLevelComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The control's minimum is -1 and its maximum 365, so this can return -1, the value that
        /// shows the disabled label.
        /// </summary>
        public int GetRemoveAfterDays() {
            return (int)removeAfterNumeric.Value;
        }
        public void SetRemoveAfterDays(int value) {
            removeAfterNumeric.Value = value;
        }
        /// <summary>
        /// Both grace values range from 0 to 240, per the designer's limits.
        /// </summary>
        public int GetGraceBeforeMinutes() {
            return (int)graceBeforeNumeric.Value;
        }
        public void SetGraceBeforeMinutes(int value) {
            graceBeforeNumeric.Value = value;
        }
        public int GetGraceAfterMinutes() {
            return (int)graceAfterNumeric.Value;
        }
        public void SetGraceAfterMinutes(int value) {
            graceAfterNumeric.Value = value;
        }

        /// <summary>
        /// The fetch interval ranges from 1 to 1440, so values outside that range throw in the
        /// setter.
        /// </summary>
        public int GetFetchInterval() {
            return (int)fetchIntervalNumeric.Value;
        }
        public void SetFetchInterval(int value) {
            fetchIntervalNumeric.Value = value;
        }
        #endregion

        /// <summary>
        /// These texts overwrite those set by InitializeComponent, so it must run after it.
        /// </summary>
        private void initComponentsManual(ToolTip toolTip) {
            this.titleLabel.Text = Lang.genericSettings;
            this.settingsGroupBox.Text = Lang.genericSettings;
            this.bookersIdentifierLabel.Text = Lang.bookersIdentifier;
            this.useWiegandCheckBox.Text = Lang.useWiegand26;
            this.codeRangeLabel.Text = Lang.qrRange;
            this.departmentLabel.Text = Lang.bookersDepartment;
            this.markerFieldLabel.Text = Lang.bookersMarkerField;
            this.fallbackAccessLevelLabel.Text = Lang.fallbackAccessLevel;
            this.removeAfterLabel.Text = Lang.removeUserAfter;
            this.graceBeforeLabel.Text = Lang.graceTimeBefore;
            this.graceAfterLabel.Text = Lang.graceTimeAfter;
            this.fetchIntervalLabel.Text = Lang.fetchInterval;
            this.manualRadioButton.Text = Lang.manual;
            this.disabledLabel.Text = Lang.disabled;
            this.graceBeforeUnitLabel.Text = Lang.minutes;
            this.graceAfterUnitLabel.Text = Lang.minutes;
            this.fetchIntervalUnitLabel.Text = Lang.minutes;
            this.removeAfterUnitLabel.Text = Lang.days;

            toolTip.SetToolTip(departmentComboBox, Lang.ttBookersDepartment);
            toolTip.SetToolTip(useWiegandCheckBox, Lang.ttUseWiegand);
            toolTip.SetToolTip(codeRangeBeginNumeric, string.Format(Lang.ttCodeRangeBegin, 250));
            toolTip.SetToolTip(codeRangeEndNumeric, string.Format(Lang.ttCodeRangeEnd, 250));
            toolTip.SetToolTip(markerFieldComboBox, Lang.ttBookersMarkerField);
            toolTip.SetToolTip(fallbackAccessLevelComboBox, Lang.ttFallbackAccessLevel);
            toolTip.SetToolTip(removeAfterNumeric, Lang.ttRemoveAfterDays);
            toolTip.SetToolTip(graceBeforeNumeric, Lang.ttGraceMinutesBefore);
            toolTip.SetToolTip(graceAfterNumeric, Lang.ttGraceMinutesAfter);
            toolTip.SetToolTip(fetchIntervalNumeric, Lang.ttMinimumFetchInterval);
        }
        /// <summary>
        /// Only -1 is below zero here: it shows the red disabled label and colors the number
        /// crimson; 0 and above restore the window text color.
        /// </summary>
        private void removeAfterDaysValueChanged(object sender, EventArgs e) {
            disabledLabel.Visible = removeAfterNumeric.Value < 0;
            removeAfterNumeric.ForeColor = removeAfterNumeric.Value < 0 ? Color.Crimson : SystemColors.WindowText;
        }

        /// <summary>
        /// 16777215 is the largest value 24 bits can hold. Lowering Maximum below the current Value
        /// makes NumericUpDown clamp Value, so the default end of 99999999 becomes 16777215 and its
        /// ValueChanged raises SettingsChanged as well.
        /// </summary>
        private void updateInputStates() {

            if (useWiegandCheckBox.Checked) {
                codeRangeBeginNumeric.Maximum = 16777215;
                codeRangeEndNumeric.Maximum = 16777215;
            } else {
                codeRangeBeginNumeric.Maximum = 99999999;
                codeRangeEndNumeric.Maximum = 99999999;
            }
            raiseSettingsChanged(this, EventArgs.Empty);
        }
        private void updateTimeSpanBoxStates() {
            // Disabling the panel also disables the Wiegand box and both range numerics inside it.
            codeRangePanel.Enabled = codeRangeRadioButton.Checked;
            raiseSettingsChanged(this, EventArgs.Empty);
        }
        private void useWiegandCheckedChanged(object sender, EventArgs e) {
            updateInputStates();
        }
        /// <summary>
        /// A mode switch fires CheckedChanged on both the button being unchecked and the one being
        /// checked, so SettingsChanged is raised twice per switch.
        /// </summary>
        private void identifierModeCheckedChanged(object sender, EventArgs e) {
            updateTimeSpanBoxStates();
        }
        /// <summary>
        /// The designer also wires the code-range numerics' ValueChanged here, and their sender is
        /// passed on unchanged to the handlers.
        /// </summary>
        private void raiseSettingsChanged(object sender, EventArgs e) {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
