/*
 * Lets the user pick which booking system the server uses and, for one choice only, a duration in
 * minutes. The combo box holds id/name items built in ApplyLanguage; SelectedSystem casts the
 * selected id to OutputLevel2, and SetSelectedSystem looks an id up, falling back to the first
 * item. Every selection change refreshes the description text and the duration controls'
 * visibility, then raises SettingsChanged for the host.
 */
namespace BookingForms
{
  public class BookingSystemPanel : global::System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Forwards the combo box's sender and args, so it also fires when SetSelectedSystem changes
    /// the index from code.
    /// </summary>
    public global::System.EventHandler SettingsChanged;
    private global::System.ComponentModel.IContainer components;
    private global::System.Windows.Forms.Panel mainPanel;
    private global::System.Windows.Forms.Label titleLabel;
    private global::System.Windows.Forms.GroupBox systemGroup;
    private global::System.Windows.Forms.TextBox descriptionTextBox;
    private global::System.Windows.Forms.ComboBox systemComboBox;
    private global::System.Windows.Forms.Label systemLabel;
    private global::System.Windows.Forms.Label durationLabel;
    private global::System.Windows.Forms.Label minutesLabel;
    private global::System.Windows.Forms.NumericUpDown durationUpDown;

    public BookingSystemPanel(global::System.Windows.Forms.ToolTip toolTip)
    {
      this.InitializeComponent();
      this.ApplyLanguage(toolTip);
      // SelectedSystem returns None here, as nothing is selected yet.
      this.UpdateDurationVisibility();
    }

    public global::App.Booking.BookingSettings.OutputLevel2 SelectedSystem()
    {
      object selectedItem = this.systemComboBox.SelectedItem;
      if (selectedItem != null)
      {
        // The item id is cast straight to OutputLevel2, so the ids used in ApplyLanguage must
        // equal the enum's numeric values.
        return (global::App.Booking.BookingSettings.OutputLevel2)((global::A.AccessLevel)selectedItem).GetId();
      }
      return global::App.Booking.BookingSettings.OutputLevel2.None;
    }

    public void SetSelectedSystem(global::App.Booking.BookingSettings.OutputLevel2 system)
    {
      for (int i = 0; i < this.systemComboBox.Items.Count; i++)
      {
        // Matches by id rather than position because the items are not in id order: id 3 sits at
        // index 4, after id 4.
        if (((global::A.AccessLevel)this.systemComboBox.Items[i]).GetId() == (int)system)
        {
          this.systemComboBox.SelectedIndex = i;
          // Called explicitly since SelectedIndexChanged does not fire when index i was already
          // selected, yet the description still has to be set.
          this.UpdateDescription();
          return;
        }
      }
      // An id with no item falls back to index 0, the item with id 0.
      this.systemComboBox.SelectedIndex = 0;
      this.UpdateDescription();
    }

    public int GetDuration()
    {
      return (int)this.durationUpDown.Value;
    }

    public void SetDuration(int minutes)
    {
      // NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum and Maximum,
      // which InitializeComponent sets to 5 and 1440.
      this.durationUpDown.Value = minutes;
    }

    private void ApplyLanguage(global::System.Windows.Forms.ToolTip toolTip)
    {
      toolTip.SetToolTip(this.systemComboBox, global::Net2BookingServerMgr.Resources.Lang.ttSelectBookingSystem);
      toolTip.SetToolTip(this.durationUpDown, global::Net2BookingServerMgr.Resources.Lang.ttBookingDuration);
      this.titleLabel.Text = global::Net2BookingServerMgr.Resources.Lang.selectBookingSystem;
      this.systemGroup.Text = global::Net2BookingServerMgr.Resources.Lang.selectBookingSystem;
      this.systemLabel.Text = global::Net2BookingServerMgr.Resources.Lang.bookingSystem;
      this.durationLabel.Text = global::Net2BookingServerMgr.Resources.Lang.bookingDuration;
      this.minutesLabel.Text = global::Net2BookingServerMgr.Resources.Lang.minutes;
      // Clearing removes the four placeholder strings InitializeComponent added, leaving only the
      // five id/name items that the casts elsewhere expect.
      this.systemComboBox.Items.Clear();
      this.systemComboBox.Items.Add(new global::A.AccessLevel(0, global::Net2BookingServerMgr.Resources.Lang.pleaseSelectSystem));
      this.systemComboBox.Items.Add(new global::A.AccessLevel(1, global::Net2BookingServerMgr.Resources.Lang.icalFeedSkedda));
      this.systemComboBox.Items.Add(new global::A.AccessLevel(2, global::Net2BookingServerMgr.Resources.Lang.icalFeedBooked));
      this.systemComboBox.Items.Add(new global::A.AccessLevel(4, global::Net2BookingServerMgr.Resources.Lang.icalFeedCatermonkey));
      this.systemComboBox.Items.Add(new global::A.AccessLevel(3, global::Net2BookingServerMgr.Resources.Lang.entraOutlook));
    }

    private void UpdateDescription()
    {
      int system = ((global::A.AccessLevel)this.systemComboBox.SelectedItem).GetId();
      switch (system)
      {
        default:
          // Any id without a case, including 0, shows the no-system text.
          this.descriptionTextBox.Text = global::Net2BookingServerMgr.Resources.Lang.noSystem;
          break;
        case 1:
          this.descriptionTextBox.Text = global::Net2BookingServerMgr.Resources.Lang.icalSystemSkedda;
          break;
        case 2:
          this.descriptionTextBox.Text = global::Net2BookingServerMgr.Resources.Lang.icalSystemBooked;
          break;
        case 3:
          this.descriptionTextBox.Text = global::Net2BookingServerMgr.Resources.Lang.entraSystemOutlook;
          break;
        case 4:
          this.descriptionTextBox.Text = global::Net2BookingServerMgr.Resources.Lang.icalSystemCatermonkey;
          break;
      }
      this.UpdateDurationVisibility();
    }

    private void UpdateDurationVisibility()
    {
      // Only Diagnostic shows the duration row; any other choice, None included, hides the label,
      // the box and the unit label together.
      bool visible = this.SelectedSystem() == global::App.Booking.BookingSettings.OutputLevel2.Diagnostic;
      this.durationLabel.Visible = visible;
      this.durationUpDown.Visible = visible;
      this.minutesLabel.Visible = visible;
    }

    private void SystemComboBoxSelectedIndexChanged(object sender, global::System.EventArgs e)
    {
      this.UpdateDescription();
      SettingsChanged?.Invoke(sender, e);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// BeginInit and EndInit around durationUpDown let its Minimum, Maximum and Value of 5, 1440
    /// and 60 be set without a range check between the steps.
    /// </summary>
    private void InitializeComponent()
    {
      this.mainPanel = new global::System.Windows.Forms.Panel();
      this.systemGroup = new global::System.Windows.Forms.GroupBox();
      this.descriptionTextBox = new global::System.Windows.Forms.TextBox();
      this.systemComboBox = new global::System.Windows.Forms.ComboBox();
      this.systemLabel = new global::System.Windows.Forms.Label();
      this.titleLabel = new global::System.Windows.Forms.Label();
      this.durationLabel = new global::System.Windows.Forms.Label();
      this.durationUpDown = new global::System.Windows.Forms.NumericUpDown();
      this.minutesLabel = new global::System.Windows.Forms.Label();
      this.mainPanel.SuspendLayout();
      this.systemGroup.SuspendLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this.durationUpDown)).BeginInit();
      this.SuspendLayout();
      this.mainPanel.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
      this.mainPanel.Controls.Add(this.systemGroup);
      this.mainPanel.Controls.Add(this.titleLabel);
      this.mainPanel.Font = new global::System.Drawing.Font(global::App.Messages.MessageTable.GetText10(), 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mainPanel.Location = new global::System.Drawing.Point(0, 0);
      this.mainPanel.Name = global::App.Messages.MessageTable.GetText20();
      this.mainPanel.Size = new global::System.Drawing.Size(574, 388);
      this.mainPanel.TabIndex = 13;
      this.systemGroup.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.systemGroup.Controls.Add(this.minutesLabel);
      this.systemGroup.Controls.Add(this.durationUpDown);
      this.systemGroup.Controls.Add(this.durationLabel);
      this.systemGroup.Controls.Add(this.descriptionTextBox);
      this.systemGroup.Controls.Add(this.systemComboBox);
      this.systemGroup.Controls.Add(this.systemLabel);
      this.systemGroup.Location = new global::System.Drawing.Point(19, 49);
      this.systemGroup.Name = global::App.Messages.MessageTable.GetText21();
      this.systemGroup.Size = new global::System.Drawing.Size(535, 321);
      this.systemGroup.TabIndex = 36;
      this.systemGroup.TabStop = false;
      this.systemGroup.Text = global::App.Messages.MessageTable.GetText22();
      this.descriptionTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.descriptionTextBox.BackColor = global::System.Drawing.SystemColors.Control;
      this.descriptionTextBox.Location = new global::System.Drawing.Point(21, 111);
      this.descriptionTextBox.Multiline = true;
      this.descriptionTextBox.Name = global::App.Messages.MessageTable.GetText23();
      this.descriptionTextBox.ReadOnly = true;
      this.descriptionTextBox.Size = new global::System.Drawing.Size(495, 192);
      this.descriptionTextBox.TabIndex = 49;
      this.systemComboBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.systemComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.systemComboBox.FormattingEnabled = true;
      this.systemComboBox.Items.AddRange(new object[] {
        global::App.Messages.MessageTable.GetText24(),
        global::App.Messages.MessageTable.GetText25(),
        global::App.Messages.MessageTable.GetText26(),
        global::App.Messages.MessageTable.GetText27()});
      this.systemComboBox.Location = new global::System.Drawing.Point(187, 37);
      this.systemComboBox.Name = global::App.Messages.MessageTable.GetText28();
      this.systemComboBox.Size = new global::System.Drawing.Size(329, 27);
      this.systemComboBox.TabIndex = 48;
      this.systemComboBox.SelectedIndexChanged += new global::System.EventHandler(this.SystemComboBoxSelectedIndexChanged);
      this.systemLabel.AutoSize = true;
      this.systemLabel.Location = new global::System.Drawing.Point(17, 43);
      this.systemLabel.Name = global::App.Messages.MessageTable.GetText29();
      this.systemLabel.Size = new global::System.Drawing.Size(115, 19);
      this.systemLabel.TabIndex = 47;
      this.systemLabel.Text = global::App.Messages.MessageTable.GetText30();
      this.titleLabel.AutoSize = true;
      this.titleLabel.Font = new global::System.Drawing.Font(global::App.Messages.MessageTable.GetText10(), 26.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.titleLabel.Location = new global::System.Drawing.Point(12, 4);
      this.titleLabel.Name = global::App.Messages.MessageTable.GetText14();
      this.titleLabel.Size = new global::System.Drawing.Size(374, 42);
      this.titleLabel.TabIndex = 32;
      this.titleLabel.Text = global::App.Messages.MessageTable.GetText31();
      this.durationLabel.AutoSize = true;
      this.durationLabel.Location = new global::System.Drawing.Point(17, 76);
      this.durationLabel.Name = global::App.Messages.MessageTable.GetText32();
      this.durationLabel.Size = new global::System.Drawing.Size(123, 19);
      this.durationLabel.TabIndex = 50;
      this.durationLabel.Text = global::App.Messages.MessageTable.GetText33();
      this.durationUpDown.Increment = new decimal(new int[] { 5, 0, 0, 0 });
      this.durationUpDown.Location = new global::System.Drawing.Point(187, 74);
      this.durationUpDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
      this.durationUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
      this.durationUpDown.Name = global::App.Messages.MessageTable.GetText34();
      this.durationUpDown.Size = new global::System.Drawing.Size(65, 27);
      this.durationUpDown.TabIndex = 51;
      this.durationUpDown.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
      this.durationUpDown.Value = new decimal(new int[] { 60, 0, 0, 0 });
      this.minutesLabel.AutoSize = true;
      this.minutesLabel.Location = new global::System.Drawing.Point(268, 76);
      this.minutesLabel.Name = global::App.Messages.MessageTable.GetText35();
      this.minutesLabel.Size = new global::System.Drawing.Size(61, 19);
      this.minutesLabel.TabIndex = 52;
      this.minutesLabel.Text = global::App.Messages.MessageTable.GetText36();
      this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainPanel);
      this.Name = global::App.Messages.MessageTable.GetText37();
      this.Size = new global::System.Drawing.Size(574, 388);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.systemGroup.ResumeLayout(false);
      this.systemGroup.PerformLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this.durationUpDown)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
