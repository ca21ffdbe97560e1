/*
 * Names the video display states; the three recorded ones turn PTZ control off.
 */
namespace LantedorPlugin.Enums
{
    public enum DisplayMode
    {
        LiveVideo,
        ReplayRecordedVideo,
        RecordedVideoClip,
        Configuration,
        RecordedVideo
    }
}
