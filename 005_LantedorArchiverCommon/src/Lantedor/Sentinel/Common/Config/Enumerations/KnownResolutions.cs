/*
 * Named resolutions and video signal rates for unit configuration.
 */
namespace Lantedor.Sentinel.Common.Config.Enumerations
{
    public enum KnownResolutions
    {
        /// <summary>
        /// Unknown comes first, so it is the default value.
        /// </summary>
        Unknown,
        QCif,
        HalfCif,
        Cif,
        TwoCif,
        TwoCifHorizontal,
        TwoCifVertical,
        TwoCifExp,
        FourCif,
        TwoThirdD1,
        ThreeQuarterD1,
        D1,
        Vga
    }

    public enum VideoSignalRate
    {
        NTSC,
        PAL
    }
}
