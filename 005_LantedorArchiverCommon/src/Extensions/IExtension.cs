using System;

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// An archiver extension. Lists compare extensions through IEquatable.
    /// </summary>
    public interface IExtension : IEquatable<IExtension>
    {
        string AdvancedSettings { get; set; }

        bool CanHaveMultipleInstance { get; }

        int DiscoveryPort { get; }

        OmnicastExtensionType ExtensionType { get; }

        Guid OmnicastGuid { get; set; }

        string SpecificSettings { get; set; }
    }
}
