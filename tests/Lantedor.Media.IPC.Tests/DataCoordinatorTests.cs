/*
 * Checks a named-pipe data receiver across three coordinator types: it is built, its handlers are
 * hooked, and it is given its deserializer 200 ms later. The sender then retries SendData until
 * the pipe connects, and the received value and the absence of a fatal error on dispose are
 * checked. Number serves both as the payload written and as the deserializer that reads it.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Lantedor.Media.IPC.Tests
{
    public class DataCoordinatorTests
    {
        private class Number : ISerializableToNamedPipe, IDeserializerFromNamedPipe<int>
        {
            public void SerializeToNamedPipe(BinaryWriter binaryWriter)
            {
                binaryWriter.Write(42);
            }

            public int DeserializeFromNamedPipe(BinaryReader reader)
            {
                // Reads the same four-byte integer that SerializeToNamedPipe writes.
                return reader.ReadInt32();
            }
        }

        /// <summary>
        /// The receiver is given its deserializer a little after it is built, and once disposed raises no fatal error.
        /// </summary>
        [Theory]
        [InlineData(InterProcessCoordinatorType.NamedPipeAsync)]
        [InlineData(InterProcessCoordinatorType.NamedPipeWriteThrough)]
        [InlineData(InterProcessCoordinatorType.NamedPipeSync)]
        public void Receiver_InitializedAfterItIsBuilt_ReceivesAndEndsWithoutFatalError(InterProcessCoordinatorType type)
        {
            // A fresh name on each run keeps runs from meeting on one pipe.
            string name = "ipctest" + Guid.NewGuid().ToString("N");
            int value = 0;
            var received = new ManualResetEvent(false);
            var fatal = new ManualResetEvent(false);
            using (IInterProcessDataSender sender = DataCoordinatorBuilder.GetDataSender(type, name))
            {
                IInterProcessDataReceiver<int> receiver = DataCoordinatorBuilder.GetDataReceiver<int>(type, name);
                receiver.DataReceived += (s, e) => { value = e.DataReceived; received.Set(); };
                receiver.FatalError += (s, e) => fatal.Set();
                Thread.Sleep(200);
                receiver.Initialize(new Number());

                // SendData returns false until the receiver is connected; 500 tries of 20 ms bound
                // the wait to about 10 seconds.
                for (int i = 0; !sender.SendData(new Number()); i++)
                {
                    Assert.True(i < 500, "the receiver never connected");
                    Thread.Sleep(20);
                }
                Assert.True(received.WaitOne(10000), "nothing was received");
                Assert.Equal(42, value);

                // The receiver is disposed while the sender is still open, and a fatal error is
                // watched for during half a second after.
                receiver.Dispose();
                Assert.False(fatal.WaitOne(500), "disposing raised a fatal error");
            }
        }
    }
}
