namespace Lantedor.Media.IPC
{
    using System.IO;

    /// <summary>
    /// Interface which must be implemented for classes which need to exchange data across
    /// thread and/or process boundary. Any data which needs to be exchanged
    /// must implement this interface.
    /// </summary>
    internal interface ISerializableToNamedPipe
    {
        /// <summary>
        /// Method used to serialize an video sample to a named pipe.
        /// </summary>
        void SerializeToNamedPipe(BinaryWriter binaryWriter);
    }
}
