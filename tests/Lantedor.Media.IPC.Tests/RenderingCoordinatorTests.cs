/*
 * Tests rendering coordinators on named pipes, where an In receiver and an Out sender share one
 * pipe name. Setting IsReadyToRender on the receiver shows up on the sender's IsReadyToRender, and
 * each RenderNextFrame then raises one request event on the receiver and clears the sender's flag.
 * Other tests cover fatal errors when a peer leaves, when a pipe name is already held, and when no
 * sender connects, as well as argument checks and an async sender run as a separate process that
 * outlives its receiver. Test parallelization is turned off for the whole assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// Tests one at a time: the pipes accept their clients on the thread pool, which parallel tests slow down.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lantedor.Media.IPC.Tests
{
    public class RenderingCoordinatorTests
    {
        /// <summary>
        /// Each test gets a unique pipe name so that leftover pipes from earlier tests can't
        /// connect to it.
        /// </summary>
        private static string NewPipeName()
        {
            return "ipctest" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The receiver says it is ready until the sender sees it: before the pipes connect the sync
        /// receiver drops the byte and the async one throws. Under Mono a write begun on the async
        /// server pipe before it has accepted its client must end before the next one begins, or the
        /// stream stays locked: hence one try every half second.
        /// </summary>
        private static void WaitUntilSenderIsReady(IRenderingCoordinator receiver, Func<bool> senderIsReady)
        {
            // 500 tries of 20 ms bound the wait to about 10 seconds. The ready flag is set again
            // on tries 0, 25, 50 and so on, once every 500 ms.
            for (int i = 0; !senderIsReady(); i++)
            {
                Assert.True(i < 500, "the ready flag never reached the sender");
                if (i % 25 == 0)
                {
                    try
                    {
                        receiver.IsReadyToRender = true;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                Thread.Sleep(20);
            }
        }

        [Theory]
        [InlineData(InterProcessCoordinatorType.NamedPipeSync, false)]
        [InlineData(InterProcessCoordinatorType.NamedPipeSync, true)]
        [InlineData(InterProcessCoordinatorType.NamedPipeAsync, false)]
        [InlineData(InterProcessCoordinatorType.NamedPipeAsync, true)]
        public void SenderRequests_ReachTheReceiver_OnePerReadySignal(InterProcessCoordinatorType type, bool withTime)
        {
            string name = NewPipeName();
            // The frame time has 40 ms, so milliseconds must survive the trip as well.
            var frameTime = new DateTime(2024, 5, 1, 12, 0, 0, 40);
            int requests = 0;
            DateTime receivedTime = default(DateTime);
            var requested = new AutoResetEvent(false);
            using (IRenderingCoordinator receiver = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.In, type, name, withTime))
            using (IRenderingCoordinator sender = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.Out, type, name, withTime))
            {
                // Both events count into one counter, so the count shows one event per request
                // whichever form is used. Interlocked is used because the events are raised on
                // another thread.
                receiver.RenderNextFrameNeeded += (s, e) => { Interlocked.Increment(ref requests); requested.Set(); };
                receiver.RenderNextFrameNeededWithTime += (s, e) =>
                {
                    receivedTime = e.FrameTime;
                    Interlocked.Increment(ref requests);
                    requested.Set();
                };
                Action request = () =>
                {
                    if (withTime)
                    {
                        sender.RenderNextFrame(frameTime);
                    }
                    else
                    {
                        sender.RenderNextFrame();
                    }
                };

                WaitUntilSenderIsReady(receiver, () => sender.IsReadyToRender);
                request();
                Assert.True(requested.WaitOne(10000), "the receiver raised no request");
                // receivedTime stays default(DateTime) unless the form with a time is used.
                Assert.Equal(withTime ? frameTime : default(DateTime), receivedTime);
                // Sending clears the sender's ready flag until the receiver signals again.
                Assert.False(sender.IsReadyToRender);

                // A second request before the receiver is ready again is not sent.
                request();
                // Nothing may arrive within 300 ms of the extra request.
                Assert.False(requested.WaitOne(300));

                WaitUntilSenderIsReady(receiver, () => sender.IsReadyToRender);
                request();
                Assert.True(requested.WaitOne(10000), "the receiver raised no second request");
                // Exactly two events in all: the request dropped earlier must not arrive late.
                Assert.Equal(2, requests);
            }
        }

        /// <summary>
        /// In a process of its own, since the test host outlives an unhandled exception on a pool thread where a
        /// program would end.
        /// </summary>
        [Fact]
        public async Task AsyncSender_WhenItsReceiverHasGone_LivesOnAndStillAnswers()
        {
            string name = NewPipeName();
            // Not in a using, because the test disposes it part-way through.
            IRenderingCoordinator receiver = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.In,
                InterProcessCoordinatorType.NamedPipeAsync, name, false);
            // Runs this test assembly's own executable under mono with the pipe name as its
            // argument, so SenderProgram.Main acts as the sender.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lantedor.Media.IPC.Tests.exe") + "\" " + name);
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            using (Process sender = Process.Start(info))
            {
                // The read is started first, so that its completion can serve as the sender's
                // ready signal while the flag is being sent.
                Task<string> line = sender.StandardOutput.ReadLineAsync();
                WaitUntilSenderIsReady(receiver, () => line.IsCompleted);
                Assert.Equal("ready", await line);
                receiver.Dispose();
                // The empty line lets the sender go on: after a second it asks for a frame with
                // its receiver already gone.
                sender.StandardInput.WriteLine();

                Assert.True(sender.WaitForExit(10000), "the sender did not end");
                // Exit code 0 and the "answered" line show that RenderNextFrame returned and no
                // unhandled exception ended the process.
                Assert.Equal(0, sender.ExitCode);
                Assert.Equal("answered", sender.StandardOutput.ReadLine());
            }
        }

        [Theory]
        [InlineData(InterProcessCoordinatorType.NamedPipeSync, false)]
        [InlineData(InterProcessCoordinatorType.NamedPipeAsync, false)]
        [InlineData(InterProcessCoordinatorType.NamedPipeSync, true)]
        public void PeerLeaving_RaisesFatalErrorOnTheSideLeft(InterProcessCoordinatorType type, bool receiverLeaves)
        {
            string name = NewPipeName();
            var fatal = new ManualResetEvent(false);
            using (IRenderingCoordinator receiver = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.In, type, name, false))
            using (IRenderingCoordinator sender = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.Out, type, name, false))
            {
                (receiverLeaves ? sender : receiver).FatalErrorOccured += (s, e) => fatal.Set();
                // The pipes are connected first, so that the fatal error comes from the peer
                // leaving and not from never connecting.
                WaitUntilSenderIsReady(receiver, () => sender.IsReadyToRender);

                (receiverLeaves ? receiver : sender).Dispose();
                Assert.True(fatal.WaitOne(5000), "the side left raised no fatal error");
            }
        }

        /// <summary>
        /// A second receiver on a pipe name that the first holds can't make its pipes.
        /// </summary>
        [Theory]
        [InlineData(InterProcessCoordinatorType.NamedPipeSync)]
        [InlineData(InterProcessCoordinatorType.NamedPipeAsync)]
        public void SecondReceiverOnAPipeNameInUse_SignalsAFatalError(InterProcessCoordinatorType type)
        {
            string name = NewPipeName();
            using (RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.In, type, name, false))
            using (IRenderingCoordinator second = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.In, type, name, false))
            {
                // The check follows the setter with no wait, so the fatal state must already be
                // set when the setter returns.
                second.IsReadyToRender = true;
                Assert.True(second.IsFatalErrorOccurred, "no fatal error");
            }
        }

        [Theory]
        [InlineData(InterProcessCoordinationPipeDirection.In, InterProcessCoordinatorType.NamedPipeWriteThrough, "type")]
        [InlineData(InterProcessCoordinationPipeDirection.Out, InterProcessCoordinatorType.NamedPipeWriteThrough, "type")]
        [InlineData((InterProcessCoordinationPipeDirection)7, InterProcessCoordinatorType.NamedPipeSync, "direction")]
        public void GetCoordinator_WithoutACoordinatorForTheArguments_NamesTheParameter(
            InterProcessCoordinationPipeDirection direction, InterProcessCoordinatorType type, string parameter)
        {
            // NamedPipeWriteThrough has no rendering coordinator in either direction, and 7 is not
            // a defined direction. The exception's ParamName must name the argument at fault.
            var ex = Assert.Throws<ArgumentOutOfRangeException>(() => RenderingCoordinatorBuilder.GetCoordinator(direction, type, NewPipeName(), false));
            Assert.Equal(parameter, ex.ParamName);
        }

        [Fact]
        public void SyncReceiver_WithNoSender_RaisesFatalErrorAfterItsWait()
        {
            var fatal = new ManualResetEvent(false);
            var watch = Stopwatch.StartNew();
            using (IRenderingCoordinator receiver = RenderingCoordinatorBuilder.GetCoordinator(InterProcessCoordinationPipeDirection.In,
                InterProcessCoordinatorType.NamedPipeSync, NewPipeName(), false))
            {
                receiver.FatalErrorOccured += (s, e) => fatal.Set();

                // The receiver is given up to 36 seconds, and the elapsed time must fall between
                // 29.5 and 36 seconds, so it waits about 30 seconds for a sender before reporting.
                Assert.True(fatal.WaitOne(36000), "no fatal error after the wait");
                Assert.InRange(watch.Elapsed.TotalSeconds, 29.5, 36);
            }
        }
    }
}
