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

        public int A()
        {
            return id;
        }

        public void A(int id)
        {
            this.id = id;
        }

        public string a()
        {
            return name;
        }

        public void A(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
