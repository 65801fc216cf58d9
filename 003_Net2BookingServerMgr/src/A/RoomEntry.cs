namespace A
{
    /// <summary>
    /// An Entra room: its mailbox address is the id, shown by its display name.
    /// </summary>
    public class RoomEntry
    {
        private string mailbox;
        private string displayName;

        public string A()
        {
            return mailbox;
        }

        public void A(string mailbox)
        {
            this.mailbox = mailbox;
        }

        public string a()
        {
            return displayName;
        }

        public void a(string displayName)
        {
            this.displayName = displayName;
        }

        public override string ToString()
        {
            return displayName;
        }
    }
}
