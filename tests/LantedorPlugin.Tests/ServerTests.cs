using System.Linq;
using System.Threading;
using System.Xml.Linq;
using LantedorPlugin.Models;
using LantedorPlugin.UI.ViewModels;
using Xunit;

namespace LantedorPlugin.Tests
{
    public class ServerTests
    {
        [Fact]
        public void ServerXmlValidatesAGoodElementAndRefusesAPortThatIsNotANumber()
        {
            string error;
            Assert.True(ServerModel.Validate(TestServer.Xml(), out error));
            Assert.Equal("", error);
            Assert.Equal("localhost:5500", ServerModel.Parse(TestServer.Xml()).HostAndPort);

            Assert.False(ServerModel.Validate(TestServer.Xml(port: "fifty"), out error));
            Assert.Equal("Unexpected situation was happened during parsing a server config.", error);
        }

        [Theory]
        [InlineData("admin", "Connected Successfully")]
        [InlineData("wrong", "Failed To Connect")]
        public void TestConnectionLogsOnWithThePageSettings(string password, string result)
        {
            using (var viewModel = new ServerConfigViewModel(new XDocument(TestServer.Xml(password))))
            {
                viewModel.TestConnectionCommand.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => viewModel.IsTestConnectionEnabled && viewModel.TestResult != null
                                                     && viewModel.TestResult != "Testing ...", 10000));
                Assert.Equal(result, viewModel.TestResult);
            }
        }

        [Fact]
        public void DiscoveryGivesOneNodePerCameraOfTheServer()
        {
            var api = new LantedorApiWrapper();
            XElement cameras = api.DiscoverDescendents(ServerModel.Parse(TestServer.Xml())).Root.Element("node").Element("children");

            Assert.Equal(new[] { "Entrance", "Car park" }, cameras.Elements("node").Select(n => (string)n.Element("name")));
            CameraModel carPark = CameraModel.Parse(cameras.Elements("node").Last().Element("configuration").Element("camera"));
            Assert.Equal(2, carPark.LogicalId);
            Assert.True(carPark.IsPtzEnabled);
            Assert.Equal("localhost", carPark.Server.HostOrIP);

            // No server answers on another port: the collection node comes without children.
            XElement none = api.DiscoverDescendents(ServerModel.Parse(TestServer.Xml(port: "5501"))).Root.Element("node");
            Assert.Null(none.Element("children"));
        }
    }
}
