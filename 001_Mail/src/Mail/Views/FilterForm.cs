/*
 * Shows a small fixed dialog where the user types filter text and chooses case sensitivity.
 * Clicking the filter button raises FilterChanged with the form as sender, so a handler reads the
 * current values through GetFilterText and IsCaseSensitive. The dialog stays open for more
 * filtering until the close button is pressed. Init must run after InitializeComponent, because it
 * replaces the designer's captions with resource strings for the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Net2Base.Generic;
using Localization;

namespace Mail.Views
{
    public class FilterForm : Form
    {
        #region Event declarations
        /// <summary>
        /// This is a public delegate field, not an event, so handlers are attached with +=. It is
        /// null until a handler is attached, which OnFilterClick checks before invoking it.
        /// </summary>
        public EventHandler FilterChanged;
        #endregion Event declarations

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Button filterButton;
        private System.Windows.Forms.TextBox textTextBox;
        private System.Windows.Forms.CheckBox caseSensitiveCheckBox;
        private System.Windows.Forms.Button closeButton;

        //初始化
        public FilterForm()
        {
            InitializeComponent();

            Init();
        }

        private void Init()
        {
            this.Text = Net2MgrBase.Resources.Generic_lang.filterText;
            groupBox.Text = Net2MgrBase.Resources.Generic_lang.textToFilter;
            caseSensitiveCheckBox.Text = Net2MgrBase.Resources.Generic_lang.caseSensitive;
        }

        #region Properties
        public string GetFilterText()
        {
            // Falls back to an empty string, so callers never get null.
            return textTextBox.Text ?? string.Empty;
        }

        internal void SetFilterText(string text)
        { }

        public bool IsCaseSensitive()
        {
            return caseSensitiveCheckBox.Checked;
        }

        internal void SetCaseSensitive(bool caseSensitive)
        { }
        #endregion Properties


        #region event handlers
        private void OnFilterClick(object sender, EventArgs e)
        {
            if (FilterChanged != null)
            {
                FilterChanged(this, e);
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox = new System.Windows.Forms.GroupBox();
            caseSensitiveCheckBox = new System.Windows.Forms.CheckBox();
            filterButton = new System.Windows.Forms.Button();
            textTextBox = new System.Windows.Forms.TextBox();
            closeButton = new System.Windows.Forms.Button();
            groupBox.SuspendLayout();
            this.SuspendLayout();

            groupBox.Controls.Add(closeButton);
            groupBox.Controls.Add(caseSensitiveCheckBox);
            groupBox.Controls.Add(filterButton);
            groupBox.Controls.Add(textTextBox);
            groupBox.Font = new System.Drawing.Font(LocalizedStrings.aB(), 12f);
            groupBox.Location = new System.Drawing.Point(12, 3);
            groupBox.Name = LocalizedStrings.ab();
            groupBox.Size = new System.Drawing.Size(328, 102);
            groupBox.TabIndex = 7;
            groupBox.TabStop = false;
            groupBox.Text = LocalizedStrings.aC();

            caseSensitiveCheckBox.AutoSize = true;
            caseSensitiveCheckBox.Location = new System.Drawing.Point(12, 62);
            caseSensitiveCheckBox.Name = LocalizedStrings.ac();
            caseSensitiveCheckBox.Size = new System.Drawing.Size(102, 23);
            caseSensitiveCheckBox.TabIndex = 10;
            caseSensitiveCheckBox.Text = LocalizedStrings.aD();
            caseSensitiveCheckBox.UseVisualStyleBackColor = true;

            filterButton.Font = new System.Drawing.Font(LocalizedStrings.aB(), 12f);
            filterButton.Location = new System.Drawing.Point(237, 24);
            filterButton.Name = LocalizedStrings.ad();
            filterButton.Size = new System.Drawing.Size(75, 27);
            filterButton.TabIndex = 2;
            filterButton.Text = LocalizedStrings.aE();
            filterButton.UseVisualStyleBackColor = true;
            filterButton.Click += new System.EventHandler(this.OnFilterClick);

            textTextBox.Font = new System.Drawing.Font(LocalizedStrings.aB(), 12f);
            textTextBox.Location = new System.Drawing.Point(12, 24);
            textTextBox.Name = LocalizedStrings.ae();
            textTextBox.Size = new System.Drawing.Size(210, 27);
            textTextBox.TabIndex = 1;

            closeButton.Font = new System.Drawing.Font(LocalizedStrings.aB(), 12f);
            closeButton.Location = new System.Drawing.Point(237, 62);
            closeButton.Name = LocalizedStrings.aF();
            closeButton.Size = new System.Drawing.Size(75, 27);
            closeButton.TabIndex = 11;
            closeButton.Text = LocalizedStrings.af();
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new System.EventHandler(this.OnCloseClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 113);
            this.Controls.Add(groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = LocalizedStrings.aG();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = LocalizedStrings.ag();
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
