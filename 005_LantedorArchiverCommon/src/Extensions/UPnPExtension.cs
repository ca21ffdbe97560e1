/*
 * Exposes a fixed GUID through a static read-only property, letting callers identify the extension
 * without creating an instance.
 */
namespace Lantedor.Archiver.Common.Extensions
{
    using System;

    /// <summary>
    /// UPnP Extension
    /// </summary>
    public class UPnPExtension
    {
        #region Static Stuff

        /// <summary>
        /// Parsed once when the type initializes, so each read of ExtensionId returns this same
        /// value.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{C39A202D-4FC5-4b79-8F4D-628022C880B0}");

        /// <summary>
        /// Extension GUID
        /// </summary>
        public static Guid ExtensionId
        {
            get
            {
                return UPnPExtension.ExtensionGuid;
            }
        }

        #endregion
    }
}
