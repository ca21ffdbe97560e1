/*
 * Names the four playback outcomes; Success has value 3, not 0.
 */
namespace LantedorPlugin.Enums
{
    public enum PlayResult : int
    {
        PlayResult_ConnectionFailed,
        PlayResult_Error,
        PlayResult_NoReplayVideo,
        PlayResult_Success
    }
}
