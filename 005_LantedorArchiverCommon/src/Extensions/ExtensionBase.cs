using System;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Text;


namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// This class encapsulates an extension data
    /// </summary>
    [DataContract]
    public abstract class ExtensionBase : IExtension, IEquatable<IExtension>
    {
        /// <summary>
        /// Gets or sets the adv settings.
        /// </summary>
        [DataMember]
        public string AdvancedSettings { get; set; }

        /// <summary>
        /// Extension used to differentiate if an extension can have more than one instance. (eg. Driver will return False).
        /// </summary>
        public virtual bool CanHaveMultipleInstance
        {
            get { return false; }
        }

        /// <summary>
        /// Extension used to differentiate if an extension should be restarted if the primary changes
        /// </summary>
        public virtual bool RestartOnPrimaryChange
        {
            get { return false; }
        }

        /// <summary>
        /// Compared in Equals, so each subclass must return a stable value.
        /// </summary>
        public abstract OmnicastExtensionType ExtensionType
        {
            get;
        }

        /// <summary>
        /// Gets the RTSP port used to discover devices.
        /// </summary>
        /// <value>
        /// The discovery port.
        /// </value>
        /// <remarks>In order to interact with discovery, the Archiver must specify the port no used to discover devices</remarks>
        public virtual int DiscoveryPort
        {
            // 0 by default. Extensions taking part in discovery override it.
            get { return ushort.MinValue; }
        }

        /// <summary>
        /// Gets or sets the extension GUID used by Omnicast.
        /// </summary>
        [DataMember]
        public Guid OmnicastGuid { get; set; }

        /// <summary>
        /// Gets/Sets the extension settings
        /// </summary>
        [DataMember]
        public string SpecificSettings { get; set; }

        [DataMember]
        public bool IsPrimaryArchiver { get; set; }

        #region Default Constructors

        public ExtensionBase()
        {
            // Each new instance gets a fresh Guid. Deserialization replaces it with the stored
            // value.
            OmnicastGuid = Guid.NewGuid();
        }

        #endregion

        #region IEquatable

        /// <summary>
        /// Null and empty settings strings count as equal. Other fields are compared only through
        /// the IExtension members listed here.
        /// </summary>
        public bool Equals(IExtension other)
        {
            bool result = true;

            if (!string.IsNullOrEmpty(SpecificSettings) && !string.IsNullOrEmpty(other.SpecificSettings))
            {
                result &= SpecificSettings.Equals(other.SpecificSettings);
            }
            else
            {
                result &= string.IsNullOrEmpty(SpecificSettings) && string.IsNullOrEmpty(other.SpecificSettings);
            }

            if (!string.IsNullOrEmpty(AdvancedSettings) && !string.IsNullOrEmpty(other.AdvancedSettings))
            {
                result &= AdvancedSettings.Equals(other.AdvancedSettings);
            }
            else
            {
                result &= string.IsNullOrEmpty(AdvancedSettings) && string.IsNullOrEmpty(other.AdvancedSettings);
            }

            result &= ExtensionType == other.ExtensionType;

            // Because of the fresh Guid, two separately constructed extensions differ unless
            // OmnicastGuid is copied.
            result &= OmnicastGuid == other.OmnicastGuid;

            return result;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Unique method for converting extensions data into Omnicast Folder/File format (Archiver specific settings ONLY)
        /// </summary>
        /// <returns></returns>
        public virtual string ToOmnicastXml(string indentStr)
        {
            StringBuilder result = new StringBuilder();
            // Every advanced setting becomes a value element. Numeric values get ValueType 0, all
            // others 1.
            XmlAdvancedSettings advancedSettings = XmlAdvancedSettings.Deserialize(AdvancedSettings);

            foreach (XmlSettingItem advSetting in advancedSettings)
            {
                Int32 valueType = advSetting.IsNumeric ? 0 : 1;
                String name = advSetting.Name.Trim();

                try
                {
                    // Names that are not valid XML names throw and are skipped silently, together
                    // with any failure in AddValue.
                    XmlConvert.VerifyName(name);
                    AddValue(result, name, advSetting.Value, valueType, indentStr);
                }
                catch
                {
                    // The format will not accept it...just ignore it.
                }
            }

            return result.ToString();
        }
        #endregion

        #region Protected Methods

        protected void AddValue(StringBuilder builder, string name, string value, int valueType, string indentStr)
        {
            // The value is escaped for XML. ElementType 1 marks a value and 0 marks a
            // folder.
            builder.AppendFormat("{2}<{0} ElementType=\"1\" ValueType=\"{3}\">{1}</{0}>\r\n", name, SecurityElement.Escape(value), indentStr, valueType);
        }

        protected void AddValue(StringBuilder builder, string name, int value, string indentStr)
        {
            builder.AppendFormat("{2}<{0} ElementType=\"1\" ValueType=\"0\">{1}</{0}>\r\n", name, value, indentStr);
        }

        protected void AddValue(StringBuilder builder, string name, string value, string indentStr)
        {
            builder.AppendFormat("{2}<{0} ElementType=\"1\" ValueType=\"1\">{1}</{0}>\r\n", name, SecurityElement.Escape(value), indentStr);
        }

        protected void AddFolder(StringBuilder builder, string name, Int32 type, string indentString)
        {
            builder.AppendFormat("{2}<{0} ElementType=\"0\" ValueType=\"{1}\">\r\n", name, type, indentString);
        }

        /// <summary>
        /// Numeric folder names get a "_" prefix so they are valid XML names. For example, 3
        /// becomes "_3".
        /// </summary>
        protected void AddFolder(StringBuilder builder, Int32 value, string indentString)
        {
            AddFolder(builder, "_" + value, 0, indentString);
        }

        protected void AddFolder(StringBuilder builder, string value, string indentString)
        {
            AddFolder(builder, value, 1, indentString);
        }

        /// <summary>
        /// Must use the same number as AddFolder so the closing tag "_n" matches.
        /// </summary>
        protected void EndFolder(StringBuilder builder, Int32 value, string indentString)
        {
            EndFolder(builder, "_" + value, indentString);
        }

        protected void EndFolder(StringBuilder builder, string name, string indentString)
        {
            builder.AppendFormat("{1}</{0}>\r\n", name, indentString);
        }
        #endregion
    }
}
