namespace Lantedor.Codec.Video
{
    using System;

    /// <summary>
    /// A planar YUV picture: U and V have half the width of Y, and half its height too unless <see cref="IsYuv422"/>.
    /// </summary>
    public interface IYuvFrame
    {
        IntPtr Y { get; }

        IntPtr U { get; }

        IntPtr V { get; }

        /// <summary>
        /// Gets the bytes from one row of Y to the next.
        /// </summary>
        int StrideY { get; }

        /// <summary>
        /// Gets the bytes from one row of U (or V) to the next.
        /// </summary>
        int StrideUV { get; }

        /// <summary>
        /// Gets a value indicating whether U and V have a row for every row of Y (4:2:2) rather than every other (4:2:0).
        /// </summary>
        bool IsYuv422 { get; }
    }
}
