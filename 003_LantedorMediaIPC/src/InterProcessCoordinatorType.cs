namespace Lantedor.Media.IPC
{
    /// <summary>
    /// Reference to a enumerated value.
    /// </summary>
    public enum InterProcessCoordinatorType
    {
        /// <summary>
        /// Reference to a streaming over named pipe which flush after each operation.
        /// </summary>
        NamedPipeWriteThrough,
        /// <summary>
        /// Reference to a streaming over named pipe which use async reads and writes.
        /// </summary>
        NamedPipeAsync,
        /// <summary>
        /// Reference to a streaming over named pipe which use buffered input/output streams.
        /// </summary>
        NamedPipeSync,
    }
}
