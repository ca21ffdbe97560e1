namespace Lantedor.Media.IPC
{
    using System;

    /// <summary>
    /// Interface defining the methods for receiving data from other thread or process.
    /// </summary>
    internal interface IInterProcessDataReceiver<T> : IDisposable
    {
        /// <summary>
        /// Method used to initialize data receiving class.
        /// </summary>
        void Initialize(IDeserializerFromNamedPipe<T> deserializer);
        
        /// <summary>
        /// Event signaling that data was received by the receiving object.
        /// </summary>
        event EventHandler<DataReceivedEventArgs<T>> DataReceived;
        
        /// <summary>
        /// Event signaling that this data receiver has encountered a fatal error.
        /// </summary>
        event EventHandler<EventArgs> FatalError;
    }
}
