/*
 * Tests the extension builder, the extensions it makes, and the list that holds them.
 * ExtensionBuilder maps each OmnicastExtensionType to a Guid and back, and builds an IExtension
 * from either. ToOmnicastXml writes an extension's driver settings and then its advanced settings
 * as indented element lines. ExtensionList decides which additions it accepts and compares two
 * lists by value. Settings reach an extension as serialized strings from the configuration
 * classes, so several tests also check that those strings round-trip.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Lantedor.Archiver.Common;
using Lantedor.Archiver.Common.Extensions;
using Xunit;

namespace Lantedor.Archiver.Common.Tests
{
    public class ExtensionTests
    {
        /// <summary>
        /// Port defaults to 0. ExtensionList.Add refuses that port for GE but accepts it for Axis,
        /// as the Add test shows.
        /// </summary>
        private static IExtension Build(OmnicastExtensionType type, ushort port = 0)
        {
            return ExtensionBuilder.Build(type, port);
        }

        /// <summary>
        /// Asserts that each Add succeeds, so a refused extension fails the test here rather than
        /// leaving a shorter list that would make a later comparison pass or fail for the wrong
        /// reason.
        /// </summary>
        private static ExtensionList List(params IExtension[] extensions)
        {
            var list = new ExtensionList();
            foreach (IExtension extension in extensions)
            {
                Assert.True(list.Add(extension));
            }
            return list;
        }

        [Fact]
        public void Builder_BuildsEveryTypeFromItsGuid_ExceptTheThreeItCannotBuild()
        {
            foreach (OmnicastExtensionType type in Enum.GetValues(typeof(OmnicastExtensionType)))
            {
                Guid id = ExtensionBuilder.ToExtensionId(type);
                Assert.Equal(type, ExtensionBuilder.ToOmnicastExtensionType(id));
                // These three types map to a Guid and back like the rest, but Build throws
                // ArgumentOutOfRangeException for them.
                if (type == OmnicastExtensionType.Archiver || type == OmnicastExtensionType.UPnP || type == OmnicastExtensionType.ZeroConf)
                {
                    Assert.Throws<ArgumentOutOfRangeException>(() => ExtensionBuilder.Build(id, 8100));
                    continue;
                }
                IExtension extension = ExtensionBuilder.Build(id, 8100);
                Assert.Equal(type, extension.ExtensionType);
                // Every extension that can be built writes, with a two-space indent, at least one
                // element with ElementType="1".
                Assert.Contains("ElementType=\"1\"", ((ExtensionBase)extension).ToOmnicastXml("  "));
            }
            // Guid.Empty matches no type, so the reverse lookup throws instead of returning a
            // default.
            Assert.Throws<ArgumentOutOfRangeException>(() => ExtensionBuilder.ToOmnicastExtensionType(Guid.Empty));
        }

        [Fact]
        public void ToOmnicastXml_WritesDriverSettingsThenValidAdvancedSettings()
        {
            IExtension axis = Build(OmnicastExtensionType.Axis);
            // Vendor settings go in as the serialized configuration string, not as an object.
            axis.SpecificSettings = new XmlAxisExtensionConfiguration { RtspPort = 8554, UseHttps = true }.Serialize();
            axis.AdvancedSettings = new XmlAdvancedSettings
            {
                new XmlSettingItem { Name = "Retries", Value = "4" },
                new XmlSettingItem { Name = "Mode", Value = "fast" },
                new XmlSettingItem { Name = "bad name", Value = "1" }
            }.Serialize();

            string xml = ((ExtensionBase)axis).ToOmnicastXml("\t");

            // Each line starts with the given indent and ends in CRLF, and 8554 is written with
            // ValueType 0.
            Assert.Contains("\t<RtspPort ElementType=\"1\" ValueType=\"0\">8554</RtspPort>\r\n", xml);
            // The true UseHttps flag is written as 1.
            Assert.Contains("<UseHttps ElementType=\"1\" ValueType=\"0\">1</UseHttps>", xml);
            // Timeout3 is not set here, yet it is written as 15.
            Assert.Contains("<Timeout3 ElementType=\"1\" ValueType=\"0\">15</Timeout3>", xml);
            // Advanced settings follow the driver settings in the order given. Retries (4) gets
            // ValueType 0 and Mode (fast) gets ValueType 1, and the item named "bad name" is not
            // written after them.
            Assert.EndsWith("\t<Retries ElementType=\"1\" ValueType=\"0\">4</Retries>\r\n\t<Mode ElementType=\"1\" ValueType=\"1\">fast</Mode>\r\n", xml);
        }

        [Fact]
        public void VendorConfiguration_RoundTrips_AndBoschWritesItsVrmServersByPriority()
        {
            var config = new XmlBoschExtensionConfiguration(1900) { DefaultPassword = "pw" };
            config.VRMServers.Add(new VRMLogin(2, "http://localhost:2", "second", "p2"));
            config.VRMServers.Add(new VRMLogin(1, "http://localhost:1", "first", "p1"));

            // Serialize followed by Deserialize keeps the discovery port and both VRM logins.
            XmlBoschExtensionConfiguration read = XmlBoschExtensionConfiguration.Deserialize(config.Serialize());
            Assert.Equal(1900, read.DiscoveryPort);
            Assert.Equal(2, read.VRMServers.Count);
            // Input that is not a Bosch configuration still deserializes, falling back to
            // discovery port 1800.
            Assert.Equal(1800, XmlBoschExtensionConfiguration.Deserialize("<not-a-config/>").DiscoveryPort);

            IExtension bosch = Build(OmnicastExtensionType.Bosch, 1900);
            bosch.SpecificSettings = config.Serialize();
            string xml = ((ExtensionBase)bosch).ToOmnicastXml("");
            // DiscoveryPort reads 1900, the port given both to Build and to the configuration.
            Assert.Equal(1900, bosch.DiscoveryPort);
            Assert.Contains("<ConnectionType ElementType=\"1\" ValueType=\"0\">0</ConnectionType>", xml);
            // The login with priority 1 ("first") is written before the one with priority 2
            // ("second"), even though it was added second.
            Assert.True(xml.IndexOf("first", StringComparison.Ordinal) < xml.IndexOf("second", StringComparison.Ordinal));
            Assert.Contains("<_1 ElementType=\"0\" ValueType=\"0\">", xml);
        }

        [Fact]
        public void ToOmnicastXml_EscapesSettingAndVrmServerValues()
        {
            var config = new XmlBoschExtensionConfiguration(1900);
            config.VRMServers.Add(new VRMLogin(1, "http://vrm/?a=1&b=2", "<admin>", "p1"));
            IExtension bosch = Build(OmnicastExtensionType.Bosch, 1900);
            bosch.SpecificSettings = config.Serialize();
            bosch.AdvancedSettings = new XmlAdvancedSettings { new XmlSettingItem { Name = "Mode", Value = "fast&<safe>" } }.Serialize();

            // Wrapping the lines in one root and parsing them fails on any unescaped & or <.
            // Reading Url, Username and Mode back checks that the original text comes out
            // unchanged.
            XElement driver = XElement.Parse("<Driver>" + ((ExtensionBase)bosch).ToOmnicastXml("") + "</Driver>");

            Assert.Equal("http://vrm/?a=1&b=2", driver.Descendants("Url").Single().Value);
            Assert.Equal("<admin>", driver.Descendants("Username").Single().Value);
            Assert.Equal("fast&<safe>", driver.Element("Mode").Value);
        }

        [Fact]
        public void Add_RefusesDuplicatesPortZeroSamePortAndAnEleventhInstance()
        {
            var list = new ExtensionList();
            Assert.True(list.Add(Build(OmnicastExtensionType.Axis)));
            // A second Axis is refused as a duplicate of the first.
            Assert.False(list.Add(Build(OmnicastExtensionType.Axis)));
            // A GE instance at port 0 is refused.
            Assert.False(list.Add(Build(OmnicastExtensionType.GE, 0)));
            for (ushort port = 8001; port <= 8010; port++)
            {
                Assert.True(list.Add(Build(OmnicastExtensionType.GE, port)));
            }
            // Port 8005 is already held by a GE instance.
            Assert.False(list.Add(Build(OmnicastExtensionType.GE, 8005)));
            // The ten GE instances at 8001 to 8010 fill the list, so an eleventh is refused even
            // on a free port.
            Assert.False(list.Add(Build(OmnicastExtensionType.GE, 8011)));
            // The count of 11 is the first Axis plus the ten GE instances, with none of the
            // refused ones added.
            Assert.Equal(11, list.Count);
            // Find by type and Find by the type's ExtensionId both return the very instance held
            // at index 0.
            Assert.Same(list[0], list.Find(OmnicastExtensionType.Axis));
            Assert.Same(list[0], list.Find(AxisExtension.ExtensionId));
        }

        [Fact]
        public void Equals_AndChangedExtensions_CompareExtensionsByValue()
        {
            ExtensionList first = List(Build(OmnicastExtensionType.Axis), Build(OmnicastExtensionType.Sony));
            ExtensionList second = List(Build(OmnicastExtensionType.Sony), Build(OmnicastExtensionType.Axis));
            // Equality ignores order: Axis, Sony equals Sony, Axis.
            Assert.True(first.Equals(second));
            Assert.Empty(first.ChangedExtensions(second));

            // Changes one extension in the second list only, through its serialized settings.
            second.Find(OmnicastExtensionType.Sony).SpecificSettings = new XmlSonyExtensionConfiguration { UseHttps = true }.Serialize();
            Assert.False(first.Equals(second));
            // ChangedExtensions reports the Guid of each extension whose settings differ, which
            // here is only Sony.
            Assert.Equal(new[] { SonyExtension.ExtensionId }, first.ChangedExtensions(second));

            ExtensionList third = List(Build(OmnicastExtensionType.Axis), Build(OmnicastExtensionType.Pelco));
            // An extension present in only one list also counts as changed. Sony, missing from
            // third, and Pelco, missing from first, are both listed, in that order.
            Assert.Equal(new[] { SonyExtension.ExtensionId, PelcoExtension.ExtensionId }, first.ChangedExtensions(third));
        }

        [Fact]
        public void ChangedExtensions_ComparesInstancesThatShareAGuidAsAGroup()
        {
            IExtension[] first = { Build(OmnicastExtensionType.GE, 8001), Build(OmnicastExtensionType.GE, 8002), Build(OmnicastExtensionType.GE, 8001), Build(OmnicastExtensionType.GE, 8003) };
            foreach (IExtension extension in first)
            {
                // Giving all four GE instances one OmnicastGuid makes ChangedExtensions compare
                // them as one group.
                extension.OmnicastGuid = GEMpeg4Extension.ExtensionId;
            }

            // The same instances in either order form matching groups, so nothing is reported.
            Assert.Empty(List(first[0], first[1]).ChangedExtensions(List(first[1], first[0])));
            // Ports 8001, 8002 against 8001, 8003 differ, so the group's Guid is reported once.
            Assert.Equal(new[] { GEMpeg4Extension.ExtensionId }, List(first[0], first[1]).ChangedExtensions(List(first[2], first[3])));
        }
    }
}
