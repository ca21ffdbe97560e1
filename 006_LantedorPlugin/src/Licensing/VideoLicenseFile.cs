/*
 * Extends the SKCLNET license file with setup, trigger-code activation and read-only views of its
 * demo and floating-license state. The designer step fixes the trigger-code seeds at construction.
 * Initialize later supplies the file name and password. Activate decodes registration keys and
 * changes the expiry or the license count. Both the public Dispose and the finalizer route through
 * one private Dispose(bool).
 */
using System;
using System.ComponentModel;

namespace LantedorPlugin.Licensing
{
    public class VideoLicenseFile : SKCLNET.LFile
    {
        /// <summary>
        /// Set after the first Dispose(bool) call, so later calls do nothing.
        /// </summary>
        private bool _disposed;

        private const int TCREGKEY2SEED = 110;
        private const int TCSEED = 33803;

        public VideoLicenseFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="VideoLicenseFile"/> class.
        /// </summary>
        /// <remarks>This <see href="http://msdn.microsoft.com/en-us/library/ms244737.aspx">destructor</see>
        /// will run only if the <see cref="Dispose()"/> method
        /// does not get called.</remarks>
        ~VideoLicenseFile()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="VideoLicenseFile"/> is reclaimed by garbage collection.
        /// </summary>
        public new void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The base object is disposed only on an explicit Dispose. From the finalizer,
                // only LFClose runs.
                if (disposing)
                {
                    // Release managed resources
                    base.Dispose();
                }

                // Release unmanaged resources
                try
                {
                    LFClose();
                }
                catch (AccessViolationException)
                { }
            }

            _disposed = true;
        }

        /// <summary>
        /// An empty path, an empty password or a path with no file throws ArgumentException before
        /// LFName or LFPassword is touched.
        /// </summary>
        public void Initialize(string licenseFilePath, string licenseFilePassword)
        {
            if (string.IsNullOrEmpty(licenseFilePath))
            {
                throw new ArgumentException("licenseFilePath");
            }
            if (string.IsNullOrEmpty(licenseFilePassword))
            {
                throw new ArgumentException("licenseFilePassword");
            }
            if (!System.IO.File.Exists(licenseFilePath))
            {
                throw new ArgumentException(String.Format("License file path does not exist: {0}", licenseFilePath));
            }

            LFPassword = licenseFilePassword;
            LFName = licenseFilePath;
            TCRegKey2Seed = TCREGKEY2SEED;
        }

        public bool Activate(VideoTriggerCodes activationMode, int userCode1, int regKey1, int regKey2)
        {
            // determine trigger code
            int sn = 0;
            int cpCompNo = CPCompNo;

            // TCode decodes the keys against the session code and computer number and returns a
            // trigger number. Through the ref argument it may also set sn, which otherwise stays
            // 0.
            int result = TCode(regKey1, regKey2, userCode1, cpCompNo, ref sn);

            // check trigger code
            if (result == (int)activationMode)
            {
                // apply trigger code
                switch (activationMode)
                {
                    // Reaching the switch means the returned trigger equals the mode cast to int,
                    // so the enum values must match TCode's trigger numbers.
                    case VideoTriggerCodes.ActivateFromDemo:
                        ExpireMode = "N";
                        break;
                    case VideoTriggerCodes.ExtendTrialPeriod:
                        // The counting modes reject an sn of -1 and leave the file unchanged.
                        if (sn == -1)
                            return false;
                        DateTime theDate;
                        // The soft expiry is parsed and written back as a short date in the
                        // current culture. An sn of 30 moves it 30 days later. An unparsable value
                        // returns false with nothing changed.
                        if (DateTime.TryParse(ExpireDateSoft, out theDate))
                        {
                            ExpireDateSoft = theDate.AddDays(sn).ToShortDateString();
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case VideoTriggerCodes.IncreaseNumberOfLicenses:
                        if (sn == -1)
                            return false;
                        ExpireMode = "N";
                        // Adds to the existing count: 5 allowed users and an sn of 10 give 15.
                        FloatingUsersAllowed += sn;
                        break;
                    default: // should never get here
                        throw new ApplicationException("Activation mode not supported");
                }
                return true;
            }

            return false;
        }

        public int TotalLicenseCount
        {
            get
            {
                return FloatingUsersAllowed;
            }
        }

        public bool IsInTrialMode
        {
            get
            {
                return IsDemo;
            }
        }

        public int TrialPeriod
        {
            get
            {
                // Outside demo mode, this returns a fixed 1000 instead of DaysLeft.
                int tp = IsDemo ? DaysLeft : 1000;

                return tp;
            }
        }

        #region designer

        /// <summary>
        /// Runs from the constructor, so EZTrial and both seeds are set before Initialize or
        /// Activate runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VideoLicenseFile
            // 
            this.EZTrial = true;
            this.TCRegKey2Seed = TCREGKEY2SEED;
            this.TCSeed = TCSEED;
            this.LFName = "";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
