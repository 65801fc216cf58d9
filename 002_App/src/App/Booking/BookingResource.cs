namespace App.Booking {
    public class BookingResource {
        public BookingResource() {
        }

        public string FirstName {
            get => firstName;
            set => firstName = value;
        }

        public string Surname {
            get => surname;
            set => surname = value;
        }

        public string Email {
            get => email;
            set => email = value;
        }

        /// <summary>
        /// Combines first name, surname and e-mail with fixed separator texts. Null parts print as empty.
        /// </summary>
        public override string ToString() => FirstName + Messages.U() + Surname + Messages.bV() + Email + Messages.bv();

        private string firstName;

        private string surname;

        private string email;
    }
}
