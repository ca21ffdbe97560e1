/*
 * Shows a WPF window whose inner grid is handed to a renderer, then feeds that renderer moving
 * colour-bar frames from a producer thread. The thread starts once the window has loaded and
 * renders a frame about every 40 ms. On close, the handler sets the stop event, joins the thread
 * and only then disposes the renderer, so no frame arrives after disposal. MakeFrame fills a
 * YuvFrame: one unmanaged block holding the Y plane followed by the quarter-size U and V planes.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Lantedor.Codec.Video;
using Lantedor.Media.Rendering;

namespace MediaRenderingExample
{
    /// <summary>
    /// Shows moving colour bars, made as YUV 4:2:0 frames on a thread of their own, in a WPF window.
    /// </summary>
    public static class Program
    {
        // The renderer's memory is 640x480.
        private const int FrameWidth = 640;
        private const int FrameHeight = 480;

        // Y, U and V of white, yellow, cyan, green, magenta, red, blue and black.
        private static readonly byte[,] Bars =
        {
            { 235, 128, 128 }, { 210, 16, 146 }, { 170, 166, 16 }, { 145, 54, 34 },
            { 106, 202, 222 }, { 81, 90, 240 }, { 41, 240, 110 }, { 16, 128, 128 },
        };

        [STAThread]
        public static void Main()
        {
            var root = new Grid();
            var videoPanel = new Grid();
            root.Children.Add(videoPanel);
            var window = new Window { Title = "Media rendering example", Width = 800, Height = 600, Content = root };

            var renderer = new WriteableBitmapRendererStatic(videoPanel);
            root.SizeChanged += (sender, e) => renderer.SetVideoSize(e.NewSize);
            renderer.FirstFrameReceived += (sender, e) => Console.WriteLine("First frame received.");
            renderer.InitializeNewRenderingSession();

            var stop = new ManualResetEvent(false);
            var producer = new Thread(() =>
            {
                // 25 frames a second until the window closes.
                for (int frameNumber = 0; !stop.WaitOne(40); frameNumber++)
                {
                    // The renderer takes the buffer's reference and releases it, which frees the frame.
                    renderer.RenderImage(new VideoFrameBuffer(MakeFrame(frameNumber), new System.Drawing.Size(FrameWidth, FrameHeight)));
                }
            });
            // The loop's WaitOne(40) both paces the frames and ends the loop as soon as stop is
            // set.
            window.Loaded += (sender, e) => producer.Start();
            window.Closed += (sender, e) =>
            {
                stop.Set();
                producer.Join();
                renderer.Dispose();
            };

            new Application().Run(window);
        }

        private static YuvFrame MakeFrame(int frameNumber)
        {
            var frame = new YuvFrame(FrameWidth, FrameHeight);
            for (int row = 0; row < FrameHeight; row++)
            {
                for (int column = 0; column < FrameWidth; column++)
                {
                    // Each bar is FrameWidth / 8 = 80 columns wide, and the pattern shifts 4
                    // columns per frame. For example, column 100 in frame 5 gives (100 + 20) / 80
                    // = 1, so bar 1; the % 8 wraps the pattern past the right edge.
                    int bar = ((column + (frameNumber * 4)) / (FrameWidth / 8)) % 8;
                    Marshal.WriteByte(frame.Y, (row * frame.StrideY) + column, Bars[bar, 0]);
                    // In 4:2:0 each U and V sample covers a 2x2 block, so only even rows and
                    // columns write chroma, at half-resolution offsets. For example, row 10,
                    // column 6 writes offset 5 * 320 + 3 = 1603.
                    if (row % 2 == 0 && column % 2 == 0)
                    {
                        int offset = ((row / 2) * frame.StrideUV) + (column / 2);
                        Marshal.WriteByte(frame.U, offset, Bars[bar, 1]);
                        Marshal.WriteByte(frame.V, offset, Bars[bar, 2]);
                    }
                }
            }
            return frame;
        }

        /// <summary>
        /// A YUV 4:2:0 frame in unmanaged memory, as a decoder gives it.
        /// </summary>
        private sealed class YuvFrame : VideoFrame, IYuvFrame
        {
            private IntPtr m_data;

            public YuvFrame(int width, int height)
                : base(new System.Drawing.Size(width, height), VideoFrameFormat.IYUV, width * height * 3 / 2)
            {
                m_data = Marshal.AllocHGlobal(DataSize);
                StrideY = width;
                StrideUV = width / 2;
            }

            public IntPtr Y { get { return m_data; } }

            /// <summary>
            /// U starts right after the Y plane's StrideY * height = 307200 bytes. V follows U's
            /// StrideUV * height / 2 = 76800 bytes, so V begins at offset 384000.
            /// </summary>
            public IntPtr U { get { return m_data + (StrideY * Size.Height); } }

            public IntPtr V { get { return U + (StrideUV * Size.Height / 2); } }

            public int StrideY { get; private set; }

            public int StrideUV { get; private set; }

            public bool IsYuv422 { get { return false; } }

            public override void Dispose()
            {
                // Zeroing the pointer after freeing lets Dispose run again without freeing the
                // block twice.
                if (m_data != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_data);
                    m_data = IntPtr.Zero;
                }
            }
        }
    }
}
