using Lantedor.Synergis.Common.Interfaces.Unit;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class define extension's configuration schema
    /// </summary>
    public abstract class XmlVideoUnitExtensionConfiguration : IXmlVideoUnitExtensionConfiguration
    {
        /// <summary>
        /// Gets or sets the RTSP port used to discover devices.
        /// </summary>
        /// <value>
        /// The discovery port.
        /// </value>
        public virtual int DiscoveryPort
        {
            // Always reports 0 and ignores sets. Derived classes override it to supply a real
            // port.
            get { return ushort.MinValue; }
            set { }
        }
    }
}
