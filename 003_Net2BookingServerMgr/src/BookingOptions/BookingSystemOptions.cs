using System;
using System.Collections.Generic;
using System.Data;
using A;
using B;
using App.Messages;

namespace BookingOptions {
	/// <summary>
	/// Read helpers over the configurable base. They pick out booking system entries, access levels
	/// and id/name records for the setup screens.
	/// </summary>
	public class BookingSystemOptions : ConfigurableBase {

        /// <summary>The name of the selected booking system.</summary>
        public string ResolveSystemName() {
            // KeepsCodesInField8() decides which of the two resolved names applies.
            if (!this.KeepsCodesInField8()) {
                return MessageTable.GetText176();
            }
            return MessageTable.GetText177();
        }

        /// <summary>The default booking system name.</summary>
        public string DefaultSystemName() {
            return MessageTable.GetText178();
        }

        /// <summary>The marker field items of all other booking systems.</summary>
        public List<MarkerFieldItem> GetOtherSystems() {
			// Keeps only entries whose name has the shared prefix. It leaves out this system's own
			// entry and the default one, so neither appears twice.
			List<MarkerFieldItem> result = new List<MarkerFieldItem>();
			string me = this.ResolveSystemName();
			string entraName = this.DefaultSystemName();
			foreach (MarkerFieldItem group in this.GetUserFields(false, false)) {
				if (group.GetName().StartsWith(MessageTable.GetText179()) && !group.GetName().Equals(me) && !group.GetName().Equals(entraName)) {
					result.Add(group);
				}
			}
			return result;
		}
        /// <summary>A list of all defined access levels in the system.</summary>
		public List<AccessLevel> GetAccessLevels() {
			// One entry for each pair in the access levels dictionary, holding the pair's id and
			// name.
			List<AccessLevel> result = new List<AccessLevel>();
			foreach (KeyValuePair<int, string> pair in this.GetServer().AccessLevelsDictionary()) {
				List<AccessLevel> levels = result;
				AccessLevel level = new AccessLevel();
				level.A(pair.Key);
				level.A(pair.Value);
				levels.Add(level);
			}
			return result;
		}

        /// <summary>The id and name records of the first table of the data set.</summary>
        public List<AccessLevel> GetRecordsFromDataSet() {
			List<AccessLevel> map = new List<AccessLevel>();
			DataSet data = this.GetDepartments();
			// A null data set or one with no tables gives an empty list.
			if (data != null && data.Tables.Count > 0) {
				foreach (DataRow row in data.Tables[0].Rows) {
					// A missing or unreadable id reads as -1, and such rows are skipped below. A
					// missing name falls back to a default text.
					int id = DataRowReader.A(row, 0, -1);
					string name = DataRowReader.A(row, 1, MessageTable.GetText75());
					if (id >= 0) {
						List<AccessLevel> levels = map;
						AccessLevel level = new AccessLevel();
						level.A(id);
						level.A(name);
						levels.Add(level);
					}
				}
			}
			return map;
		}
	}
}
