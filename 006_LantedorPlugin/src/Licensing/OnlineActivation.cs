/*
 * Exchanges a license ID and password online for two registration keys, then applies them through
 * the same Activate call that manual entry uses. The constructor stores the license file, mode and
 * product ID, and reads the session code and computer number the server call needs. RegKey1 and
 * RegKey2 stay 0 until a reply succeeds. The dialog closes with DialogResult.OK only if Activate
 * accepts the returned keys.
 */
using System;
using System.Windows.Forms;

namespace LantedorPlugin.Licensing
{
    public partial class OnlineActivation : Form
    {
        public VideoTriggerCodes ActivationMode { get; private set; }

        public int UserCode1 { get; private set; }

        public int UserCode2 { get; private set; }

        public int RegKey1 { get; private set; }

        public int RegKey2 { get; set; }

        public VideoLicenseFile LantedorLicenseFile { get; private set; }

        /// <summary>
        /// These are ActivateLicense result codes that get their own message. Code 300 gets the
        /// no-more-activations text, and the other five share the invalid-ID-or-password text. Any
        /// other nonzero code is shown by number.
        /// </summary>
        private const int ONLINE_ACTIVATION_SUCCESS = 0;
        private const int ONLINE_ACTIVATION_INVALID_OPTION_TYPE = 400;
        private const int ONLINE_ACTIVATION_NO_MORE_ACTIVATIONS = 300;
        private const int ONLINE_ACTIVATION_INVALID_PRODUCT_ID = 200;
        private const int ONLINE_ACTIVATION_UNREGISTERED_CUSTOMER = 150;
        private const int ONLINE_ACTIVATION_INVALID_LICENSEID_OR_PWD = 100;
        private const int ONLINE_ACTIVATION_INVALID_PARAMETERS = 50;

        /// <summary>
        /// Passed unchanged to ActivateLicense. Only the three-argument constructor sets it, so the
        /// parameterless constructor leaves it 0.
        /// </summary>
        private int ProductID { get; set; }

        public OnlineActivation()
        {
            InitializeComponent();
        }

        public OnlineActivation(VideoLicenseFile LantedorLicense,VideoTriggerCodes activationMode, int productID)
        {
            InitializeComponent();
            ActivationMode = activationMode;
            LantedorLicenseFile = LantedorLicense;
            UserCode1 = LantedorLicenseFile.TCSessionCode;
            UserCode2 = LantedorLicenseFile.CPCompNo;
            RegKey1 = 0;
            RegKey2 = 0;
            ProductID = productID;

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validate input

            try
            {
                // TryParse overwrites this start value. An ID that is not a whole number, such as
                // A-100, stops here before any network call.
                int licenseID = Int32.MinValue;
                string licensePassword = string.Empty;
                if (int.TryParse(textBoxLicenseIDValue.Text.Trim(), out licenseID) == false)
                {
                    MessageBox.Show(LantedorLicensingResource.InvalidLicenseID, LantedorLicensingResource.InvalidLicenseIDTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The password is trimmed before it is sent. Blank or whitespace-only input is
                // refused locally.
                if (!string.IsNullOrEmpty(passwordBoxPasswordValue.Text.Trim()))
                {
                    licensePassword = passwordBoxPasswordValue.Text.Trim();
                }
                else
                {
                    MessageBox.Show(LantedorLicensingResource.InvalidPassword, LantedorLicensingResource.InvalidPasswordTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The call runs in this constructor, so any exception it throws lands in the catch
                // below and is reported as a connection problem, as are exceptions from Activate.
                ConSoft.SOLOServer.Components.ClientServices.ActivateLicense activateLicense = new ConSoft.SOLOServer.Components.ClientServices.ActivateLicense(
                              licenseID, licensePassword, ProductID, UserCode1, UserCode2, 0, false);

                // Nonzero means the server refused. For example, 150 shows the
                // invalid-ID-or-password message, while 75 falls to the generic message with 75
                // filled in. The dialog stays open in every case.
                if (activateLicense.ResultCode != 0)
                {
                    if (activateLicense.ResultCode == ONLINE_ACTIVATION_NO_MORE_ACTIVATIONS)
                    {
                        MessageBox.Show(string.Format(LantedorLicensingResource.NoMoreActivationsAvailable, activateLicense.ResultCode.ToString()), LantedorLicensingResource.UpgradeFailure);
                    }
                    else if (activateLicense.ResultCode == ONLINE_ACTIVATION_INVALID_LICENSEID_OR_PWD ||
                        activateLicense.ResultCode == ONLINE_ACTIVATION_INVALID_PARAMETERS ||
                        activateLicense.ResultCode == ONLINE_ACTIVATION_UNREGISTERED_CUSTOMER ||
                        activateLicense.ResultCode == ONLINE_ACTIVATION_INVALID_PRODUCT_ID ||
                        activateLicense.ResultCode == ONLINE_ACTIVATION_INVALID_OPTION_TYPE)
                    {
                        MessageBox.Show(LantedorLicensingResource.InvalidLicenseIDOrPwd, LantedorLicensingResource.InvalidLicenseIDOrPwdTitle);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(LantedorLicensingResource.ActivationError, activateLicense.ResultCode.ToString()), LantedorLicensingResource.UpgradeFailure);
                    }
                }
                else
                {
                    // Keys from the server face the same trigger check as typed keys, so keys for
                    // a different mode still fail at Activate.
                    RegKey1 = activateLicense.RegCode1;
                    RegKey2 = activateLicense.RegCode2;

                    if (LantedorLicenseFile.Activate(ActivationMode, UserCode1, RegKey1, RegKey2))
                    {
                        MessageBox.Show(LantedorLicensingResource.LicenseUpgradedSuccessfully, LantedorLicensingResource.Success, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show(LantedorLicensingResource.FailedLicenseUpgrade, LantedorLicensingResource.UpgradeFailure, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Activation Error.  Please make sure you have a valid Internet connection.", "Communications Failure");
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}
