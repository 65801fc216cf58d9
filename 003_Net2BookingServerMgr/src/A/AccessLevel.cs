namespace A
{
    /// <summary>
    /// An id with a name, shown by its name in combo and list boxes: access levels, departments,
    /// ACUs and the booking system choices.
    /// </summary>
    public class AccessLevel
    {
        private int id;
        private string name;

        public AccessLevel()
        {
        }

        public AccessLevel(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int GetId()
        {
            return id;
        }

        public void SetId(int id)
        {
            this.id = id;
        }

        public string GetName()
        {
            return name;
        }

        public void SetName(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
