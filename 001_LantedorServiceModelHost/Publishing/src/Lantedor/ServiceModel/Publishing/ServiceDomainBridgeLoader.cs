using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Lantedor.Diagnostics.Logging;
using Lantedor.ServiceModel.Interop;

namespace Lantedor.ServiceModel.Publishing
{
    /// <summary>
    /// Created by the host in the service domain: publishes the domain on a named pipe, answering each
    /// client with the domain's id and its parent process id, one line each.
    /// </summary>
    public class ServiceDomainBridgeLoader : MarshalByRefObject, IServiceDomainBridgeLoader
    {
        private static readonly ILogger s_logger = GlobalLogManager.GetClassLogger(typeof(ServiceDomainBridgeLoader));

        private string m_namedPipeName;

        /// <summary>
        /// The first pipe instance is listening when this returns; clients are answered on a
        /// background thread.
        /// </summary>
        public void RegisterBridge(string namedPipeName)
        {
            m_namedPipeName = namedPipeName;
            NamedPipeServerStream server = CreateServer();
            var listener = new Thread(() => Listen(server));
            listener.IsBackground = true;
            listener.Name = "Bridge " + namedPipeName;
            listener.Start();
            s_logger.TraceInformation("Bridge of domain '{0}' listening on pipe '{1}'.", AppDomain.CurrentDomain.FriendlyName, namedPipeName);
        }

        private NamedPipeServerStream CreateServer()
        {
            return new NamedPipeServerStream(m_namedPipeName, PipeDirection.Out, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        private void Listen(NamedPipeServerStream server)
        {
            while (true)
            {
                server.WaitForConnection();
                NamedPipeServerStream next = CreateServer();
                try
                {
                    using (var writer = new StreamWriter(server))
                    {
                        writer.WriteLine(AppDomain.CurrentDomain.FriendlyName);
                        writer.WriteLine(AppDomain.CurrentDomain.GetData("ParentProcessId"));
                    }
                }
                catch (IOException ex)
                {
                    s_logger.TraceWarning(ex, "A bridge client left before its answer.");
                }
                server = next;
            }
        }
    }
}
