namespace Lantedor.Synergis.Common.Interfaces.Unit
{
    /// <summary>
    /// The configuration schema of a video unit extension.
    /// </summary>
    public interface IXmlVideoUnitExtensionConfiguration
    {
    }
}
