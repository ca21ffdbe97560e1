namespace Lantedor.Codec.Video
{
    /// <summary>
    /// A picture of 32-bit pixels.
    /// </summary>
    public interface IRgbFrame
    {
        /// <summary>
        /// Gets the pixels, row after row, 4 bytes each.
        /// </summary>
        byte[] RawData { get; }
    }
}
