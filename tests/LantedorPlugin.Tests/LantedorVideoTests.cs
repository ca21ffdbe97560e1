/*
 * Calls the plug-in's LantedorVideo object the way its host does. It discovers cameras from a
 * server element and runs actions against a camera's configuration document. The camera
 * configurations that discovery returns are parsed back into CameraModel to check their fields.
 */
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
    /// The host's calls through the plug-in's start.
    /// </summary>
    public class LantedorVideoTests
    {
        [Fact]
        public void DiscoveryGivesOneNodePerCameraOfTheServer()
        {
            // Discovery returns one collection node for the server. Its children element holds one
            // node per camera, each with a name and a configuration that wraps the camera's XML.
            XElement cameras = TestServer.Plugin.DiscoverCameras(new XDocument(TestServer.Xml())).Root.Element("node").Element("children");

            Assert.Equal(new[] { "Entrance", "Car park" }, cameras.Elements("node").Select(n => (string)n.Element("name")));
            CameraModel carPark = CameraModel.Parse(cameras.Elements("node").Last().Element("configuration").Element(CameraModel.XML_ROOT));
            Assert.Equal(2, carPark.LogicalId);
            Assert.True(carPark.IsPtzEnabled);
            Assert.Equal("localhost", carPark.Server.HostOrIP);

            // No server answers on another port: the collection node comes without children.
            XElement none = TestServer.Plugin.DiscoverCameras(new XDocument(TestServer.Xml(port: "5501"))).Root.Element("node");
            // With no server answering, the children element is absent, not empty.
            Assert.Null(none.Element("children"));
        }

        [Fact]
        public void DiscoveryGivesEveryCameraOfAServerWithMoreThanAHundred()
        {
            // The directory file lists 101 cameras on port 5600, one more than a hundred. Each
            // camera has a fresh id, and all are online and without PTZ.
            string directory = Path.Combine(Path.GetTempPath(), "LantedorPlugin.Tests.Directory.xml");
            new XElement("directory", new XElement("server", new XAttribute("host", "localhost"), new XAttribute("port", 5600),
                                                   new XAttribute("user", "admin"), new XAttribute("password", "admin"),
                Enumerable.Range(1, 101).Select(i => new XElement("camera", new XAttribute("id", Guid.NewGuid()),
                    new XAttribute("name", "Camera " + i), new XAttribute("logicalid", i), new XAttribute("description", ""),
                    new XAttribute("online", true), new XAttribute("ptz", false), new XAttribute("presets", 0))))).Save(directory);
            // The variable names the directory file for this test. It is cleared in finally so
            // that later tests do not see this server list.
            Environment.SetEnvironmentVariable("LANTEDOR_SDK_DIRECTORY", directory);
            try
            {
                XElement cameras = TestServer.Plugin.DiscoverCameras(new XDocument(TestServer.Xml(port: "5600"))).Root.Element("node").Element("children");
                Assert.Equal(101, cameras.Elements("node").Count());
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANTEDOR_SDK_DIRECTORY", null);
            }
        }

        [Fact]
        public void AGotoPresetActionSendsTheCameraToItsPreset()
        {
            // The camera's configuration is turned into a document, which is the form RunAction
            // takes.
            XDocument carPark = TestServer.Camera("Car park").ToXmlDocument();

            Assert.True(TestServer.Plugin.RunAction(GotoPresetAction.GeneratePresetActionXml(6), carPark));
            // The configuration is parsed again from the same document to reach its server and the
            // NVR entity the action changed.
            CameraModel camera = CameraModel.Parse(carPark);
            Assert.Equal(6, ((Camera)camera.Server.NVR.GetEntity(new Guid(camera.DeviceId))).CurrentPreset);

            // An action of no known type runs nothing.
            Assert.False(TestServer.Plugin.RunAction(XDocument.Parse("<action><actiontype>9</actiontype></action>"), carPark));
        }
    }
}
