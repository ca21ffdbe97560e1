namespace Lantedor.Synergis.Common.Config.Enumerations
{
    /// <summary>
    /// Video presets; Sony caps take Default/Full/Medium, VCS caps Highest/High/Medium.
    /// </summary>
    public enum ResolutionPreset
    {
        Default,
        Highest,
        High,
        Full,
        Medium
    }
}
