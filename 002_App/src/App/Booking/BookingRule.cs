using System.Collections.Generic;

namespace App.Booking {
    /// <summary>
    /// A named rule with an ordered list of ACU ids.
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

        public List<int> AcuIds {
            get => acuIds;
            set => acuIds = value;
        }

        /// <summary>
        /// This hides object.Equals instead of overriding it. Hash-based collections and
        /// object.Equals calls do not use it. RuleValue is ignored, and ACU ids are compared in order,
        /// so [1,2] differs from [2,1].
        /// </summary>
        public new bool Equals(object obj) {
            BookingRule other = obj as BookingRule;
            if (other == null || RuleName != other.RuleName) {
                return false;
            }
            if (other.AcuIds == null && AcuIds == null) {
                return true;
            }
            if (other.AcuIds == null && AcuIds != null || other.AcuIds != null && AcuIds == null || other.AcuIds.Count != AcuIds.Count) {
                return false;
            }
            for (int i = 0; i < other.AcuIds.Count; i++) {
                if (other.AcuIds[i] != AcuIds[i]) {
                    return false;
                }
            }
            return true;
        }

        private string ruleName;

        private string ruleValue;

        private List<int> acuIds;
    }
}
