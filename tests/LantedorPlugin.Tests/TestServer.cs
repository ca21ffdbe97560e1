using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LantedorPlugin;
using LantedorPlugin.Models;
using Xunit;

// The plug-in keeps its server engines in one static dictionary, and the SDK stand-in its cameras' state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LantedorPlugin.Tests
{
    /// <summary>
    /// The server of the SDK stand-in's directory file (LantedorDirectory.xml): localhost:5500, user admin, reached
    /// through the plug-in, started as the host starts it, with a licence file the licensing stand-in opens.
    /// </summary>
    internal static class TestServer
    {
        public static readonly LantedorVideo Plugin;

        static TestServer()
        {
            string licenceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LantedorPlugin.Tests.lic");
            File.WriteAllText(licenceFile, "");
            Plugin = new LantedorVideo(licenceFile, "password");
        }

        public static XElement Xml(string password = "admin", string port = "5500")
        {
            return new XElement("server",
                                new XElement("host", new XAttribute("url", "localhost")),
                                new XElement("iphost", ""),
                                new XElement("port", port),
                                new XElement("username", "admin"),
                                new XElement("password", password));
        }

        /// <summary>
        /// The camera of that name, as discovery configures it.
        /// </summary>
        public static CameraModel Camera(string name)
        {
            XDocument nodes = Plugin.DiscoverCameras(new XDocument(Xml()));
            XElement node = nodes.Descendants("node").Single(n => (string)n.Element("name") == name);
            return CameraModel.Parse(node.Element("configuration").Element(CameraModel.XML_ROOT));
        }
    }
}
