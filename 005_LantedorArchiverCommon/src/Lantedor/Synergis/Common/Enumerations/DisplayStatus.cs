namespace Lantedor.Synergis.Common.Enumerations
{
    /// <summary>
    /// Severity of a health message; NotVisible is the default.
    /// </summary>
    public enum DisplayStatus
    {
        NotVisible = 0,
        Success,
        Warning,
        Error
    }
}
