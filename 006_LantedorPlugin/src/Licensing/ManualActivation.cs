/*
 * Takes two registration keys typed for the codes shown and passes them, with the session code, to
 * the license file's Activate. Activate decides whether the keys form the trigger code for the
 * requested mode. Only the OK handler changes the license. The dialog closes with DialogResult.OK
 * on success, and stays open on any input or activation failure.
 */
using System;
using System.Windows.Forms;

namespace LantedorPlugin.Licensing
{
    public partial class ManualActivation : Form
    {
        /// <summary>
        /// Set once by the constructor. It picks the trigger code Activate must see and decides
        /// whether Reg Key 2 may be left blank.
        /// </summary>
        public VideoTriggerCodes ActivationMode { get; private set; }

        public int UserCode1 { get; private set; }

        public int UserCode2 { get; private set; }

        public int RegKey1 { get; private set; }

        public int RegKey2 { get; private set; }

        public VideoLicenseFile BrabeNiaLicenseFile { get; private set; }

        public ManualActivation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The license file must already be set up, because its codes are read here. UserCode1 is
        /// the same value later passed to Activate.
        /// </summary>
        public ManualActivation(VideoLicenseFile licenseFile, VideoTriggerCodes activationMode)
        {
                InitializeComponent();
                ActivationMode = activationMode;
                BrabeNiaLicenseFile = licenseFile;
                UserCode1 = BrabeNiaLicenseFile.TCSessionCode;
                UserCode2 = BrabeNiaLicenseFile.CPCompNo;
                textBoxCode1.Text = UserCode1.ToString();
                textBoxCode2.Text = UserCode2.ToString();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validate input
            if (string.IsNullOrEmpty(textBoxRegKey1.Text.Trim()))
            {
                MessageBox.Show(LantedorLicensingResource.InvalidRegKey1, LantedorLicensingResource.InvalidKeyCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // After trimming, Reg Key 1 must be a whole number in Int32 range. Text such as 12a4
            // or 3000000000 fails TryParse and gets the same message as a blank box.
            int d;
            if (int.TryParse(textBoxRegKey1.Text.Trim(), out d))
            {
                RegKey1 = d;
            }
            else
            {
                MessageBox.Show(LantedorLicensingResource.InvalidRegKey1, LantedorLicensingResource.InvalidKeyCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Parsing is tried first and blankness checked only after it fails. A blank box is
            // refused for the trial-extension and license-increase modes and becomes 0 for other
            // modes. Any other unparsable text is refused.
            int d2;
            if (int.TryParse(textBoxRegKey2.Text.Trim(), out d2))
            {
                RegKey2 = d2;
            }
            else if (string.IsNullOrEmpty(textBoxRegKey2.Text.Trim()))
            {
                if (ActivationMode == VideoTriggerCodes.IncreaseNumberOfLicenses ||
                    ActivationMode == VideoTriggerCodes.ExtendTrialPeriod)
                {
                    MessageBox.Show(LantedorLicensingResource.EnterRegKey2, LantedorLicensingResource.InvalidKeyCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    RegKey2 = 0;
                }
            }
            else
            {
                MessageBox.Show(LantedorLicensingResource.InvalidRegKey2, LantedorLicensingResource.InvalidKeyCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // False leaves the typed keys in place so the user can correct them and retry.
            if (BrabeNiaLicenseFile.Activate(ActivationMode, UserCode1, RegKey1, RegKey2))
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
}
