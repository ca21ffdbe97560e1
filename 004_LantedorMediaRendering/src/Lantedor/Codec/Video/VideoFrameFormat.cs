namespace Lantedor.Codec.Video
{
    /// <summary>
    /// Pixel layout of a decoded <see cref="VideoFrame"/>.
    /// </summary>
    public enum VideoFrameFormat
    {
        /// <summary>
        /// Planar YUV (Y, U and V planes); the frame is an <see cref="IYuvFrame"/>.
        /// </summary>
        IYUV,

        /// <summary>
        /// 32 bits per pixel; the frame is an <see cref="IRgbFrame"/>.
        /// </summary>
        ARGB32
    }
}
