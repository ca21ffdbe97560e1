namespace Lantedor.Media.Rendering
{
    /// <summary>
    /// The kinds of <see cref="IRenderingMemory"/> that <see cref="RenderingMemorySupplier"/> builds.
    /// </summary>
    internal enum RenderingMemoryType
    {
        /// <summary>
        /// A shared memory section shown through an InteropBitmap (<see cref="Rendering.InteropBitmapMemory"/>).
        /// </summary>
        InteropBitmapMemory,

        /// <summary>
        /// A WriteableBitmap (<see cref="Rendering.WriteableBitmapMemory"/>).
        /// </summary>
        WriteableBitmapMemory
    }
}
