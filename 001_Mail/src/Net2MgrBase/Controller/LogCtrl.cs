/*
 * Shows the service's log file as a filtered list on a settings page. Each Activate and each
 * Refresh click reads the whole file again through ShowLog. Each change in a FilterForm opened
 * from the Filter button stores that form's text and case choice in two fields and reloads the
 * list with them. The page edits no settings, so it is always valid and never changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using B;
using Mail.Views;

namespace Net2MgrBase.Controller
{
    /// <summary>
    /// The log page: the lines of the service's log file, filtered through a <see cref="FilterForm"/>.
    /// </summary>
    public class LogCtrl : I_Controller
    {
        private readonly SettingsStore m_settings;
        private readonly Panel m_panel = new Panel { Location = new Point(38, 68), Size = new Size(574, 388), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
        private readonly ListBox m_lines = new ListBox { Name = "logLines", Location = new Point(0, 0), Size = new Size(574, 346), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, HorizontalScrollbar = true };
        private readonly Button m_filter = new Button { Name = "logFilter", Text = "Filter...", Location = new Point(384, 356), Size = new Size(90, 27), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly Button m_refresh = new Button { Name = "logRefresh", Text = "Refresh", Location = new Point(484, 356), Size = new Size(90, 27), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        /// <summary>
        /// Starts empty, and IndexOf of an empty string is 0 for every line, so all lines show
        /// until a filter is set.
        /// </summary>
        private string m_filterText = string.Empty;
        private bool m_caseSensitive;

        public LogCtrl(Form baseForm, SettingsStore settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel.Controls.AddRange(new Control[] { m_lines, m_filter, m_refresh });
            tooltip.SetToolTip(m_filter, "Show only the lines with a text");
            // Each click opens a new, non-modal FilterForm owned by the base form; every open form
            // writes into the same two filter fields.
            m_filter.Click += (sender, e) => OpenFilter(baseForm);
            m_refresh.Click += (sender, e) => ShowLog();
            baseForm.Controls.Add(m_panel);
        }

        /// <summary>
        /// The page is always valid, so its validity never changes.
        /// </summary>
        public event BoolValueChangeHandler OnValidityChanged { add { } remove { } }

        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Nothing to load here: the file is read when the page is activated.
        /// </summary>
        public void Init()
        {
        }

        public void Activate()
        {
            ShowLog();
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            return false;
        }

        public void WriteSettings()
        {
        }

        private void OpenFilter(Form owner)
        {
            FilterForm filter = new FilterForm();
            filter.FilterChanged += (sender, e) =>
            {
                m_filterText = filter.GetFilterText();
                m_caseSensitive = filter.IsCaseSensitive();
                ShowLog();
            };
            filter.Show(owner);
        }

        /// <summary>
        /// Shows the log's lines that hold the filter text; the service may be writing the file.
        /// </summary>
        private void ShowLog()
        {
            List<string> lines = new List<string>();
            // With no log file the list is cleared and left empty.
            if (File.Exists(m_settings.LogPath))
            {
                // Sharing ReadWrite and Delete lets the file open while the service holds it open
                // for writing, and does not stop the service from writing or deleting it
                // meanwhile.
                using (StreamReader reader = new StreamReader(new FileStream(m_settings.LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Example: with filter "error" and case sensitivity off, "ERROR: timeout"
                        // is kept; with it on, that line is dropped.
                        if (line.IndexOf(m_filterText, m_caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            lines.Add(line);
                        }
                    }
                }
            }
            // BeginUpdate and EndUpdate keep the list box from redrawing for each cleared and
            // added item.
            m_lines.BeginUpdate();
            m_lines.Items.Clear();
            m_lines.Items.AddRange(lines.ToArray());
            m_lines.EndUpdate();
        }
    }
}
