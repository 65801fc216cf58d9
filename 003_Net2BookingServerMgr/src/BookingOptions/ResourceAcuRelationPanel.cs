/*
 * Shows one AcuSelectionPanel row per BookingRule, stacked in a scrolling panel. The rows list
 * holds them in display order, which is also the order GetResources returns. Each row's callbacks
 * are wired in AddRow. An ACU edit request is forwarded with the row as sender, and a rename or
 * removal raises OnChange with this panel as sender. The namesProvided flag is pushed to the
 * existing rows and also applied to every row created later. SetResources rebuilds all rows
 * without raising OnChange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Booking;
using App.Messages;
using Net2BookingServerMgr.Resources;

namespace BookingOptions
{
    /// <summary>
    /// The booked resources, one <see cref="AcuSelectionPanel"/> row each, with the ACUs that open
    /// for a booking of that resource.
    /// </summary>
    public class ResourceAcuRelationPanel : UserControl
    {
        /// <summary>
        /// Raised when a resource was added, removed or renamed.
        /// </summary>
        public event EventHandler OnChange;

        /// <summary>
        /// Raised when the ACUs of a row are to be edited; the sender is the row.
        /// </summary>
        public event EventHandler OnEditAcus;

        /// <summary>
        /// Kept so that rows created after construction get the same tool-tip.
        /// </summary>
        private readonly ToolTip toolTip;
        private readonly List<AcuSelectionPanel> rows = new List<AcuSelectionPanel>();
        /// <summary>
        /// Stored so that AddRow puts new rows into the current naming mode.
        /// </summary>
        private bool namesProvided;
        private Panel mainPanel;
        private Label titleLabel;
        private GroupBox resourcesGroup;
        private Panel rowsPanel;
        private Button addButton;

        public ResourceAcuRelationPanel(ToolTip toolTip)
        {
            this.toolTip = toolTip;
            InitializeComponent();
            titleLabel.Text = Lang.resourceAcuRelation;
            resourcesGroup.Text = Lang.resources;
            addButton.Text = Lang.add;
            toolTip.SetToolTip(addButton, Lang.ttAddResource);
        }

        /// <summary>
        /// One row for each resource; the rows edit the given instances.
        /// </summary>
        public void SetResources(List<BookingRule> resources)
        {
            // Disposing a row also removes it from rowsPanel, so no stale rows remain before the
            // rebuild.
            foreach (AcuSelectionPanel row in rows)
            {
                row.Dispose();
            }
            rows.Clear();
            foreach (BookingRule resource in resources)
            {
                AddRow(resource);
            }
            // Positions are set once, after every row has been added.
            LayoutRows();
        }

        /// <summary>
        /// The resources of the rows, in display order.
        /// </summary>
        public List<BookingRule> GetResources()
        {
            List<BookingRule> resources = new List<BookingRule>();
            foreach (AcuSelectionPanel row in rows)
            {
                resources.Add(row.GetResource());
            }
            return resources;
        }

        /// <summary>
        /// True when the resources come with their names (Entra rooms): they are then neither
        /// typed, added nor removed here.
        /// </summary>
        public void SetNamesProvided(bool provided)
        {
            namesProvided = provided;
            addButton.Visible = !provided;
            foreach (AcuSelectionPanel row in rows)
            {
                row.SetNamesProvided(provided);
            }
        }

        private AcuSelectionPanel AddRow(BookingRule resource)
        {
            AcuSelectionPanel row = new AcuSelectionPanel(resource, toolTip);
            row.SetNamesProvided(namesProvided);
            // Forwards the sender unchanged, so OnEditAcus handlers receive the row itself rather
            // than this panel.
            row.EditAcus = (sender, e) => OnEditAcus?.Invoke(sender, e);
            row.NameChanged = (sender, e) => OnChange?.Invoke(this, e);
            row.RemoveRequested = new EventHandler(RemoveRow);
            rows.Add(row);
            rowsPanel.Controls.Add(row);
            return row;
        }

        private void LayoutRows()
        {
            // Scrolls back to the top first, because Location in an auto-scrolling panel is
            // relative to the visible area. If the panel were scrolled, the rows would land
            // shifted.
            rowsPanel.AutoScrollPosition = new Point(0, 0);
            for (int i = 0; i < rows.Count; i++)
            {
                // Rows are 36 pixels apart, so the third row (i = 2) is placed at y = 72.
                rows[i].Location = new Point(0, i * 36);
            }
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            // The new rule gets an empty name and an empty ACU list rather than leaving them
            // unset.
            BookingRule resource = new BookingRule();
            resource.RuleName = string.Empty;
            resource.AcuIds = new List<int>();
            AddRow(resource);
            LayoutRows();
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        private void RemoveRow(object sender, EventArgs e)
        {
            // The cast assumes that the sender is the row asking to be removed. Taking the row out
            // of rows also removes it from what GetResources returns.
            AcuSelectionPanel row = (AcuSelectionPanel)sender;
            rows.Remove(row);
            row.Dispose();
            LayoutRows();
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            mainPanel = new Panel();
            titleLabel = new Label();
            resourcesGroup = new GroupBox();
            rowsPanel = new Panel();
            addButton = new Button();
            mainPanel.SuspendLayout();
            resourcesGroup.SuspendLayout();
            SuspendLayout();
            mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            mainPanel.Controls.Add(resourcesGroup);
            mainPanel.Controls.Add(titleLabel);
            mainPanel.Font = new Font(MessageTable.GetText10(), 12f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            mainPanel.Location = new Point(0, 0);
            mainPanel.Size = new Size(574, 388);
            titleLabel.AutoSize = true;
            titleLabel.Font = new Font(MessageTable.GetText10(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new Point(12, 4);
            resourcesGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            resourcesGroup.Controls.Add(rowsPanel);
            resourcesGroup.Controls.Add(addButton);
            resourcesGroup.Location = new Point(19, 49);
            resourcesGroup.Size = new Size(535, 321);
            rowsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rowsPanel.AutoScroll = true;
            rowsPanel.Location = new Point(10, 28);
            rowsPanel.Size = new Size(515, 243);
            addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            addButton.Location = new Point(415, 277);
            addButton.Size = new Size(100, 30);
            addButton.Click += new EventHandler(AddButtonClick);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Size = new Size(574, 388);
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            resourcesGroup.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
