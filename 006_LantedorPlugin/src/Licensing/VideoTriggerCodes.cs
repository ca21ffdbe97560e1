namespace LantedorPlugin.Licensing
{
    /// <summary>
    /// Numbering starts at 1, so the enum's default value of 0 matches no named code.
    /// </summary>
    public enum VideoTriggerCodes
    {
        ActivateFromDemo = 1,
        IncreaseNumberOfLicenses = 2,
        DecreaseNumberOfLicenses = 3,
        SetNumberOfLicenses = 4,
        ExtendTrialPeriod = 5,
    }
}
