/*
 * Tells whether PTZ input is in zoom mode or steering mode.
 */
namespace LantedorPlugin.Enums
{
    public enum ZoomMode
    {
        Enabled,
        Disabled,
    }
}
