namespace Lantedor.Drawing
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Extensions for System.Drawing pictures: snapshots resized, cropped and written on.
    /// </summary>
    public static class ImageExtensions
    {
        /// <summary>
        /// Returns a new bitmap of the picture scaled to <paramref name="size"/>.
        /// </summary>
        public static Bitmap Resize(this Bitmap bitmap, Size size, InterpolationMode interpolationMode)
        {
            var result = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = interpolationMode;
                graphics.DrawImage(bitmap, 0, 0, size.Width, size.Height);
            }

            return result;
        }

        /// <summary>
        /// Returns a new bitmap of the <paramref name="rectangle"/> part of the picture.
        /// </summary>
        public static Bitmap Crop(this Bitmap bitmap, Rectangle rectangle)
        {
            return bitmap.Clone(rectangle, bitmap.PixelFormat);
        }

        /// <summary>
        /// Writes <paramref name="dateTime"/> on the picture, its top left corner at (<paramref name="left"/>, <paramref name="top"/>).
        /// </summary>
        public static void WriteDateTime(this Image image, int top, int left, DateTime dateTime)
        {
            image.WriteCustomText(top, left, dateTime.ToString(), false);
        }

        /// <summary>
        /// Writes <paramref name="text"/> in white on the picture, its top left corner at (<paramref name="left"/>, <paramref name="top"/>).
        /// </summary>
        public static void WriteCustomText(this Image image, int top, int left, string text, bool bold)
        {
            using (Graphics graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 10, bold ? FontStyle.Bold : FontStyle.Regular))
            {
                graphics.DrawString(text, font, Brushes.White, left, top);
            }
        }
    }
}
