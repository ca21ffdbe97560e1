using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Lantedor.Serialization;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    #region Axis Video Xml Caps

    /// <summary>
    /// Takes care of the Axis capabilities regarding resolution, refresh rates
    /// etc.
    /// </summary>
    [XmlRoot("AxisVideoXmlCaps")]
    public class AxisVideoXmlCapsVideoXmlCaps
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisVideoXmlCapsVideoXmlCaps"/> class.
        /// </summary>
        public AxisVideoXmlCapsVideoXmlCaps()
        {
            // Until the XML sets them, image rotation is 0 and tampering and audio alarm are off.
            // The shock, signal and storage error flags are not set here and so stay at the int
            // default of 0, which reads as false.
            SupportedImageRotation = 0;
            CameraTamperingSupported = false;
            AudioAlarmSupported = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the supported image rotation of 0°, 90°, 180° and/or 270°.
        /// </summary>
        [XmlElement("ImgRot")]
        public uint SupportedImageRotation { get; set; }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use CameraTamperingSupported instead!
        /// </summary>
        [XmlElement("CamTamp")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CameraTamperingSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [camera tampering supported].
        /// </summary>
        [XmlIgnore]
        public bool CameraTamperingSupported
        {
            get
            {
                // Any non-zero value in the CamTamp element reads as true.
                return CameraTamperingSupportedSerializable != 0;
            }
            set
            {
                // Only 0 or 1 is ever written back, so a value such as 2 read from XML is
                // normalised to 1 after a round trip.
                CameraTamperingSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use AudioAlarmSupported instead!
        /// </summary>
        [XmlElement("AudAlarm")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int AudioAlarmSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [audio alarm supported].
        /// </summary>
        [XmlIgnore]
        public bool AudioAlarmSupported
        {
            get
            {
                // The AudAlarm element follows the same rule: non-zero reads as true, and the
                // setter writes only 0 or 1.
                return AudioAlarmSupportedSerializable != 0;
            }
            set
            {
                AudioAlarmSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use ShockDetectionEventSupported instead!
        /// </summary>
        [XmlElement("ShockEvent")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int ShockDetectionEventSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [shock detection event supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [shock detection event supported]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool ShockDetectionEventSupported
        {
            get
            {
                // The ShockEvent element is stored as an int so the XML keeps the compact 0/1
                // form.
                return ShockDetectionEventSupportedSerializable != 0;
            }
            set
            {
                ShockDetectionEventSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use SignalEventSupported instead!
        /// </summary>
        [XmlElement("SignalEvent")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int SignalEventSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [signal event supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [signal event supported]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool SignalEventSupported
        {
            get
            {
                // The SignalEvent element follows the same 0/1 rule as the other flags.
                return SignalEventSupportedSerializable != 0;
            }
            set
            {
                SignalEventSupportedSerializable = value ? 1 : 0;
            }
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use StorageErrorEventSupported instead!
        /// </summary>
        [XmlElement("StorageErrorEvent")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int StorageErrorEventSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [storage error event supported].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [storage error event supported]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool StorageErrorEventSupported
        {
            get
            {
                // The StorageErrorEvent element follows the same 0/1 rule as the other flags.
                return StorageErrorEventSupportedSerializable != 0;
            }
            set
            {
                StorageErrorEventSupportedSerializable = value ? 1 : 0;
            }
        }

        #endregion
    }

    #endregion

    #region Lantedor Software Video Xml Caps

    /// <summary>
    /// Provide resolution information for stream video channels.
    /// </summary>
    [System.Serializable]
    [XmlRoot("Res")]
    public class ResolutionXml : System.IEquatable<ResolutionXml>, System.IComparable<ResolutionXml>
    {
        /// <summary>
        /// Gets or sets Width of the image in NTSC.
        /// </summary>
        [XmlElement("X")]
        public int X { get; set; }

        /// <summary>
        /// Gets or sets Width of the image in PAL.
        /// </summary>
        [XmlElement("XP")]
        public int XPal { get; set; }

        /// <summary>
        /// Gets or sets Height of the image in NTSC.
        /// </summary>
        [XmlElement("Y")]
        public int Y { get; set; }

        /// <summary>
        /// Gets or sets Height of the image in PAL.
        /// </summary>
        [XmlElement("YP")]
        public int YPal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is image cropped].
        /// </summary>
        [XmlElement("Cr")]
        public bool IsImageCropped { get; set; }

        /// <summary>
        /// Gets or sets the omnicast resolution value. 
        /// Used in order to support NTSC and PAL.
        /// </summary>
        [XmlElement("Omni")]
        public int OmnicastResolution { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResolutionXml"/> class.
        /// </summary>
        public ResolutionXml()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResolutionXml"/> class.
        /// </summary>
        /// <param name="xN">The n-precision.</param>
        /// <param name="yN">The n-precision.</param>
        /// <param name="xPal">The pal x.</param>
        /// <param name="yPal">The pal y.</param>
        /// <param name="isImageCropped">if set to <c>true</c> [is image cropped].</param>
        /// <param name="omnicastValue">The omnicast value.</param>
        public ResolutionXml(int xN, int yN, int xPal, int yPal, bool isImageCropped, int omnicastValue)
        {
            X = xN;
            Y = yN;
            XPal = xPal;
            YPal = yPal;
            IsImageCropped = isImageCropped;
            OmnicastResolution = omnicastValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResolutionXml"/> class.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="isCrop">if set to <c>true</c> [is crop].</param>
        /// <param name="omnicastValue">The omnicast value.</param>
        public ResolutionXml(int x, int y, bool isCrop, int omnicastValue)
            : this(x, y, 0, 0, isCrop, omnicastValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResolutionXml"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public ResolutionXml(ResolutionXml other)
            : this(other.X, other.Y, other.XPal, other.YPal, other.IsImageCropped, other.OmnicastResolution)
        {
        }

        #region Methods

        /// <summary>
        /// Gets a pal ready resolution.
        /// </summary>
        /// <returns>
        /// Return a new Resolution where the XPal and YPal are set to 
        /// the X and Y if XPal or YPal are 0.
        /// </returns>
        public ResolutionXml GetPalReadyResolution()
        {
            // The copy constructor is used so that the caller's instance is never modified; only
            // the returned copy gets its PAL fields filled in.
            var result = new ResolutionXml(this);
            // The PAL fields are filled only when both are zero. A half-set PAL pair, such as
            // 720x0, is returned as it is.
            if (result.XPal == 0 && result.YPal == 0)
            {
                result.XPal = result.X;
                result.YPal = result.Y;
            }
            return result;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument is not a ResolutionXml, so the type check below returns false for it
            // as well.
            if (obj == null)
            {
                base.Equals(obj);
            }

            //Check to see if the object is of the right kind, avoid
            // cast errors.
            if (!(obj is ResolutionXml))
            {
                return false;
            }

            // The cast cannot yield null here because the type test above has already passed. The
            // call resolves to the typed overload, which holds the actual matching rules.
            return Equals(obj as ResolutionXml);
        }

        /// <summary>
        /// Determines whether the specified <see cref="ResolutionXml" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="ResolutionXml" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="ResolutionXml" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ResolutionXml other)
        {
            if (other == null)
            {
                return false;
            }

            // Two resolutions match when the NTSC pair matches or the PAL pair matches, and both
            // the crop flag and OmnicastResolution are also equal. A zero dimension never counts
            // as a match, so two PAL-only entries (X and Y both 0) are compared on XPal and YPal
            // alone. For example, 720x480/720x576 equals 0x0/720x576, but 0x0/0x0 equals nothing,
            // not even itself.
            return ((this.X != 0 && this.X == other.X && this.Y != 0 && this.Y == other.Y) ||
                (this.XPal != 0 && this.XPal == other.XPal && this.YPal != 0 && this.YPal == other.YPal)) &&
                this.IsImageCropped == other.IsImageCropped &&
                this.OmnicastResolution == other.OmnicastResolution;
        }

        /// <summary>
        /// Compares the equality of two RessolutionXml except the value of OmnicastResolution.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>true if all property except for the OmnicastResolution is the the same.</returns>
        public bool EqualsWithoutOmnicastResolution(ResolutionXml other)
        {
            if (other == null)
            {
                return false;
            }

            // The dimension rule is the same as in Equals: either the NTSC pair or the PAL pair
            // must match, with non-zero values. The crop flag must match too, while
            // OmnicastResolution is ignored.
            return EqualsDimension(other.X, other.Y, other.XPal, other.YPal) &&
                this.IsImageCropped == other.IsImageCropped;
        }

        /// <summary>
        /// Equals the dimension.
        /// </summary>
        /// <param name="otherX">The other X.</param>
        /// <param name="otherY">The other Y.</param>
        /// <param name="otherXPal">The other pal X.</param>
        /// <param name="otherYPal">The other pal Y.</param>
        /// <returns></returns>
        public bool EqualsDimension(int otherX, int otherY, int otherXPal, int otherYPal)
        {
            // Either standard may carry the match on its own. With this = 352x240/352x288, the
            // call (0, 0, 352, 288) returns true on the PAL side even though the NTSC values
            // passed in are zero.
            return ((this.X != 0 && this.X == otherX && this.Y != 0 && this.Y == otherY) ||
                (this.XPal != 0 && this.XPal == otherXPal && this.YPal != 0 && this.YPal == otherYPal));
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal resolutions may match on the NTSC pair or on the PAL pair alone, so only the
            // two fields that Equals always requires to match are combined.
            return IsImageCropped.GetHashCode() ^
                OmnicastResolution.GetHashCode();
        }

        #endregion

        #region IComparable<ResolutionXml> Members

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being 
        /// compared. The return value has the following meanings: Value Meaning Less than zero 
        /// This object is less than the <paramref name="other"/> parameter.Zero 
        /// This object is equal to <paramref name="other"/>. Greater than zero 
        /// This object is greater than <paramref name="other"/>.
        /// </returns>
        public int CompareTo(ResolutionXml other)
        {
            // Any resolution sorts after null.
            if (other == null)
            {
                return 1;
            }

            //Do not remove this, otheriwse resolutions will not be sorted properly
            // A PAL-only resolution (X and Y both 0) is sized by its PAL pair.
            return (this.X * this.Y != 0 ? this.X * this.Y : this.XPal * this.YPal) -
                (other.X * other.Y != 0 ? other.X * other.Y : other.XPal * other.YPal);
        }

        #endregion

        /// <summary>
        /// Determines whether this instance is null.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is null; otherwise, <c>false</c>.
        /// </returns>
        public bool IsNull()
        {
            // Zero in all four dimensions marks an empty resolution. The crop flag and
            // OmnicastResolution play no part in this test.
            return this.X == 0 && this.Y == 0 && this.XPal == 0 && this.YPal == 0;
        }
    }

    /// <summary>
    /// Resolution comparer used to put resolution
    /// in order from lowest to highest.
    /// </summary>
    public class ResolutionComparer : IComparer<ResolutionXml>, IComparer
    {
        /// <summary>
        /// Compares two resolution using the X and XPal.
        /// </summary>
        /// <param name="first">The first.</param>
        /// <param name="second">The second.</param>
        /// <returns>X and XPal are used, after being multiplied and/or added together.</returns>
        public int Compare(ResolutionXml first, ResolutionXml second)
        {
            // The larger of the NTSC and PAL value is used for each axis, so a PAL-only entry
            // sorts by its PAL size. The width is weighted by 1000 so it decides first and the
            // height breaks ties. For example, 704x480 gives 704480 and 704x576 gives 704576, so
            // the NTSC size sorts before the PAL size of the same width.
            return (System.Math.Max(first.X, first.XPal) * 1000 + System.Math.Max(first.Y, first.YPal))
                - (System.Math.Max(second.X, second.XPal) * 1000 + System.Math.Max(second.Y, second.YPal));
        }

        #region IComparer Members

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>
        /// Value Condition Less than zero x is less than y.Zero x equals y.Greater than zero x is greater than y.
        /// </returns>
        public int Compare(object x, object y)
        {
            // Both arguments must be ResolutionXml for a real comparison.
            if (x is ResolutionXml && y is ResolutionXml)
            {
                return Compare(x as ResolutionXml, y as ResolutionXml);
            }
            else
            {
                // Any other pairing, including null, reports the two as equal, so such items keep
                // no defined order in a sort.
                return 0;
            }
        }

        #endregion
    }

    /// <summary>
    /// Takes care of the Lantedor camera capabilities regarding resolution, refresh rates, etc.
    /// </summary>
    [XmlRoot("StreamXmlCaps")]
    public class StreamXmlCapabilities
    {
        /// <summary>
        /// Gets or sets the default resolution.
        /// It represents the resolution to used when setting up the camera and in-call to the device in 
        /// case the current resolution is 0x0.
        /// </summary>
        /// <value>
        /// The default resolution.
        /// </value>
        [XmlElement("DefRes")]
        public ResolutionXml DefaultResolution { get; set; }

        /// <summary>
        /// Gets or sets a list of NTSC frame rate supported by this camera.
        /// </summary>
        /// <value>
        /// The ntsc frame rates.
        /// </value>
        [XmlElement("FRN")]
        public List<int> NtscFrameRates { get; set; }

        /// <summary>
        /// Gets or sets a list of PAL frame rate supported by this camera.
        /// </summary>
        /// <value>
        /// The pal frame rates.
        /// </value>
        [XmlElement("FRP")]
        public List<int> PalFrameRates { get; set; }

        /// <summary>
        /// Gets or sets the maximum bitrate supported.
        /// </summary>
        /// <value>
        /// The maximum bitrate supported.
        /// </value>
        [XmlElement("MaxBR")]
        public int MaximumBitRate { get; set; }

        /// <summary>
        /// Gets or sets the minimum bitrate supported.
        /// </summary>
        /// <value>
        /// The minimum bitrate supported.
        /// </value>
        [XmlElement("MinBR")]
        public int MinimumBitRate { get; set; }

        /// <summary>
        /// Gets or sets the minimum framerate supported.
        /// </summary>
        /// <value>
        /// The minimum framerate supported.
        /// </value>
        [XmlElement("MinFR")]
        public double MinimumFrameRate { get; set; }

        /// <summary>
        /// Gets or sets the maximum framerate supported.
        /// </summary>
        /// <value>
        /// The maximum framerate supported.
        /// </value>
        [XmlElement("MaxFR")]
        public double MaximumFrameRate { get; set; }

        /// <summary>
        /// Gets or sets a list of resolution supported.
        /// </summary>
        public List<ResolutionXml> SupportedResolutions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamXmlCapabilities" /> class.
        /// </summary>
        public StreamXmlCapabilities()
        {
            // The lists start empty so callers can add to them without null checks. XmlSerializer
            // appends the repeated FRN and FRP elements to these same lists.
            NtscFrameRates = new List<int>();
            PalFrameRates = new List<int>();
            SupportedResolutions = new List<ResolutionXml>();
        }

        /// <summary>
        /// Serializes this instance to a compact form.
        /// </summary>
        /// <returns>The serialized object.</returns>
        public string Serialize()
        {
            // Serialization goes through the shared compact XML helper, while Deserialize below
            // uses a plain XmlSerializer on the same type. Both therefore rely on the same XmlRoot
            // and XmlElement names.
            return SerializationHelper.SerializeToCompactXml(this, typeof(StreamXmlCapabilities));
        }

        /// <summary>
        /// Deserializes the specified XML into a Caps object.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <returns>A configured Caps object.</returns>
        public static StreamXmlCapabilities Deserialize(string xml)
        {
            // A null or empty string skips parsing and falls through to a default instance.
            if (!string.IsNullOrEmpty(xml))
            {
                var serializer = new XmlSerializer(typeof(StreamXmlCapabilities));
                try
                {
                    using (StringReader reader = new StringReader(xml))
                    {
                        // The element names come from the attributes on this class, such as
                        // DefRes, FRN, FRP, MaxBR and MinBR. Renaming any of them breaks XML that
                        // is already stored.
                        return serializer.Deserialize(reader) as StreamXmlCapabilities;
                    }
                }
                catch (System.Exception)
                {
                }
            }
            // This point is reached for empty input and for any exception during parsing. Either
            // way the caller gets an object with empty lists and zero limits rather than an
            // exception.
            return new StreamXmlCapabilities();
        }
    }

    #endregion

    #region GE Software Video Xml Caps

    /// <summary>
    /// Gets the capability that apply to the whole device, not only to a single video stream.
    /// </summary>
    [XmlRoot("GEVideoXmlCaps")]
    public class GEVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GEVideoXmlCapsVideoXmlCaps" /> class.
        /// </summary>
        public GEVideoXmlCapsVideoXmlCaps()
        {
            // These defaults stay in place for any element the XML leaves out, because
            // XmlSerializer runs the parameterless constructor before it reads the elements.
            CustomPresetSupported = false;
            MaximumQualityLevel = 0;
            PresetSetId = 0;
            // These per-resolution frame-rate limits default to 30. The property comments state
            // that 0 means no limit.
            MaxFpsCif = 30;
            MaxFps2Cif = 30;
            MaxFpsD1 = 30;
            StorageOnOwnUnitSupported = false;
        }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use CustomPresetSupported instead!
        /// </summary>
        [XmlElement("AlwCst")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CustomPresetSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is custom settings enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is custom settings enabled; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool CustomPresetSupported
        {
            get { return CustomPresetSupportedSerializable != 0; }
            set { CustomPresetSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the maximum quality level of this camera.
        /// 0 means that it does not support quality level.
        /// </summary>
        [XmlElement("QltLvl")]
        public int MaximumQualityLevel { get; set; }

        /// <summary>
        /// Gets or sets the preset set id. What Lantedor gave to each set of presets based on the hardware capacity.
        /// </summary>
        /// <value>
        /// The hardware capacity level.
        /// </value>
        [XmlElement("Preset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int PresetSetId { get; set; }

        /// <summary>
        /// Gets the group of presets that this particular camera supports/can use.
        /// </summary>
        [XmlIgnore]
        public GeMpeg4PresetGroup PresetGroup
        {
            get
            {
                // The numeric preset set id read from XML is turned into a preset group.
                switch (PresetSetId)
                {
                    case 1:
                        return GeMpeg4PresetGroup.SymDec16;
                    case 2:
                        return GeMpeg4PresetGroup.SymSafePro;
                    case 3:
                        return GeMpeg4PresetGroup.SymSafe;
                    case 0:
                    // Any unknown id falls back to the classic group, just as 0 does.
                    default:
                        return GeMpeg4PresetGroup.Classic;
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum CIF framerate supported.
        /// It this value is 0, then there is no limit.
        /// </summary>
        /// <value>
        /// The maximum CIF framerate supported.
        /// </value>
        [XmlElement("MFCif")]
        public int MaxFpsCif { get; set; }

        /// <summary>
        /// Gets or sets the maximum 2CIF framerate supported.
        /// It this value is 0, then there is no limit.
        /// </summary>
        /// <value>
        /// The maximum 2CIF framerate supported.
        /// </value>
        [XmlElement("MF2Cif")]
        public int MaxFps2Cif { get; set; }

        /// <summary>
        /// Gets or sets the maximum D1 framerate supported.
        /// It this value is 0, then there is no limit.
        /// </summary>
        /// <value>
        /// The maximum D1 framerate supported.
        /// </value>
        [XmlElement("MFD1")]
        public int MaxFpsD1 { get; set; }

        /// <summary>
        /// For Xml serialization purposes only: does not have to be used directly; use StorageOnOwnUnitSupported instead!
        /// </summary>
        [XmlElement("StorageOnOwnUnit")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int StorageOnOwnUnitSupportedSerializable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether storage on the unit itself is supported.
        /// </summary>
        /// <value>
        ///   <c>true</c> if storage on the unit itself is supported; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool StorageOnOwnUnitSupported
        {
            get { return StorageOnOwnUnitSupportedSerializable != 0; }
            set { StorageOnOwnUnitSupportedSerializable = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets what kind of quality will be used to measure the video quality.
        /// </summary>
        [XmlIgnore]
        public ImageQualityMesure QualityMesure
        {
            get
            {
                // A non-zero maximum quality level means quality is measured as image quality.
                // Zero, which is the constructor default, means it is measured by bit rate.
                if (MaximumQualityLevel != 0)
                    return ImageQualityMesure.ImageQuality;
                else
                    return ImageQualityMesure.BitRate;
            }
        }
    }

    #endregion

    #region Iq Eye Video Xml Caps

    /// <summary>
    /// Provide Iq Eye parameters.
    /// </summary>
    [XmlRoot("IQeyeVideoXmlCaps")]
    public class IQeyeVideoXmlCapsVideoXmlCaps
    {
        /// <summary>
        /// The description mapping
        /// </summary>
        private Dictionary<string, string> m_descriptionMapping;

        /// <summary>
        /// Gets or sets the list of supported resolution description.
        /// </summary>
        /// <value>
        /// The supported resolution description.
        /// </value>
        [XmlElement("SuppResText")]
        public string SupportedResolutionDescriptions { get; set; }

        /// <summary>
        /// Gets or sets the list of supported resolutions.
        /// </summary>
        /// <value>
        /// The supported resolutions.
        /// </value>
        [XmlElement("SuppRes")]
        public string SupportedResolutions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IQeyeVideoXmlCapsVideoXmlCaps"/> class.
        /// </summary>
        public IQeyeVideoXmlCapsVideoXmlCaps()
        {
            SupportedResolutions = string.Empty;
            SupportedResolutionDescriptions = string.Empty;
        }

        /// <summary>
        /// Return the supported resolution collection.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetSupportedResolutionsCollection()
        {
            // The mapping is built on the first call and reused after that.
            MapResolutionToDescription();
            return m_descriptionMapping.Keys;
        }

        /// <summary>
        /// Maps the resolution to description.
        /// </summary>
        private void MapResolutionToDescription()
        {
            // After the first build, later changes to SupportedResolutions or
            // SupportedResolutionDescriptions are not reflected in the mapping.
            if (m_descriptionMapping != null)
            {
                return;
            }

            m_descriptionMapping = new Dictionary<string, string>();

            // Resolutions are separated by commas, while descriptions are separated by semicolons.
            // This lets a description contain commas.
            var res = SupportedResolutions.Split(',');
            var des = SupportedResolutionDescriptions.Split(';');
            // Only as many pairs as the shorter list allows are mapped. For example, "a,b,c" with
            // "x;y" maps a→x and b→y and drops c.
            var length = res.Length <= des.Length ? res.Length : des.Length;

            for (var i = 0; i < length; i++)
            {
                // A resolution that appears twice in the list keeps its last description.
                m_descriptionMapping[res[i]] = des[i];
            }
        }

        /// <summary>
        /// Gets the description of the resolution accordingly to culture.
        /// </summary>
        /// <param name="supportedResolution">The supported resolution.</param>
        /// <returns></returns>
        public string GetDescription(string supportedResolution)
        {
            MapResolutionToDescription();
            string description;
            // A resolution with no matching description is returned as it is, so the caller always
            // gets displayable text.
            if (!m_descriptionMapping.TryGetValue(supportedResolution, out description))
            {
                return supportedResolution;
            }
            return description;
        }
    }

    #endregion
}
