namespace BookingOptions {
    partial class BookingSettingsPanel {
        private System.ComponentModel.IContainer components = null;
        public System.EventHandler SettingsChanged;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.GroupBox settingsGroupBox;
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Label disabledLabel;
        private System.Windows.Forms.RadioButton manualRadioButton;
        private System.Windows.Forms.RadioButton codeRangeRadioButton;
        private System.Windows.Forms.RadioButton automaticRadioButton;
        private System.Windows.Forms.Label bookersIdentifierLabel;
        private System.Windows.Forms.Label graceAfterUnitLabel;
        private System.Windows.Forms.Label graceBeforeUnitLabel;
        private System.Windows.Forms.Label removeAfterUnitLabel;
        private System.Windows.Forms.NumericUpDown graceAfterNumeric;
        private System.Windows.Forms.Label graceAfterLabel;
        private System.Windows.Forms.NumericUpDown graceBeforeNumeric;
        private System.Windows.Forms.Label graceBeforeLabel;
        private System.Windows.Forms.NumericUpDown removeAfterNumeric;
        private System.Windows.Forms.Label removeAfterLabel;
        private System.Windows.Forms.ComboBox fallbackAccessLevelComboBox;
        private System.Windows.Forms.Label fallbackAccessLevelLabel;
        private System.Windows.Forms.ComboBox markerFieldComboBox;
        private System.Windows.Forms.Label markerFieldLabel;
        private System.Windows.Forms.ComboBox departmentComboBox;
        private System.Windows.Forms.Label departmentLabel;
        private System.Windows.Forms.Label fetchIntervalLabel;
        private System.Windows.Forms.NumericUpDown fetchIntervalNumeric;
        private System.Windows.Forms.Label fetchIntervalUnitLabel;
        private System.Windows.Forms.Panel codeRangePanel;
        private System.Windows.Forms.Label codeRangeSeparatorLabel;
        private System.Windows.Forms.NumericUpDown codeRangeEndNumeric;
        private System.Windows.Forms.NumericUpDown codeRangeBeginNumeric;
        private System.Windows.Forms.Label codeRangeLabel;
        private System.Windows.Forms.CheckBox useWiegandCheckBox;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows-Formular-Designer-generierter Code

        private void InitializeComponent() {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.codeRangePanel = new System.Windows.Forms.Panel();
            this.codeRangeSeparatorLabel = new System.Windows.Forms.Label();
            this.codeRangeEndNumeric = new System.Windows.Forms.NumericUpDown();
            this.codeRangeBeginNumeric = new System.Windows.Forms.NumericUpDown();
            this.codeRangeLabel = new System.Windows.Forms.Label();
            this.useWiegandCheckBox = new System.Windows.Forms.CheckBox();
            this.fetchIntervalUnitLabel = new System.Windows.Forms.Label();
            this.fetchIntervalNumeric = new System.Windows.Forms.NumericUpDown();
            this.fetchIntervalLabel = new System.Windows.Forms.Label();
            this.disabledLabel = new System.Windows.Forms.Label();
            this.manualRadioButton = new System.Windows.Forms.RadioButton();
            this.codeRangeRadioButton = new System.Windows.Forms.RadioButton();
            this.automaticRadioButton = new System.Windows.Forms.RadioButton();
            this.bookersIdentifierLabel = new System.Windows.Forms.Label();
            this.graceAfterUnitLabel = new System.Windows.Forms.Label();
            this.graceBeforeUnitLabel = new System.Windows.Forms.Label();
            this.removeAfterUnitLabel = new System.Windows.Forms.Label();
            this.graceAfterNumeric = new System.Windows.Forms.NumericUpDown();
            this.graceAfterLabel = new System.Windows.Forms.Label();
            this.graceBeforeNumeric = new System.Windows.Forms.NumericUpDown();
            this.graceBeforeLabel = new System.Windows.Forms.Label();
            this.removeAfterNumeric = new System.Windows.Forms.NumericUpDown();
            this.removeAfterLabel = new System.Windows.Forms.Label();
            this.fallbackAccessLevelComboBox = new System.Windows.Forms.ComboBox();
            this.fallbackAccessLevelLabel = new System.Windows.Forms.Label();
            this.markerFieldComboBox = new System.Windows.Forms.ComboBox();
            this.markerFieldLabel = new System.Windows.Forms.Label();
            this.departmentComboBox = new System.Windows.Forms.ComboBox();
            this.departmentLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.mainPanel.SuspendLayout();
            this.settingsGroupBox.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.codeRangePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.codeRangeEndNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeRangeBeginNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchIntervalNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.graceAfterNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.graceBeforeNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeAfterNumeric)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.mainPanel.Controls.Add(this.settingsGroupBox);
            this.mainPanel.Controls.Add(this.titleLabel);
            this.mainPanel.Font = new System.Drawing.Font(App.Messages.MessageTable.GetText10(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = App.Messages.MessageTable.GetText125();
            this.mainPanel.Size = new System.Drawing.Size(574, 385);
            this.mainPanel.TabIndex = 13;
            // 
            // settingsGroupBox
            // 
            this.settingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsGroupBox.Controls.Add(this.scrollPanel);
            this.settingsGroupBox.Location = new System.Drawing.Point(19, 49);
            this.settingsGroupBox.Name = App.Messages.MessageTable.GetText126();
            this.settingsGroupBox.Size = new System.Drawing.Size(535, 333);
            this.settingsGroupBox.TabIndex = 36;
            this.settingsGroupBox.TabStop = false;
            this.settingsGroupBox.Text = App.Messages.MessageTable.GetText127();
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Controls.Add(this.contentPanel);
            this.scrollPanel.Location = new System.Drawing.Point(6, 19);
            this.scrollPanel.Name = App.Messages.MessageTable.GetText64();
            this.scrollPanel.Size = new System.Drawing.Size(523, 308);
            this.scrollPanel.TabIndex = 67;
            // 
            // contentPanel
            // 
            this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.contentPanel.Controls.Add(this.codeRangePanel);
            this.contentPanel.Controls.Add(this.fetchIntervalUnitLabel);
            this.contentPanel.Controls.Add(this.fetchIntervalNumeric);
            this.contentPanel.Controls.Add(this.fetchIntervalLabel);
            this.contentPanel.Controls.Add(this.disabledLabel);
            this.contentPanel.Controls.Add(this.manualRadioButton);
            this.contentPanel.Controls.Add(this.codeRangeRadioButton);
            this.contentPanel.Controls.Add(this.automaticRadioButton);
            this.contentPanel.Controls.Add(this.bookersIdentifierLabel);
            this.contentPanel.Controls.Add(this.graceAfterUnitLabel);
            this.contentPanel.Controls.Add(this.graceBeforeUnitLabel);
            this.contentPanel.Controls.Add(this.removeAfterUnitLabel);
            this.contentPanel.Controls.Add(this.graceAfterNumeric);
            this.contentPanel.Controls.Add(this.graceAfterLabel);
            this.contentPanel.Controls.Add(this.graceBeforeNumeric);
            this.contentPanel.Controls.Add(this.graceBeforeLabel);
            this.contentPanel.Controls.Add(this.removeAfterNumeric);
            this.contentPanel.Controls.Add(this.removeAfterLabel);
            this.contentPanel.Controls.Add(this.fallbackAccessLevelComboBox);
            this.contentPanel.Controls.Add(this.fallbackAccessLevelLabel);
            this.contentPanel.Controls.Add(this.markerFieldComboBox);
            this.contentPanel.Controls.Add(this.markerFieldLabel);
            this.contentPanel.Controls.Add(this.departmentComboBox);
            this.contentPanel.Controls.Add(this.departmentLabel);
            this.contentPanel.Location = new System.Drawing.Point(3, 3);
            this.contentPanel.Name = App.Messages.MessageTable.GetText128();
            this.contentPanel.Size = new System.Drawing.Size(500, 387);
            this.contentPanel.TabIndex = 0;
            // 
            // codeRangePanel
            // 
            this.codeRangePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.codeRangePanel.Controls.Add(this.codeRangeSeparatorLabel);
            this.codeRangePanel.Controls.Add(this.codeRangeEndNumeric);
            this.codeRangePanel.Controls.Add(this.codeRangeBeginNumeric);
            this.codeRangePanel.Controls.Add(this.codeRangeLabel);
            this.codeRangePanel.Controls.Add(this.useWiegandCheckBox);
            this.codeRangePanel.Location = new System.Drawing.Point(3, 46);
            this.codeRangePanel.Name = App.Messages.MessageTable.GetText129();
            this.codeRangePanel.Size = new System.Drawing.Size(494, 69);
            this.codeRangePanel.TabIndex = 90;
            // 
            // codeRangeSeparatorLabel
            // 
            this.codeRangeSeparatorLabel.AutoSize = true;
            this.codeRangeSeparatorLabel.Font = new System.Drawing.Font(App.Messages.MessageTable.GetText10(), 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeRangeSeparatorLabel.Location = new System.Drawing.Point(322, 32);
            this.codeRangeSeparatorLabel.Name = App.Messages.MessageTable.GetText130();
            this.codeRangeSeparatorLabel.Size = new System.Drawing.Size(32, 29);
            this.codeRangeSeparatorLabel.TabIndex = 99;
            this.codeRangeSeparatorLabel.Text = App.Messages.MessageTable.GetText131();
            // 
            // codeRangeEndNumeric
            // 
            this.codeRangeEndNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.codeRangeEndNumeric.Location = new System.Drawing.Point(378, 35);
            this.codeRangeEndNumeric.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.codeRangeEndNumeric.Name = App.Messages.MessageTable.GetText132();
            this.codeRangeEndNumeric.Size = new System.Drawing.Size(116, 27);
            this.codeRangeEndNumeric.TabIndex = 98;
            this.codeRangeEndNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.codeRangeEndNumeric.Value = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.codeRangeEndNumeric.ValueChanged += new System.EventHandler(this.raiseSettingsChanged);
            // 
            // codeRangeBeginNumeric
            // 
            this.codeRangeBeginNumeric.Location = new System.Drawing.Point(199, 35);
            this.codeRangeBeginNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.codeRangeBeginNumeric.Name = App.Messages.MessageTable.GetText133();
            this.codeRangeBeginNumeric.Size = new System.Drawing.Size(115, 27);
            this.codeRangeBeginNumeric.TabIndex = 97;
            this.codeRangeBeginNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.codeRangeBeginNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.codeRangeBeginNumeric.ValueChanged += new System.EventHandler(this.raiseSettingsChanged);
            // 
            // codeRangeLabel
            // 
            this.codeRangeLabel.AutoSize = true;
            this.codeRangeLabel.Font = new System.Drawing.Font(App.Messages.MessageTable.GetText10(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeRangeLabel.Location = new System.Drawing.Point(6, 37);
            this.codeRangeLabel.Name = App.Messages.MessageTable.GetText134();
            this.codeRangeLabel.Size = new System.Drawing.Size(109, 19);
            this.codeRangeLabel.TabIndex = 96;
            this.codeRangeLabel.Text = App.Messages.MessageTable.GetText135();
            // 
            // useWiegandCheckBox
            // 
            this.useWiegandCheckBox.AutoSize = true;
            this.useWiegandCheckBox.Location = new System.Drawing.Point(199, 6);
            this.useWiegandCheckBox.Name = App.Messages.MessageTable.GetText136();
            this.useWiegandCheckBox.Size = new System.Drawing.Size(131, 23);
            this.useWiegandCheckBox.TabIndex = 95;
            this.useWiegandCheckBox.Text = App.Messages.MessageTable.GetText137();
            this.useWiegandCheckBox.UseVisualStyleBackColor = true;
            this.useWiegandCheckBox.CheckedChanged += new System.EventHandler(this.useWiegandCheckedChanged);
            // 
            // fetchIntervalUnitLabel
            // 
            this.fetchIntervalUnitLabel.AutoSize = true;
            this.fetchIntervalUnitLabel.Location = new System.Drawing.Point(300, 350);
            this.fetchIntervalUnitLabel.Name = App.Messages.MessageTable.GetText138();
            this.fetchIntervalUnitLabel.Size = new System.Drawing.Size(61, 19);
            this.fetchIntervalUnitLabel.TabIndex = 89;
            this.fetchIntervalUnitLabel.Text = App.Messages.MessageTable.GetText36();
            // 
            // fetchIntervalNumeric
            // 
            this.fetchIntervalNumeric.Location = new System.Drawing.Point(201, 348);
            this.fetchIntervalNumeric.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.fetchIntervalNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.fetchIntervalNumeric.Name = App.Messages.MessageTable.GetText139();
            this.fetchIntervalNumeric.Size = new System.Drawing.Size(82, 27);
            this.fetchIntervalNumeric.TabIndex = 88;
            this.fetchIntervalNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.fetchIntervalNumeric.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // fetchIntervalLabel
            // 
            this.fetchIntervalLabel.AutoSize = true;
            this.fetchIntervalLabel.Location = new System.Drawing.Point(9, 348);
            this.fetchIntervalLabel.Name = App.Messages.MessageTable.GetText140();
            this.fetchIntervalLabel.Size = new System.Drawing.Size(101, 19);
            this.fetchIntervalLabel.TabIndex = 87;
            this.fetchIntervalLabel.Text = App.Messages.MessageTable.GetText141();
            // 
            // disabledLabel
            // 
            this.disabledLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.disabledLabel.BackColor = System.Drawing.Color.Crimson;
            this.disabledLabel.ForeColor = System.Drawing.Color.White;
            this.disabledLabel.Location = new System.Drawing.Point(381, 232);
            this.disabledLabel.Name = App.Messages.MessageTable.GetText142();
            this.disabledLabel.Size = new System.Drawing.Size(116, 28);
            this.disabledLabel.TabIndex = 86;
            this.disabledLabel.Text = App.Messages.MessageTable.GetText143();
            this.disabledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // manualRadioButton
            // 
            this.manualRadioButton.AutoSize = true;
            this.manualRadioButton.Location = new System.Drawing.Point(201, 19);
            this.manualRadioButton.Name = App.Messages.MessageTable.GetText144();
            this.manualRadioButton.Size = new System.Drawing.Size(76, 23);
            this.manualRadioButton.TabIndex = 85;
            this.manualRadioButton.Text = App.Messages.MessageTable.GetText145();
            this.manualRadioButton.UseVisualStyleBackColor = true;
            this.manualRadioButton.CheckedChanged += new System.EventHandler(this.identifierModeCheckedChanged);
            // 
            // codeRangeRadioButton
            // 
            this.codeRangeRadioButton.AutoSize = true;
            this.codeRangeRadioButton.Location = new System.Drawing.Point(434, 19);
            this.codeRangeRadioButton.Name = App.Messages.MessageTable.GetText146();
            this.codeRangeRadioButton.Size = new System.Drawing.Size(47, 23);
            this.codeRangeRadioButton.TabIndex = 84;
            this.codeRangeRadioButton.Text = App.Messages.MessageTable.GetText147();
            this.codeRangeRadioButton.UseVisualStyleBackColor = true;
            this.codeRangeRadioButton.CheckedChanged += new System.EventHandler(this.identifierModeCheckedChanged);
            // 
            // automaticRadioButton
            // 
            this.automaticRadioButton.AutoSize = true;
            this.automaticRadioButton.Checked = true;
            this.automaticRadioButton.Location = new System.Drawing.Point(322, 19);
            this.automaticRadioButton.Name = App.Messages.MessageTable.GetText148();
            this.automaticRadioButton.Size = new System.Drawing.Size(49, 23);
            this.automaticRadioButton.TabIndex = 83;
            this.automaticRadioButton.TabStop = true;
            this.automaticRadioButton.Text = App.Messages.MessageTable.GetText149();
            this.automaticRadioButton.UseVisualStyleBackColor = true;
            this.automaticRadioButton.CheckedChanged += new System.EventHandler(this.identifierModeCheckedChanged);
            // 
            // bookersIdentifierLabel
            // 
            this.bookersIdentifierLabel.AutoSize = true;
            this.bookersIdentifierLabel.Location = new System.Drawing.Point(8, 19);
            this.bookersIdentifierLabel.Name = App.Messages.MessageTable.GetText150();
            this.bookersIdentifierLabel.Size = new System.Drawing.Size(126, 19);
            this.bookersIdentifierLabel.TabIndex = 82;
            this.bookersIdentifierLabel.Text = App.Messages.MessageTable.GetText151();
            // 
            // graceAfterUnitLabel
            // 
            this.graceAfterUnitLabel.AutoSize = true;
            this.graceAfterUnitLabel.Location = new System.Drawing.Point(300, 311);
            this.graceAfterUnitLabel.Name = App.Messages.MessageTable.GetText152();
            this.graceAfterUnitLabel.Size = new System.Drawing.Size(61, 19);
            this.graceAfterUnitLabel.TabIndex = 81;
            this.graceAfterUnitLabel.Text = App.Messages.MessageTable.GetText36();
            // 
            // graceBeforeUnitLabel
            // 
            this.graceBeforeUnitLabel.AutoSize = true;
            this.graceBeforeUnitLabel.Location = new System.Drawing.Point(300, 273);
            this.graceBeforeUnitLabel.Name = App.Messages.MessageTable.GetText153();
            this.graceBeforeUnitLabel.Size = new System.Drawing.Size(61, 19);
            this.graceBeforeUnitLabel.TabIndex = 80;
            this.graceBeforeUnitLabel.Text = App.Messages.MessageTable.GetText36();
            // 
            // removeAfterUnitLabel
            // 
            this.removeAfterUnitLabel.AutoSize = true;
            this.removeAfterUnitLabel.Location = new System.Drawing.Point(300, 235);
            this.removeAfterUnitLabel.Name = App.Messages.MessageTable.GetText154();
            this.removeAfterUnitLabel.Size = new System.Drawing.Size(39, 19);
            this.removeAfterUnitLabel.TabIndex = 79;
            this.removeAfterUnitLabel.Text = App.Messages.MessageTable.GetText155();
            // 
            // graceAfterNumeric
            // 
            this.graceAfterNumeric.Location = new System.Drawing.Point(201, 309);
            this.graceAfterNumeric.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.graceAfterNumeric.Name = App.Messages.MessageTable.GetText156();
            this.graceAfterNumeric.Size = new System.Drawing.Size(84, 27);
            this.graceAfterNumeric.TabIndex = 78;
            this.graceAfterNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // graceAfterLabel
            // 
            this.graceAfterLabel.AutoSize = true;
            this.graceAfterLabel.Location = new System.Drawing.Point(9, 311);
            this.graceAfterLabel.Name = App.Messages.MessageTable.GetText157();
            this.graceAfterLabel.Size = new System.Drawing.Size(119, 19);
            this.graceAfterLabel.TabIndex = 77;
            this.graceAfterLabel.Text = App.Messages.MessageTable.GetText158();
            // 
            // graceBeforeNumeric
            // 
            this.graceBeforeNumeric.Location = new System.Drawing.Point(201, 271);
            this.graceBeforeNumeric.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.graceBeforeNumeric.Name = App.Messages.MessageTable.GetText159();
            this.graceBeforeNumeric.Size = new System.Drawing.Size(84, 27);
            this.graceBeforeNumeric.TabIndex = 76;
            this.graceBeforeNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // graceBeforeLabel
            // 
            this.graceBeforeLabel.AutoSize = true;
            this.graceBeforeLabel.Location = new System.Drawing.Point(9, 273);
            this.graceBeforeLabel.Name = App.Messages.MessageTable.GetText160();
            this.graceBeforeLabel.Size = new System.Drawing.Size(130, 19);
            this.graceBeforeLabel.TabIndex = 75;
            this.graceBeforeLabel.Text = App.Messages.MessageTable.GetText161();
            // 
            // removeAfterNumeric
            // 
            this.removeAfterNumeric.Location = new System.Drawing.Point(201, 233);
            this.removeAfterNumeric.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.removeAfterNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.removeAfterNumeric.Name = App.Messages.MessageTable.GetText162();
            this.removeAfterNumeric.Size = new System.Drawing.Size(84, 27);
            this.removeAfterNumeric.TabIndex = 74;
            this.removeAfterNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.removeAfterNumeric.ValueChanged += new System.EventHandler(this.removeAfterDaysValueChanged);
            // 
            // removeAfterLabel
            // 
            this.removeAfterLabel.AutoSize = true;
            this.removeAfterLabel.Location = new System.Drawing.Point(9, 235);
            this.removeAfterLabel.Name = App.Messages.MessageTable.GetText163();
            this.removeAfterLabel.Size = new System.Drawing.Size(132, 19);
            this.removeAfterLabel.TabIndex = 73;
            this.removeAfterLabel.Text = App.Messages.MessageTable.GetText164();
            // 
            // fallbackAccessLevelComboBox
            // 
            this.fallbackAccessLevelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fallbackAccessLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fallbackAccessLevelComboBox.FormattingEnabled = true;
            this.fallbackAccessLevelComboBox.Items.AddRange(new object[] {
            App.Messages.MessageTable.GetText24(),
            App.Messages.MessageTable.GetText25(),
            App.Messages.MessageTable.GetText26(),
            App.Messages.MessageTable.GetText27()});
            this.fallbackAccessLevelComboBox.Location = new System.Drawing.Point(202, 195);
            this.fallbackAccessLevelComboBox.Name = App.Messages.MessageTable.GetText165();
            this.fallbackAccessLevelComboBox.Size = new System.Drawing.Size(295, 27);
            this.fallbackAccessLevelComboBox.TabIndex = 72;
            // 
            // fallbackAccessLevelLabel
            // 
            this.fallbackAccessLevelLabel.AutoSize = true;
            this.fallbackAccessLevelLabel.Location = new System.Drawing.Point(9, 198);
            this.fallbackAccessLevelLabel.Name = App.Messages.MessageTable.GetText166();
            this.fallbackAccessLevelLabel.Size = new System.Drawing.Size(149, 19);
            this.fallbackAccessLevelLabel.TabIndex = 71;
            this.fallbackAccessLevelLabel.Text = App.Messages.MessageTable.GetText167();
            // 
            // markerFieldComboBox
            // 
            this.markerFieldComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.markerFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markerFieldComboBox.FormattingEnabled = true;
            this.markerFieldComboBox.Location = new System.Drawing.Point(202, 157);
            this.markerFieldComboBox.Name = App.Messages.MessageTable.GetText168();
            this.markerFieldComboBox.Size = new System.Drawing.Size(295, 27);
            this.markerFieldComboBox.TabIndex = 70;
            // 
            // markerFieldLabel
            // 
            this.markerFieldLabel.AutoSize = true;
            this.markerFieldLabel.Location = new System.Drawing.Point(9, 160);
            this.markerFieldLabel.Name = App.Messages.MessageTable.GetText169();
            this.markerFieldLabel.Size = new System.Drawing.Size(144, 19);
            this.markerFieldLabel.TabIndex = 69;
            this.markerFieldLabel.Text = App.Messages.MessageTable.GetText170();
            // 
            // departmentComboBox
            // 
            this.departmentComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.departmentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.departmentComboBox.FormattingEnabled = true;
            this.departmentComboBox.Location = new System.Drawing.Point(202, 119);
            this.departmentComboBox.Name = App.Messages.MessageTable.GetText171();
            this.departmentComboBox.Size = new System.Drawing.Size(295, 27);
            this.departmentComboBox.TabIndex = 68;
            // 
            // departmentLabel
            // 
            this.departmentLabel.AutoSize = true;
            this.departmentLabel.Location = new System.Drawing.Point(8, 122);
            this.departmentLabel.Name = App.Messages.MessageTable.GetText172();
            this.departmentLabel.Size = new System.Drawing.Size(143, 19);
            this.departmentLabel.TabIndex = 67;
            this.departmentLabel.Text = App.Messages.MessageTable.GetText173();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font(App.Messages.MessageTable.GetText10(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(12, 4);
            this.titleLabel.Name = App.Messages.MessageTable.GetText14();
            this.titleLabel.Size = new System.Drawing.Size(244, 42);
            this.titleLabel.TabIndex = 32;
            this.titleLabel.Text = App.Messages.MessageTable.GetText174();
            // 
            // BookingSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = App.Messages.MessageTable.GetText175();
            this.Size = new System.Drawing.Size(574, 388);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.settingsGroupBox.ResumeLayout(false);
            this.scrollPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.codeRangePanel.ResumeLayout(false);
            this.codeRangePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.codeRangeEndNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeRangeBeginNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fetchIntervalNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.graceAfterNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.graceBeforeNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeAfterNumeric)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
