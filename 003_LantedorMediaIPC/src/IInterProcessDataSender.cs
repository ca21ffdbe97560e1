namespace Lantedor.Media.IPC
{
    using System;

    /// <summary>
    /// Interface representing a class that can be used to send data across process.
    /// The data written to stream must implement <see cref="ISerializableToNamedPipe"/>.
    /// </summary>
    internal interface IInterProcessDataSender : IDisposable
    {
        /// <summary>
        /// Throttling threshold is the number of pending(unread) item in the sender's pipe.
        /// </summary>
        int ThrottlingThreshold { set; }

        /// <summary>
        /// Return the number of pending items currently waiting in the sender's pipe.
        /// </summary>
        int PendingItemCount { get; }

        /// <summary>
        /// Method used to write a item to write to the stream.
        /// </summary>
        /// <returns>This method will return false if the data item count exceed throttling threshold.</returns>
        bool SendData(ISerializableToNamedPipe dataToSend);
        
        /// <summary>
        /// Reset any internal data associated with data stream state.
        /// </summary>
        void Reset();
    }
}
