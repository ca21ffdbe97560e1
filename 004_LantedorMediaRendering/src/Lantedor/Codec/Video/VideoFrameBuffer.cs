namespace Lantedor.Codec.Video
{
    using System.Drawing;
    using System.Threading;
    using Lantedor.Memory;

    /// <summary>
    /// Hands a decoded <see cref="VideoFrame"/> from one holder to the next: it starts with one reference, each
    /// <see cref="AddRef"/> adds one, and the <see cref="Release"/> of the last one disposes the frame.
    /// </summary>
    public class VideoFrameBuffer : IBuffer
    {
        private int m_references = 1;

        public VideoFrameBuffer(VideoFrame videoFrame, Size viewableSize)
        {
            VideoFrame = videoFrame;
            ViewableSize = viewableSize;
        }

        /// <summary>
        /// Gets the decoded frame.
        /// </summary>
        public VideoFrame VideoFrame { get; private set; }

        /// <summary>
        /// Gets the part of the frame meant to be seen, which the renderers scale the frame to.
        /// </summary>
        public Size ViewableSize { get; private set; }

        public void AddRef()
        {
            Interlocked.Increment(ref m_references);
        }

        public void Release()
        {
            if (Interlocked.Decrement(ref m_references) == 0 && VideoFrame != null)
            {
                VideoFrame.Dispose();
            }
        }
    }
}
