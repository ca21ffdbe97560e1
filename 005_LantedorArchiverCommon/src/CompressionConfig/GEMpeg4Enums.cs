/*
 * Enums for a GE MPEG-4 preset and stream type.
 */
namespace Lantedor.Archiver.Common.CompressionConfig
{
    public enum Preset
    {
        LowLatency
    }

    public enum StreamType
    {
        NoAudio
    }
}
