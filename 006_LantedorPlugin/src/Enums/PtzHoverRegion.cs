/*
 * Names the eight pan/tilt edge zones, the central Zoom zone, and None.
 */
namespace LantedorPlugin.Enums
{
    public enum PtzHoverRegion
    {
        TiltUp,
        TiltDown,
        PanRight,
        PanLeft,
        PanRightTiltUp,
        PanLeftTiltUp,
        PanRightTiltDown,
        PanLeftTiltDown,
        Zoom,
        None
    }
}
