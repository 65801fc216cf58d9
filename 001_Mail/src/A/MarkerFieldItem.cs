namespace A
{
    /// <summary>
    /// A Net2 user field: its name (e.g. "Field10_50") and the label shown for it.
    /// </summary>
    public class MarkerFieldItem
    {
        private readonly string m_name;
        private readonly string m_label;

        public MarkerFieldItem(string name, string label)
        {
            m_name = name;
            m_label = label;
        }

        public string GetName()
        {
            return m_name;
        }

        public override string ToString()
        {
            return m_label;
        }
    }
}
