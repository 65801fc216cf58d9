/*
 * Edits connection settings, a domain, client id, client secret and an include-attendees flag,
 * plus a checklist of resources to choose from. It keeps no state beyond its controls: each getter
 * and setter reads or writes one control, and all fetching is left to the host, which hears of
 * user actions through FetchRequested, InputChanged and SelectionChanged. The host loads entries
 * with SetResources, ticks saved ones with SelectResources, reads ticks back as mailbox ids or a
 * mailbox-to-display-name map, and locks controls during work with SetBusy and
 * SetSelectionEnabled.
 */
namespace BookingOptions
{
  public class EntraConfigPanel : global::System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Sent with this panel as sender and empty args, so a handler cannot tell which of the three
    /// text boxes changed; the include-attendees check box raises nothing.
    /// </summary>
    public global::System.EventHandler InputChanged;
    /// <summary>
    /// Follows the list's SelectedIndexChanged; ticks set from code by SetItemChecked change no
    /// selection and so do not raise it.
    /// </summary>
    public global::System.EventHandler SelectionChanged;
    public global::System.EventHandler FetchRequested;
    private global::System.ComponentModel.IContainer components;
    private global::System.Windows.Forms.Panel mainPanel;
    private global::System.Windows.Forms.Label titleLabel;
    private global::System.Windows.Forms.GroupBox appSettingsGroup;
    private global::System.Windows.Forms.TextBox domainTextBox;
    private global::System.Windows.Forms.Label domainLabel;
    private global::System.Windows.Forms.Label clientSecretLabel;
    private global::System.Windows.Forms.TextBox clientSecretTextBox;
    private global::System.Windows.Forms.Label clientIdLabel;
    private global::System.Windows.Forms.TextBox clientIdTextBox;
    private global::System.Windows.Forms.Button fetchButton;
    private global::System.Windows.Forms.CheckedListBox resourceList;
    private global::System.Windows.Forms.Label includeAttendeesLabel;
    private global::System.Windows.Forms.CheckBox includeAttendeesCheckBox;

    public EntraConfigPanel(global::System.Windows.Forms.ToolTip toolTip)
    {
      this.InitializeComponent();
      // Runs after InitializeComponent so the localized texts replace the ones the layout set.
      this.ApplyLanguage(toolTip);
    }

    public void SetDomain(string value)
    {
      this.domainTextBox.Text = value;
    }

    public string GetDomain()
    {
      return this.domainTextBox.Text;
    }

    public void SetClientId(string value)
    {
      this.clientIdTextBox.Text = value;
    }

    public string GetClientId()
    {
      return this.clientIdTextBox.Text;
    }

    public void SetClientSecret(string value)
    {
      this.clientSecretTextBox.Text = value;
    }

    /// <summary>
    /// The box masks input with '*', but the text returned here is unmasked.
    /// </summary>
    public string GetClientSecret()
    {
      return this.clientSecretTextBox.Text;
    }

    public void SetIncludeAttendees(bool value)
    {
      this.includeAttendeesCheckBox.Checked = value;
    }

    public bool GetIncludeAttendees()
    {
      return this.includeAttendeesCheckBox.Checked;
    }

    /// <summary>
    /// Replaces all items and ticks, and null leaves the list empty. Load items here before ticking
    /// them with SelectResources.
    /// </summary>
    public void SetResources(global::System.Collections.Generic.List<global::A.RoomEntry> resources)
    {
      this.resourceList.Items.Clear();
      if (resources != null)
      {
        // The RoomEntry objects themselves become the items, in list order, which is what the
        // casts in the getters rely on.
        this.resourceList.Items.AddRange(resources.ToArray());
      }
    }

    public global::System.Collections.Generic.Dictionary<string, string> GetSelectedResources()
    {
      global::System.Collections.Generic.Dictionary<string, string> dictionary = new global::System.Collections.Generic.Dictionary<string, string>();
      // Keys come from GetMailbox and values from GetDisplayName; with no ticks the map is empty.
      for (int i = 0; i < this.resourceList.Items.Count; i++)
      {
        global::A.RoomEntry entry = (global::A.RoomEntry)this.resourceList.Items[i];
        // Two ticked entries with the same mailbox make Dictionary.Add throw ArgumentException.
        if (entry != null && this.resourceList.CheckedIndices.Contains(i))
        {
          dictionary.Add(entry.GetMailbox(), entry.GetDisplayName());
        }
      }
      return dictionary;
    }

    public global::System.Collections.Generic.List<string> GetSelectedResourceIds()
    {
      global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
      for (int i = 0; i < this.resourceList.Items.Count; i++)
      {
        // Unlike GetSelectedResources, duplicates are kept: two ticked entries with one mailbox
        // yield that id twice.
        if (this.resourceList.CheckedIndices.Contains(i))
        {
          global::A.RoomEntry entry = this.resourceList.Items[i] as global::A.RoomEntry;
          list.Add(entry.GetMailbox());
        }
      }
      return list;
    }

    public void SelectResources(global::System.Collections.Generic.List<string> selectedIds)
    {
      // This clears row selection, not ticks, so ticks already set stay; called without a fresh
      // SetResources it adds to earlier ticks instead of replacing them.
      this.resourceList.SelectedIndices.Clear();
      System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
      // A null list ticks nothing and leaves existing ticks as they are.
      if (selectedIds != null)
      {
        for (int i = 0; i < this.resourceList.Items.Count; i++)
        {
          global::A.RoomEntry entry = this.resourceList.Items[i] as global::A.RoomEntry;
          // List.Contains compares strings exactly, so case must match; with ids room1 and room2
          // and items room1, Room2, room2, only indices 0 and 2 get a tick.
          if (selectedIds.Contains(entry.GetMailbox()))
          {
            list.Add(i);
          }
        }
        foreach (int index in list)
        {
          this.resourceList.SetItemChecked(index, true);
        }
      }
    }

    public void SetSelectionEnabled(bool enabled)
    {
      this.fetchButton.Enabled = enabled;
      this.resourceList.Enabled = enabled;
    }

    public void SetBusy(bool busy)
    {
      this.Cursor = (busy ? global::System.Windows.Forms.Cursors.WaitCursor : global::System.Windows.Forms.Cursors.Default);
      // The fetch button sits outside appSettingsGroup, so busy mode does not disable it.
      this.appSettingsGroup.Enabled = !busy;
      // SetBusy(false) re-enables the list even after SetSelectionEnabled(false), so whichever of
      // the two runs last decides the list's state.
      this.resourceList.Enabled = !busy;
    }

    private void ApplyLanguage(global::System.Windows.Forms.ToolTip toolTip)
    {
      toolTip.SetToolTip(this.domainTextBox, global::Net2BookingServerMgr.Resources.Lang.ttEntraDomain);
      toolTip.SetToolTip(this.clientIdTextBox, global::Net2BookingServerMgr.Resources.Lang.ttEntraClientId);
      toolTip.SetToolTip(this.clientSecretTextBox, global::Net2BookingServerMgr.Resources.Lang.ttEntraClientSecret);
      toolTip.SetToolTip(this.includeAttendeesCheckBox, global::Net2BookingServerMgr.Resources.Lang.ttIncludeAllAttendees);
      this.titleLabel.Text = global::Net2BookingServerMgr.Resources.Lang.entraConfiguration;
      this.appSettingsGroup.Text = global::Net2BookingServerMgr.Resources.Lang.appSettings;
      this.domainLabel.Text = global::Net2BookingServerMgr.Resources.Lang.domain;
      this.clientIdLabel.Text = global::Net2BookingServerMgr.Resources.Lang.clientId;
      this.clientSecretLabel.Text = global::Net2BookingServerMgr.Resources.Lang.clientSecret;
      this.fetchButton.Text = global::Net2BookingServerMgr.Resources.Lang.fetchSelectResources;
      this.includeAttendeesLabel.Text = global::Net2BookingServerMgr.Resources.Lang.includeAllAttendees;
    }

    private void OnInputChanged(object sender, global::System.EventArgs e)
    {
      InputChanged?.Invoke(this, global::System.EventArgs.Empty);
    }

    private void OnSelectionChanged(object sender, global::System.EventArgs e)
    {
      SelectionChanged?.Invoke(this, global::System.EventArgs.Empty);
    }

    private void OnFetchClick(object sender, global::System.EventArgs e)
    {
      FetchRequested?.Invoke(this, global::System.EventArgs.Empty);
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
    /// Wires the three text boxes to OnInputChanged, the list's SelectedIndexChanged to
    /// OnSelectionChanged and the fetch button to OnFetchClick.
    /// </summary>
    private void InitializeComponent()
    {
      this.mainPanel = new global::System.Windows.Forms.Panel();
      this.includeAttendeesLabel = new global::System.Windows.Forms.Label();
      this.includeAttendeesCheckBox = new global::System.Windows.Forms.CheckBox();
      this.fetchButton = new global::System.Windows.Forms.Button();
      this.resourceList = new global::System.Windows.Forms.CheckedListBox();
      this.appSettingsGroup = new global::System.Windows.Forms.GroupBox();
      this.clientSecretLabel = new global::System.Windows.Forms.Label();
      this.clientSecretTextBox = new global::System.Windows.Forms.TextBox();
      this.clientIdLabel = new global::System.Windows.Forms.Label();
      this.clientIdTextBox = new global::System.Windows.Forms.TextBox();
      this.domainLabel = new global::System.Windows.Forms.Label();
      this.domainTextBox = new global::System.Windows.Forms.TextBox();
      this.titleLabel = new global::System.Windows.Forms.Label();
      this.mainPanel.SuspendLayout();
      this.appSettingsGroup.SuspendLayout();
      this.SuspendLayout();
      this.mainPanel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom;
      this.mainPanel.Controls.Add(this.includeAttendeesLabel);
      this.mainPanel.Controls.Add(this.includeAttendeesCheckBox);
      this.mainPanel.Controls.Add(this.fetchButton);
      this.mainPanel.Controls.Add(this.resourceList);
      this.mainPanel.Controls.Add(this.appSettingsGroup);
      this.mainPanel.Controls.Add(this.titleLabel);
      this.mainPanel.Font = new global::System.Drawing.Font(global::App.Messages.MessageTable.GetText10(), 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mainPanel.Location = new global::System.Drawing.Point(0, 0);
      this.mainPanel.Name = global::App.Messages.MessageTable.GetText20();
      this.mainPanel.Size = new global::System.Drawing.Size(574, 388);
      this.mainPanel.TabIndex = 13;
      this.includeAttendeesLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
      this.includeAttendeesLabel.AutoSize = true;
      this.includeAttendeesLabel.Location = new global::System.Drawing.Point(15, 360);
      this.includeAttendeesLabel.Name = global::App.Messages.MessageTable.GetText38();
      this.includeAttendeesLabel.Size = new global::System.Drawing.Size(149, 19);
      this.includeAttendeesLabel.TabIndex = 44;
      this.includeAttendeesLabel.Text = global::App.Messages.MessageTable.GetText39();
      this.includeAttendeesCheckBox.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
      this.includeAttendeesCheckBox.AutoSize = true;
      this.includeAttendeesCheckBox.Location = new global::System.Drawing.Point(207, 363);
      this.includeAttendeesCheckBox.Name = global::App.Messages.MessageTable.GetText40();
      this.includeAttendeesCheckBox.Size = new global::System.Drawing.Size(15, 14);
      this.includeAttendeesCheckBox.TabIndex = 43;
      this.includeAttendeesCheckBox.UseVisualStyleBackColor = true;
      this.fetchButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.fetchButton.Location = new global::System.Drawing.Point(19, 179);
      this.fetchButton.Name = global::App.Messages.MessageTable.GetText41();
      this.fetchButton.Size = new global::System.Drawing.Size(535, 26);
      this.fetchButton.TabIndex = 41;
      this.fetchButton.Text = global::App.Messages.MessageTable.GetText42();
      this.fetchButton.UseVisualStyleBackColor = true;
      this.fetchButton.Click += new global::System.EventHandler(this.OnFetchClick);
      this.resourceList.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.resourceList.CheckOnClick = true;
      this.resourceList.FormattingEnabled = true;
      this.resourceList.Location = new global::System.Drawing.Point(19, 208);
      this.resourceList.Name = global::App.Messages.MessageTable.GetText43();
      this.resourceList.Size = new global::System.Drawing.Size(535, 136);
      this.resourceList.TabIndex = 40;
      this.resourceList.SelectedIndexChanged += new global::System.EventHandler(this.OnSelectionChanged);
      this.appSettingsGroup.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.appSettingsGroup.Controls.Add(this.clientSecretLabel);
      this.appSettingsGroup.Controls.Add(this.clientSecretTextBox);
      this.appSettingsGroup.Controls.Add(this.clientIdLabel);
      this.appSettingsGroup.Controls.Add(this.clientIdTextBox);
      this.appSettingsGroup.Controls.Add(this.domainLabel);
      this.appSettingsGroup.Controls.Add(this.domainTextBox);
      this.appSettingsGroup.Location = new global::System.Drawing.Point(19, 49);
      this.appSettingsGroup.Name = global::App.Messages.MessageTable.GetText44();
      this.appSettingsGroup.Size = new global::System.Drawing.Size(535, 124);
      this.appSettingsGroup.TabIndex = 36;
      this.appSettingsGroup.TabStop = false;
      this.appSettingsGroup.Text = global::App.Messages.MessageTable.GetText45();
      this.clientSecretLabel.AutoSize = true;
      this.clientSecretLabel.Location = new global::System.Drawing.Point(16, 87);
      this.clientSecretLabel.Name = global::App.Messages.MessageTable.GetText46();
      this.clientSecretLabel.Size = new global::System.Drawing.Size(95, 19);
      this.clientSecretLabel.TabIndex = 42;
      this.clientSecretLabel.Text = global::App.Messages.MessageTable.GetText47();
      this.clientSecretTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.clientSecretTextBox.Location = new global::System.Drawing.Point(188, 84);
      this.clientSecretTextBox.Name = global::App.Messages.MessageTable.GetText48();
      this.clientSecretTextBox.PasswordChar = '*';
      this.clientSecretTextBox.Size = new global::System.Drawing.Size(330, 27);
      this.clientSecretTextBox.TabIndex = 41;
      this.clientSecretTextBox.TextChanged += new global::System.EventHandler(this.OnInputChanged);
      this.clientIdLabel.AutoSize = true;
      this.clientIdLabel.Location = new global::System.Drawing.Point(16, 54);
      this.clientIdLabel.Name = global::App.Messages.MessageTable.GetText49();
      this.clientIdLabel.Size = new global::System.Drawing.Size(69, 19);
      this.clientIdLabel.TabIndex = 40;
      this.clientIdLabel.Text = global::App.Messages.MessageTable.GetText50();
      this.clientIdTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.clientIdTextBox.Location = new global::System.Drawing.Point(188, 51);
      this.clientIdTextBox.Name = global::App.Messages.MessageTable.GetText51();
      this.clientIdTextBox.Size = new global::System.Drawing.Size(330, 27);
      this.clientIdTextBox.TabIndex = 39;
      this.clientIdTextBox.TextChanged += new global::System.EventHandler(this.OnInputChanged);
      this.domainLabel.AutoSize = true;
      this.domainLabel.Location = new global::System.Drawing.Point(16, 23);
      this.domainLabel.Name = global::App.Messages.MessageTable.GetText52();
      this.domainLabel.Size = new global::System.Drawing.Size(63, 19);
      this.domainLabel.TabIndex = 38;
      this.domainLabel.Text = global::App.Messages.MessageTable.GetText53();
      this.domainTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.domainTextBox.Location = new global::System.Drawing.Point(188, 20);
      this.domainTextBox.Name = global::App.Messages.MessageTable.GetText54();
      this.domainTextBox.Size = new global::System.Drawing.Size(330, 27);
      this.domainTextBox.TabIndex = 1;
      this.domainTextBox.TextChanged += new global::System.EventHandler(this.OnInputChanged);
      this.titleLabel.AutoSize = true;
      this.titleLabel.Font = new global::System.Drawing.Font(global::App.Messages.MessageTable.GetText10(), 26.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.titleLabel.Location = new global::System.Drawing.Point(12, 4);
      this.titleLabel.Name = global::App.Messages.MessageTable.GetText14();
      this.titleLabel.Size = new global::System.Drawing.Size(383, 42);
      this.titleLabel.TabIndex = 32;
      this.titleLabel.Text = global::App.Messages.MessageTable.GetText55();
      this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainPanel);
      this.Name = global::App.Messages.MessageTable.GetText56();
      this.Size = new global::System.Drawing.Size(574, 388);
      this.mainPanel.ResumeLayout(false);
      this.mainPanel.PerformLayout();
      this.appSettingsGroup.ResumeLayout(false);
      this.appSettingsGroup.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
