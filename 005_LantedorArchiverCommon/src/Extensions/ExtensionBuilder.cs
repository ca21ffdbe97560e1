/*
 * Maps between extension Guids, OmnicastExtensionType values and concrete extension objects. Every
 * Build overload ends in Build(type, discoveryPort). The Guid overloads first convert the Guid
 * with ToOmnicastExtensionType, and the overloads without a port pass 0. ToOmnicastExtensionType
 * and ToExtensionId are inverse lookups over the same 23 types, but Build has cases for only 20 of
 * them. A new extension type has to be added to all three methods, or one direction of the mapping
 * will throw ArgumentOutOfRangeException for it.
 */
#region Assembly references

using System;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class contains helper methods to manipulate Omnicast Archiver extensions.
    /// </summary>
    public static class ExtensionBuilder
    {
        /// <summary>
        /// Builds the appropriate extension object based on the extension guid.
        /// </summary>
        /// <param name="ExtensionId">Guid of the extension to build.</param>
        /// <returns>IExtension object of the exension you need.</returns>
        public static IExtension Build(Guid ExtensionId)
        {
            // Port 0 flows into the constructors that take a port. For GECamPlusIP this gives
            // DiscoveryPort 0 and DiscoveryReplyPort 1. GECamPlusIPExtension reports
            // CanHaveMultipleInstance true, so ExtensionList.Add rejects such an object and
            // returns false.
            return Build(ExtensionId, 0);
        }

        /// <summary>
        /// Builds the appropriate extension object based on the extension guid.
        /// </summary>
        /// <param name="ExtensionId">Guid of the extension to build.</param>
        /// <param name="discoveryPort">IP port on which the extension should be discovered.</param>
        /// <returns>IExtension object of the exension you need.</returns>
        public static IExtension Build(Guid ExtensionId, ushort discoveryPort)
        {
            // The Guid is resolved before anything is constructed, so an unknown Guid throws from
            // ToOmnicastExtensionType. The Archiver, UPnP and ZeroConf Guids resolve to a type but
            // then reach the default branch of the switch in Build(type, discoveryPort) and throw
            // there.
            return Build(ToOmnicastExtensionType(ExtensionId), discoveryPort);
        }

        /// <summary>
        /// Builds the appropriate extension object based on the extension type.
        /// </summary>
        /// <param name="type">Type of the extension to build.</param>
        /// <returns>IExtension object of the exension you need.</returns>
        public static IExtension Build(OmnicastExtensionType type)
        {
            // Same as the Guid overload without a port: the type is built with discovery port 0.
            return Build(type, 0);
        }

        /// <summary>
        /// Builds the appropriate extension object based on the extension type.
        /// </summary>
        /// <param name="type">Type of the extension to build.</param>
        /// <param name="discoveryPort">IP port on which the extension should be discovered.</param>
        /// <returns>IExtension object of the exension you need.</returns>
        public static IExtension Build(OmnicastExtensionType type, ushort discoveryPort)
        {
            // Every branch below either assigns a new object or throws, so the method never
            // returns null.
            IExtension extension = null;

            // Only the Verint, Bosch, GE, ACTi and GECamPlusIP constructors receive discoveryPort;
            // all other types ignore it. The ushort widens implicitly where a constructor takes an
            // int, as GEMpeg4Extension(int) and GECamPlusIPExtension(int) do.
            switch (type)
            {
                case OmnicastExtensionType.Verint:
                    extension = new VerintExtension(discoveryPort);
                    break;

                case OmnicastExtensionType.Bosch:
                    extension = new BoschExtension(discoveryPort);
                    break;

                case OmnicastExtensionType.Axis:
                    extension = new AxisExtension();
                    break;

                case OmnicastExtensionType.Generic:
                    extension = new GenericExtension();
                    break;

                case OmnicastExtensionType.GE:
                    // The GE type builds GEMpeg4Extension. The enum name and class name differ, so
                    // this pairing must match the GE branches in ToOmnicastExtensionType and
                    // ToExtensionId.
                    extension = new GEMpeg4Extension(discoveryPort);
                    break;

                case OmnicastExtensionType.Sony:
                    extension = new SonyExtension();
                    break;

                case OmnicastExtensionType.GEDVMRE:
                    // GEDVMRE builds GEWaveletJpeg2000Extension; this is another pairing whose
                    // names do not match and which is repeated in both lookup methods.
                    extension = new GEWaveletJpeg2000Extension();
                    break;

                case OmnicastExtensionType.ACTi:
                    extension = new ActiExtension(discoveryPort);
                    break;

                case OmnicastExtensionType.Vivotek:
                    extension = new VivotekExtension();
                    break;

                case OmnicastExtensionType.Arecont:
                    extension = new ArecontExtension();
                    break;

                case OmnicastExtensionType.Panasonic:
                    extension = new PanasonicExtension();
                    break;

                case OmnicastExtensionType.GECamPlusIP:
                    // The port is stored inside the serialized SpecificSettings rather than in a
                    // field. The reply port is derived as port + 1, so passing 6005 gives
                    // DiscoveryPort 6005 and DiscoveryReplyPort 6006. The DiscoveryPort property
                    // later reads the value back by deserializing those settings.
                    extension = new GECamPlusIPExtension(discoveryPort);
                    break;

                case OmnicastExtensionType.GEMegapixel:
                    extension = new GEMegapixelExtension();
                    break;

                case OmnicastExtensionType.Lantedor:
                    extension = new LantedorExtension();
                    break;

                case OmnicastExtensionType.AutoVu:
                    extension = new AutoVuExtension(); 
                    break;

                case OmnicastExtensionType.GECamPlus2IP:
                    extension = new GECamPlus2IPExtension();
                    break;

                case OmnicastExtensionType.Pelco:
                    extension = new PelcoExtension();
                    break;

                case OmnicastExtensionType.OpteleCOM:
                    extension = new OptelecomExtension();
                    break;

                case OmnicastExtensionType.GenericPlus:
                    extension = new GenericPlusExtension();
                    break;

                case OmnicastExtensionType.IQEye:
                    extension = new IQEyeExtension();
                    break;

                default:
                    // Reached by Archiver, UPnP and ZeroConf, which have no case here, and by any
                    // integer cast to OmnicastExtensionType that is not a defined member.
                    throw new ArgumentOutOfRangeException("OmnicastExtensionType", type, "Unknown extension type");
            }

            return extension;
        }

        /// <summary>
        /// Finds an extension type corresponding to the specified Guid.
        /// </summary>
        /// <param name="ExtensionId">Guid used to search.</param>
        /// <returns>The extension type.</returns>
        public static OmnicastExtensionType ToOmnicastExtensionType(Guid ExtensionId)
        {
            // Compares the Guid against each class's static ExtensionId in turn, and the first
            // match wins. If two classes ever shared a Guid, the earlier branch would shadow the
            // later one. The chain order differs from the switch order in the other two methods,
            // so a new type must be added to each one separately.
            OmnicastExtensionType result;

            if (ExtensionId == VerintExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Verint;
            }
            else if (ExtensionId == BoschExtension.ExtensionId) 
            {
                result = OmnicastExtensionType.Bosch;
            }
            else if (ExtensionId == AxisExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Axis;
            }
            else if (ExtensionId == GenericExtension.ExtensionId)
            { 
                result = OmnicastExtensionType.Generic; 
            }
            else if (ExtensionId == SonyExtension.ExtensionId)
            { 
                result = OmnicastExtensionType.Sony;
            }
            else if (ExtensionId == ActiExtension.ExtensionId)
            {
                result = OmnicastExtensionType.ACTi;
            }
            else if (ExtensionId == VivotekExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Vivotek;
            }
            else if (ExtensionId == ArecontExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Arecont;
            }
            else if (ExtensionId == PanasonicExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Panasonic;
            }
            else if (ExtensionId == LantedorExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Lantedor;
            }
            else if (ExtensionId == AutoVuExtension.ExtensionId)
            {
                result = OmnicastExtensionType.AutoVu;
            }
            else if (ExtensionId == PelcoExtension.ExtensionId)
            {
                result = OmnicastExtensionType.Pelco;
            }
            else if (ExtensionId == OptelecomExtension.ExtensionId)
            {
                result = OmnicastExtensionType.OpteleCOM;
            }
            else if (ExtensionId == GenericPlusExtension.ExtensionId)
            {
                result = OmnicastExtensionType.GenericPlus;
            }
            else if (ExtensionId == IQEyeExtension.ExtensionId)
            {
                result = OmnicastExtensionType.IQEye;
            }
            else if (ExtensionId == GEMpeg4Extension.ExtensionId)
            {
                result = OmnicastExtensionType.GE;
            }
            else if (ExtensionId == GEMegapixelExtension.ExtensionId)
            {
                result = OmnicastExtensionType.GEMegapixel;
            }
            else if (ExtensionId == GEWaveletJpeg2000Extension.ExtensionId)
            {
                result = OmnicastExtensionType.GEDVMRE;
            }
            else if (ExtensionId == GECamPlusIPExtension.ExtensionId)
            {
                result = OmnicastExtensionType.GECamPlusIP;
            }
            else if (ExtensionId == GECamPlus2IPExtension.ExtensionId)
            {
                result = OmnicastExtensionType.GECamPlus2IP;
            }
            else if (ExtensionId == ArchiverExtension.ExtensionId)
            {
                // Archiver, UPnP and ZeroConf are recognised here and in ToExtensionId, but
                // Build(type, discoveryPort) throws for them. Converting these Guids therefore
                // succeeds, while building objects from them fails.
                result = OmnicastExtensionType.Archiver;
            }
            else if (ExtensionId == UPnPExtension.ExtensionId)
            {
                result = OmnicastExtensionType.UPnP;
            }
            else if (ExtensionId == ZeroconfExtension.ExtensionId)
            {
                result = OmnicastExtensionType.ZeroConf;
            }
            else
            {
                // A Guid matching none of the 23 classes above throws instead of returning a
                // default type, so callers cannot use this method as a membership test without
                // catching ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException("Guid", ExtensionId, "Unknown extension");
            }

            return result;
        }

        /// <summary>
        /// Finds the Guid of an extension corresponding to the specified extension type.
        /// </summary>
        /// <param name="type">The extension type to search.</param>
        /// <returns>The Guid found.</returns>
        public static Guid ToExtensionId(OmnicastExtensionType type)
        {
            // Reverse of ToOmnicastExtensionType: each of the 23 cases returns the static
            // ExtensionId of the class that the other methods pair with that type. For example,
            // GEDVMRE yields GEWaveletJpeg2000Extension.ExtensionId, and passing that Guid back to
            // ToOmnicastExtensionType gives GEDVMRE again.
            Guid result;

            switch (type)
            {
                case OmnicastExtensionType.Verint:
                    result = VerintExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Bosch:
                    result = BoschExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Axis:
                    result = AxisExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Generic:
                    result = GenericExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.GE:
                    // GE returns the Guid of GEMpeg4Extension, consistent with the GE case in
                    // Build and the GEMpeg4Extension branch of the Guid chain.
                    result = GEMpeg4Extension.ExtensionId;
                    break;

                case OmnicastExtensionType.Sony:
                    result = SonyExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.GEDVMRE:
                    result = GEWaveletJpeg2000Extension.ExtensionId;
                    break;

                case OmnicastExtensionType.ACTi:
                    result = ActiExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Vivotek:
                    result = VivotekExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Arecont:
                    result = ArecontExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Panasonic:
                    result = PanasonicExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.GECamPlusIP:
                    result = GECamPlusIPExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.GEMegapixel:
                    result = GEMegapixelExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Lantedor:
                    result = LantedorExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.AutoVu:
                    result = AutoVuExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.GECamPlus2IP:
                    result = GECamPlus2IPExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Pelco:
                    result = PelcoExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.OpteleCOM:
                    result = OptelecomExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.GenericPlus:
                    result = GenericPlusExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.IQEye:
                    result = IQEyeExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.Archiver:
                    // Unlike Build, this switch covers Archiver, UPnP and ZeroConf, so these three
                    // types can be converted to Guids even though no object can be built for them
                    // here.
                    result = ArchiverExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.UPnP:
                    result = UPnPExtension.ExtensionId;
                    break;

                case OmnicastExtensionType.ZeroConf:
                    result = ZeroconfExtension.ExtensionId;
                    break;

                default:
                    // Only values outside the 23 handled cases reach this branch, such as an
                    // undefined integer cast to OmnicastExtensionType.
                    throw new ArgumentOutOfRangeException("type", type, "Unknown extension type");
            }

            return result;
        }
    } // ExtensionBuilder
}
