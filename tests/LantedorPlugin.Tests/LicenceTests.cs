/*
 * Checks that an activation the licence file refuses returns false and leaves the file in trial
 * mode, and that the file is disposed afterwards.
 */
using LantedorPlugin.Licensing;
using Xunit;

namespace LantedorPlugin.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void ActivationWithKeysTheLicenceFileRefusesLeavesTheTrial()
        {
            using (var licence = new VideoLicenseFile())
            {
                Assert.False(licence.Activate(VideoTriggerCodes.ActivateFromDemo, licence.TCSessionCode, 12345, 67890));
                Assert.True(licence.IsInTrialMode);
            }
        }
    }
}
