/*
 * Holds one integer product constant used by the licensing code.
 */
namespace LantedorPlugin.Licensing
{
    public class LantedorLicenseConstants
    {
        public const int LANTEDORVIDEOPRODUCT = 6448;
    }
}
