/*
 * Arecont keyframe interval modes; NotSupported is the only member.
 */
namespace Lantedor.Archiver.Common.VideoStreamXmlCaps
{
    public enum ArecontKeyFrameIntervalMode
    {
        NotSupported
    }
}
