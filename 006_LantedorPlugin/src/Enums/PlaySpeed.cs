/*
 * Values are signed speed multipliers: negative plays in reverse, 0 stops, 2 doubles.
 */
namespace LantedorPlugin.Enums
{
    public enum PlaySpeed
    {
        Reverse16X = -16,
        Reverse8X = -8,
        Reverse4X = -4,
        Reverse2X = -2,
        Reverse1X = -1,
        Stop = 0,
        Forward1X = 1,
        Forward2X = 2,
        Forward4X = 4,
        Forward8X = 8,
        Forward16X = 16
    }
}
