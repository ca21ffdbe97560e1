/*
 * Stands in for the SDK's player speeds.
 */
namespace Lantedor.Sdk.Media
{
    public enum PlaySpeed
    {
        DefaultSpeed,
        PlaySpeed2X,
        PlaySpeed4X,
        PlaySpeed8X
    }
}
