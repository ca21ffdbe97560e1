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
    /// The server of the SDK stand-in's directory file (LantedorDirectory.xml): localhost:5500, user admin.
    /// </summary>
    internal static class TestServer
    {
        static TestServer()
        {
            ServerModel.InitializeEngineDictionary();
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
            XDocument nodes = new LantedorApiWrapper().DiscoverDescendents(ServerModel.Parse(Xml()));
            XElement node = nodes.Descendants("node").Single(n => (string)n.Element("name") == name);
            return CameraModel.Parse(node.Element("configuration").Element(CameraModel.XML_ROOT));
        }
    }
}
