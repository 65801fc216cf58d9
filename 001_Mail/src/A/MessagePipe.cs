using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Licensing;
using Newtonsoft.Json;

namespace A
{
    /// <summary>
    /// Client end of a named pipe carrying messages of type T, one JSON text per line. Replies are
    /// read on a background thread and handed to the response callback; failures go to the error
    /// callback.
    /// </summary>
    public class MessagePipe<T>
    {
        private readonly string m_server;
        private readonly string m_name;
        private readonly ManualResetEvent m_connected = new ManualResetEvent(false);
        private Action<ResponseEventArgs<T, T>, T> m_onResponse;
        private Action<Exception> m_onError;
        private NamedPipeClientStream m_pipe;
        private StreamWriter m_writer;
        private T m_lastSent;
        private volatile bool m_closed;

        /// <param name="server">The machine the pipe is on, "." for this one.</param>
        /// <param name="name">The pipe's name.</param>
        public MessagePipe(string server, string name)
        {
            m_server = server;
            m_name = name;
        }

        public void SetResponseHandler(Action<ResponseEventArgs<T, T>, T> onResponse)
        {
            m_onResponse = onResponse;
        }

        public void SetErrorHandler(Action<Exception> onError)
        {
            m_onError = onError;
        }

        /// <summary>
        /// Starts connecting and reading in the background.
        /// </summary>
        public void Open()
        {
            m_pipe = new NamedPipeClientStream(m_server, m_name, PipeDirection.InOut);
            new Thread(Run) { IsBackground = true, Name = m_name }.Start();
        }

        /// <summary>
        /// Waits for the connection; false when it was not made within the time.
        /// </summary>
        public bool WaitForConnection(int milliseconds)
        {
            return m_connected.WaitOne(milliseconds);
        }

        public void Send(T message)
        {
            try
            {
                m_lastSent = message;
                m_writer.WriteLine(JsonConvert.SerializeObject(message));
            }
            catch (Exception ex)
            {
                m_onError?.Invoke(ex);
            }
        }

        public void Close()
        {
            m_closed = true;
            m_pipe?.Dispose();
        }

        private void Run()
        {
            try
            {
                m_pipe.Connect();
                m_writer = new StreamWriter(m_pipe) { AutoFlush = true };
                m_connected.Set();
                StreamReader reader = new StreamReader(m_pipe);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    T response = JsonConvert.DeserializeObject<T>(line);
                    m_onResponse?.Invoke(new ResponseEventArgs<T, T>(m_lastSent, response), response);
                }
            }
            catch (Exception ex)
            {
                // After Close() the reading ends as the pipe is closed; that is no error.
                if (!m_closed)
                {
                    m_onError?.Invoke(ex);
                }
            }
        }
    }
}
