using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Lantedor.Sdk.Entities;
using LantedorPlugin.Actions;
using LantedorPlugin.Models;
using Xunit;

namespace LantedorPlugin.Tests
{
    /// <summary>
    /// The host's calls through the plug-in's start, with a licence file the licensing stand-in opens.
    /// </summary>
    public class LantedorVideoTests : IDisposable
    {
        private readonly string _licenceFile = Path.GetTempFileName();
        private readonly LantedorVideo _plugin;

        public LantedorVideoTests()
        {
            _plugin = new LantedorVideo(_licenceFile, "password");
        }

        public void Dispose()
        {
            _plugin.Dispose();
            File.Delete(_licenceFile);
        }

        [Fact]
        public void DiscoveryGivesTheServersCameras()
        {
            XDocument nodes = _plugin.DiscoverCameras(new XDocument(TestServer.Xml()));
            Assert.Equal(new[] { "Entrance", "Car park" }, nodes.Descendants(CameraModel.XML_ROOT).Select(c => (string)c.Element("name")));
        }

        [Fact]
        public void AGotoPresetActionSendsTheCameraToItsPreset()
        {
            XDocument carPark = TestServer.Camera("Car park").ToXmlDocument();

            Assert.True(_plugin.RunAction(GotoPresetAction.GeneratePresetActionXml(6), carPark));
            CameraModel camera = CameraModel.Parse(carPark);
            Assert.Equal(6, ((Camera)camera.Server.NVR.GetEntity(new Guid(camera.DeviceId))).CurrentPreset);

            // An action of no known type runs nothing.
            Assert.False(_plugin.RunAction(XDocument.Parse("<action><actiontype>9</actiontype></action>"), carPark));
        }
    }
}
