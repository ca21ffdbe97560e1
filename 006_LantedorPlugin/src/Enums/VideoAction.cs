/*
 * Short-coded video actions; Unknown is -1, and 5 combines actions 1 and 3.
 */
namespace LantedorPlugin.Enums
{
    public enum VideoAction : short
    {
        Unknown = -1,
        DisplayLiveVideo = 1,
        DisplayVideoClip = 2,
        CreateVideoClip = 3,
        GotoPreset = 4,
        DisplayLiveVideoAndCreateVideoClip = 5
    }
}
