/*
 * Allocates one frame-sized block of shared memory, maps it into the process, and wraps the
 * section in a WPF InteropBitmap so that pixels written through Map appear in BitmapSource once
 * the bitmap is invalidated. The constructor does these three steps in order and throws if the
 * section or the view cannot be created. ClearPicture zeroes the view and then invalidates the
 * bitmap on its dispatcher thread. ClearPicture and IsValid depend on the view, the section handle
 * and the bitmap all being set, and Dispose ends that by unmapping the view, closing the section
 * and clearing all three.
 */
namespace Lantedor.Media.Rendering
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// The memory used by the <see cref="InteropBitmap"/>.
    /// </summary>
    internal class InteropBitmapMemory : IRenderingMemory, IDisposable
    {
        #region Fields

        /// <summary>
        /// Bgr32 uses four bytes per pixel, so this constant sets both the frame size and the row
        /// stride given to the bitmap.
        /// </summary>
        private const int BytesPerPixel = 4;

        private readonly int m_frameSizeInBytes;
        private readonly Size m_size;
        private InteropBitmap m_interopBitmap;
        private bool m_isDisposed;

        private IntPtr m_map;
        private IntPtr m_section;
        private readonly string m_name = Guid.NewGuid().ToString();
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InteropBitmapMemory"/> class.
        /// </summary>
        /// <param name="size">The size of the interop bitmap.</param>
        public InteropBitmapMemory(Size size)
        {
            m_size = size;
            // This is one frame with no row padding. For a 640 by 480 size it is 640 * 480 * 4 =
            // 1,228,800 bytes, and the same number is used for the section size and the mapped
            // view size.
            m_frameSizeInBytes = (m_size.Width * m_size.Height) * BytesPerPixel;
            UnusedTimeInMinutes = 0;

            // The section is sized to exactly one frame and no name is passed, so it is unnamed.
            // The high size word is 0, so the frame size must fit in the low 32 bits.
            m_section = CreateFileMapping(
                new IntPtr(-1),
                IntPtr.Zero,
                0x04,
                0,
                (uint)m_frameSizeInBytes,
                null);

            if (m_section == IntPtr.Zero)
            {
                throw new Exception("Could not initialize memory section for rendering.");
            }

            // The whole section is mapped from offset 0, so Map points at the first byte of the
            // frame and is the address that ClearPicture and callers write pixels through.
            m_map = MapViewOfFile(
                m_section,
                0xF0001f,
                0,
                0,
                (uint)m_frameSizeInBytes);

            if (m_map == IntPtr.Zero)
            {
                // No instance is left to dispose, so the section is closed here.
                CloseHandle(m_section);
                throw new Exception("Could not initialize memory map for rendering.");
            }

            // The bitmap is built over the section handle with a stride of width * 4 bytes, which
            // is 2,560 for a width of 640, so content written through Map is shown after
            // Invalidate is called. If that throws, the view and the section are released first.
            try
            {
                m_interopBitmap = Imaging.CreateBitmapSourceFromMemorySection(
                        Section,
                        size.Width,
                        size.Height,
                        PixelFormats.Bgr32,
                        size.Width * BytesPerPixel,
                        0) as InteropBitmap;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the bitmap source.
        /// </summary>
        /// <value>The bitmap source.</value>
        public BitmapSource BitmapSource
        {
            get
            {
                return m_interopBitmap;
            }
        }

        /// <summary>
        /// Gets the size of the frame in bytes.
        /// </summary>
        /// <value>The size of the frame in bytes.</value>
        public int FrameSizeInBytes
        {
            get
            {
                return m_frameSizeInBytes;
            }
        }

        /// <summary>
        /// Gets the interop bitmap.
        /// </summary>
        /// <value>The interop bitmap.</value>
        public InteropBitmap InteropBitmap
        {
            get
            {
                return m_interopBitmap;
            }
        }

        /// <summary>
        /// Gets the map.
        /// </summary>
        /// <value>The map.</value>
        public IntPtr Map
        {
            get
            {
                return m_map;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            // The name is a GUID string fixed when the instance is created, so each instance gets
            // a distinct name.
            get { return m_name; }
        }

        /// <summary>
        /// Gets or sets if the memory is in use.
        /// </summary>
        public bool IsInUse
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the size of the memory.
        /// </summary>
        public Size Size
        {
            get
            {
                return m_size;
            }
        }

        /// <summary>
        /// Gets or sets the unused time in minutes.
        /// </summary>
        /// <remarks>
        /// If it is 0, does not contain any image yet.
        /// </remarks>
        public int UnusedTimeInMinutes
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <value>The section.</value>
        private IntPtr Section
        {
            get
            {
                return m_section;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // Because of this flag, a second call finds m_isDisposed already set and does nothing.
            if (!m_isDisposed)
            {
                if (m_map != IntPtr.Zero)
                {
                    // The view is unmapped before the section handle is closed, which is the
                    // reverse of the order in which they were created.
                    UnmapViewOfFile(m_map);
                }
                if (m_section != IntPtr.Zero)
                {
                    CloseHandle(m_section);
                }

                // Zeroing the handles and dropping the bitmap makes IsValid return false from here
                // on, so ClearPicture will not write to the released memory.
                m_map = IntPtr.Zero;
                m_section = IntPtr.Zero;
                m_interopBitmap = null;
                m_isDisposed = true;
            }
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateFileMapping(
            IntPtr hFile,
            IntPtr lpFileMappingAttributes,
            uint flProtect,
            uint dwMaximumSizeHigh,
            uint dwMaximumSizeLow,
            string lpName);

        [DllImport("kernel32", SetLastError = true)]
        private extern static bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr MapViewOfFile(
            IntPtr hFileMappingObject,
            uint dwDesiredAccess,
            uint dwFileOffsetHigh,
            uint dwFileOffsetLow,
            uint dwNumberOfBytesToMap);

        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern bool UnmapViewOfFile(IntPtr map);


        /// <summary>
        /// Clears the picture.
        /// </summary>
        public unsafe void ClearPicture()
        {
            if (IsValid())
            {
                // The frame is written byte by byte through the mapped view, and a zero in every
                // byte gives black Bgr32 pixels.
                byte* pixelByte = (byte*)this.Map;

                for (int i = 0; i < this.FrameSizeInBytes; ++i)
                {
                    *pixelByte = 0;
                    ++pixelByte;
                }

                // Invalidate has to run on the bitmap's dispatcher thread, so it is called
                // directly when already there. From any other thread it is queued at Render
                // priority, which means the caller returns before the image is refreshed.
                if (InteropBitmap.Dispatcher.CheckAccess()) // is on UI thread
                {
                    this.InteropBitmap.Invalidate();
                }
                else
                {
                    this.InteropBitmap.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() => InteropBitmap.Invalidate()));
                }
            }
        }

        /// <summary>
        /// Checks if the memory is valid to use.
        /// </summary>
        /// <returns><c>true</c> if the memory is valid to use; otherwise, <c>false</c>.</returns>
        public bool IsValid()
        {
            // All three must be set before the memory is used, and Dispose clears them together.
            return this.m_map != IntPtr.Zero && this.m_section != IntPtr.Zero && this.InteropBitmap != null;
        }
        #endregion
    }
}
