/*
 * Maps booking resources, held as BookingRule entries in BookingSettings.BookingRules, to ACUs.
 * The controller owns two panels at the same spot on the base form: the resource list, and an ACU
 * picker that is brought to the front while one resource's ACUs are edited. Validity is false
 * while the picker is open. Init loads the stored rules into the list and keeps a snapshot keyed
 * by rule name. ResourceNameTranslations later rebuilds the list from names supplied by another
 * page and uses that snapshot to restore ACU ids. WriteSettings copies the list back only after
 * Init.
 */
using App.Booking;
using BookingForms;
using BookingOptions;
using Net2MgrBase.Controller;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BookingResource = App.Booking.BookingRule;


namespace Net2BookingServerMgr.Controller
{
    public class ResourceAcuRelationConfigCtrl : I_Controller
    {
        private static readonly log4net.ILog m_logger =
           log4net.LogManager.GetLogger("RARC");

        private ResourceAcuRelationPanel m_panel;
        private AcuPanel m_acuPanel;
        /// <summary>
        /// True from HandleEditAcus until HandleAcusChanged, and IsValid returns false for that
        /// whole time.
        /// </summary>
        private bool m_acuPanelOpen = false;
        private BookingSettings m_settings;

        private bool m_initialized = false;
        private Dictionary<String, String> m_resourceNameTranslations = null;
        /// <summary>
        /// Holds the rules as they were at Init, keyed by RuleName. It is null before Init, which
        /// the translation setter checks.
        /// </summary>
        private Dictionary<String, BookingResource> m_orgBookingResources;

        public event BoolValueChangeHandler OnValidityChanged;

        public ResourceAcuRelationConfigCtrl(Form baseForm, 
                                             BookingSettings settings, 
                                             ToolTip tooltip)
        {
            m_settings = settings;

            m_panel = new ResourceAcuRelationPanel(tooltip);
            m_panel.OnChange += HandleChange;
            m_panel.OnEditAcus += HandleEditAcus;
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                              | AnchorStyles.Left)
                              | AnchorStyles.Right;

            m_panel.Visible = false;

            m_acuPanel = new AcuPanel();
            m_acuPanel.Completed = HandleAcusChanged;
            m_acuPanel.Location = new Point(38, 68);
            m_acuPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                | AnchorStyles.Left) | AnchorStyles.Right;
            m_acuPanel.Visible = false;

            // The picker is added after the list panel, so in WinForms z-order it sits behind the
            // list until HandleEditAcus calls BringToFront.
            baseForm.Controls.Add(m_panel);
            baseForm.Controls.Add(m_acuPanel);
        }


        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Loads the ACU id-to-name map into the picker; the main controller sets it just before
        /// Init whenever the Net2 connection becomes valid.
        /// </summary>
        public Dictionary<int, String> AllAcus
        { 
            set
            {
                m_acuPanel.LoadAcus(value);
            }
        }

        /// <summary>
        /// Runs again on each Net2 reconnection, which resets the list to the stored rules and
        /// refreshes the snapshot.
        /// </summary>
        public void Init()
        {
            m_panel.SetResources(m_settings.BookingRules);

            m_orgBookingResources = GetBookingResourceDict(m_settings.BookingRules);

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
        /// Given a map of rule name to display name, the list is rebuilt from the map's keys. An
        /// existing resource keeps its entry and takes the new RuleValue, a missing one is created
        /// with no ACUs, and resources not in the map are dropped. Example: the panel holds A and
        /// B, the map is {B: "Room 2", C: "Room 3"}, and the snapshot holds C with ACUs [5]. The
        /// result is B with "Room 2" and C with "Room 3" and ACUs [5]; A is gone.
        /// </summary>
        public Dictionary<String, String> ResourceNameTranslations
        {            
            set
            {
                m_resourceNameTranslations = value;

                List<BookingResource> lst = new List<BookingResource>();

                if (value != null)
                {
                    // Dictionary.Add throws ArgumentException if two panel resources share a
                    // RuleName.
                    Dictionary<String, BookingResource> dict 
                        = new Dictionary<String, BookingResource>();
                    foreach (BookingResource resource in m_panel.GetResources())
                    {
                        dict.Add(resource.RuleName, resource);
                    }

                    foreach (String id in value.Keys)
                    {
                        String name = value[id];

                        if (dict.ContainsKey(id))
                        { 
                            BookingResource brm = dict[id];
                            brm.RuleValue = name;

                            lst.Add(brm);
                        }
                        else
                        {
                            BookingResource newResource = new BookingResource();                            
                            newResource.RuleName = id;
                            newResource.RuleValue = name;
                            newResource.AcuIds = new List<int>();

                            lst.Add(newResource);

                            // Restores ACU ids from the Init snapshot, so a rule that is in the
                            // stored settings but not in the current list gets its stored ACUs
                            // back.
                            if (m_orgBookingResources != null && m_orgBookingResources.ContainsKey(id))
                            {
                                BookingResource orgResource = 
                                    m_orgBookingResources[id];

                                if (orgResource.AcuIds != null)
                                { 
                                    newResource.AcuIds.AddRange(orgResource.AcuIds);
                                }
                            }
                        }
                    }
                }
                else
                { 
                    // Without translations, every current resource is kept and its RuleValue is
                    // cleared.
                    lst = new List<BookingResource>(m_panel.GetResources());

                    foreach (BookingResource resource in lst)
                    { 
                        resource.RuleValue = null;
                    }
                }

                m_panel.SetResources(lst);
                m_panel.SetNamesProvided(value != null);
            }
        }


        /// <summary>
        /// Invalid while the ACU picker is open, when there are no resources, or when any resource
        /// has an empty AcuIds list.
        /// </summary>
        public bool IsValid()
        {
            if (m_acuPanelOpen)
            {
                return false;
            }

            List<BookingResource> lst = m_panel.GetResources();

            if ((lst.Count == 0))
            {
                return false;
            }

            foreach (BookingResource resource in lst)
            {
                if ((resource.AcuIds.Count == 0))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Compares by position using BookingRule.Equals, so a change in count or in order both
        /// count as a change.
        /// </summary>
        public bool IsChanged()
        {
            List<BookingResource> original = m_settings.BookingRules;

            List<BookingResource> check = m_panel.GetResources();

            if ((original.Count != check.Count))
            {
                return true;
            }

            for (int i = 0; (i < original.Count); i++)
            {
                BookingResource source = original[i];
                BookingResource comparison = check[i];

                if ((source.Equals(comparison) == false))
                {
                    return true;
                }
            }
            return false;
        }


        public void WriteSettings()
        {
            if (m_initialized == true)
            {
                // Runs only after Init, so a page that was never loaded does not replace the
                // stored rules.
                m_settings.BookingRules = m_panel.GetResources();
            }

            // This only clears the valid-setup flag; the main controller's OnAfterSave sets the
            // final value.
            if (IsValid() == false)
            {
                m_settings.SetValidSetup(false);
            }
        }


        private void HandleChange(Object sender, EventArgs args)
        {
            CheckValidation(true);
        }

        private void HandleEditAcus(Object sender, EventArgs args)
        {            
            m_acuPanelOpen = true;

            // The sender must be the AcuSelectionPanel whose ACUs are being edited, or the cast
            // throws.
            AcuSelectionPanel layout = (AcuSelectionPanel)sender;

            m_acuPanel.BindConfig(layout);
            m_acuPanel.Visible = true;
            m_acuPanel.BringToFront();

            // Re-reports validity, which is now false because the picker is open.
            HandleChange(sender, args);
        }

        private void HandleAcusChanged(Object sender, EventArgs args)
        {
            m_acuPanelOpen = false;

            // A null sender skips the label refresh, but validity is still re-reported, now
            // without the open-picker block.
            if (sender != null)
            { 
                ((AcuSelectionPanel)sender).RefreshLabel();
            }

            HandleChange(sender, args);
        }

        /// <summary>
        /// Null input gives an empty dictionary, and a repeated RuleName makes Dictionary.Add
        /// throw.
        /// </summary>
        private Dictionary<String, BookingResource> GetBookingResourceDict(List<BookingResource> lstBookingResources)
        {
            Dictionary<String, BookingResource> dictBookingResources = 
                new Dictionary<String, BookingResource>();

            if (lstBookingResources != null)
            {
                foreach (BookingResource brm in lstBookingResources)
                {
                    dictBookingResources.Add(brm.RuleName, brm);
                }
            }

            return dictBookingResources;
        }

        protected void CheckValidation(bool silent)
        {
            if (OnValidityChanged != null)
            {
                // Subscriber exceptions are swallowed so that the panel events that trigger this
                // keep working.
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
