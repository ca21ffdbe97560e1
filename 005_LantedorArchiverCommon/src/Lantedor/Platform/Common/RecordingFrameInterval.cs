namespace Lantedor.Platform.Common
{
    /// <summary>
    /// Frame interval recommended for recording; None until one is measured.
    /// </summary>
    public enum RecordingFrameInterval
    {
        None = 0
    }
}
