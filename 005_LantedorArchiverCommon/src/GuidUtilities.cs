/*
 * Derives related identifiers from one GUID by overwriting bytes 6 and 7 of its ToByteArray form
 * with a fixed pair, and tests a GUID for each pair. The camera, ghost camera and encoder forms of
 * one GUID share the other fourteen bytes, so any of them can be turned into another.
 */
using System;
using System.Diagnostics.Contracts;

namespace Lantedor.Archiver.Common
{
    public static class GuidUtilities
    {
        public static Guid ToCameraId(Guid encoderId)
        {
            // In the ToByteArray layout, bytes 6 and 7 hold the third GUID field.
            byte[] guidArr = encoderId.ToByteArray();

            guidArr[6] = 0xBE;
            guidArr[7] = 0xBA;

            return new Guid(guidArr);
        }

        public static Guid ToVideoEncoderId(Guid encoderId)
        {
            byte[] guidArr = encoderId.ToByteArray();

            guidArr[6] = 0x00;
            guidArr[7] = 0x00;

            return new Guid(guidArr);
        }

        public static Guid ToGhostCameraId(Guid encoderId)
        {
            byte[] guidArr = encoderId.ToByteArray();

            guidArr[6] = 0xFF;
            guidArr[7] = 0xFF;

            return new Guid(guidArr);
        }

        public static bool IsCameraGuid(this Guid guid)
        {
            byte[] guidArr = guid.ToByteArray();

            return guidArr[6] == 0xBE && guidArr[7] == 0xBA;
        }

        public static bool IsGhostCameraGuid(this Guid guid)
        {
            byte[] guidArr = guid.ToByteArray();

            return guidArr[6] == 0xFF && guidArr[7] == 0xFF;
        }

        public static bool IsVideoEncoderGuid(this Guid guid)
        {
            byte[] guidArr = guid.ToByteArray();

            return guidArr[6] == 0x00 && guidArr[7] == 0x00;
        }

        /// <summary>
        /// Requires all of the first eight bytes to be zero, a stricter test than
        /// IsVideoEncoderGuid, which checks only bytes 6 and 7.
        /// </summary>
        public static bool IsVideoUnitGuid(this Guid guid)
        {
            byte[] guidArr = guid.ToByteArray();

            return guidArr[0] == 0x00 && guidArr[1] == 0x00 && guidArr[2] == 0x00 && guidArr[3] == 0x00
                && guidArr[4] == 0x00 && guidArr[5] == 0x00 && guidArr[6] == 0x00 && guidArr[7] == 0x00;
        }

    }
}
