/*
 * Defines a role as a name with a numeric level, and a list of seven built-in roles with localized
 * names.
 */
using System.Collections.Generic;

namespace Mail.Views
{
    public class RoleItem
    {
        #region Member Variables
        public string RoleName;
        /// <summary>
        /// In RoleList the levels rise from 0 to 47, not evenly spaced.
        /// </summary>
        public int RoleLevel;
        #endregion Member Variables

        /// <summary>
        /// Returns the name so list and combo controls show the role by name; it is null if
        /// RoleName was never set.
        /// </summary>
        public override string ToString()
        {
            return RoleName;
        }
    }

    public class RoleList : List<RoleItem>
    {
        /// <summary>
        /// Names are read from Generic_lang when the list is built, so they follow the UI culture
        /// at that moment. A later culture change doesn't rename existing items.
        /// </summary>
        public RoleList()
        {
            //添加
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleSystemEngineer, RoleLevel = 0 });
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleSupervisor, RoleLevel = 10 });
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleTimesheetAdministrator, RoleLevel = 20 });
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleTokenAdministrator, RoleLevel = 30 });
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleStandard, RoleLevel = 40 });
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleEventsOnly, RoleLevel = 45 });
            Add(new RoleItem { RoleName = Net2MgrBase.Resources.Generic_lang.roleTimesheetOnly, RoleLevel = 47 });
        }
    }
}
