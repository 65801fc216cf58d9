using System.Collections.Generic;

namespace App.Booking {
    /// <summary>
    /// A named rule with an ordered list of day numbers.
    /// </summary>
    public class BookingRule {
        public string RuleName {
            get => ruleName;
            set => ruleName = value;
        }

        public string RuleValue {
            get => ruleValue;
            set => ruleValue = value;
        }

        public List<int> RuleDays {
            get => ruleDays;
            set => ruleDays = value;
        }

        /// <summary>
        /// This hides object.Equals instead of overriding it. Hash-based collections and
        /// object.Equals calls do not use it. RuleValue is ignored, and days are compared in order,
        /// so [1,2] differs from [2,1].
        /// </summary>
        public new bool Equals(object obj) {
            BookingRule other = obj as BookingRule;
            if (other == null || RuleName != other.RuleName) {
                return false;
            }
            if (other.RuleDays == null && RuleDays == null) {
                return true;
            }
            if (other.RuleDays == null && RuleDays != null || other.RuleDays != null && RuleDays == null || other.RuleDays.Count != RuleDays.Count) {
                return false;
            }
            for (int i = 0; i < other.RuleDays.Count; i++) {
                if (other.RuleDays[i] != RuleDays[i]) {
                    return false;
                }
            }
            return true;
        }

        private string ruleName;

        private string ruleValue;

        private List<int> ruleDays;
    }
}
