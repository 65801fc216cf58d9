namespace A
{
    /// <summary>
    /// An Entra room: its mailbox address is the id, shown by its display name.
    /// </summary>
    public class RoomEntry
    {
        private string mailbox;
        private string displayName;

        public string GetMailbox()
        {
            return mailbox;
        }

        public void SetMailbox(string mailbox)
        {
            this.mailbox = mailbox;
        }

        public string GetDisplayName()
        {
            return displayName;
        }

        public void SetDisplayName(string displayName)
        {
            this.displayName = displayName;
        }

        public override string ToString()
        {
            return displayName;
        }
    }
}
