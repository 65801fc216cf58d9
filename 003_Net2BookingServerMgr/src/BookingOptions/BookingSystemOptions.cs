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

        /// <summary>The user field the service keeps the users' codes in.</summary>
        public string ResolveCodeField() {
            // KeepsCodesInField8() decides which of the two resolved names applies.
            if (!this.KeepsCodesInField8()) {
                return MessageTable.GetText176();
            }
            return MessageTable.GetText177();
        }

        /// <summary>The user field that is never offered as a marker field.</summary>
        public string ExcludedField() {
            return MessageTable.GetText178();
        }

        /// <summary>The user fields that can serve as the bookers' marker field.</summary>
        public List<MarkerFieldItem> GetMarkerFields() {
			// Keeps only entries whose name has the shared prefix. It leaves out the code field
			// and the excluded one, so neither appears twice.
			List<MarkerFieldItem> result = new List<MarkerFieldItem>();
			string codeField = this.ResolveCodeField();
			string excludedField = this.ExcludedField();
			foreach (MarkerFieldItem field in this.GetUserFields(false, false)) {
				if (field.GetName().StartsWith(MessageTable.GetText179()) && !field.GetName().Equals(codeField) && !field.GetName().Equals(excludedField)) {
					result.Add(field);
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
				AccessLevel level = new AccessLevel();
				level.SetId(pair.Key);
				level.SetName(pair.Value);
				result.Add(level);
			}
			return result;
		}

        /// <summary>The id and name records of the first table of the data set.</summary>
        public List<AccessLevel> GetDepartments() {
			List<AccessLevel> map = new List<AccessLevel>();
			DataSet data = this.GetDepartmentData();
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
