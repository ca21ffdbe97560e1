namespace Lantedor.Archiver.Common
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using Lantedor.Archiver.Common.Enums;
    using Lantedor.Platform.Common;
    using Lantedor.Serialization;

    /// <summary>
    /// Base class for any video compression settings (defined by each device).
    /// </summary>
    [XmlBackwardCompatibilityCheck]
    public abstract class VideoCompressionBaseXml
    {
        #region  Properties
        /// <summary>
        /// Image resolution is cropped if set to true.
        /// </summary>
        [XmlElement("ResCrop")]
        public bool IsImageCropped { get; set; }

        /// <summary>
        /// Omnicast resolution enumerable.
        /// </summary>
        [XmlElement("Omni")]
        public int OmnicastValue { get; set; }
        
        /// <summary>
        /// Recommended frame interval based on the compression's measured performance. After a 
        /// fixed period of time, impossibility to reach a particular frame rate is proven. This 
        /// property indicates the next frame interval that might be reasonably possible to 
        /// achieve.
        /// </summary>
        [XmlElement("RecFRI")]
        public RecordingFrameInterval RecordingFrameInterval { get; set; }

        /// <summary>
        /// Resolution X. Range: 0 to driver's supported images sizes.
        /// </summary>
        [XmlElement("ResX")]
        public int ResolutionX { get; set; }

        /// <summary>
        /// Resolution X for pal format. Range: 0 to driver's supported images sizes.
        /// </summary>
        [XmlElement("ResXPal")]
        public int ResolutionXPal { get; set; }

        /// <summary>
        /// Resolution Y. Range: 0 to driver's supported images sizes.
        /// </summary>
        [XmlElement("ResY")]
        public int ResolutionY { get; set; }

        /// <summary>
        /// Resolution Y for pal format. Range: 0 to driver's supported images sizes.
        /// </summary>
        [XmlElement("ResYPal")]
        public int ResolutionYPal { get; set; }
        #endregion

        /// <summary>
        /// Sets the video preset in a compression configuration XML string and returns the 
        /// updated XML string. The compression parameter should belong only to the indicated 
        /// codec.
        /// </summary>
        /// <param name="compressionConfig">XML format of a <see cref="VideoCompressionBaseXml"/>.</param>
        /// <param name="resolutionXml">The selected preset.</param>
        /// <param name="frameRate">The frame interval since the driver enumerated it.</param>
        /// <returns>The compression config updated with the new video preset.</returns>
        public static string SetVideoPresetInCompressionConfig(string compressionConfig, Common.VideoXmlCaps.ResolutionXml resolutionXml, int frameRate)
        {
            // The writer and document are created before the empty check. On an empty config they
            // are simply discarded and nothing is written.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter textWriter = new XmlTextWriter(stringWriter);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;

            // A null or empty config is returned unchanged, as null or empty, and no parsing is
            // attempted.
            if (string.IsNullOrEmpty(compressionConfig))
            {
                // This is the case with the JPEG compression for example, which has no settings.
                return compressionConfig;
            }

            // Set the current settings from the compression config.
            // In case of a null resolution, we'll keep the existing settings.
            document.LoadXml(compressionConfig);
            // A null preset leaves the loaded document as it is, so the method only reformats the
            // input XML through the writer.
            if (resolutionXml != null)
            {
                // Update resolution
                UpdateNode(document, "ResX", resolutionXml.X.ToString(CultureInfo.InvariantCulture), logFailure: true);
                // Each value is formatted with the invariant culture so numbers never pick up
                // locale-specific formatting in the XML.
                UpdateNode(document, "ResY", resolutionXml.Y.ToString(CultureInfo.InvariantCulture), logFailure: true);
                UpdateNode(document, "ResXPal", resolutionXml.XPal.ToString(CultureInfo.InvariantCulture), logFailure: true);
                UpdateNode(document, "ResYPal", resolutionXml.YPal.ToString(CultureInfo.InvariantCulture), logFailure: true);
                // Boolean.ToString gives "True" or "False". It is lowercased to "true" or "false"
                // here, because that is the xs:boolean form XmlSerializer reads back for ResCrop.
                UpdateNode(document, "ResCrop", resolutionXml.IsImageCropped.ToString(CultureInfo.InvariantCulture).ToLower(), logFailure: true);
                // Any tag that is missing from the document is skipped without error, so configs
                // that lack, for example, ResXPal stay unchanged for that field.
                UpdateNode(document, "Omni", resolutionXml.OmnicastResolution.ToString(CultureInfo.InvariantCulture), logFailure: true);
                // Frt is written raw from frameRate. No conversion to the per-codec range is done
                // here.
                UpdateNode(document, "Frt", frameRate.ToString(CultureInfo.InvariantCulture), logFailure: true);

                // Note: Don't worry about the Stream tag
                if (compressionConfig.ToLowerInvariant().Contains("panasonic"))
                {
                    // This check matches "panasonic" anywhere in the XML text, ignoring case,
                    // including element names, attributes and values. When it matches, Pri is
                    // forced to "1", but only if a Pri tag exists.
                    UpdateNode(document, "Pri", "1", logFailure: true);
                }
            }

            // Writing through XmlTextWriter into a StringWriter yields the XML with no added
            // indentation.
            document.WriteTo(textWriter);
            return stringWriter.ToString();
        }

        /// <summary>
        /// Updates a node identified with <paramref name="tagName" /> with a new <paramref name="value" />.
        /// </summary>
        /// <param name="document">The document containing all nodes.</param>
        /// <param name="tagName">The tag name.</param>
        /// <param name="value">The new value.</param>
        /// <param name="logFailure">The value indicating whether a failure is logged or not.</param>
        private static void UpdateNode(XmlDocument document, string tagName, string value, bool logFailure = true)
        {
            // A null document is ignored silently. The logFailure argument is never read, so a
            // missing tag is never logged.
            if (document == null)
            {
                return;
            }

            // Only the first element with this name anywhere in the document is updated. Any
            // nested or repeated tags with the same name are left untouched.
            XmlNode node = document.GetElementsByTagName(tagName).OfType<XmlNode>().FirstOrDefault();
            if (node != null)
            {
                node.InnerText = value;
            }
        }
    }
}
