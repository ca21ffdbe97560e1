/*
 * Holds one Bgr32 WriteableBitmap of a fixed frame size, which RenderingMemorySupplier pools and
 * renderers write frames into. The size, byte count and full-frame refresh rectangle are fixed at
 * construction. Dispose only drops the bitmap reference; after that IsValid is false and
 * ClearPicture does nothing. ClearPicture zeroes the back buffer on the bitmap's dispatcher
 * thread, under an instance lock that Dispose also takes, so the two cannot overlap.
 */
namespace Lantedor.Media.Rendering
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Size = System.Drawing.Size;

    /// <summary>
    /// This class contains all the rendering memory that we need to write images and share it with the rendering thread.
    /// </summary>
    internal class WriteableBitmapMemory : IRenderingMemory
    {
        /// <summary>
        /// Four bytes per pixel matches the Bgr32 format used for the bitmap below.
        /// </summary>
        private const int BytesPerPixel = 4;

        private static readonly Duration LockDuration = new Duration(LockTimeout);
        /// <summary>
        /// A zero timeout makes TryLock give up at once rather than wait for the bitmap.
        /// </summary>
        private static readonly TimeSpan LockTimeout = TimeSpan.FromMilliseconds(0);

        private readonly int m_frameSizeInBytes;
        private readonly object m_lock = new object();
        /// <summary>
        /// A new GUID string per instance, so every memory block has a distinct name.
        /// </summary>
        private readonly string m_name = Guid.NewGuid().ToString();
        private readonly Int32Rect m_refreshRect;
        private readonly Size m_size;
        private WriteableBitmap m_writeableBitmap;

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteableBitmapMemory"/> class.
        /// </summary>
        /// <param name="size">The size of the memory needed.</param>
        public WriteableBitmapMemory(Size size)
        {
            m_size = size;

            // Example: a 640 x 480 frame needs 640 * 480 * 4 = 1,228,800 bytes, and this count
            // bounds every copy into the back buffer.
            m_frameSizeInBytes = m_size.Width * m_size.Height * BytesPerPixel;

            UnusedTimeInMinutes = 0;

            // Built at 96 DPI so one bitmap pixel maps to one device-independent unit.
            m_writeableBitmap = new WriteableBitmap(m_size.Width, m_size.Height, 96, 96, PixelFormats.Bgr32, null);

            // Covers the whole bitmap, so each AddDirtyRect with it makes WPF redraw the full
            // frame.
            m_refreshRect = new Int32Rect(0, 0, m_size.Width, m_size.Height);
        }

        /// <summary>
        /// Gets the <see cref="BitmapSource"/>.
        /// </summary>
        public BitmapSource BitmapSource
        {
            get { return m_writeableBitmap; }
        }

        /// <summary>
        /// Gets the name of this memory block.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in use.
        /// </summary>
        public bool IsInUse { get; set; }

        /// <summary>
        /// Gets the size of the managed memory in bytes.
        /// </summary>
        public int FrameSizeInBytes
        {
            get { return m_frameSizeInBytes; }
        }

        /// <summary>
        /// Gets the refresh rectangle.
        /// </summary>
        public Int32Rect RefreshRectangle
        {
            get { return m_refreshRect; }
        }

        /// <summary>
        /// Gets the size of the renderable area.
        /// </summary>
        public Size Size
        {
            get { return m_size; }
        }

        /// <summary>
        /// Gets or sets the unused time in minutes of the rendering memory.
        /// </summary>
        public int UnusedTimeInMinutes { get; set; }

        /// <summary>
        /// Gets the writeable bitmap.
        /// </summary>
        internal WriteableBitmap WriteableBitmap
        {
            get { return m_writeableBitmap; }
        }

        /// <summary>
        /// Releases the system resources.
        /// </summary>
        public void Dispose()
        {
            lock (m_lock)
            {
                // Taking the lock keeps this from running while a ClearPicture action is zeroing
                // the buffer.
                m_writeableBitmap = null;
            }
        }

        /// <summary>
        /// Using lock
        /// Drives the writable bitmap to write pixels.
        /// </summary>
        public unsafe void ClearPicture()
        {
            // The first check avoids reaching the dispatcher of a bitmap that is already gone.
            if (!IsValid())
            {
                return;
            }

            Action action = () =>
                {
                    lock (m_lock)
                    {
                        // Checked again inside the lock because a queued action may run after
                        // Dispose has nulled the bitmap.
                        if (!IsValid())
                        {
                            return;
                        }

                        // If another thread holds the bitmap, the clear is skipped rather than
                        // waited for.
                        if (!WriteableBitmap.TryLock(LockDuration))
                        {
                            return;
                        }

                        var pBackBuffer = (byte*)WriteableBitmap.BackBuffer;
                        // Writes one zero byte at a time across FrameSizeInBytes, turning the
                        // whole Bgr32 picture black.
                        for (var index = 0; index < FrameSizeInBytes; index++)
                        {
                            *pBackBuffer = 0;
                            pBackBuffer++;
                        }

                        // The dirty rectangle has to be added while the bitmap is still locked, so
                        // WPF picks up the change.
                        WriteableBitmap.AddDirtyRect(m_refreshRect);

                        WriteableBitmap.Unlock();
                    }
                };

            // A WriteableBitmap may only be touched on its own dispatcher thread, so the work runs
            // inline there and is queued from any other thread.
            if (WriteableBitmap.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                WriteableBitmap.Dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Whether this memory is valid or not.
        /// </summary>
        public bool IsValid()
        {
            return m_writeableBitmap != null;
        }
    }
}
