/*
 * Stands in for the SDK's engine, the client's connection to one video server. LogOn connects only when the
 * directory file lists the server with that host, port, user and password; the certificate is not checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lantedor.Sdk.Entities;

namespace Lantedor.Sdk
{
    public class Engine : IDisposable
    {
        private SdkDirectory.Server _server;

        public Engine()
        {
            ActionManager = new ActionManager(this);
            ReportManager = new ReportManager(this);
        }

        public int ConnectionRetry { get; set; }

        public bool IsConnected
        {
            get { return _server != null; }
        }

        public ActionManager ActionManager { get; private set; }

        public ReportManager ReportManager { get; private set; }

        public void LogOn(string server, string username, string password, int port, string certificate)
        {
            _server = SdkDirectory.Find(server, port, username, password);
        }

        public void LogOff()
        {
            _server = null;
        }

        public void Dispose()
        {
            LogOff();
        }

        /// <summary>
        /// The connected server's entity with this id, or null (also when not connected).
        /// </summary>
        public Entity GetEntity(Guid entityGuid)
        {
            return Cameras.FirstOrDefault(c => c.Guid == entityGuid);
        }

        internal IEnumerable<Camera> Cameras
        {
            get { return _server != null ? _server.Cameras : Enumerable.Empty<Camera>(); }
        }

        internal Camera GetCamera(Guid cameraGuid)
        {
            var camera = GetEntity(cameraGuid) as Camera;
            if (camera == null)
            {
                throw new InvalidOperationException("No camera " + cameraGuid + " on a connected server.");
            }
            return camera;
        }
    }
}
