namespace Lantedor.Media.Rendering.Transforms
{
    /// <summary>
    /// The part of the viewable picture to keep, each value a fraction (0 to 1) of the viewable width or height.
    /// The default value crops nothing.
    /// </summary>
    internal struct CropDimension
    {
        public double Left;
        public double Top;
        public double Width;
        public double Height;

        /// <summary>
        /// Whether there is nothing to crop.
        /// </summary>
        public bool IsEmpty()
        {
            return Width <= 0 || Height <= 0;
        }
    }
}
