/*
 * Checks the plug-in's server settings: validation of a server element, with its error text, and
 * the configuration page's connection test. The test runs asynchronously, so the check polls until
 * a final result shows.
 */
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
            // A good element gives true, an empty error and a host and port of localhost:5500.
            Assert.True(TestServer.Plugin.ValidateServer(new XDocument(TestServer.Xml()), out error));
            Assert.Equal("", error);
            Assert.Equal("localhost:5500", ServerModel.Parse(TestServer.Xml()).HostAndPort);

            // A port that is not a number fails validation with a fixed parsing message.
            Assert.False(TestServer.Plugin.ValidateServer(new XDocument(TestServer.Xml(port: "fifty")), out error));
            Assert.Equal("Unexpected situation was happened during parsing a server config.", error);
        }

        [Theory]
        [InlineData("admin", "Connected Successfully")]
        [InlineData("wrong", "Failed To Connect")]
        public void TestConnectionLogsOnWithThePageSettings(string password, string result)
        {
            using (ServerConfigViewModel viewModel = TestServer.Plugin.CreateServerConfig(new XDocument(TestServer.Xml(password))))
            {
                viewModel.TestConnectionCommand.Execute(null);

                // This waits up to 10 s until the button is enabled again and the result is
                // neither null nor the in-progress text. SpinUntil returns false on timeout.
                Assert.True(SpinWait.SpinUntil(() => viewModel.IsTestConnectionEnabled && viewModel.TestResult != null
                                                     && viewModel.TestResult != "Testing ...", 10000));
                Assert.Equal(result, viewModel.TestResult);
            }
        }
    }
}
