namespace Lantedor.Archiver.Common.Enums
{
    /// <summary>
    /// Unit in which a keyframe interval is given.
    /// </summary>
    public enum KeyFrameIntervalMesure
    {
        Seconds,
        Images
    }

    public enum BitRateMode
    {
        Variable,
        Constant
    }

    public enum BitRateModePriority
    {
        None,
        Framerate,
        ImageQuality
    }

    public enum AxisBitRateModePriority
    {
        None,
        Framerate,
        ImageQuality
    }

    public enum PanasonicImageQuality
    {
        Medium
    }

    /// <summary>
    /// The values are the unit's own numbers (see PanasonicH264CompressionConfig).
    /// </summary>
    public enum PanasonicBitRateModePriority
    {
        ImageQuality = 0,
        Framerate = 1,
        BestEffort = 2,
        Vbr = 3
    }

    public enum Mpeg4ProfileLevel
    {
        AdvancedSimpleProfileLevel5
    }

    public enum VideoObjectType
    {
        AdvancedSimple
    }

    public enum AvcProfile
    {
        Main
    }

    public enum VerintCompressionMode
    {
        Sm4
    }

    public enum InputFilterMode
    {
        Medium
    }

    public enum BoschInputFilterMode
    {
        Medium
    }

    /// <summary>
    /// SD has the number of BoschBaseOpModeType.ModeSd.
    /// </summary>
    public enum BoschOperationMode
    {
        SD = 3
    }

    public enum GroupOfPicture
    {
        Ip
    }

    public enum Mpeg2StreamingType
    {
        Ves
    }
}
