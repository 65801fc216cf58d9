using System;

namespace Licensing
{
    /// <summary>
    /// A reply that arrived for a request sent over a message pipe.
    /// </summary>
    public class ResponseEventArgs<TRequest, TResponse> : EventArgs
    {
        public ResponseEventArgs(TRequest request, TResponse response)
        {
            Request = request;
            Response = response;
        }

        /// <summary>
        /// The last message sent before the reply came.
        /// </summary>
        public TRequest Request { get; }

        public TResponse Response { get; }
    }
}
