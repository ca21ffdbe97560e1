/*
 * Stands in for the licence server's client call that activates a licence online. It sends nothing and always
 * refuses: ResultCode 100 (licence ID or password not valid), no registration codes.
 */
namespace ConSoft.SOLOServer.Components.ClientServices
{
    public class ActivateLicense
    {
        public ActivateLicense(int licenseId, string password, int productId, int userCode1, int userCode2, int optionType, bool isTest)
        {
            ResultCode = 100;
        }

        public int ResultCode { get; private set; }

        public int RegCode1 { get; private set; }

        public int RegCode2 { get; private set; }
    }
}
