/*
 * Tests YuvToRgb.ConvertIYUVToRGBA32_AsmLut on a 4x2 picture and the reference counting of
 * VideoFrameBuffer. Convert builds Y, U and V planes with padded strides from per-pixel colours,
 * fills a larger destination with a marker byte, pins all four arrays and calls the converter with
 * a byte limit. The tests then check four bytes per pixel (blue, green, red, 255) and that nothing
 * past the limit is written.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Lantedor.Codec.Conversion;
using Lantedor.Codec.Video;
using Xunit;

namespace Lantedor.Media.Rendering.Tests
{
    public class RenderingTests
    {
        private const int Width = 4;
        private const int Height = 2;
        /// <summary>
        /// Marks destination bytes the converter must leave untouched.
        /// </summary>
        private const int Unwritten = 0xAA;

        // BT.601 video-range colours: Y, U, V, then the blue, green and red bytes they give.
        private static readonly byte[] Red = { 81, 90, 240, 0, 0, 255 };
        private static readonly byte[] Blue = { 41, 240, 110, 255, 0, 0 };

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConvertsEachPixelToItsColourInBgrOrder(bool isYuv422)
        {
            // In 4:2:2 the second row has its own chroma, so it can be the first one mirrored; in 4:2:0 it
            // shares the first row's.
            byte[][][] picture =
            {
                new[] { Red, Red, Blue, Blue },
                isYuv422 ? new[] { Blue, Blue, Red, Red } : new[] { Red, Red, Blue, Blue },
            };
            // Exactly one frame: 4 * 2 pixels of 4 bytes, or 32 bytes.
            byte[] dest = Convert(picture, isYuv422, Width * Height * 4);

            for (int row = 0; row < Height; row++)
            {
                for (int column = 0; column < Width; column++)
                {
                    // The destination has no row padding: for example, row 1 column 2 starts at (4
                    // + 2) * 4 = 24.
                    int offset = ((row * Width) + column) * 4;
                    for (int channel = 0; channel < 3; channel++)
                    {
                        int expected = picture[row][column][3 + channel];
                        // A tolerance of 2 either way allows for rounding in the conversion.
                        Assert.InRange(dest[offset + channel], expected - 2, expected + 2);
                    }
                    // The fourth byte of each pixel is 255.
                    Assert.Equal(255, dest[offset + 3]);
                }
            }
        }

        [Fact]
        public void StopsAtTheDestinationSize()
        {
            byte[][][] picture = { new[] { Red, Red, Blue, Blue }, new[] { Red, Red, Blue, Blue } };
            // Room for the first row and one pixel of the second, and a part of a pixel that is left out.
            byte[] dest = Convert(picture, false, (Width * 4) + 4 + 3);

            // Byte 19 is the last byte of the pixel at row 1 column 0, the last whole pixel that
            // fits.
            Assert.Equal(255, dest[(Width * 4) + 3]);
            // From byte 20 on, the three bytes of the partial pixel and all the spare bytes must
            // keep the marker.
            for (int index = (Width * 4) + 4; index < dest.Length; index++)
            {
                Assert.Equal(Unwritten, dest[index]);
            }
        }

        [Fact]
        public void TheLastReleaseDisposesTheFrame()
        {
            var frame = new CountingFrame();
            var buffer = new VideoFrameBuffer(frame, new Size(Width, Height));
            // After AddRef it takes two Release calls before the frame is disposed, so the buffer
            // starts with one reference of its own.
            buffer.AddRef();

            buffer.Release();
            Assert.Equal(0, frame.DisposeCount);

            buffer.Release();
            Assert.Equal(1, frame.DisposeCount);
        }

        /// <summary>
        /// Converts the picture, given as planes whose rows are longer than the picture, into a buffer of a
        /// whole frame and more, all of it <see cref="Unwritten"/> but the first destSizeBytes.
        /// </summary>
        private static byte[] Convert(byte[][][] picture, bool isYuv422, int destSizeBytes)
        {
            // Strides of 7 and 3 are wider than the 4 and 2 bytes of data per row, so the
            // converter must step by stride and not by width.
            const int strideY = Width + 3;
            const int strideUV = (Width / 2) + 1;
            // 4:2:0 has one chroma row per two picture rows (1 here), while 4:2:2 has one per row
            // (2 here).
            int chromaRows = isYuv422 ? Height : Height / 2;
            var y = new byte[strideY * Height];
            var u = new byte[strideUV * chromaRows];
            var v = new byte[strideUV * chromaRows];
            for (int row = 0; row < Height; row++)
            {
                for (int column = 0; column < Width; column++)
                {
                    y[(row * strideY) + column] = picture[row][column][0];
                }
            }
            for (int row = 0; row < chromaRows; row++)
            {
                for (int column = 0; column < Width / 2; column++)
                {
                    // Chroma comes from the even pixel of each pair: in 4:2:0, chroma row 0 column
                    // 1 is taken from picture[0][2].
                    byte[] colour = picture[isYuv422 ? row : row * 2][column * 2];
                    u[(row * strideUV) + column] = colour[1];
                    v[(row * strideUV) + column] = colour[2];
                }
            }

            // 32 bytes for the frame plus 16 spare, so writes past the limit or the frame would
            // show.
            var dest = new byte[(Width * Height * 4) + 16];
            for (int index = 0; index < dest.Length; index++)
            {
                dest[index] = Unwritten;
            }

            // Pinning keeps the garbage collector from moving the arrays while native code reads
            // and writes them through their addresses.
            GCHandle[] handles = { GCHandle.Alloc(y, GCHandleType.Pinned), GCHandle.Alloc(u, GCHandleType.Pinned), GCHandle.Alloc(v, GCHandleType.Pinned), GCHandle.Alloc(dest, GCHandleType.Pinned) };
            try
            {
                YuvToRgb.ConvertIYUVToRGBA32_AsmLut(
                    handles[0].AddrOfPinnedObject(), strideY, handles[1].AddrOfPinnedObject(), handles[2].AddrOfPinnedObject(), strideUV,
                    Width, Height, isYuv422, handles[3].AddrOfPinnedObject(), destSizeBytes);
            }
            finally
            {
                foreach (GCHandle handle in handles)
                {
                    handle.Free();
                }
            }
            return dest;
        }

        private sealed class CountingFrame : VideoFrame
        {
            /// <summary>
            /// An IYUV frame of 4x2 takes 4 * 2 * 3 / 2 = 12 bytes.
            /// </summary>
            public CountingFrame()
                : base(new Size(Width, Height), VideoFrameFormat.IYUV, Width * Height * 3 / 2)
            {
            }

            public int DisposeCount { get; private set; }

            /// <summary>
            /// Counts the calls instead of freeing anything, so the test can see exactly when
            /// disposal happens.
            /// </summary>
            public override void Dispose()
            {
                DisposeCount++;
            }
        }
    }
}
