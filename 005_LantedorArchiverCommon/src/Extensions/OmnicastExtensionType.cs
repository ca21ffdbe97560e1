namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// The kinds of archiver extension (see ExtensionBuilder).
    /// </summary>
    public enum OmnicastExtensionType
    {
        Verint,
        Bosch,
        Axis,
        Generic,
        GE,
        Sony,
        GEDVMRE,
        ACTi,
        Vivotek,
        Arecont,
        Panasonic,
        GECamPlusIP,
        GEMegapixel,
        Lantedor,
        AutoVu,
        GECamPlus2IP,
        Pelco,
        OpteleCOM,
        GenericPlus,
        IQEye,
        Archiver,
        UPnP,
        ZeroConf
    }

    /// <summary>
    /// How the Bosch extension reaches the VRM; its number is written as "ConnectionType".
    /// </summary>
    public enum VRMPlaybackMode
    {
        Default = 0
    }
}
