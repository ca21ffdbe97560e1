namespace Lantedor.Media.Rendering
{
    using System;
    using System.Drawing;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// A frame-sized block of 32-bit pixels that renderers write into and WPF shows through <see cref="BitmapSource"/>.
    /// </summary>
    internal interface IRenderingMemory : IDisposable
    {
        /// <summary>
        /// Gets the bitmap that shows the memory.
        /// </summary>
        BitmapSource BitmapSource { get; }

        /// <summary>
        /// Gets the name of this memory block.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this memory is in use.
        /// </summary>
        bool IsInUse { get; set; }

        /// <summary>
        /// Gets the size of one frame in bytes.
        /// </summary>
        int FrameSizeInBytes { get; }

        /// <summary>
        /// Gets the frame size in pixels.
        /// </summary>
        Size Size { get; }

        /// <summary>
        /// Gets or sets the time, in minutes, the memory has stayed unused in the pool.
        /// </summary>
        int UnusedTimeInMinutes { get; set; }

        /// <summary>
        /// Turns the whole picture black.
        /// </summary>
        void ClearPicture();

        /// <summary>
        /// Whether the memory can still be used.
        /// </summary>
        bool IsValid();
    }
}
