namespace Lantedor.Media.IPC
{
    /// <summary>
    /// Reference to a named pipe inter-process-coordination type.
    /// </summary>
    public enum InterProcessCoordinationPipeDirection
    {
        /// <summary>
        /// Reference to an inbound pipe.
        /// </summary>
        In,
        /// <summary>
        /// Reference to an outbound pipe.
        /// </summary>
        Out,
    }
}
