namespace App.Booking {
    public class BookingResource {
        public BookingResource() {
        }

        public string ResourceCode {
            get => resourceCode;
            set => resourceCode = value;
        }

        public string ResourceLabel {
            get => resourceLabel;
            set => resourceLabel = value;
        }

        public string ResourceNote {
            get => resourceNote;
            set => resourceNote = value;
        }

        /// <summary>
        /// Combines code, label and note with fixed separator texts. Null parts print as empty.
        /// </summary>
        public override string ToString() => ResourceCode + Messages.U() + ResourceLabel + Messages.bV() + ResourceNote + Messages.bv();

        private string resourceCode;

        private string resourceLabel;

        private string resourceNote;
    }
}
