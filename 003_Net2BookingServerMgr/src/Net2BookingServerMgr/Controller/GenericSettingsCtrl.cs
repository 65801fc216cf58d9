/*
 * Binds a shared BookingSettings object to a BookingSettingsPanel, which it creates hidden on the
 * base form, and moves values between the two. Init copies each setting into the panel and marks
 * the controller initialized. WriteSettings copies the panel values back only after that, so a
 * page that was never initialized leaves the stored settings as they were. IsChanged and IsValid
 * read the panel directly, and each SettingsChanged event from the panel re-runs IsValid and
 * reports the result through OnValidityChanged. The main booking controller fills the list setters
 * before it calls Init.
 */
using A;
using App.Booking;
using BookingOptions;
using Net2MgrBase.Controller;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Net2BookingServerMgr.Controller
{
    public class GenericSettingsCtrl : I_Controller
    {
        private readonly BookingSettingsPanel m_panel;
        private readonly BookingSettings m_settings;

        /// <summary>
        /// Stays false until Init has loaded the panel from m_settings, and WriteSettings checks it
        /// so that unloaded panel defaults never overwrite the stored values.
        /// </summary>
        private bool m_initialized = false;

        public GenericSettingsCtrl(Form baseForm, BookingSettings settings, ToolTip tooltip)
        {
            m_settings = settings;

            m_panel = new BookingSettingsPanel(tooltip);
            m_panel.SettingsChanged += HandleChange;

            // The panel starts hidden and the anchors make it resize with the form; Activate and
            // DeActivate only toggle Visible.
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                    | AnchorStyles.Left)
                                    | AnchorStyles.Right;
            m_panel.Visible = false;
            baseForm.Controls.Add(m_panel);
        }

        public List<AccessLevel> AccessLevels
        {
            set
            {
                this.m_panel.SetFallbackAccessLevels(value);
            }
        }

        public List<MarkerFieldItem> UserFields
        {
            set
            {
                this.m_panel.SetMarkerFields(value);
            }
        }

        public List<AccessLevel> Departments
        {
            set
            {
                this.m_panel.SetDepartments(value);
            }
        }

        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// The main controller calls this again each time the Net2 connection becomes valid, so it
        /// resets the panel to the stored values and drops any unsaved edits on this page.
        /// </summary>
        public void Init()
        {
            m_panel.SetSyncMode(m_settings.BookerIdentifierMode);
            m_panel.SetUseWiegand(m_settings.CodeUseWiegand26);
            m_panel.SetCodeRangeBegin(m_settings.CodeRangeBegin);
            m_panel.SetCodeRangeEnd(m_settings.CodeRangeEnd);
            m_panel.SelectDepartmentById(m_settings.DepartmentId);
            m_panel.SelectMarkerField(m_settings.MarkerField);
            m_panel.SelectFallbackAccessLevel(m_settings.FallbackAccessLevel);
            m_panel.SetRemoveAfterDays(m_settings.RemoveAfterDays);
            m_panel.SetGraceBeforeMinutes(m_settings.GraceMinutesBefore);
            m_panel.SetGraceAfterMinutes(m_settings.GraceMinutesAfter);
            m_panel.SetFetchInterval(m_settings.FetchIntervalMinutes);

            m_initialized = true;
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }


        /// <summary>
        /// Only the Table mode is restricted: its code range end minus its begin must be at least
        /// 249. With begin 1000, end 1248 gives 248 and is invalid, while end 1249 gives 249 and is
        /// valid. Any other mode is always valid.
        /// </summary>
        public bool IsValid()
        {
            return (((m_panel.GetSyncMode() != BookingSettings.TemplateKind2.Table)
                     || !((m_panel.GetCodeRangeEnd() - m_panel.GetCodeRangeBegin())
                         < 249)));
        }


        /// <summary>
        /// True as soon as any one of the eleven panel values differs from the stored setting.
        /// </summary>
        public bool IsChanged()
        {
            return ((m_settings.BookerIdentifierMode != m_panel.GetSyncMode())
                    || (m_settings.CodeUseWiegand26 != m_panel.GetUseWiegand())
                    || (m_settings.CodeRangeBegin != m_panel.GetCodeRangeBegin())
                    || (m_settings.CodeRangeEnd != m_panel.GetCodeRangeEnd())
                    || (m_settings.DepartmentId != m_panel.GetDepartmentId())
                    || (m_settings.MarkerField != m_panel.GetMarkerField())
                    || (m_settings.FallbackAccessLevel != m_panel.GetFallbackAccessLevelId())
                    || (m_settings.RemoveAfterDays != m_panel.GetRemoveAfterDays())
                    || (m_settings.GraceMinutesBefore != m_panel.GetGraceBeforeMinutes())
                    || (m_settings.GraceMinutesAfter != m_panel.GetGraceAfterMinutes())
                    || (m_settings.FetchIntervalMinutes != m_panel.GetFetchInterval()));
        }


        public void WriteSettings()
        {
            if ((m_initialized == true))
            {
                m_settings.BookerIdentifierMode = m_panel.GetSyncMode();
                m_settings.CodeUseWiegand26 = m_panel.GetUseWiegand();
                m_settings.CodeRangeBegin = m_panel.GetCodeRangeBegin();
                m_settings.CodeRangeEnd = m_panel.GetCodeRangeEnd();
                m_settings.DepartmentId = m_panel.GetDepartmentId();
                m_settings.MarkerField = m_panel.GetMarkerField();
                m_settings.FallbackAccessLevel = m_panel.GetFallbackAccessLevelId();
                m_settings.RemoveAfterDays = m_panel.GetRemoveAfterDays();
                m_settings.GraceMinutesBefore = m_panel.GetGraceBeforeMinutes();
                m_settings.GraceMinutesAfter = m_panel.GetGraceAfterMinutes();
                m_settings.FetchIntervalMinutes = m_panel.GetFetchInterval();
            }

            // This only ever clears the valid-setup flag; the main controller's OnAfterSave sets
            // it back to true after combining every page's IsValid.
            if ((IsValid() == false))
            {
                m_settings.SetValidSetup(false);
            }
        }

        /// <summary>
        /// The main controller reads this to tell the notification page which booker identifier
        /// mode the panel currently shows, even before that mode is saved.
        /// </summary>
        public BookingSettings.TemplateKind2 BookersIdentifier
        {
            get
            {
                return m_panel.GetSyncMode();
            }
        }


        private void HandleChange(Object sender, EventArgs args)
        {
            CheckValidation();
        }

        public event BoolValueChangeHandler OnValidityChanged;

        protected void CheckValidation()
        {
            // Exceptions thrown by subscribers are swallowed so that a failing handler cannot
            // break the panel's change event.
            if ((OnValidityChanged != null))
            {
                try
                {
                    OnValidityChanged(this, IsValid());
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
