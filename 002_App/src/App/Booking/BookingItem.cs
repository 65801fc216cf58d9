/*
 * Holds an item name and its date range, and builds a widened copy of that range on request.
 */
using System.Collections.Generic;

namespace App.Booking {
    public class BookingItem {

        public BookingItem(string name, DateRange range) {
            itemName = name;
            itemRange = range;
        }

        public string ItemName => itemName;

        public DateRange ItemRange => itemRange;

        /// <summary>
        /// Copies start and end into a new DateRange first, so the item's own range is not changed.
        /// Example: 10:00–11:00 with (15, 5) gives 09:45–11:05.
        /// </summary>
        public DateRange WithMargins(int minutesBefore, int minutesAfter) {
            DateRange range = new DateRange(itemRange.StartTime, itemRange.EndTime);
            range.ExtendBy(minutesBefore, minutesAfter);
            return range;
        }

        public override string ToString() {
            List<string> parts = new List<string>();
            parts.Add(Messages.bt() + itemName);
            parts.Add(string.Format(Messages.bU(), itemRange));
            return string.Join(Messages.Bt(), parts);
        }

        protected string itemName;

        protected DateRange itemRange;
    }
}
