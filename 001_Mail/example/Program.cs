/*
 * Runs a console demonstration in three steps: it lists the operator roles, drives a ServiceClient
 * through its availability, connect, status and settings calls, and then plays one request and
 * reply over a named pipe. For the pipe step a background thread runs Answer as the server end
 * while Main uses a MessagePipe<string> as the client. An AutoResetEvent lets the response
 * callback tell Main that the reply has been handled, and each message crosses the pipe as JSON
 * wrapped once more as a JSON string.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using B;
using Mail.Views;
using Newtonsoft.Json;

namespace Example
{
    internal class ExampleSettings : SettingsStore
    {
        public override string SettingsFileName => "example-settings.json";

        public override string SettingsDisplayName => "Example";
    }

    /// <summary>
    /// The operator roles, the pipe client to the access server's web server service, and the
    /// messages it exchanges, shown over a pipe that this program answers itself.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("Operator roles:");
            foreach (RoleItem role in new RoleList())
            {
                // {0,2} right-aligns the level in two columns, so levels up to 99 line up.
                Console.WriteLine("  {0,2}  {1}", role.RoleLevel, role);
            }

            using (ServiceClient<ExampleSettings> client = new ServiceClient<ExampleSettings>(new ExampleSettings()))
            {
                Console.WriteLine("Web server service available: {0}", client.IsServiceAvailable());
                // Arguments are evaluated left to right, so Connect runs before PushStatusRequest
                // and that before FetchSettings.
                Console.WriteLine("Connected: {0}; status granted: {1}; settings fetched: {2}",
                                  client.Connect(), client.PushStatusRequest(), client.FetchSettings() != null);
            }

            // A request and its answer as they travel over the service's pipe.
            string pipeName = "example-" + Guid.NewGuid().ToString("N");
            // A background thread does not keep the process alive, so Main can end even if Answer
            // is still blocked waiting for a client.
            Thread service = new Thread(() => Answer(pipeName)) { IsBackground = true };
            service.Start();
            using (AutoResetEvent answered = new AutoResetEvent(false))
            {
                A.MessagePipe<string> pipe = new A.MessagePipe<string>(".", pipeName);
                // The pipe hands over the reply already unwrapped from its outer JSON string; the
                // handler then reads it as a ServiceMessage and its Payload as a ServiceResponse,
                // where error code 0 counts as granted.
                pipe.SetResponseHandler((args, reply) =>
                {
                    Console.WriteLine("Reply:   {0}", reply);
                    ServiceResponse response = JsonConvert.DeserializeObject<ServiceResponse>(JsonConvert.DeserializeObject<ServiceMessage>(reply).Payload);
                    Console.WriteLine("Permission granted: {0}, data: {1}", response.ErrorCode == 0, response.Data);
                    answered.Set();
                });
                pipe.SetErrorHandler(ex => Console.WriteLine("Pipe error: {0}", ex.Message));
                pipe.Open();
                Console.WriteLine("Pipe connected: {0}", pipe.WaitForConnection(5000));
                string request = JsonConvert.SerializeObject(new ServiceMessage { Command = Localization.LocalizedStrings.I(), Payload = Localization.LocalizedStrings.H() });
                Console.WriteLine("Request: {0}", request);
                pipe.Send(request);
                // Waits at most five seconds, so Main goes on even when no reply is handled.
                answered.WaitOne(5000);
                pipe.Close();
            }
        }

        /// <summary>
        /// Answers one request as the service would: a service response with the permission.
        /// </summary>
        private static void Answer(string pipeName)
        {
            using (NamedPipeServerStream server = new NamedPipeServerStream(pipeName, PipeDirection.InOut))
            {
                server.WaitForConnection();
                StreamReader reader = new StreamReader(server);
                StreamWriter writer = new StreamWriter(server) { AutoFlush = true };
                // The request is read and unwrapped but not used: the reply is the same whatever
                // was asked.
                JsonConvert.DeserializeObject<string>(reader.ReadLine());
                ServiceResponse response = new ServiceResponse { ErrorCode = 0, Message = "granted", Result = 8080, Data = "site-1" };
                ServiceMessage reply = new ServiceMessage { Command = Localization.LocalizedStrings.V(), Payload = JsonConvert.SerializeObject(response) };
                // The inner call makes the ServiceMessage JSON and the outer one wraps it as a
                // JSON string, the form the client's MessagePipe<string> deserializes each line
                // into.
                writer.WriteLine(JsonConvert.SerializeObject(JsonConvert.SerializeObject(reply)));
                Thread.Sleep(500);
            }
        }
    }
}
