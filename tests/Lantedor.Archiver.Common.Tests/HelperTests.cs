/*
 * Tests small shared helpers: ping result parsing, health messages, the static archiver events,
 * Guid mapping, resolution matching and list comparison. Each test builds its input inline and
 * checks the public result, with worked values in the data rows. The event test subscribes to
 * static events that the whole process shares, so it removes its handlers in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using Lantedor.Archiver.Common.EventArgs;
using Lantedor.Archiver.Common.HeathMonitoring;
using Lantedor.Sentinel.Common.Config.Enumerations;
using Lantedor.Synergis.Routables.Actions.Diagnostic;
using Xunit;

namespace Lantedor.Archiver.Common.Tests
{
    public class HelperTests
    {
        [Theory]
        [InlineData("S:::ok", true, true)]
        [InlineData("F:::failed", false, true)]
        [InlineData("F:::", false, true)]
        [InlineData("F:::404", false, false)]
        public void PingUnitResult_ParsesStatusAndDetail(string http, bool httpSuccess, bool httpSupported)
        {
            // Each result is a status letter, the ":::" separator and a detail. Ping and TCP
            // succeed in every case here, so only HttpResult varies.
            var result = new PingUnitResult("<DiagnosticParameters><HttpResult>" + http + "</HttpResult>"
                + "<PingResult>S:::12ms</PingResult><TcpResult>s:::a:::b</TcpResult></DiagnosticParameters>");

            Assert.True(result.PingSuccess);
            Assert.Equal("12ms", result.PingDetail);
            Assert.True(result.TcpSuccess);
            // A lower-case s still counts as success, and only the first separator splits the
            // string, so the detail keeps "a:::b".
            Assert.Equal("a:::b", result.TcpDetail);
            Assert.Equal(httpSuccess, result.HttpSuccess);
            // "F:::404" is a failure with HttpSupported false, while "F:::failed" and an empty
            // detail are failures of a supported HTTP check.
            Assert.Equal(httpSupported, result.HttpSupported);
            // With ping and TCP succeeding, IsSuccessful follows HttpSuccess.
            Assert.Equal(httpSuccess, result.IsSuccessful);
        }

        [Fact]
        public void PingResult_WithoutSeparator_Throws()
        {
            // Deserializing works; the ArgumentException comes only when a property parses its
            // value.
            PingResultXml result = PingResultXml.Deserialize("<DiagnosticParameters><PingResult>S</PingResult></DiagnosticParameters>");
            Assert.Throws<ArgumentException>(() => result.PingSuccess);
            // TcpResult is absent here, and TcpDetail throws the same ArgumentException.
            Assert.Throws<ArgumentException>(() => result.TcpDetail);
        }

        [Theory]
        [InlineData("error", Result.Error)]
        [InlineData("warning", Result.Warning)]
        [InlineData("success", Result.Information)]
        [InlineData("plain", Result.Information)]
        public void HealthMessage_BecomesADiagnosticLogItem(string kind, Result expected)
        {
            var failure = new InvalidOperationException("disk gone");
            HealthMessage message =
                kind == "error" ? HealthMessage.Error("ctx", "msg", failure) :
                kind == "warning" ? HealthMessage.Warning("ctx", "msg", failure) :
                kind == "success" ? HealthMessage.Success("ctx", "msg") : new HealthMessage("ctx", "msg");

            // The implicit conversion keeps the message and maps error to Error and warning to
            // Warning. Both success and a plain message map to Information.
            DiagnosticLogItem item = message;

            Assert.Equal("msg", item.Message);
            Assert.Equal(expected, item.Result);
            // Only error and warning messages carry the exception, as its ToString text; the
            // others have null Details.
            Assert.Equal(kind == "error" || kind == "warning" ? failure.ToString() : null, item.Details);
            // The test fails if DataContractSerializer cannot write a HealthMessage.
            new DataContractSerializer(typeof(HealthMessage)).WriteObject(new MemoryStream(), message);
        }

        [Fact]
        public void GlobalArchiverEvents_RaiseOnThePool_PastAFailingSubscriber()
        {
            var closed = new ManualResetEventSlim();
            var deleted = new ManualResetEventSlim();
            FileClosedEventArgs closedArgs = null;
            FileDeletedEventArgs deletedArgs = null;
            bool onPool = false;
            // This handler is subscribed first and always throws, so the second handler runs only
            // if raising carries on past it.
            EventHandler<FileClosedEventArgs> failing = (s, e) => { throw new InvalidOperationException("subscriber failed"); };
            // Records whether the handler ran on a pool thread, then signals the waiting test.
            EventHandler<FileClosedEventArgs> closedHandler = (s, e) => { closedArgs = e; onPool = Thread.CurrentThread.IsThreadPoolThread; closed.Set(); };
            EventHandler<FileDeletedEventArgs> deletedHandler = (s, e) => { deletedArgs = e; deleted.Set(); };
            GlobalArchiverEvents.FileClosed += failing;
            GlobalArchiverEvents.FileClosed += closedHandler;
            GlobalArchiverEvents.FileDeleted += deletedHandler;
            try
            {
                var args = new FileClosedEventArgs(3, 4, "/archives/f3");
                GlobalArchiverEvents.OnFileClosed(args);
                GlobalArchiverEvents.OnFileDeleted(new FileDeletedEventArgs("/archives/f2"));

                // The handlers run on the pool, so the test waits up to 10 seconds for each
                // signal.
                Assert.True(closed.Wait(10000));
                Assert.True(deleted.Wait(10000));
                // The handler receives the same args object that was raised.
                Assert.Same(args, closedArgs);
                Assert.True(onPool);
                Assert.Equal("/archives/f2", deletedArgs.Path);
            }
            finally
            {
                // The events are static, so handlers left attached would fire during later tests.
                GlobalArchiverEvents.FileClosed -= failing;
                GlobalArchiverEvents.FileClosed -= closedHandler;
                GlobalArchiverEvents.FileDeleted -= deletedHandler;
            }

            var writer = new StringWriter();
            // The XML form of the closed event round-trips FileNo, SourceNo and Path through
            // XmlSerializer and Deserialize.
            new XmlSerializer(typeof(XmlFileClosedEvent)).Serialize(writer, new XmlFileClosedEvent { FileNo = 3, SourceNo = 4, Path = "/archives/f3" });
            XmlFileClosedEvent read = XmlFileClosedEvent.Deserialize(writer.ToString());
            Assert.Equal(new object[] { 3, 4, "/archives/f3" }, new object[] { read.FileNo, read.SourceNo, read.Path });
        }

        [Fact]
        public void GuidUtilities_MapOneIdToItsCameraEncoderAndGhost_AndAnonymousListsStartEmpty()
        {
            Guid unit = Guid.NewGuid();
            // One unit Guid maps to a camera Guid and to a ghost camera Guid, and a camera Guid
            // maps to a video encoder Guid.
            Assert.True(GuidUtilities.ToCameraId(unit).IsCameraGuid());
            Assert.True(GuidUtilities.ToGhostCameraId(unit).IsGhostCameraGuid());
            Assert.True(GuidUtilities.ToVideoEncoderId(GuidUtilities.ToCameraId(unit)).IsVideoEncoderGuid());
            // Mapping the ghost Guid to a camera gives the same camera Guid as mapping the unit.
            Assert.Equal(GuidUtilities.ToCameraId(unit), GuidUtilities.ToCameraId(GuidUtilities.ToGhostCameraId(unit)));
            // Guid.Empty counts as a video unit Guid.
            Assert.True(Guid.Empty.IsVideoUnitGuid());
            // CreateAnonymousList uses the sample object only for its type, and the list it
            // returns is empty.
            Assert.Empty(new { Name = "a" }.CreateAnonymousList());
        }

        /// <summary>
        /// Cases: 0x0 on NTSC is Unknown. On NTSC, 704x480 is TwoCifExp with crop and FourCif
        /// without. With the first pair 0x0, 720x576 on PAL gives D1, and even 1x1 on PAL gives
        /// QCif. With the rate cast from 9, 640x480 is Vga only when the second pair is also
        /// 640x480; 640x400 gives Unknown.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0, false, VideoSignalRate.NTSC, KnownResolutions.Unknown)]
        [InlineData(352, 240, 0, 0, false, VideoSignalRate.NTSC, KnownResolutions.Cif)]
        [InlineData(704, 480, 0, 0, true, VideoSignalRate.NTSC, KnownResolutions.TwoCifExp)]
        [InlineData(704, 480, 0, 0, false, VideoSignalRate.NTSC, KnownResolutions.FourCif)]
        [InlineData(0, 0, 720, 576, false, VideoSignalRate.PAL, KnownResolutions.D1)]
        [InlineData(1, 1, 0, 0, false, VideoSignalRate.PAL, KnownResolutions.QCif)]
        [InlineData(640, 480, 640, 480, false, (VideoSignalRate)9, KnownResolutions.Vga)]
        [InlineData(640, 480, 640, 400, false, (VideoSignalRate)9, KnownResolutions.Unknown)]
        public void GetKnownResolution_MatchesTheSizesOfTheSignal(int x, int y, int xp, int yp, bool crop, VideoSignalRate rate, KnownResolutions expected)
        {
            Assert.Equal(expected, KnownResolutionsHelpers.GetKnownResolution(x, y, xp, yp, crop, rate));
        }

        /// <summary>
        /// With sort true, 3,1,2 and 1,2,3 are equal. With sort false, order counts and they
        /// differ. A different count or a different element is unequal either way.
        /// </summary>
        [Theory]
        [InlineData(new[] { 3, 1, 2 }, new[] { 1, 2, 3 }, true, true)]
        [InlineData(new[] { 3, 1, 2 }, new[] { 1, 2, 3 }, false, false)]
        [InlineData(new[] { 1, 2 }, new[] { 1, 2, 3 }, true, false)]
        [InlineData(new[] { 1, 2, 4 }, new[] { 1, 2, 3 }, true, false)]
        public void ListEquals_ComparesSortedOrAsGiven(int[] first, int[] second, bool sort, bool expected)
        {
            Assert.Equal(expected, ListEqualsHelper.ListEquals(new List<int>(first), new List<int>(second), sort));
        }
    }
}
