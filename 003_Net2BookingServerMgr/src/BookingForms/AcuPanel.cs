/*
 * Shows a checklist of id/name entries for one booking rule and writes the ticked ids back into
 * that rule. The host fills the list with LoadAcus, then calls BindConfig, which keeps the
 * AcuSelectionPanel, titles the panel with the rule's name and ticks the ids the rule already
 * holds. Both buttons hide the control and raise Completed, with the selection panel as sender on
 * OK and null on Cancel, so a handler can tell the two apart.
 */
namespace BookingForms
{
  public class AcuPanel : global::System.Windows.Forms.UserControl
  {
    /// <summary>
    /// OkButtonClick fetches the rule again through this field, so BindConfig must have run before
    /// OK is clicked.
    /// </summary>
    private global::BookingOptions.AcuSelectionPanel selectionPanel;
    public global::System.EventHandler Completed;
    private global::System.ComponentModel.IContainer components;
    private global::System.Windows.Forms.Panel mainPanel;
    private global::System.Windows.Forms.Button okButton;
    private global::System.Windows.Forms.Label titleLabel;
    private global::System.Windows.Forms.CheckedListBox acuList;
    private global::System.Windows.Forms.Button cancelButton;

    public AcuPanel()
    {
      this.InitializeComponent();
      // Runs after InitializeComponent so the localized texts replace the button texts the layout
      // set.
      this.ApplyLanguage();
    }

    /// <summary>
    /// Call after LoadAcus. Ticks are set only on items already in the list, and items whose
    /// id is not in resource.AcuIds are unticked.
    /// </summary>
    public void BindConfig(global::BookingOptions.AcuSelectionPanel config)
    {
      selectionPanel = config;
      global::App.Booking.BookingRule resource = config.GetResource();
      titleLabel.Text = global::Net2BookingServerMgr.Resources.Lang.selectAcusForResource + global::App.Messages.MessageTable.GetText9() + resource.RuleName;
      for (int i = 0; i < acuList.Items.Count; i++)
      {
        global::A.AccessLevel item = (global::A.AccessLevel)acuList.Items[i];
        // Ids in AcuIds that match no item get no tick, and OK then drops them, because it
        // rebuilds AcuIds from the items alone.
        acuList.SetItemChecked(i, resource.AcuIds.IndexOf(item.GetId()) >= 0);
      }
    }

    public void LoadAcus(global::System.Collections.Generic.Dictionary<int, string> acus)
    {
      // Clearing makes a second call replace the items and lose their ticks, so BindConfig has to
      // run again after it.
      acuList.Items.Clear();
      global::System.Collections.Generic.List<global::A.AccessLevel> list = new global::System.Collections.Generic.List<global::A.AccessLevel>();
      foreach (global::System.Collections.Generic.KeyValuePair<int, string> keyValuePair in acus)
      {
        list.Add(new global::A.AccessLevel(keyValuePair.Key, keyValuePair.Value));
      }
      // Sorted by name so the list order does not follow dictionary enumeration order, which is not
      // guaranteed.
      list.Sort((global::A.AccessLevel x, global::A.AccessLevel y) => x.GetName().CompareTo(y.GetName()));
      foreach (global::A.AccessLevel item in list)
      {
        acuList.Items.Add(item);
      }
    }

    private void ApplyLanguage()
    {
      okButton.Text = global::Net2BookingServerMgr.Resources.Lang.ok;
      cancelButton.Text = global::Net2BookingServerMgr.Resources.Lang.cancel;
    }

    /// <summary>
    /// Rebuilds resource.AcuIds in place on the object from GetResource; Cancel leaves it untouched.
    /// </summary>
    private void OkButtonClick(object sender, global::System.EventArgs e)
    {
      global::App.Booking.BookingRule resource = selectionPanel.GetResource();
      resource.AcuIds.Clear();
      for (int i = 0; i < acuList.Items.Count; i++)
      {
        global::A.AccessLevel item = (global::A.AccessLevel)acuList.Items[i];
        if (acuList.GetItemChecked(i))
        {
          resource.AcuIds.Add(item.GetId());
        }
      }
      // Items are in name order, so ids are added in that order; with ids 7, 2, 5 ticked top to
      // bottom, AcuIds ends as 2, 5, 7.
      resource.AcuIds.Sort();
      this.Hide();
      Completed?.Invoke(selectionPanel, global::System.EventArgs.Empty);
    }

    private void CancelButtonClick(object sender, global::System.EventArgs e)
    {
      this.Hide();
      Completed?.Invoke(null, global::System.EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.mainPanel = new global::System.Windows.Forms.Panel();
      this.okButton = new global::System.Windows.Forms.Button();
      this.titleLabel = new global::System.Windows.Forms.Label();
      this.cancelButton = new global::System.Windows.Forms.Button();
      this.acuList = new global::System.Windows.Forms.CheckedListBox();
      this.mainPanel.SuspendLayout();
      this.SuspendLayout();
      this.mainPanel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.mainPanel.Controls.Add(this.acuList);
      this.mainPanel.Controls.Add(this.cancelButton);
      this.mainPanel.Controls.Add(this.titleLabel);
      this.mainPanel.Controls.Add(this.okButton);
      this.mainPanel.Font = new global::System.Drawing.Font(global::App.Messages.MessageTable.GetText10(), 12f);
      this.mainPanel.Location = new global::System.Drawing.Point(0, 0);
      this.mainPanel.Name = global::App.Messages.MessageTable.GetText11();
      this.mainPanel.Size = new global::System.Drawing.Size(574, 388);
      this.mainPanel.TabIndex = 49;
      this.okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
      this.okButton.Location = new global::System.Drawing.Point(180, 352);
      this.okButton.Name = global::App.Messages.MessageTable.GetText12();
      this.okButton.Size = new global::System.Drawing.Size(100, 30);
      this.okButton.TabIndex = 2;
      this.okButton.Text = global::App.Messages.MessageTable.GetText13();
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Click += new global::System.EventHandler(this.OkButtonClick);
      this.titleLabel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.titleLabel.Font = new global::System.Drawing.Font(global::App.Messages.MessageTable.GetText10(), 14f);
      this.titleLabel.Location = new global::System.Drawing.Point(15, 17);
      this.titleLabel.Name = global::App.Messages.MessageTable.GetText14();
      this.titleLabel.Size = new global::System.Drawing.Size(543, 23);
      this.titleLabel.TabIndex = 4;
      this.titleLabel.Text = global::App.Messages.MessageTable.GetText15();
      this.titleLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
      this.cancelButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
      this.cancelButton.Location = new global::System.Drawing.Point(293, 352);
      this.cancelButton.Name = global::App.Messages.MessageTable.GetText16();
      this.cancelButton.Size = new global::System.Drawing.Size(100, 30);
      this.cancelButton.TabIndex = 5;
      this.cancelButton.Text = global::App.Messages.MessageTable.GetText17();
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new global::System.EventHandler(this.CancelButtonClick);
      this.acuList.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
      this.acuList.CheckOnClick = true;
      this.acuList.FormattingEnabled = true;
      this.acuList.Location = new global::System.Drawing.Point(19, 54);
      this.acuList.Name = global::App.Messages.MessageTable.GetText18();
      this.acuList.Size = new global::System.Drawing.Size(539, 290);
      this.acuList.TabIndex = 6;
      this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mainPanel);
      this.Name = global::App.Messages.MessageTable.GetText19();
      this.Size = new global::System.Drawing.Size(574, 388);
      this.mainPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
