/*
 * Keeps every added booking in three views: a flat list in insertion order, lists keyed by the
 * booker's e-mail, and lists keyed by item name. It also keeps the first booker object seen for
 * each e-mail. AddEntry is the only public way in: it builds the entry, and Index files it into
 * all views in one pass, so the views stay in step. Readers get fresh BookingEntry copies made by
 * the copy constructor, never the stored lists themselves.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.Booking {
    /// <summary>
    /// Indexes bookings by booker e-mail and by item name. Lookup methods return copies, so
    /// callers cannot change the index.
    /// </summary>
    public class BookingIndex {
        public BookingIndex() {
            entriesByResource = new Dictionary<string, List<BookingEntry>>();
            resources = new Dictionary<string, BookingResource>();
            entriesByName = new Dictionary<string, List<BookingEntry>>();
            allEntries = new List<BookingEntry>();
        }

        public List<string> EntryKeys => entriesByResource.Keys.ToList();

        public List<string> ValueKeys => entriesByName.Keys.ToList();

        /// <summary>
        /// A key not in EntryKeys makes the dictionary indexer throw KeyNotFoundException. An
        /// existing key always has at least one entry, because Index creates a bucket only while
        /// adding to it. The sort needs a non-null EntryName on each copy: a null name throws
        /// NullReferenceException in CompareTo.
        /// </summary>
        public List<BookingEntry> EntriesByKey(string key) {
            List<BookingEntry> result = new List<BookingEntry>();
            List<BookingEntry> entries = entriesByResource[key];
            if (entries != null) {
                foreach (BookingEntry entry in entries) {
                    result.Add(new BookingEntry(entry));
                }
            }

            // Copies are sorted by entry name.
            result.Sort((BookingEntry x, BookingEntry y) => x.EntryName.CompareTo(y.EntryName));
            return result;
        }

        /// <summary>
        /// Same lookup, but by item name, and a missing name throws KeyNotFoundException. Unlike
        /// EntriesByKey, the copies stay in the order the entries were added.
        /// </summary>
        public List<BookingEntry> ValuesByKey(string key) {
            List<BookingEntry> result = new List<BookingEntry>();
            List<BookingEntry> entries = entriesByName[key];
            if (entries != null) {
                foreach (BookingEntry entry in entries) {
                    result.Add(new BookingEntry(entry));
                }
            }
            return result;
        }

        public List<BookingEntry> AllEntries() {
            List<BookingEntry> result = new List<BookingEntry>();
            foreach (BookingEntry entry in allEntries) {
                result.Add(new BookingEntry(entry));
            }
            return result;
        }

        /// <summary>
        /// Folds the booker's entries into one span. The DateRange() start of MaxValue and end of
        /// MinValue lose to any real time, so the first entry sets both ends. Example: 09:00–10:00
        /// and 08:30–09:15 give 08:30–10:00. A missing key throws KeyNotFoundException.
        /// </summary>
        public DateRange KeyRange(string key) {
            DateRange range = new DateRange();
            List<BookingEntry> entries = entriesByResource[key];
            if (entries != null) {
                foreach (BookingEntry entry in entries) {
                    if (entry.ItemRange.StartTime < range.StartTime) {
                        range.StartTime = entry.ItemRange.StartTime;
                    }
                    if (entry.ItemRange.EndTime > range.EndTime) {
                        range.EndTime = entry.ItemRange.EndTime;
                    }
                }
            }

            return range;
        }

        public BookingEntry AddEntry(string entryName, BookingResource resource, string itemName, DateRange range, string tag) {
            BookingEntry entry = new BookingEntry(entryName, resource, itemName, range, tag);
            Index(entry);
            return entry;
        }

        /// <summary>
        /// Returns the first booker stored for that e-mail. A missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public BookingResource ResourceByKey(string key) => resources[key];

        /// <summary>
        /// Formats three counts with Messages.bu(): all entries, distinct e-mails and distinct item
        /// names.
        /// </summary>
        public override string ToString() => string.Format(Messages.bu(), new object[]
        {
                 allEntries.Count,
                 entriesByResource.Keys.Count,
                 entriesByName.Keys.Count
        });

        private void Index(BookingEntry entry) {
            allEntries.Add(entry);

            List<BookingEntry> byResource;
            // Entries are grouped by the booker's e-mail, so bookers that share an e-mail share
            // a bucket, and a null e-mail makes the dictionary throw.
            if (entriesByResource.ContainsKey(entry.Resource.Email)) {
                byResource = entriesByResource[entry.Resource.Email];
            } else {
                byResource = new List<BookingEntry>();
                entriesByResource.Add(entry.Resource.Email, byResource);
            }
            byResource.Add(entry);

            string name = entry.ItemName;
            List<BookingEntry> byName;
            if (entriesByName.ContainsKey(name)) {
                byName = entriesByName[name];
            } else {
                byName = new List<BookingEntry>();
                entriesByName.Add(name, byName);
            }
            byName.Add(entry);

            // The first booker seen for an e-mail is kept. Later bookers with the same e-mail do
            // not replace it.
            if (!resources.ContainsKey(entry.Resource.Email)) {
                resources.Add(entry.Resource.Email, entry.Resource);
            }
        }

        private Dictionary<string, List<BookingEntry>> entriesByResource;

        private Dictionary<string, BookingResource> resources;

        private Dictionary<string, List<BookingEntry>> entriesByName;

        private List<BookingEntry> allEntries;
    }
}
