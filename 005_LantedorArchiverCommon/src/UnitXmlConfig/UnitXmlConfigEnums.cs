namespace Lantedor.Archiver.Common.UnitXmlConfig
{
    public enum SonyProtocolVersion
    {
        VersionUnknown,
        Version4,
        Version5,
        Version6
    }

    public enum SonyCodecs
    {
        None,
        H264,
        MJPEG
    }

    public enum SonyEncoders
    {
        MPEG4
    }

    public enum EProtocolVersion
    {
    }

    public enum EPanasonicSelfReturnType
    {
    }

    public enum AudioTransmissionMode
    {
        FullDuplex
    }

    /// <summary>
    /// Interlaced is 1, the default sensor type of the same "SSUnitXmlConfigConfig" root.
    /// </summary>
    public enum ImageSensorType
    {
        Interlaced = 1
    }
}
