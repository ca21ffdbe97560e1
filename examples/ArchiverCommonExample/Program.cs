/*
 * Runs the archiver library from the console. It builds three extensions, adds them to an
 * ExtensionList and prints each Add result, including the result of adding a second extension of a
 * type already listed. It then prints each listed extension's driver XML. Finally it serializes an
 * archiver role holding a Telnet password to compact XML, reads it back and prints what survived
 * the round trip.
 */
using System;
using Lantedor.Archiver;
using Lantedor.Archiver.Common;
using Lantedor.Archiver.Common.Extensions;
using Lantedor.Serialization;

namespace ArchiverCommonExample
{
    /// <summary>
    /// Builds a few archiver extensions, prints their driver settings, and round-trips an
    /// archiver role and an encrypted password.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var extensions = new ExtensionList();
            IExtension axis = ExtensionBuilder.Build(OmnicastExtensionType.Axis);
            // The port reaches the Axis extension only as serialized XML in SpecificSettings. The
            // Sony extension keeps what the builder gives it, and the GE one is built with 8092 as
            // an extra argument.
            axis.SpecificSettings = new XmlAxisExtensionConfiguration { RtspPort = 8554 }.Serialize();
            foreach (IExtension extension in new[] { axis, ExtensionBuilder.Build(OmnicastExtensionType.Sony), ExtensionBuilder.Build(OmnicastExtensionType.GE, 8092) })
            {
                Console.WriteLine("Add {0} ({1}): {2}", extension.ExtensionType, extension.OmnicastGuid, extensions.Add(extension));
            }
            Console.WriteLine("Add a second Axis: {0}", extensions.Add(ExtensionBuilder.Build(OmnicastExtensionType.Axis)));

            foreach (IExtension extension in extensions)
            {
                Console.WriteLine("<Driver> of {0}:", extension.ExtensionType);
                // The cast throws InvalidCastException for any listed extension that does not
                // derive from ExtensionBase.
                Console.Write(((ExtensionBase)extension).ToOmnicastXml("  "));
            }

            var role = new XmlArchiverRole { MaximumVideoLenght = 30, EnableThumbnailsRequests = false };
            role.Telnet.EncryptedPassword = new EncryptedPassword("archiver-secret");
            string xml = SerializationHelper.SerializeToCompactXml(role, typeof(XmlArchiverRole));
            Console.WriteLine("Archiver role: {0}", xml);

            XmlArchiverRole read = XmlArchiverRole.Deserialize(xml);
            // role.Equals(read) reports whether the round trip kept the role. The password is
            // printed twice, in its stored encrypted form and decrypted again.
            Console.WriteLine("Read back: MaximumVideoLenght={0}, EnableThumbnailsRequests={1}, equal={2}", read.MaximumVideoLenght, read.EnableThumbnailsRequests, role.Equals(read));
            Console.WriteLine("Telnet password: encrypted {0}, decrypted \"{1}\"", read.Telnet.XmlEncryptedPassword, read.Telnet.EncryptedPassword.DecryptedPassword);
        }
    }
}
