namespace Lantedor.ServiceModel.Host
{
    /// <summary>
    /// This class is used to have compile time reference.
    /// </summary>
    public class HostReference32
    {
        /// <summary>
        /// Empty body; calling it gives callers a compile-time reference to this assembly.
        /// </summary>
        public static void Reference()
        {
        }
    }
}
