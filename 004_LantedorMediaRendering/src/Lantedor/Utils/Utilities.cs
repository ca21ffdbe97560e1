namespace Lantedor.Utils
{
    using System;

    /// <summary>
    /// Memory helpers.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Copies <paramref name="count"/> bytes from <paramref name="src"/> to <paramref name="dest"/>.
        /// </summary>
        public static unsafe void CopyMemory(IntPtr dest, IntPtr src, int count)
        {
            Buffer.MemoryCopy((void*)src, (void*)dest, count, count);
        }
    }
}
