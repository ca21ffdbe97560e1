/*
 * Exposes a fixed GUID through a static read-only property as the identifier of the archiver
 * extension; the class has no other members.
 */
using System;

namespace Lantedor.Archiver.Common.Extensions
{
    public class ArchiverExtension
    {
        private static readonly Guid ExtensionGuid = new Guid("{7A5A508F-8BB1-4147-A892-C4E3B2083984}");

        public static Guid ExtensionId
        {
            get
            {
                return ArchiverExtension.ExtensionGuid;
            }
        }
    }
}
