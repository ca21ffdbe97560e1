namespace Lantedor.Codec.Video
{
    using System;
    using System.Drawing;

    /// <summary>
    /// A decoded picture. A YUV frame also is an <see cref="IYuvFrame"/>, an ARGB32 one an <see cref="IRgbFrame"/>.
    /// </summary>
    public abstract class VideoFrame : IDisposable
    {
        protected VideoFrame(Size size, VideoFrameFormat format, int dataSize)
        {
            Size = size;
            Format = format;
            DataSize = dataSize;
        }

        /// <summary>
        /// Gets the picture size in pixels.
        /// </summary>
        public Size Size { get; private set; }

        /// <summary>
        /// Gets the pixel layout.
        /// </summary>
        public VideoFrameFormat Format { get; private set; }

        /// <summary>
        /// Gets the number of bytes of picture data.
        /// </summary>
        public int DataSize { get; private set; }

        /// <summary>
        /// Frees the picture data. The renderers call it before the last <see cref="VideoFrameBuffer.Release"/>,
        /// which calls it again: a second call must do nothing.
        /// </summary>
        public abstract void Dispose();
    }
}
