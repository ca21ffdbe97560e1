/*
 * Checks that the archiver's XML configuration types round-trip, compare and compute values as
 * expected. It covers role equality, hash codes, encrypted passwords, every concrete compression
 * config found by reflection, best-video-config selection for Sony and VCS caps, resolution
 * presets written into a compression config, discovery address ranges, statistics totals and
 * encoder command lists. Most tests build a value, write it to XML and read it back, then compare
 * fields or the XML text. The role tests share the Xml helper, whose output feeds
 * XmlArchiverRole.Deserialize to produce an independent copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.CompressionConfig;
using Lantedor.Archiver.Common.UnitDiscoveryConfig;
using Lantedor.Archiver.Common.UnitXmlConfig;
using Lantedor.Archiver.Common.VideoStreamXmlCaps;
using Lantedor.Archiver.Common.VideoXmlCaps;
using Lantedor.Archiver.Common.VideoXmlConfig;
using Lantedor.Serialization;
using Lantedor.Synergis.Common.Config.Enumerations;
using Xunit;

namespace Lantedor.Archiver.Common.Tests
{
    public class RoleAndConfigTests
    {
        /// <summary>
        /// Writes the role to compact XML with its declared type, so the role tests can get a
        /// separate copy by reading this text back.
        /// </summary>
        private static string Xml(XmlArchiverRole role)
        {
            return SerializationHelper.SerializeToCompactXml(role, typeof(XmlArchiverRole));
        }

        [Fact]
        public void Role_RoundTripsWithItsEncryptedPassword_AndVrmInfoReadsItsAttributes()
        {
            var role = new XmlArchiverRole();
            // A password is set so that the round trip also carries the encrypted field, not only
            // defaults.
            role.Telnet.EncryptedPassword = new EncryptedPassword("secret");

            XmlArchiverRole read = XmlArchiverRole.Deserialize(Xml(role));

            // The copy read back must equal the original, and its password must still decrypt to
            // the same text, so the stored cipher text survives serialization.
            Assert.True(role.Equals(read));
            Assert.Equal("secret", read.Telnet.EncryptedPassword.DecryptedPassword);
            // Two separately built default roles are equal, so Equals compares values rather than
            // references.
            Assert.True(new XmlArchiverRole().Equals(new XmlArchiverRole()));

            // This element has attributes only, and TrackId is read as the integer 7 from the
            // attribute text.
            XmlVrmInfo vrm = XmlVrmInfo.Deserialize("<XmlVrmInfo TrackId=\"7\" Url=\"http://localhost/vrm\" />");
            Assert.Equal(7, vrm.TrackId);
            Assert.Equal("http://localhost/vrm", vrm.Url);
        }

        [Theory]
        [InlineData("length")]
        [InlineData("thumbnails")]
        [InlineData("password")]
        [InlineData("advanced")]
        public void Role_DifferingInOneSetting_IsNotEqual(string setting)
        {
            var role = new XmlArchiverRole();
            // The other role starts as an equal copy, so each case changes one setting and any
            // inequality comes from that setting alone.
            XmlArchiverRole other = XmlArchiverRole.Deserialize(Xml(role));
            switch (setting)
            {
                case "length": other.MaximumVideoLenght = 30; break;
                case "thumbnails": other.EnableThumbnailsRequests = false; break;
                case "password": other.Telnet.EncryptedPassword = new EncryptedPassword("other"); break;
                case "advanced": other.AdvancedSettings = "<AdvancedSettings />"; break;
            }
            // The typed overload and the object overload must agree, and an argument that is not a
            // role compares unequal.
            Assert.False(role.Equals(other));
            Assert.False(role.Equals((object)other));
            Assert.False(role.Equals("not a role"));
        }

        [Fact]
        public void EqualValues_HaveEqualHashCodes()
        {
            // The two values differ only in their first two arguments (720x480 against 0x0) and
            // are still expected to be equal, so Equals and GetHashCode must both leave those
            // arguments out.
            var ntsc = new ResolutionXml(720, 480, 720, 576, false, 1);
            var palOnly = new ResolutionXml(0, 0, 720, 576, false, 1);
            Assert.True(ntsc.Equals(palOnly));
            Assert.Equal(ntsc.GetHashCode(), palOnly.GetHashCode());

            // Settings built separately with the same Server value must hash alike, as must two
            // default roles.
            Assert.Equal(new XmlNTPSettings { Server = "ntp" }.GetHashCode(), new XmlNTPSettings { Server = "ntp" }.GetHashCode());
            Assert.Equal(new XmlArchiverRole().GetHashCode(), new XmlArchiverRole().GetHashCode());
        }

        [Fact]
        public void EncryptedPassword_RoundTripsAndComparesCipherText_AndTelnetIgnoresItsGreeting()
        {
            var password = new EncryptedPassword("secret");
            // The Password property holds the cipher text, which differs from the plain text,
            // while DecryptedPassword gives the plain text back.
            Assert.NotEqual("secret", password.Password);
            Assert.Equal("secret", password.DecryptedPassword);
            // The same plain text gives equal passwords, so encryption here gives the same result
            // each time, and a change of case gives an unequal one.
            Assert.Equal(password, new EncryptedPassword("secret"));
            Assert.NotEqual(password, new EncryptedPassword("Secret"));

            // A null cipher text decrypts to null. Two null passwords are equal, and null against
            // non-null is unequal whichever side Equals is called on.
            var cleared = new EncryptedPassword { Password = null };
            Assert.Null(cleared.DecryptedPassword);
            Assert.True(cleared.Equals(new EncryptedPassword { Password = null }));
            Assert.False(cleared.Equals(password) || password.Equals(cleared));

            var telnet = new TelnetConfiguration();
            // A different GreetingMessage still compares equal, but a different Port does not.
            Assert.True(telnet.Equals(new TelnetConfiguration { GreetingMessage = "Hello" }));
            Assert.False(telnet.Equals(new TelnetConfiguration { Port = 23 }));
        }

        [Fact]
        public void CompressionConfigs_RoundTripAsXml_AndSonyBitRatesFollowTheProtocol()
        {
            // Collects every non-abstract type in the assembly that derives from
            // VideoCompressionBaseXml. Each one needs a public parameterless constructor for
            // Activator and must be accepted by XmlSerializer.
            Type[] configs = typeof(VideoCompressionBaseXml).Assembly.GetTypes()
                .Where(t => typeof(VideoCompressionBaseXml).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            // More than 30 types guards against the reflection query quietly finding none or only
            // a few.
            Assert.True(configs.Length > 30);
            foreach (Type type in configs)
            {
                var serializer = new XmlSerializer(type);
                var writer = new StringWriter();
                serializer.Serialize(writer, Activator.CreateInstance(type));
                // IsType requires the exact type, so a subclass coming back would fail.
                Assert.IsType(type, serializer.Deserialize(new StringReader(writer.ToString())));
            }

            // Sony bit-rate bounds depend on the protocol version: minimum 64 and maximum 8192 for
            // Version5, and maximum 2048 for Version4.
            Assert.Equal(new[] { 64, 8192, 2048 }, new[] { SonyH264CompressionConfig.GetMinBitRate(SonyProtocolVersion.Version5),
                SonyH264CompressionConfig.GetMaxBitRate(SonyProtocolVersion.Version5), SonyH264CompressionConfig.GetMaxBitRate(SonyProtocolVersion.Version4) });
            Assert.False(SonyH264CompressionConfig.AreBitRatesDiscreet(SonyProtocolVersion.Version6));

            // The list is separated by semicolons and parsed to integers. A single entry that does
            // not parse makes the whole result null rather than a partial list.
            Assert.Equal(new[] { 256, 512 }, new PanasonicVideoStreamXmlCaps { BitrateList = "256;512" }.Supported_Bitrates);
            Assert.Null(new PanasonicVideoStreamXmlCaps { BitrateList = "256;abc" }.Supported_Bitrates);
        }

        [Theory]
        [InlineData(ResolutionPreset.Default, "<CurrRes>12</CurrRes>")]
        [InlineData(ResolutionPreset.Full, "<CurrRes>3</CurrRes>")]
        [InlineData(ResolutionPreset.Medium, "<CurrRes>0</CurrRes>")]
        [InlineData(ResolutionPreset.High, "<CurrRes>5</CurrRes>")]
        public void GetBestVideoConfig_ForSony_PicksFromTheSupportedResolutions(ResolutionPreset preset, string expected)
        {
            // The current configuration has resolution 5. The supported list has a trailing comma,
            // which the parser must tolerate.
            string config = SerializationHelper.SerializeToCompactXml(new SonyVideoXmlConfigVideoXmlConfig { Resolution = 5 }, typeof(SonyVideoXmlConfigVideoXmlConfig));
            // Expected choices from this list: Default gives 12, Full gives 3, Medium gives 0, and
            // High keeps the configured 5, which is not in the list.
            string caps = "<SonyVideoXmlCaps><SuppRes>3,12,0,</SuppRes></SonyVideoXmlCaps>";

            Assert.Contains(expected, VideoXmlConfigHelpers.GetBestVideoConfig(caps, config, preset, 30));
        }

        [Theory]
        [InlineData(ResolutionPreset.Highest, "6,3")]
        [InlineData(ResolutionPreset.High, "3,3")]
        [InlineData(ResolutionPreset.Medium, "1,3")]
        public void GetBestVideoConfig_ForVcs_PicksABaseOpMode(ResolutionPreset preset, string expected)
        {
            // The caps are pairs separated by semicolons, with a trailing one. With no config
            // passed in, the result must still hold a BaseOpModeCombination element: Highest gives
            // 6,3, High gives 3,3 and Medium gives 1,3.
            string caps = "<VCSVideoXmlCaps><BaseOpModesList>3,3;6,3;1,3;4,3;</BaseOpModesList></VCSVideoXmlCaps>";

            string config = VideoXmlConfigHelpers.GetBestVideoConfig(caps, null, preset, 30);

            Assert.Contains("<BaseOpModeCombination>" + expected + "</BaseOpModeCombination>", config);
        }

        [Theory]
        [InlineData("<SonyVideoXmlCaps><SuppRes>3,x</SuppRes></SonyVideoXmlCaps>")]
        [InlineData("<OtherCaps />")]
        [InlineData(null)]
        public void GetBestVideoConfig_ReturnsTheConfigUnchanged_WhenNoCapsApply(string caps)
        {
            // An unparseable resolution list, an unknown caps element and null caps all return the
            // config string exactly as given.
            Assert.Equal("<cfg />", VideoXmlConfigHelpers.GetBestVideoConfig(caps, "<cfg />", ResolutionPreset.Default, 30));
        }

        [Fact]
        public void SetVideoPresetInCompressionConfig_WritesTheResolutionAndForcesPanasonicPriority()
        {
            var serializer = new XmlSerializer(typeof(PanasonicH264CompressionConfig));
            var writer = new StringWriter();
            // A default Panasonic config, written with XmlSerializer, is the input text.
            serializer.Serialize(writer, new PanasonicH264CompressionConfig());
            // Arguments map to ResolutionX, ResolutionY, ResolutionXPal, ResolutionYPal,
            // IsImageCropped and OmnicastValue, as the checks below read them back.
            var resolution = new ResolutionXml(704, 480, 704, 576, true, 9);

            string xml = VideoCompressionBaseXml.SetVideoPresetInCompressionConfig(writer.ToString(), resolution, 15);

            var read = (PanasonicH264CompressionConfig)serializer.Deserialize(new StringReader(xml));
            Assert.Equal(new[] { 704, 480, 704, 576, 9 }, new[] { read.ResolutionX, read.ResolutionY, read.ResolutionXPal, read.ResolutionYPal, read.OmnicastValue });
            Assert.True(read.IsImageCropped);
            // The frame rate 15 is written as the Frt element.
            Assert.Contains("<Frt>15</Frt>", xml);
            // Pri is written as 1 whatever the default config held.
            Assert.Contains("<Pri>1</Pri>", xml);
            // Empty input text comes back as empty text.
            Assert.Equal("", VideoCompressionBaseXml.SetVideoPresetInCompressionConfig("", resolution, 15));
        }

        [Fact]
        public void DiscoveryConfig_KeepsIPv4RangesAsUnsignedNumbers()
        {
            var config = new AxisDiscoveryConfig { StartIP = IPAddress.Parse("10.1.2.3") };
            string xml = config.Serialize();
            Assert.Contains("<StartIP>167838211</StartIP>", xml);
            // StopIP was not set, and it is written as 4294967295 (2^32 - 1), which reads back as
            // 255.255.255.255.
            Assert.Contains("<StopIP>4294967295</StopIP>", xml);

            AxisDiscoveryConfig read = AxisDiscoveryConfig.Deserialize(xml);
            Assert.Equal(IPAddress.Parse("10.1.2.3"), read.StartIP);
            Assert.Equal(IPAddress.Parse("255.255.255.255"), read.StopIP);
            // With no Port element, reading gives port 80.
            Assert.Equal(80, AxisDiscoveryConfig.Deserialize("<AxisDiscoveryConfig />").Port);

            // An IPv6 address is not kept: the property then reads as IPAddress.Any.
            read.StartIP = IPAddress.IPv6Loopback;
            Assert.Equal(IPAddress.Any, read.StartIP);
        }

        [Fact]
        public void RoleStatistics_RoundTrip_AndDiskGroupsTotalTheirDisksAndEncoders()
        {
            var start = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Disk totals traced: available 200 + 100 = 300, used 50 + 50 = 100, free 150 + 0 =
            // 150, since the second disk sets no FreeSpace. The second encoder has no DurationSop,
            // and the expected total duration is still two hours.
            var group = new XmlArchiverDiskGroupStats
            {
                DiskStats = new List<XmlArchiverDiskStats> { new XmlArchiverDiskStats { AvailableSpace = 200, UsedSpace = 50, FreeSpace = 150 }, new XmlArchiverDiskStats { AvailableSpace = 100, UsedSpace = 50 } },
                EncoderStats = new List<XmlArchiverEncoderStats> { new XmlArchiverEncoderStats { DurationStart = start, DurationSop = start.AddHours(2) }, new XmlArchiverEncoderStats { DurationStart = start } }
            };
            var statistics = new XmlArchiverRoleStatistics();
            Guid id = Guid.NewGuid();
            // Statistics are keyed by Guid, so the dictionary must survive serialization under the
            // same key.
            statistics.ArchiverStatistics.Add(id, new XmlArchiverStats { DiskGroupStats = new List<XmlArchiverDiskGroupStats> { group } });

            XmlArchiverDiskGroupStats read = XmlArchiverRoleStatistics.Deserialize(statistics.Serialize()).ArchiverStatistics[id].DiskGroupStats.Single();

            Assert.Equal(new[] { 300L, 100L, 150L }, new[] { read.GetTotalAvailableSpace(), read.GetTotalUsedSpace(), read.GetTotalFreeSpace() });
            Assert.Equal(25.0, read.GetTotalLoadPercent());
            Assert.Equal(TimeSpan.FromHours(2), read.GetTotalDuration());
            // A group with no disks gives a load of 0.0 rather than an error.
            Assert.Equal(0.0, new XmlArchiverDiskGroupStats { DiskStats = new List<XmlArchiverDiskStats>() }.GetTotalLoadPercent());
        }

        [Fact]
        public void EncoderCommandList_RoundTripsUnsignedIds_AndReadsBadXmlAsEmpty()
        {
            // 4000000000 is above int.MaxValue (2147483647), so the round trip checks the full
            // unsigned range of CommandId.
            var commands = new XmlEncoderCommandList { new XmlEncoderCommand { CommandId = 4000000000, CommandNameStringId = "S1" } };

            XmlEncoderCommandList read = XmlEncoderCommandList.Deserialize(commands.Serialize());

            Assert.Equal(4000000000, read.Single().CommandId);
            Assert.Equal("S1", read.Single().CommandNameStringId);
            // Malformed XML is read as an empty list instead of throwing.
            Assert.Empty(XmlEncoderCommandList.Deserialize("<broken"));
        }
    }
}
