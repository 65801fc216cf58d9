namespace B
{
    #region Using Directives

    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Collects the error messages of one cycle. A message that was already logged in the cycle
    /// before is taken without further notice, so the operator hears of a lasting error once and
    /// not on every cycle.
    /// </summary>
    public class MessageLog
    {
        private readonly List<string> m_Entries = new List<string>();
        private HashSet<string> m_Current = new HashSet<string>();
        private HashSet<string> m_Previous = new HashSet<string>();

        /// <summary>
        /// Begins a cycle.
        /// </summary>
        public void BeginCycle()
        {
            m_Entries.Clear();
        }

        /// <summary>
        /// Logs a message under a note; true when the previous cycle logged it too, false when it is
        /// new, so the caller reports it.
        /// </summary>
        public bool LogRepeated(string p_Message, string p_Note)
        {
            string l_Entry = p_Note + ": " + p_Message;
            m_Entries.Add(l_Entry);
            m_Current.Add(l_Entry);
            return m_Previous.Contains(l_Entry);
        }

        /// <summary>
        /// The messages logged in this cycle.
        /// </summary>
        public IEnumerable<string> Entries()
        {
            return new List<string>(m_Entries);
        }

        /// <summary>
        /// Ends a cycle: its messages are the ones known in the next.
        /// </summary>
        public void EndCycle()
        {
            m_Previous = m_Current;
            m_Current = new HashSet<string>();
            m_Entries.Clear();
        }
    }
}
