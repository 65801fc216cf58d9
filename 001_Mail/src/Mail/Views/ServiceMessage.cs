namespace Mail.Views
{
    /// <summary>
    /// JSON envelope sent both ways over the pipe. Command selects the handler and Payload carries
    /// the text, sometimes itself JSON.
    /// </summary>
    public class ServiceMessage
    {
        #region Properties

        private string command;
        private string payload;

        /// <summary> Gets or sets the command </summary>
        public string Command
        {
            // The property names become the JSON field names, so renaming one changes the wire
            // format.
            get { return command; }
            set { command = value; }
        }

        /// <summary> Gets or sets the payload </summary>
        public string Payload
        {
            get { return payload; }
            set { payload = value; }
        }
        #endregion
    }
}
