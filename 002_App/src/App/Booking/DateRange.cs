/*
 * Holds a mutable start and end time, prints them in one fixed format with the invariant culture,
 * and offers helpers that widen a range or snap a time to the start or end of its day.
 */
using System;
using System.Globalization;

namespace App.Booking {
    public class DateRange {
        private static readonly string dateFormat = Messages.r();

        private static readonly CultureInfo culture = CultureInfo.InvariantCulture;

        private DateTime startTime;

        private DateTime endTime;

        /// <summary>
        /// The empty range starts at MaxValue and ends at MinValue, so IsValidRange is false.
        /// Min/max folds such as BookingIndex.KeyRange then take any real time on the first
        /// comparison.
        /// </summary>
        public DateRange() {
            StartTime = DateTime.MaxValue;
            EndTime = DateTime.MinValue;
        }

        /// <summary>
        /// this() runs first and sets the empty range, then both ends are overwritten. A start
        /// later than the end is kept as given and simply reads as invalid.
        /// </summary>
        public DateRange(DateTime start, DateTime end) : this() {
            StartTime = start;
            EndTime = end;
        }

        public DateTime StartTime {
            get => startTime;
            set => startTime = value;
        }

        public DateTime EndTime {
            get => endTime;
            set => endTime = value;
        }

        public string StartText => StartTime.ToString(dateFormat, culture);

        public string EndText => EndTime.ToString(dateFormat, culture);

        /// <summary>
        /// Strict: equal start and end count as invalid, and ToString then prints Messages.bw()
        /// instead of the times.
        /// </summary>
        public bool IsValidRange => StartTime < EndTime;

        /// <summary>
        /// Negative arguments shrink the range instead of widening it. AddMinutes throws
        /// ArgumentOutOfRangeException if a result would fall outside the DateTime range.
        /// </summary>
        public void ExtendBy(int minutesBefore, int minutesAfter) {
            StartTime = StartTime.AddMinutes(-1 * minutesBefore);
            EndTime = EndTime.AddMinutes(minutesAfter);
        }

        /// <summary>
        /// Ends at 23:59:59 with zero milliseconds. The result's Kind is Unspecified whatever the
        /// input's Kind.
        /// </summary>
        public static DateTime EndOfDay(DateTime day) => new DateTime(day.Year, day.Month, day.Day, 23, 59, 59);

        public static DateTime StartOfDay(DateTime day) => new DateTime(day.Year, day.Month, day.Day, 0, 0, 0);

        public override string ToString() {
            if (IsValidRange) {
                return StartText + Messages.bW() + EndText;
            }
            return Messages.bw();
        }

        /// <summary>
        /// Exact parse with the same format and culture as StartText and EndText, so the printed
        /// text parses back. Any other shape throws FormatException.
        /// </summary>
        public static DateTime ParseDate(string text) => DateTime.ParseExact(text, dateFormat, culture);
    }
}
