/*
 * Gives callers a fixed extension GUID through a static property; the class has no instance
 * members or other state.
 */
namespace Lantedor.Archiver.Common.Extensions
{
    using System;

    /// <summary>
    /// Zero Config Extension
    /// </summary>
    public class ZeroconfExtension
    {
        #region Static Stuff

        /// <summary>
        /// Built once at type initialization, so every ExtensionId read yields the same value.
        /// </summary>
        private static readonly Guid ExtensionGuid = new Guid("{41AF6483-C7AF-4db3-BFE9-0B4172E469B5}");

        /// <summary>
        /// Extension GUID
        /// </summary>
        public static Guid ExtensionId
        {
            get
            {
                return ZeroconfExtension.ExtensionGuid;
            }
        }

        #endregion
    }
}
