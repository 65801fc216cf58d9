namespace Mail.Views
{
    /// <summary>
    /// Reply body decoded from a Payload. ErrorCode 0 counts as permission granted.
    /// </summary>
    public class ServiceResponse
    {
        #region Properties

        private string message;
        private int errorCode;
        private int result;
        private string data;

        /// <summary> Gets or sets the message </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary> Gets or sets the error code </summary>
        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        /// <summary> Gets or sets the result </summary>
        public int Result
        {
            // SyncFromRemote stores the result only when it is above zero. Any difference from the
            // local value still counts as a change.
            get { return result; }
            set { result = value; }
        }

        /// <summary> Gets or sets the data </summary>
        public string Data
        {
            // Stored locally only when it is not empty. A differing value still counts as a
            // change.
            get { return data; }
            set { data = value; }
        }
        #endregion
    }
}
