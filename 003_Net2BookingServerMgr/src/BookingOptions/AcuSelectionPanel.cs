using System;
using System.Drawing;
using System.Windows.Forms;
using App.Booking;
using Net2BookingServerMgr.Resources;

namespace BookingOptions
{
    /// <summary>
    /// One row of the resource list: the resource, a summary of its ACUs and a button that opens
    /// the ACU picker. The resource id is typed for iCal; Entra rooms show their fixed name.
    /// </summary>
    public class AcuSelectionPanel : UserControl
    {
        public EventHandler EditAcus;
        public EventHandler NameChanged;
        public EventHandler RemoveRequested;

        private readonly BookingRule resource;
        private TextBox nameTextBox;
        private Label acuLabel;
        private Button acuButton;
        private Button removeButton;

        public AcuSelectionPanel(BookingRule resource, ToolTip toolTip)
        {
            this.resource = resource;
            InitializeComponent();
            removeButton.Text = Lang.remove;
            toolTip.SetToolTip(nameTextBox, Lang.ttResourceName);
            toolTip.SetToolTip(acuButton, Lang.ttChangeAssociatedAcus);
            toolTip.SetToolTip(removeButton, Lang.ttRemoveResource);
            RefreshLabel();
        }

        /// <summary>
        /// The resource this row edits (the instance itself, not a copy).
        /// </summary>
        public BookingRule GetResource()
        {
            return resource;
        }

        /// <summary>
        /// With names provided (Entra rooms) the row shows the room's name and the id cannot be
        /// changed or removed; otherwise the id is typed in.
        /// </summary>
        public void SetNamesProvided(bool namesProvided)
        {
            nameTextBox.TextChanged -= new EventHandler(NameTextBoxTextChanged);
            nameTextBox.Text = namesProvided && resource.RuleValue != null ? resource.RuleValue : resource.RuleName;
            nameTextBox.ReadOnly = namesProvided;
            removeButton.Visible = !namesProvided;
            nameTextBox.TextChanged += new EventHandler(NameTextBoxTextChanged);
        }

        public void RefreshLabel()
        {
            acuLabel.Text = string.Join(", ", resource.AcuIds);
        }

        private void NameTextBoxTextChanged(object sender, EventArgs e)
        {
            resource.RuleName = nameTextBox.Text;
            NameChanged?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            nameTextBox = new TextBox();
            acuLabel = new Label();
            acuButton = new Button();
            removeButton = new Button();
            SuspendLayout();
            nameTextBox.Location = new Point(0, 2);
            nameTextBox.Size = new Size(220, 27);
            acuLabel.AutoEllipsis = true;
            acuLabel.Location = new Point(225, 5);
            acuLabel.Size = new Size(140, 23);
            acuButton.Location = new Point(370, 0);
            acuButton.Size = new Size(40, 30);
            acuButton.Text = "...";
            acuButton.Click += (sender, e) => EditAcus?.Invoke(this, EventArgs.Empty);
            removeButton.Location = new Point(415, 0);
            removeButton.Size = new Size(85, 30);
            removeButton.Click += (sender, e) => RemoveRequested?.Invoke(this, EventArgs.Empty);
            Controls.Add(nameTextBox);
            Controls.Add(acuLabel);
            Controls.Add(acuButton);
            Controls.Add(removeButton);
            Size = new Size(500, 32);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
