/*
 * Names three log levels: errors, information and debug output.
 */
namespace LantedorPlugin.Enums
{
    public enum LogTypes
    {
        Error,
        Info,
        Debug,
    }
}
