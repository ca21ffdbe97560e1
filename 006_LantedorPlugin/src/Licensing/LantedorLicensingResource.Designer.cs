namespace LantedorPlugin.Licensing {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LantedorLicensingResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LantedorLicensingResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LantedorPlugin.Licensing.LantedorLicensingResource", typeof(LantedorLicensingResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation failed with error code {0}..
        /// </summary>
        internal static string ActivationError {
            get {
                return ResourceManager.GetString("ActivationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter Reg Key 2..
        /// </summary>
        internal static string EnterRegKey2 {
            get {
                return ResourceManager.GetString("EnterRegKey2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence could not be upgraded with these keys..
        /// </summary>
        internal static string FailedLicenseUpgrade {
            get {
                return ResourceManager.GetString("FailedLicenseUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid key code.
        /// </summary>
        internal static string InvalidKeyCode {
            get {
                return ResourceManager.GetString("InvalidKeyCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence ID must be a whole number..
        /// </summary>
        internal static string InvalidLicenseID {
            get {
                return ResourceManager.GetString("InvalidLicenseID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence ID or the password is not valid..
        /// </summary>
        internal static string InvalidLicenseIDOrPwd {
            get {
                return ResourceManager.GetString("InvalidLicenseIDOrPwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid licence ID or password.
        /// </summary>
        internal static string InvalidLicenseIDOrPwdTitle {
            get {
                return ResourceManager.GetString("InvalidLicenseIDOrPwdTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid licence ID.
        /// </summary>
        internal static string InvalidLicenseIDTitle {
            get {
                return ResourceManager.GetString("InvalidLicenseIDTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter the password..
        /// </summary>
        internal static string InvalidPassword {
            get {
                return ResourceManager.GetString("InvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid password.
        /// </summary>
        internal static string InvalidPasswordTitle {
            get {
                return ResourceManager.GetString("InvalidPasswordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reg Key 1 must be a whole number..
        /// </summary>
        internal static string InvalidRegKey1 {
            get {
                return ResourceManager.GetString("InvalidRegKey1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reg Key 2 must be a whole number..
        /// </summary>
        internal static string InvalidRegKey2 {
            get {
                return ResourceManager.GetString("InvalidRegKey2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence was upgraded successfully..
        /// </summary>
        internal static string LicenseUpgradedSuccessfully {
            get {
                return ResourceManager.GetString("LicenseUpgradedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No more activations are available for this licence (code {0})..
        /// </summary>
        internal static string NoMoreActivationsAvailable {
            get {
                return ResourceManager.GetString("NoMoreActivationsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success.
        /// </summary>
        internal static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade failure.
        /// </summary>
        internal static string UpgradeFailure {
            get {
                return ResourceManager.GetString("UpgradeFailure", resourceCulture);
            }
        }
    }
}
