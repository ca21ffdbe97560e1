/*
 * Stands in for the video server's directory: reads the servers and their cameras from the directory file that
 * the environment variable LANTEDOR_SDK_DIRECTORY names, or from LantedorDirectory.xml beside this assembly.
 * Each file is read once; the cameras it gives keep the state that recording and PTZ commands change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Lantedor.Sdk.Entities;

namespace Lantedor.Sdk
{
    internal static class SdkDirectory
    {
        public const string PathVariable = "LANTEDOR_SDK_DIRECTORY";
        public const string DefaultFileName = "LantedorDirectory.xml";

        private static readonly Dictionary<string, List<Server>> _files = new Dictionary<string, List<Server>>();

        internal class Server
        {
            public string Host;
            public int Port;
            public string User;
            public string Password;
            public List<Camera> Cameras;
        }

        /// <summary>
        /// The server with this host (case ignored), port, user and password, or null.
        /// </summary>
        public static Server Find(string host, int port, string user, string password)
        {
            return Servers().FirstOrDefault(s => string.Equals(s.Host, host, StringComparison.OrdinalIgnoreCase)
                                                 && s.Port == port && s.User == user && s.Password == password);
        }

        private static List<Server> Servers()
        {
            string path = Environment.GetEnvironmentVariable(PathVariable);
            if (string.IsNullOrEmpty(path))
            {
                // CodeBase is where the assembly was loaded from, also when it runs from a shadow copy.
                string folder = Path.GetDirectoryName(new Uri(typeof(SdkDirectory).Assembly.CodeBase).LocalPath);
                path = Path.Combine(folder, DefaultFileName);
            }
            lock (_files)
            {
                List<Server> servers;
                if (!_files.TryGetValue(path, out servers))
                {
                    servers = XDocument.Load(path).Root.Elements("server").Select(s => new Server
                    {
                        Host = (string)s.Attribute("host"),
                        Port = (int)s.Attribute("port"),
                        User = (string)s.Attribute("user"),
                        Password = (string)s.Attribute("password"),
                        Cameras = s.Elements("camera").Select(c => new Camera(c)).ToList()
                    }).ToList();
                    _files.Add(path, servers);
                }
                return servers;
            }
        }
    }
}
