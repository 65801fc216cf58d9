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
            // W() decides which of the two resolved names applies.
            if (!this.W()) {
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
			foreach (MarkerFieldItem group in this.A(false, false)) {
				if (group.A().StartsWith(MessageTable.GetText179()) && !group.A().Equals(me) && !group.A().Equals(entraName)) {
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
			foreach (KeyValuePair<int, string> pair in this.V().AccessLevelsDictionary()) {
				AccessLevel level = new AccessLevel();
				level.SetId(pair.Key);
				level.SetName(pair.Value);
				result.Add(level);
			}
			return result;
		}

        /// <summary>The id and name records of the first table of the data set.</summary>
        public List<AccessLevel> GetRecordsFromDataSet() {
			List<AccessLevel> map = new List<AccessLevel>();
			DataSet data = this.Y();
			// A null data set or one with no tables gives an empty list.
			if (data != null && data.Tables.Count > 0) {
				foreach (DataRow row in data.Tables[0].Rows) {
					// A missing or unreadable id reads as -1, and such rows are skipped below. A
					// missing name falls back to a default text.
					int id = DataRowReader.ReadInt(row, 0, -1);
					string name = DataRowReader.ReadString(row, 1, MessageTable.GetText75());
					if (id >= 0) {
						AccessLevel level = new AccessLevel();
						level.SetId(id);
						level.SetName(name);
						map.Add(level);
					}
				}
			}
			return map;
		}
	}
}
