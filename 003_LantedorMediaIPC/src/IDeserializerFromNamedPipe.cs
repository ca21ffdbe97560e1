namespace Lantedor.Media.IPC
{
    using System.IO;

    /// <summary>
    /// Interface used to deserialize class instances from named pipe stream.
    /// </summary>
    public interface IDeserializerFromNamedPipe<T>
    {
        /// <summary>
        /// Method used to deserialize a class instance from named pipe binary stream.
        /// </summary>
        T DeserializeFromNamedPipe(BinaryReader reader);
    }
}
