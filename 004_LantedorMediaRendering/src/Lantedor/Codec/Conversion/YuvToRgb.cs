namespace Lantedor.Codec.Conversion
{
    using System;

    /// <summary>
    /// Colour conversion of decoded YUV pictures (ITU-R BT.601, video range) through lookup tables.
    /// </summary>
    public static class YuvToRgb
    {
        private const int BytesPerPixel = 4;

        /// <summary>
        /// Fixed-point shift of the table values (16 bits of fraction).
        /// </summary>
        private const int Shift = 16;

        private static readonly int[] s_luma = new int[256];
        private static readonly int[] s_redFromV = new int[256];
        private static readonly int[] s_greenFromU = new int[256];
        private static readonly int[] s_greenFromV = new int[256];
        private static readonly int[] s_blueFromU = new int[256];

        static YuvToRgb()
        {
            const double one = 1 << Shift;
            for (int i = 0; i < 256; i++)
            {
                // The half added to the luma rounds the sum to the nearest value.
                s_luma[i] = (int)Math.Round((1.164 * (i - 16) + 0.5) * one);
                s_redFromV[i] = (int)Math.Round(1.596 * (i - 128) * one);
                s_greenFromU[i] = (int)Math.Round(-0.391 * (i - 128) * one);
                s_greenFromV[i] = (int)Math.Round(-0.813 * (i - 128) * one);
                s_blueFromU[i] = (int)Math.Round(2.018 * (i - 128) * one);
            }
        }

        /// <summary>
        /// Converts a planar YUV 4:2:0 picture (4:2:2 when <paramref name="isYuv422"/>) to 32-bit pixels in
        /// blue, green, red, alpha byte order, with rows of <paramref name="width"/> * 4 bytes. The writing stops
        /// at <paramref name="destSizeBytes"/>: what does not fit is left out.
        /// </summary>
        public static unsafe void ConvertIYUVToRGBA32_AsmLut(IntPtr y, int strideY, IntPtr u, IntPtr v, int strideUV, int width, int height, bool isYuv422, IntPtr dest, int destSizeBytes)
        {
            int pixelsLeft = destSizeBytes / BytesPerPixel;
            byte* pixel = (byte*)dest;

            for (int row = 0; row < height; row++)
            {
                int chromaRow = isYuv422 ? row : row / 2;
                byte* lumaLine = (byte*)y + (row * strideY);
                byte* uLine = (byte*)u + (chromaRow * strideUV);
                byte* vLine = (byte*)v + (chromaRow * strideUV);

                for (int column = 0; column < width; column++)
                {
                    if (pixelsLeft-- <= 0)
                    {
                        return;
                    }

                    int luma = s_luma[lumaLine[column]];
                    int chromaU = uLine[column / 2];
                    int chromaV = vLine[column / 2];

                    pixel[0] = Clip(luma + s_blueFromU[chromaU]);
                    pixel[1] = Clip(luma + s_greenFromU[chromaU] + s_greenFromV[chromaV]);
                    pixel[2] = Clip(luma + s_redFromV[chromaV]);
                    pixel[3] = 255;
                    pixel += BytesPerPixel;
                }
            }
        }

        private static byte Clip(int value)
        {
            value >>= Shift;
            return (byte)(value < 0 ? 0 : (value > 255 ? 255 : value));
        }
    }
}
