using System.Collections.Generic;

namespace App.Booking {
    /// <summary>
    /// A booked item with its own entry name, the booker (Resource) and a tag.
    /// </summary>
    public class BookingEntry : BookingItem {
        public BookingEntry(string entryName, BookingResource resource, string itemName, DateRange range, string tag) : base(itemName, range) {
            this.entryName = entryName;
            entryResource = resource;
            entryTag = tag;
        }

        /// <summary>
        /// Copy constructor: all five fields carry over. The range object itself is shared, not
        /// cloned.
        /// </summary>
        public BookingEntry(BookingEntry other) : this(other.EntryName, other.Resource, other.ItemName, other.ItemRange, other.EntryTag) {
        }

        public string EntryName => entryName;

        public BookingResource Resource => entryResource;

        public string EntryTag => entryTag;

        public override string ToString() {
            List<string> parts = new List<string>();
            parts.Add(Messages.Ch() + entryName);
            parts.Add(string.Format(Messages.CI(), entryResource));
            parts.Add(Messages.bt() + itemName);
            parts.Add(string.Format(Messages.bU(), itemRange));
            return string.Join(Messages.Bt(), parts);
        }

        private string entryName;

        private BookingResource entryResource;

        private string entryTag;
    }
}
