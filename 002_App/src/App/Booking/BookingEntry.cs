using System.Collections.Generic;

namespace App.Booking {
    /// <summary>
    /// Hides the base ItemName and ItemRange with its own entry name and resource. The base values
    /// can only be reached by casting to BookingItem.
    /// </summary>
    public class BookingEntry : BookingItem {
        public BookingEntry(string entryName, BookingResource resource, string itemName, DateRange range, string tag) : base(itemName, range) {
            this.entryName = entryName;
            entryResource = resource;
            entryTag = tag;
        }

        /// <summary>
        /// Copy constructor. Through these hiding members, other.ItemName is the entry name and
        /// other.ItemRange is the resource, so all five fields carry over. The range object itself
        /// is shared, not cloned.
        /// </summary>
        public BookingEntry(BookingEntry other) : this(other.ItemName, other.ItemRange, ((BookingItem)other).ItemName, ((BookingItem)other).ItemRange, other.EntryTag) {
        }

        public new string ItemName => entryName;

        public new BookingResource ItemRange => entryResource;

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
