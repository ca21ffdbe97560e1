/*
 * Maps an InterProcessCoordinatorType to the matching named pipe sender or receiver, so both
 * processes must ask for the same type and pipe name for their two ends to pair up.
 */
using System;

namespace Lantedor.Media.IPC
{
    internal class DataCoordinatorBuilder
    {
        /// <summary>
        /// Creates the writing end of the pipe; any value outside the three named pipe kinds throws
        /// ArgumentOutOfRangeException naming the type parameter.
        /// </summary>
        public static IInterProcessDataSender GetDataSender(InterProcessCoordinatorType type, string name)
        {
            switch (type)
            {
                case InterProcessCoordinatorType.NamedPipeWriteThrough:
                    return new WriteThroughEncodedFramesSender(name);

                case InterProcessCoordinatorType.NamedPipeAsync:
                    return new AsyncDataSender(name);

                case InterProcessCoordinatorType.NamedPipeSync:
                    return new SyncDataSender(name);

                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Creates the reading end; T is the type of the items produced by the deserializer that is
        /// passed later to Initialize.
        /// </summary>
        public static IInterProcessDataReceiver<T> GetDataReceiver<T>(InterProcessCoordinatorType type, string name)
        {
            switch (type)
            {
                case InterProcessCoordinatorType.NamedPipeWriteThrough:
                    return new WriteThroughEncodedFramesReceiver<T>(name);

                case InterProcessCoordinatorType.NamedPipeAsync:
                    return new AsyncDataReceiver<T>(name);

                case InterProcessCoordinatorType.NamedPipeSync:
                    return new SyncDataReceiver<T>(name);

                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
