using System.Net;
using System.Net.Sockets;

namespace Lantedor.Net
{
    /// <summary>
    /// IPv4 addresses as numbers, most significant byte first (a.b.c.d is a&lt;&lt;24 | b&lt;&lt;16 | c&lt;&lt;8 | d).
    /// </summary>
    public static class IPAddressExtensions
    {
        public static bool IsIPv4(this IPAddress address)
        {
            return address.AddressFamily == AddressFamily.InterNetwork;
        }

        public static long ToLongValue(this IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }

        public static IPAddress ToIpAddress(this long value)
        {
            return new IPAddress(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }
    }
}
