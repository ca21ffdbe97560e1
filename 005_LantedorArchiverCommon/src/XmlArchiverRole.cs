using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Lantedor.Sentinel.Common.XmlBusinessObjects;
using Lantedor.Synergis.Common.XmlBusinessObjects.VideoSurveillance;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// ArchiverRoleProperties.
    /// </summary>
    [Serializable, XmlRoot("ArchiverRole")]
    public class XmlArchiverRole : XmlBusinessObjectBase, IEquatable<XmlArchiverRole>
    {
        /// <summary>
        /// Gets or sets a value indicating whether archive file size is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("ArchiveFileSizeEnabled")]
        public bool ArchiveFileSizeEnabled { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [overwite old records].
        /// </summary>
        /// <value>
        /// <c>true</c> if [overwite old records]; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("DeleteOldFilesOnDiskFull")]
        public bool DeleteOldFilesOnDiskFull { get; set; }

        /// <summary>
        /// Enables or disables playback request coming from the Edge.
        /// </summary>
        [XmlAttribute("EnableEdgePlaybackRequests")]
        public bool EnableEdgePlaybackRequests { get; set; }

        /// <summary>
        /// See <see cref="EdgeTransfer"/>.
        /// </summary>
        [XmlElement("EdgeTransfer")]
        public EdgeTransfer EdgeTransfer { get; set; }

        /// <summary>
        /// See <see cref="EdgeTransferStatus"/>.
        /// </summary>
        [XmlElement("EdgeTransferStatus")]
        public EdgeTransferStatus EdgeTransferStatus { get; set; }

        /// <summary>
        /// See <see cref="EdgeTransferGroup"/>.
        /// </summary>
        [XmlElement("EdgeTransferGroup")]
        public EdgeTransferGroup EdgeTransferGroup { get; set; }

        /// <summary>
        /// Gets or sets the extensions.
        /// </summary>
        /// <value>The extensions.</value>
        [XmlArrayItem(typeof(XmlExtension)), XmlArray("Extensions")]
        public XmlExtensionList Extensions { get; set; }

        /// <summary>
        /// Gets or sets the maximum length of the video, in minute.
        /// </summary>
        /// <value>The length of the maximum video.</value>
        [XmlAttribute("MaximumVideoLenght")]
        public int MaximumVideoLenght { get; set; }

        /// <summary>
        /// Gets or sets the maximum size of the video, in mb.
        /// </summary>
        /// <value>The size of the maximum video.</value>
        [XmlAttribute("MaximumVideoSize")]
        public int MaximumVideoSize { get; set; }

        /// <summary>
        /// Gets or sets the NTP settings.
        /// </summary>
        /// <value>The NTP settings.</value>
        [XmlElement("NTP")]
        public XmlNTPSettings NtpSettings { get; set; }

        /// <summary>
        /// Gets or sets the primary archiver id.
        /// Set to Guid.Empty to deactivate redundancy.
        /// </summary>
        /// <value>
        /// The primary archiver id.
        /// </value>
        [XmlElement("PrimArcId")]
        public Guid PrimaryArchiverId { get; set; }

        /// <summary>
        /// Gets or sets the protected video threshold, in second.
        /// </summary>
        /// <value>The protected video threshold.</value>
        [XmlAttribute("ProtectedVideoThreshold")]
        public int ProtectedVideoThreshold { get; set; }

        /// <summary>
        /// Gets or sets the video recording settings.
        /// </summary>
        /// <value>The recording.</value>
        [XmlElement("VideoRec")]
        public VideoRecordingXml Recording { get; set; }

        /// <summary>
        /// Gets or sets the telnet settings.
        /// </summary>
        /// <value>The telnet settings.</value>
        [XmlElement("Telnet")]
        public TelnetConfiguration Telnet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use video watermarking.
        /// </summary>
        /// <value><c>True</c> if video watermarking is enabled; otherwise, <c>false</c>.</value>
        [XmlAttribute("IsVideoWatermarking")]
        public bool IsVideoWatermarking { get; set; }

        /// <summary>
        /// Gets or sets the advanced settings.
        /// </summary>
        /// <value>The advanced settings.</value>
        [XmlAttribute("AdvancedSettings")]
        public string AdvancedSettings { get; set; }

        /// <summary>
        /// Enables or disables thumbnail request coming from the Edge.
        /// </summary>
        [XmlAttribute("EnableThumbnailsRequests")]
        public bool EnableThumbnailsRequests { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlArchiverRole"/> class.
        /// </summary>
        public XmlArchiverRole()
            : base(typeof(XmlArchiverRole))
        {
            // Every list and child object is created here because Equals dereferences them without
            // null checks. EdgeTransferGroup is left null.
            Extensions = new XmlExtensionList();
            Recording = new VideoRecordingXml();
            NtpSettings = new XmlNTPSettings();
            Telnet = new TelnetConfiguration();
            EdgeTransfer = new EdgeTransfer();
            EdgeTransferStatus = new EdgeTransferStatus();

            DeleteOldFilesOnDiskFull = true;
            EnableEdgePlaybackRequests = false;
            ArchiveFileSizeEnabled = false;
            EnableThumbnailsRequests = true;
            IsVideoWatermarking = false;
            AdvancedSettings = string.Empty;
            // The length is in minutes and the size in MB, per the property docs.
            MaximumVideoLenght = 20; //20 minutes
            MaximumVideoSize = 20; //20MB
            // The threshold is in seconds, per the property doc.
            ProtectedVideoThreshold = 25;
            PrimaryArchiverId = Guid.Empty;
        }

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>The deserialized archiver role.</returns>
        public static XmlArchiverRole Deserialize(string xml)
        {
            return Deserialize(xml, typeof(XmlArchiverRole), true) as XmlArchiverRole;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                // A null argument is delegated to the base comparison, not to the typed Equals,
                // which would dereference it.
                return base.Equals(obj);
            }

            if (!(obj is XmlArchiverRole))
            {
                // Any other type is not equal.
                return false;
            }
            // This calls the IEquatable overload. Here role is non-null because of the checks
            // above.
            return Equals(obj as XmlArchiverRole);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="role">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="role"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(XmlArchiverRole role)
        {
            //// Test the count of the list inside the class.
            if (role.Extensions.Count != Extensions.Count
                || role.Recording.ScheduledArchivingModes.Count != Recording.ScheduledArchivingModes.Count)
            {
                // The counts are compared first as a cheap early exit. Both Extensions and
                // Recording must be non-null on both sides or this throws.
                return false;
            }

            //// List test
            if (!Extensions.Equals(role.Extensions))
            {
                return false;
            }

            //// ListEquals Test.
            if (!ListEqualsHelper.ListEquals(Recording.ScheduledArchivingModes, role.Recording.ScheduledArchivingModes))
            {
                return false;
            }

            //// Bool Test
            if (!ArchiveFileSizeEnabled.Equals(role.ArchiveFileSizeEnabled))
            {
                return false;
            }

            if (!DeleteOldFilesOnDiskFull.Equals(role.DeleteOldFilesOnDiskFull))
            {
                return false;
            }

            if (!EnableEdgePlaybackRequests.Equals(role.EnableEdgePlaybackRequests))
            {
                return false;
            }

            //// Int Test
            if (!MaximumVideoLenght.Equals(role.MaximumVideoLenght))
            {
                return false;
            }

            if (!MaximumVideoSize.Equals(role.MaximumVideoSize))
            {
                return false;
            }

            if (!ProtectedVideoThreshold.Equals(role.ProtectedVideoThreshold))
            {
                return false;
            }

            if (!IsVideoWatermarking.Equals(role.IsVideoWatermarking))
            {
                return false;
            }

            //// Object Test
            if (!Recording.Equals(role.Recording))
            {
                return false;
            }

            if (!NtpSettings.Equals(role.NtpSettings))
            {
                return false;
            }

            if (!Telnet.Equals(role.Telnet))
            {
                return false;
            }

            if (!PrimaryArchiverId.Equals(role.PrimaryArchiverId))
            {
                return false;
            }

            if (!EdgeTransfer.Equals(role.EdgeTransfer))
            {
                return false;
            }

            if (!EdgeTransferStatus.Equals(role.EdgeTransferStatus))
            {
                return false;
            }

            // AdvancedSettings is compared as a raw string, so settings that differ only in XML
            // formatting or item order are unequal. A null AdvancedSettings on this instance
            // throws.
            if (!AdvancedSettings.Equals(role.AdvancedSettings))
            {
                return false;
            }
            
            // Thumbnail requests.
            if (!EnableThumbnailsRequests.Equals(role.EnableThumbnailsRequests))
            {
                return false;
            }

            // EdgeTransferGroup is not compared, so roles that differ only in it are equal.
            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is the Extensions hash alone, a subset of what Equals compares, so equal
            // roles hash alike.
            return Extensions.GetHashCode();
        }
    }
}
